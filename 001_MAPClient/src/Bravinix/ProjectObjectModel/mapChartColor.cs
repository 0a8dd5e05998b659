namespace Bravinix.ProjectObjectModel {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapChartColor
    {
        
        private mapColors backcolorField;

        private bool backcolorFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors backcolor
        {
            get
            {
                return this.backcolorField;
            }
            set
            {
                this.backcolorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool backcolorSpecified
        {
            get
            {
                return this.backcolorFieldSpecified;
            }
            set
            {
                this.backcolorFieldSpecified = value;
            }
        }
    }
}
