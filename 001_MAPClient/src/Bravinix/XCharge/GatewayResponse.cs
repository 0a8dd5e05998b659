using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Bravinix.XCharge
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class GatewayResponse
    {
        private string responseCodeField;
        private string responseDescriptionField;
        private string transactionIDField;
        private string amountField;
        private string taxAmountField;
        private string cardTypeField;
        private string maskedAcctNumField;
        private string expDateField;
        private string acctNumSourceField;
        private string processorResponseField;
        private string batchNumField;
        private string batchAmountField;
        private string approvalCodeField;
        private string commercialCardResponseCodeField;
        private string aVSResponseCodeField;
        private string cardCodeResponseField;

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string ResponseCode
        {
            get { return this.responseCodeField; }
            set { this.responseCodeField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string ResponseDescription
        {
            get { return this.responseDescriptionField; }
            set { this.responseDescriptionField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string TransactionID
        {
            get { return this.transactionIDField; }
            set { this.transactionIDField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string Amount
        {
            get { return this.amountField; }
            set { this.amountField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string TaxAmount
        {
            get { return this.taxAmountField; }
            set { this.taxAmountField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string CardType
        {
            get { return this.cardTypeField; }
            set { this.cardTypeField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string MaskedAcctNum
        {
            get { return this.maskedAcctNumField; }
            set { this.maskedAcctNumField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string ExpDate
        {
            get { return this.expDateField; }
            set { this.expDateField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string AcctNumSource
        {
            get { return this.acctNumSourceField; }
            set { this.acctNumSourceField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string ProcessorResponse
        {
            get { return this.processorResponseField; }
            set { this.processorResponseField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string BatchNum
        {
            get { return this.batchNumField; }
            set { this.batchNumField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string BatchAmount
        {
            get { return this.batchAmountField; }
            set { this.batchAmountField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string ApprovalCode
        {
            get { return this.approvalCodeField; }
            set { this.approvalCodeField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string CommercialCardResponseCode
        {
            get { return this.commercialCardResponseCodeField; }
            set { this.commercialCardResponseCodeField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string AVSResponseCode
        {
            get { return this.aVSResponseCodeField; }
            set { this.aVSResponseCodeField = value; }
        }

        /// <remarks/>
        [XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
        public string CardCodeResponse
        {
            get { return this.cardCodeResponseField; }
            set { this.cardCodeResponseField = value; }
        }
    }
}
