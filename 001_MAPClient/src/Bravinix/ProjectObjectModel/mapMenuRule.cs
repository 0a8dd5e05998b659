namespace Bravinix.ProjectObjectModel {
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapMenuRule
    {
        
        private mapMenuCondition[] menuconditionsField;
        
        private bool visibleField;
        
        private string wngField;

        public mapMenuRule()
        {
            this.visibleField = true;
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("menucondition", IsNullable=false)]
        public mapMenuCondition[] menuconditions
        {
            get
            {
                return this.menuconditionsField;
            }
            set
            {
                this.menuconditionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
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
