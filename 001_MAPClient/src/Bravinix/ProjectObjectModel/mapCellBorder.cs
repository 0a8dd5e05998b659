namespace Bravinix.ProjectObjectModel {
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapCellBorder
    {
        
        private bool topborderField;
        
        private bool bottomborderField;

        private bool leftborderField;

        private bool rightborderField;

        public mapCellBorder()
        {
            this.topborderField = false;
            this.bottomborderField = true;
            this.leftborderField = false;
            this.rightborderField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(false)]
        public bool topborder
        {
            get
            {
                return this.topborderField;
            }
            set
            {
                this.topborderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool bottomborder
        {
            get
            {
                return this.bottomborderField;
            }
            set
            {
                this.bottomborderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(false)]
        public bool leftborder
        {
            get
            {
                return this.leftborderField;
            }
            set
            {
                this.leftborderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [DefaultValueAttribute(true)]
        public bool rightborder
        {
            get
            {
                return this.rightborderField;
            }
            set
            {
                this.rightborderField = value;
            }
        }
    }
}
