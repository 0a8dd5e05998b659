using System;

namespace Bravinix.ProjectObjectModel
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class mapTabs
	{
		private mapHeader headerField;
		private mapHeader footerField;
		private mapTab[] tabField;
		private mapAction[] onloadactionsField;
		private mapMenuItem[] menuitemsField;
		private mapScript onloadField;
		private string onloadscriptField;
		private string fontsizeField;
		private string wngField;
		
		/// <summary>
		/// Returns an integer version of the font size, multiplied by the resizing multiplier
		/// </summary>
		public int fontsize_int
		{
			get
			{
				if(this.fontsize == null || this.fontsize == "")
					return Convert.ToInt32(Math.Round(9F * MapGlobal.BB_WM_fontscaling));
				return Convert.ToInt32(Math.Round(Convert.ToInt32(this.fontsize) * MapGlobal.BB_WM_fontscaling)); ;
			}
		}
		
		public mapTabs()
		{
			this.fontsizeField = "10";
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public mapHeader header
		{
			get { return this.headerField; }
			set { this.headerField = value; }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public mapHeader footer
		{
			get { return this.footerField; }
			set { this.footerField = value; }
		}
		
		[System.Xml.Serialization.XmlElementAttribute("tab")]
		public mapTab[] tab
		{
			get { return this.tabField; }
			set { this.tabField = value; }
		}
		
		[System.Xml.Serialization.XmlArrayItemAttribute("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
		public mapAction[] onloadactions
		{
			get { return this.onloadactionsField; }
			set { this.onloadactionsField = value; }
		}
		
		[System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
		public mapMenuItem[] menuitems
		{
			get { return this.menuitemsField; }
			set { this.menuitemsField = value; }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public mapScript onload
		{
			get { return this.onloadField; }
			set { this.onloadField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string onloadscript
		{
			get { return this.onloadscriptField; }
			set { this.onloadscriptField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
		[System.ComponentModel.DefaultValueAttribute("10")]
		public string fontsize
		{
			get { return this.fontsizeField; }
			set { this.fontsizeField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string wng
		{
			get { return this.wngField; }
			set { this.wngField = value; }
		}
	}
}
