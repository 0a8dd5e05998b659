namespace Bravinix.ProjectObjectModel {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapListValue
    {
        
        private string dbnameField;
        
        private string textField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbname
        {
            get
            {
                return this.dbnameField;
            }
            set
            {
                this.dbnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }
    }
}
