using System;

namespace Bravinix.ProjectObjectModel
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class mapHeader
	{
		private mapColorsCType defcolors;
		private mapFields fieldsField;
		private bool useparentField;
		private mapColors backcolorField;
		private bool backcolorFieldSpecified;
		private string heightField;
		private string shortcutField;
		private string wngField;
		
		public mapColorsCType Colors
		{
			get { return defcolors; }
			set { defcolors = value; }
		}
	
		public int height_int
		{
			get {
				if(this.height == null || this.height == "")
					return 0;
				return Int32.Parse(this.height);
			}
		}
		
		public mapHeader()
		{
			this.useparentField = false;
			this.heightField = "0";
		}
		
		public mapFields fields
		{
			get { return this.fieldsField; }
			set { this.fieldsField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool useparent
		{
			get { return this.useparentField; }
			set { this.useparentField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public mapColors backcolor
		{
			get { return this.backcolorField; }
			set { this.backcolorField = value; }
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool backcolorSpecified
		{
			get { return this.backcolorFieldSpecified; }
			set { this.backcolorFieldSpecified = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
		[System.ComponentModel.DefaultValueAttribute("0")]
		public string height
		{
			get { return this.heightField; }
			set { this.heightField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string shortcut
		{
			get { return this.shortcutField; }
			set { this.shortcutField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string wng
		{
			get { return this.wngField; }
			set { this.wngField = value; }
		}
	}
}
