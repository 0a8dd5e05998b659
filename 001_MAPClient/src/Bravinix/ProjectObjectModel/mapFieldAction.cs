namespace Bravinix.ProjectObjectModel {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapFieldAction
    {
        private mapAction[] actionField;
        
        private mapAction[] elseactionField;
        
        private string valueField;
        
        private mapOperators operatorField;
        
        private string fieldField;
        
        private string wngField;
        
        [System.Xml.Serialization.XmlElementAttribute("action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapAction[] action
        {
            get
            {
                return this.actionField;
            }
            set
            {
                this.actionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("elseaction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapAction[] elseaction
        {
            get
            {
                return this.elseactionField;
            }
            set
            {
                this.elseactionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapOperators @operator
        {
            get
            {
                return this.operatorField;
            }
            set
            {
                this.operatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string field
        {
            get
            {
                return this.fieldField;
            }
            set
            {
                this.fieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng
        {
            get
            {
                return this.wngField;
            }
            set
            {
                this.wngField = value;
            }
        }
    }
}
