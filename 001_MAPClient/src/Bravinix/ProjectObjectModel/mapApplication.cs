using System;

namespace Bravinix.ProjectObjectModel
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class mapApplication
	{
		private mapMetaData metadataField;
		private mapOption[] formsField;
		private mapScript globalField;
		private mapScript timerField;
		private mapMenuItem[] contactmenuitemsField;
		private mapMenuItem[] calendarmenuitemsField;
		private mapAction[] incomingcalleventField;
		private mapAction[] answeredcalleventField;
		private mapAction[] mapsactionitemsField;
		private mapActionList[] pushactionlistsField;
		private string nameField;
		private string initialscreenField;
		private string globalscriptField;
		private string timerscriptField;
		private string timerscriptintervalField;
		private string gpstableField;
		private mapAppLoginTypes logintypeField;
		private bool showsystemmenudefaultField;
		private string wngField;
		
		public int timerscriptinterval_int
		{
			get {
				if(this.timerscriptinterval == null || this.timerscriptinterval == "")
					return 0;
				return Int32.Parse(this.timerscriptinterval);
			}
		}
		
		public mapApplication()
		{
			this.timerscriptintervalField = "0";
			this.logintypeField = mapAppLoginTypes.none;
			this.showsystemmenudefaultField = false;
		}
		
		public mapMetaData metadata
		{
			get { return this.metadataField; }
			set { this.metadataField = value; }
		}
		
		[System.Xml.Serialization.XmlElementAttribute("forms", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public mapOption[] forms
		{
			get { return this.formsField; }
			set { this.formsField = value; }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public mapScript @global
		{
			get { return this.globalField; }
			set { this.globalField = value; }
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public mapScript timer
		{
			get { return this.timerField; }
			set { this.timerField = value; }
		}
		
		[System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
		public mapMenuItem[] contactmenuitems
		{
			get { return this.contactmenuitemsField; }
			set { this.contactmenuitemsField = value; }
		}
		
		[System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
		public mapMenuItem[] calendarmenuitems
		{
			get { return this.calendarmenuitemsField; }
			set { this.calendarmenuitemsField = value; }
		}
		
		[System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
		public mapAction[] incomingcallevent
		{
			get { return this.incomingcalleventField; }
			set { this.incomingcalleventField = value; }
		}
		
		[System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
		public mapAction[] answeredcallevent
		{
			get { return this.answeredcalleventField; }
			set { this.answeredcalleventField = value; }
		}
		
		[System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
		public mapAction[] mapsactionitems
		{
			get { return this.mapsactionitemsField; }
			set { this.mapsactionitemsField = value; }
		}
		
		[System.Xml.Serialization.XmlElementAttribute("pushactionlists", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public mapActionList[] pushactionlists
		{
			get { return this.pushactionlistsField; }
			set { this.pushactionlistsField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string initialscreen
		{
			get { return this.initialscreenField; }
			set { this.initialscreenField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string globalscript
		{
			get { return this.globalscriptField; }
			set { this.globalscriptField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string timerscript
		{
			get { return this.timerscriptField; }
			set { this.timerscriptField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
		[System.ComponentModel.DefaultValueAttribute("0")]
		public string timerscriptinterval
		{
			get { return this.timerscriptintervalField; }
			set { this.timerscriptintervalField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string gpstable
		{
			get { return this.gpstableField; }
			set { this.gpstableField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(mapAppLoginTypes.none)]
		public mapAppLoginTypes logintype
		{
			get { return this.logintypeField; }
			set { this.logintypeField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool showsystemmenudefault
		{
			get { return this.showsystemmenudefaultField; }
			set { this.showsystemmenudefaultField = value; }
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string wng
		{
			get { return this.wngField; }
			set { this.wngField = value; }
		}
	}
}
