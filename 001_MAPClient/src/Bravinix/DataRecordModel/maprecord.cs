namespace Bravinix.DataRecordModel {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]

    public class maprecord {

        private mapfield[] fieldsField;

        private mapdetailrecords[] detailrecordsField;

        private string pkField;

        private bool newrecordField;

        private bool deletedField;

        private bool errorField;

        private string origpkField;


        public string getFieldValue(string fieldname)
        {
            if (fields == null)
            {
                return null;
            }
            foreach (mapfield fld in fields)
            {
                if (fld.name == fieldname)
                {
                    return fld.value;
                }
            }
            return null;
        }

        public maprecord(MAPClient.BravinixDataRow row)
        {
            deleted = row.isDeleted();
            pk = row.getPKValue();
            newrecord = row.isNewRecord();
        }

        public maprecord()
        {
            this.newrecordField = false;
            this.deletedField = false;
            this.errorField = false;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("field", IsNullable = false)]
        public mapfield[] fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("detailrecords")]
        public mapdetailrecords[] detailrecords {
            get {
                return this.detailrecordsField;
            }
            set {
                this.detailrecordsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pk {
            get {
                return this.pkField;
            }
            set {
                this.pkField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool newrecord {
            get {
                return this.newrecordField;
            }
            set {
                this.newrecordField = value;
            }
        }

        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string origpk {
            get {
                return this.origpkField;
            }
            set {
                this.origpkField = value;
            }
        }
    }
}
