namespace Bravinix.DataRecordModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
	public class mapfield
	{
        private string nameField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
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
    }

}
namespace Bravinix.DataRecordModel
{
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class mappk
    {
        private string valueField;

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
    }
}
namespace Bravinix.DataRecordModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
	public class mapdetailrecords
    {
        private maprecord[] detailrecordField;

        private mappk[] deletedField;

        private string fieldField;

        [System.Xml.Serialization.XmlElementAttribute("detailrecord")]
        public maprecord[] detailrecord
        {
            get
            {
                return this.detailrecordField;
            }
            set
            {
                this.detailrecordField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("pk", IsNullable=false)]
        public mappk[] deleted
        {
            get
            {
                return this.deletedField;
            }
            set
            {
                this.deletedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string @field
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
    }
}
