using System.Drawing;
using MAPClient;

namespace Bravinix.ProjectObjectModel {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class mapAction : mapObject {
		private mapScript scriptField;
		private string fieldField;
		private string newvalueField;
		private mapColors backcolorField;
		private bool backcolorFieldSpecified;
		private mapColors forecolorField;
		private bool forecolorFieldSpecified;
		private mapColors focuscolorField;
		private bool focuscolorFieldSpecified;
		private bool readonlyField;
		private bool readonlyFieldSpecified;
		private mapDataBindType databindtypeField;
		private bool visibleField;
		private bool visibleFieldSpecified;
		private bool hidefieldField;
		private bool hidefieldFieldSpecified;
		private mapActionTypes actionField;
		private string actionstringField;
		private string confirmField;
		private string validationstrField;
		private string wngField;
		
		public void triggercolors(ref Color ForeColor, ref Color BackColor) {
			if(this.forecolorSpecified)
				ForeColor = mapColorConvert.mapColorToColor(this.forecolor);
			if(this.backcolorSpecified)
				BackColor = mapColorConvert.mapColorToColor(this.backcolor);
		}
		
		public mapAction() {
			this.databindtypeField = mapDataBindType.none;
			this.actionField = mapActionTypes.NoAction;
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public mapScript script {
			get { return this.scriptField; }
			set { this.scriptField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string @field {
			get { return this.fieldField; }
			set { this.fieldField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string newvalue {
			get { return this.newvalueField; }
			set { this.newvalueField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public mapColors backcolor {
			get { return this.backcolorField; }
			set { this.backcolorField = value; }
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool backcolorSpecified {
			get { return this.backcolorFieldSpecified; }
			set { this.backcolorFieldSpecified = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public mapColors forecolor {
			get { return this.forecolorField; }
			set { this.forecolorField = value; }
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool forecolorSpecified {
			get { return this.forecolorFieldSpecified; }
			set { this.forecolorFieldSpecified = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public mapColors focuscolor {
			get { return this.focuscolorField; }
			set { this.focuscolorField = value; }
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool focuscolorSpecified {
			get { return this.focuscolorFieldSpecified; }
			set { this.focuscolorFieldSpecified = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool @readonly {
			get { return this.readonlyField; }
			set { this.readonlyField = value; }
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool readonlySpecified {
			get { return this.readonlyFieldSpecified; }
			set { this.readonlyFieldSpecified = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(mapDataBindType.none)]
		public mapDataBindType databindtype {
			get { return this.databindtypeField; }
			set { this.databindtypeField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool visible {
			get { return this.visibleField; }
			set { this.visibleField = value; }
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool visibleSpecified {
			get { return this.visibleFieldSpecified; }
			set { this.visibleFieldSpecified = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool hidefield {
			get { return this.hidefieldField; }
			set { this.hidefieldField = value; }
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool hidefieldSpecified {
			get { return this.hidefieldFieldSpecified; }
			set { this.hidefieldFieldSpecified = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(mapActionTypes.NoAction)]
		public mapActionTypes action {
			get { return this.actionField; }
			set { this.actionField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string actionstring {
			get { return this.actionstringField; }
			set { this.actionstringField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string confirm {
			get { return this.confirmField; }
			set { this.confirmField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string validationstr {
			get { return this.validationstrField; }
			set { this.validationstrField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string wng {
			get { return this.wngField; }
			set { this.wngField = value; }
		}
	}
}
