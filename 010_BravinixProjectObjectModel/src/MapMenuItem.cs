using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Collections.Generic;

namespace Bravinix.ProjectObjectModel
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class mapMenuItem : mapObject {
		
		private mapMenuRule[] menurulesField;
		
		private mapAction[] menuactionsField;
		
		private mapScript beforeshowmenuField;
		
		private mapMenuItemTypes menutypeField;
		
		private string labelField;
		
		private string beforeshowmenuscriptField;

		private mapMenuItemShowTypes showifField;
		
		private string confirmField;
		
		private string shortcutField;
		
		private bool isdefaultField;

        private string wngField;

        private string idField;
        private bool selectionrequiredField;
        private bool showifnewField;
        private bool showifnewFieldSpecified;
        private string dgvisiblefieldField;
        private string dglabelfieldField;
		
		public mapMenuItem() {
			this.menutypeField = mapMenuItemTypes.Action;
			this.showifField = mapMenuItemShowTypes.always;
			this.isdefaultField = false;
			this.selectionrequiredField = false;
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("menurule", IsNullable=false)]
		public mapMenuRule[] menurules {
			get {
				return this.menurulesField;
			}
			set {
				if (this.project != null && this.menurulesField != value) this.project.dirty = true;
				this.menurulesField = value;
                this.notifyChange("menurulesField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public mapAction[] menuactions {
			get {
				return this.menuactionsField;
			}
			set {
				if (this.project != null && this.menuactionsField != value) this.project.dirty = true;
				this.menuactionsField = value;
                this.notifyChange("menuactionsField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public mapScript beforeshowmenu {
			get {
				return this.beforeshowmenuField;
			}
			set {
				if (this.project != null && this.beforeshowmenuField != value) this.project.dirty = true;
				this.beforeshowmenuField = value;
                this.notifyChange("beforeshowmenuField");
                }
		}
		
		/// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(mapMenuItemTypes.Action)]
        [System.Xml.Serialization.XmlAttribute]
		public mapMenuItemTypes menutype {
			get {
				return this.menutypeField;
			}
			set {
				if (this.project != null && this.menutypeField != value) this.project.dirty = true;
				this.menutypeField = value;
                this.notifyChange("menutypeField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string label {
			get {
				return this.labelField;
			}
			set {
				if (this.project != null && this.labelField != value) this.project.dirty = true;
				this.labelField = value;
                this.notifyChange("labelField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string beforeshowmenuscript {
			get {
				return this.beforeshowmenuscriptField;
			}
			set {
				if (this.project != null && this.beforeshowmenuscriptField != value) this.project.dirty = true;
				this.beforeshowmenuscriptField = value;
                this.notifyChange("beforeshowmenuscriptField");
			}
		}
		
		/// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(mapMenuItemShowTypes.always)]
        [System.Xml.Serialization.XmlAttribute]
		public mapMenuItemShowTypes showif {
			get {
				return this.showifField;
			}
			set {
				if (this.project != null && this.showifField != value) this.project.dirty = true;
				this.showifField = value;
                this.notifyChange("showifField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string confirm {
			get {
				return this.confirmField;
			}
			set {
				if (this.project != null && this.confirmField != value) this.project.dirty = true;
				this.confirmField = value;
                this.notifyChange("confirmField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string shortcut {
			get {
				return this.shortcutField;
			}
			set {
				if (this.project != null && this.shortcutField != value) this.project.dirty = true;
				this.shortcutField = value;
                this.notifyChange("shortcutField");
			}
		}
		
		/// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttribute]
		public bool isdefault {
			get {
				return this.isdefaultField;
			}
			set {
				if (this.project != null && this.isdefaultField != value) this.project.dirty = true;
				this.isdefaultField = value;
                this.notifyChange("isdefaultField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string wng {
			get {
				return this.wngField;
			}
			set {
				if (this.project != null && this.wngField != value) this.project.dirty = true;
				this.wngField = value;
                this.notifyChange("wngField");
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string id {
			get {
				return this.idField;
			}
			set {
				if (this.project != null && this.idField != value) this.project.dirty = true;
				this.idField = value;
                this.notifyChange("idField");
			}
		}
		
        [DefaultValue(false)]
        [XmlAttribute()]
		public bool selectionrequired {
			get {
				return this.selectionrequiredField;
			}
			set {
				if ((this.project != null) 
							&& (this.selectionrequiredField != value)) {
					this.project.dirty = true;
				}
				this.selectionrequiredField = value;
                 this.notifyChange("selectionrequiredField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool showifnew {
			get {
				return this.showifnewField;
			}
			set {
				if ((this.project != null) 
							&& (this.showifnewField != value)) {
					this.project.dirty = true;
				}
				this.showifnewField = value;
                this.notifyChange("showifnewField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool showifnewSpecified {
			get {
				return this.showifnewFieldSpecified;
			}
			set {
				if ((this.project != null) 
							&& (this.showifnewFieldSpecified != value)) {
					this.project.dirty = true;
				}
				this.showifnewFieldSpecified = value;
                this.notifyChange("showifnewFieldSpecified");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string dgvisiblefield {
			get {
				return this.dgvisiblefieldField;
			}
			set {
				if ((this.project != null) 
							&& (this.dgvisiblefieldField != value)) {
					this.project.dirty = true;
				}
				this.dgvisiblefieldField = value;
                this.notifyChange("dgvisiblefieldField");
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string dglabelfield {
			get {
				return this.dglabelfieldField;
			}
			set {
				if ((this.project != null) 
							&& (this.dglabelfieldField != value)) {
					this.project.dirty = true;
				}
				this.dglabelfieldField = value;
                this.notifyChange("dglabelfieldField");
			}
		}

        [XmlIgnore()]
        public string res_label
        {
            get
            {
                return getResourceString(label);
            }
        }

        [XmlIgnore()]
        public string[] res_labels
        {
            get
            {
                return getResourceStrings(label);
            }
            set
            {
                label = setResourceStrings(labelField, value);
            }
        }

        [XmlIgnore()]
        public string res_confirm
        {
            get { return getResourceString(confirm); }
        }

        [XmlIgnore()]
        public string[] res_confirms
        {
            get
            {
                return getResourceStrings(confirm);
            }
            set
            {
                confirm = setResourceStrings(confirmField, value);
            }
        }

        public override mapObject deepcopyArray(bool createNewId)
        {
            mapMenuItem newitem = new mapMenuItem();
            if (this.beforeshowmenu != null) newitem.beforeshowmenu = (mapScript)this.beforeshowmenu.deepcopy();
            newitem.confirm = project.copyResourceStrings(this.confirm);
            newitem.dglabelfield = this.dglabelfield;
            newitem.dgvisiblefield = this.dgvisiblefield;
            if(createNewId) newitem.id = this.id + " Copy " + ((int) (new Random().NextDouble() * 10000)).ToString();
            else newitem.id = this.id;
            newitem.isdefault = this.isdefault;
            newitem.label = project.copyResourceStrings(this.label);
            newitem.menuactions = mapArrays.DeepCopy<mapAction>(this.menuactions);
            newitem.menurules = mapArrays.DeepCopy<mapMenuRule>(this.menurules);
            newitem.showif = this.showif;
            newitem.showifnew = this.showifnew;
            newitem.selectionrequired = this.selectionrequired;
            newitem.shortcut = this.shortcut;
            newitem.menutype = this.menutype;
            return newitem;
        }

        public static mapMenuItem[] init(mapObject parent)
        {
            if (parent is mapApplication)
            {
                return initEscapeMenuForMain(parent);
            }
            mapMenuItem[] m = new mapMenuItem[4];
            m[0] = new mapMenuItem();
            m[0].menutype = mapMenuItemTypes.Action;
            m[0].menuactions = new mapAction[2];
            m[0].menuactions[0] = new mapAction();
            m[0].menuactions[0].action = mapActionTypes.Save;
            m[0].menuactions[1] = new mapAction();
            m[0].menuactions[1].action = mapActionTypes.Close;
            m[0].label = "Save";
            m[0].showif = mapMenuItemShowTypes.ifchanged;
            m[1] = new mapMenuItem();
            m[1].menutype = mapMenuItemTypes.Separator;
            m[1].showif = mapMenuItemShowTypes.ifchanged;
            m[2] = new mapMenuItem();
            m[2].menuactions = new mapAction[1];
            m[2].menuactions[0] = new mapAction();
            m[2].menuactions[0].action = mapActionTypes.Discard;
            m[2].label = "Discard";
            m[2].showif = mapMenuItemShowTypes.ifchanged;
            m[2].confirm = "Do you want to discard your changes?";
            m[3] = new mapMenuItem();
            m[3].menuactions = new mapAction[1];
            m[3].menuactions[0] = new mapAction();
            m[3].menuactions[0].action = mapActionTypes.Close;
            m[3].isdefault = true;
            m[3].showif = mapMenuItemShowTypes.ifnotchanged;
            m[3].label = "Close";
            if (parent != null)
            {
                m[0].setParentReferences(parent);
                m[1].setParentReferences(parent);
                m[2].setParentReferences(parent);
                m[3].setParentReferences(parent);
            }
            return m;
        }

        public static mapMenuItem[] initEscapeMenuForMain(mapObject parent)
        {
            mapMenuItem[] m = new mapMenuItem[1];
            m[0] = new mapMenuItem();
            m[0].menutype = mapMenuItemTypes.Action;
            m[0].menuactions = new mapAction[1];
            m[0].menuactions[0] = new mapAction();
            m[0].menuactions[0].action = mapActionTypes.AppExit;
            m[0].showif = mapMenuItemShowTypes.always;
            m[0].label = "Exit";
            if (parent != null)
            {
                m[0].setParentReferences(parent);
            }
            return m;
        }

        public static mapMenuItem[] initContextMenuForMain(mapObject parent)
        {
            mapMenuItem[] m = new mapMenuItem[2];
            m[0] = new mapMenuItem();
            m[0].menutype = mapMenuItemTypes.Action;
            m[0].label = "Start Screen";
            m[0].showif = mapMenuItemShowTypes.always;
            m[0].menuactions = new mapAction[1];
            m[0].menuactions[0] = new mapAction();
            m[0].menuactions[0].action = mapActionTypes.ShowScreen;
            m[0].menuactions[0].actionstring = "StartScreen";
            m[1] = new mapMenuItem();
            m[1].menutype = mapMenuItemTypes.Action;
            m[1].label = "Setup Menu";
            m[1].showif = mapMenuItemShowTypes.always;
            m[1].menuactions = new mapAction[1];
            m[1].menuactions[0] = new mapAction();
            m[1].menuactions[0].action = mapActionTypes.ShowSetupMenu;
            if (parent != null)
            {
                m[0].setParentReferences(parent);
                m[1].setParentReferences(parent);
            }
            return m;
        }


        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool ret = false;
            if (reset)
            {
                this.wng = null;
                this.ignoredWarnings = null;
            }
            
            if (menuactions != null)
            {
                foreach (mapAction a in menuactions)
                {
                    ret |= a.Check(prefix, errors, reset);
                }
            }

            if (menurules != null)
            {
                foreach (mapMenuRule r in menurules)
                {
                    ret |= r.Check(prefix, errors, reset);
                }
            }

            ret |= mapProject.doCheckScript(this.beforeshowmenu, "", errors);

            if (menutype != mapMenuItemTypes.Separator)
            {
                if (this.project.localized)
                {
                    foreach (mapLanguageResource r in this.project.languages)
                    {
                        string lbl = this.getResourceString(this.label, r.id);
                        if (mapObject.IsEmpty(lbl))
                        {
                            ret |= this.addError(errors, new CheckError(144, prefix, this, "Menu item", "Empty menu label in lang " + r.id, CheckError.Types.Warning, ""));
                        }
                    }
                }
                else if (mapObject.IsEmpty(this.label))
                {
                    ret |= this.addError(errors, new CheckError(144, prefix, this, "Menu item", "Empty menu label", CheckError.Types.Warning, ""));
                }
            }
            return ret;
        }

        public override void DeleteMe()
        {
        }

        [XmlIgnore]
        public new mapProject parent
        {
            get
            {
                return (mapProject)this._parent;
            }
            set
            {
                this._parent = value;
            }
        }

        public override string ToString()
        {
            if (this.menutype == mapMenuItemTypes.Separator) return "Separator";
            else if (menuactions == null || menuactions.Length == 0)
            {
                string s = this.project.getResourceString(this.label);
                if (mapObject.IsEmpty(s)) return "Unnamed (No Actions)";
                else return s + " (No Actions)";
            }
            else
            {
                string s = "";
                bool first = true;
                foreach (mapAction a in menuactions)
                {
                    if (first == false) s = s + "/";
                    s = s + a.ToString();
                    first = false;
                }
                string lbl = this.project.getResourceString(label);
                if (mapObject.IsEmpty(this.res_label))
                {
                    lbl = "Unnamed";
                }
                return "Menu Item(" + lbl + ") in " + this.mParent.ToString() + "(" + s + ")";
            }
        }

        public override void getResourceStrings(List<string> resourceids, bool create)
        {
            this.label = addResourceString(resourceids, this.label, create);
            this.confirm = addResourceString(resourceids, this.confirm, create);
            if (this.menuactions != null)
            {
                foreach (mapAction a in this.menuactions)
                {
                    a.getResourceStrings(resourceids, create);
                }
            }
        }

        public override void removeResourceStrings(bool remove)
        {
            this.label = this.deleteResourceString(this.label, remove);
            this.confirm = this.deleteResourceString(this.confirm, remove);
            if (this.menuactions != null)
            {
                foreach (mapAction a in this.menuactions)
                {
                    a.removeResourceStrings(remove);
                }
            }
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
            if (this.menuactions != null)
            {
                foreach (mapAction a in this.menuactions)
                {
                    a.setParentReferences(this);
                }
                foreach (mapAction a in this.menuactions)
                {
                    a.setScriptTitles();
                }
            }
            if (this.menurules != null)
            {
                foreach (mapMenuRule r in this.menurules)
                {
                    r.setParentReferences(this);
                }
            }
            if (!mapObject.IsEmpty(this.beforeshowmenuscript))
            {
                this.beforeshowmenu = new mapScript(this.beforeshowmenuscript);
                this.beforeshowmenuscript = null;
            }
            if (this.beforeshowmenu != null)
            {
                if (this.beforeshowmenu.ScriptTitle == null)
                {
                    this.beforeshowmenu.ScriptTitle = this.mParent.ToString() + " " + this.id + " BeforeShowMenu";
                }
                this.beforeshowmenu.setParentReferences(this, "beforeshowmenu");
            }
            if (this.menutype != mapMenuItemTypes.Action && this.menutype != mapMenuItemTypes.Separator)
            {
                this.menutype = mapMenuItemTypes.Action;
            }
        }

        public override void getScripts(List<mapScript> scripts)
        {
            if (this.menuactions != null)
            {
                foreach (mapAction a in this.menuactions)
                {
                    a.getScripts(scripts);
                }
            }
            if (this.menurules != null)
            {
                foreach (mapMenuRule r in this.menurules)
                {
                    r.getScripts(scripts);
                }
            }
            mapObject.addScript(scripts, this.beforeshowmenu);
        }
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapMenuRule : mapObject
    {

        private mapMenuCondition[] menuconditionsField;

        private bool visibleField;

        private string wngField;


        public mapMenuRule()
        {
            this.visibleField = true;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("menucondition", IsNullable = false)]
        public mapMenuCondition[] menuconditions
        {
            get
            {
                return this.menuconditionsField;
            }
            set
            {
                if (this.project != null && this.menuconditionsField != value) this.project.dirty = true;
                this.menuconditionsField = value;
                this.notifyChange("menuconditionsField");
            }
        }

        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttribute]
        public bool visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                if (this.project != null && this.visibleField != value) this.project.dirty = true;
                this.visibleField = value;
                this.notifyChange("visibleField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng
        {
            get
            {
                return this.wngField;
            }
            set
            {
                if (this.project != null && this.wngField != value) this.project.dirty = true;
                this.wngField = value;
                this.notifyChange("wngField");
            }
        }

        public mapObject deepcopyArray(mapMenuRule menuitems)
        {
            mapMenuRule newsmr = new mapMenuRule();
            newsmr.menuconditions = mapArrays.DeepCopy<mapMenuCondition>(this.menuconditions);
            newsmr.visible = this.visible;
            return newsmr;
        }
        public override void DeleteMe()
        {
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool ret = false;
            if (reset)
            {
                this.wng = null;
                this.ignoredWarnings = null;
            }
            if (this.menuconditions != null)
            {
                foreach (mapMenuCondition m in this.menuconditions)
                {
                    ret |= m.Check(prefix, errors, reset);
                }
            }
            return ret;
        }

        public override void getResourceStrings(List<string> resourceids, bool create)
        {
            if (this.menuconditions != null)
            {
                foreach (mapMenuCondition m in this.menuconditions)
                {
                    m.getResourceStrings(resourceids, create);
                }
            }
        }

        public override void removeResourceStrings(bool remove)
        {
            if (this.menuconditions != null)
            {
                foreach (mapMenuCondition m in this.menuconditions)
                {
                    m.removeResourceStrings(remove);
                }
            }
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
            if (this.menuconditions != null)
            {
                foreach (mapMenuCondition m in this.menuconditions)
                {
                    m.setParentReferences(this);
                }
            }
        }

		public override string ToString(){
			return "Option Rule";
		}

    }




    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapMenuCondition : mapObject
    {

        private string fieldField;

        private string datasourceField;

        private string datatableField;

        private string valueField;

        private mapOperators operatorField;
		
		private string wngField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string field
        {
            get
            {
                return this.fieldField;
            }
            set
            {
                if (this.project != null && this.fieldField != value) this.project.dirty = true;
                this.fieldField = value;
                this.notifyChange("fieldField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string datasource
        {
            get
            {
                return this.datasourceField;
            }
            set
            {
                if (this.project != null && this.datasourceField != value) this.project.dirty = true;
                this.datasourceField = value;
                this.notifyChange("datasourceField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string datatable
        {
            get
            {
                return this.datatableField;
            }
            set
            {
                if (this.project != null && this.datatableField != value) this.project.dirty = true;
                this.datatableField = value;
                this.notifyChange("datatableField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                if (this.project != null && this.valueField != value) this.project.dirty = true;
                this.valueField = value;
                this.notifyChange("valueField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapOperators @operator
        {
            get
            {
                return this.operatorField;
            }
            set
            {
                if (this.project != null && this.operatorField != value) this.project.dirty = true;
                this.operatorField = value;
                this.notifyChange("operatorField");
            }
        }

		/// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
		public string wng {
			get {
				return this.wngField;
			}
			set {
				if (this.project != null && this.wngField != value) this.project.dirty = true;
				this.wngField = value;
                this.notifyChange("wngField");
			}
		}
        [XmlIgnore()]
        public string[] res_value
        {
            get
            {
                return getResourceStrings(this.value);
            }
            set
            {
                this.value = this.setResourceStrings(this.valueField, value);
            }
        }

        public mapMenuCondition deepcopyArray(mapMenuCondition menuitems)
        {
            mapMenuCondition newsmr = new mapMenuCondition();
            newsmr.datasource = this.datasource;
            newsmr.datatable = this.datatable;
            newsmr.field = this.field;
            newsmr.@operator = this.@operator;
            newsmr.value = project.copyResourceStrings(this.value);
            return newsmr;
        }

        public override void DeleteMe()
        {
            throw new Exception();
        }

        public override void setDefault()
        {
        }

        public override string getTableName()
        {
            return this.datatable;
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool ret = false;
            if (reset)
            {
                this.wng = null;
                this.ignoredWarnings = null;
            }
            if (this.datasource != null || this.datatable != null)
            {
                if (this.datatable != null)
                {
                    mapTable t = getApplication().metadata.findTable(this.datatable);
                    if (t == null)
                    {
                        ret |= this.addError(errors, new CheckError(132, prefix, this, "datatable not found " + this.datatable, "", CheckError.Types.Error, this.datatable));
                    }
                    else if (this.datasource == null)
                    {
                        ret |= this.addError(errors, new CheckError(133, prefix, this, "datasource not defined for field " + this.datasource + this.datasource, "", CheckError.Types.Warning, this.datasource));
                    }
                    else if (!t.IsFieldPresent(this.datasource))
                    {
                        ret |= (ret | this.addError(errors, new CheckError(147, prefix, this, "field not found in " + this.datatable, "", CheckError.Types.Error, this.datasource)));
                    }
                }
                else
                {
                    ret |= (ret | this.addError(errors, new CheckError(134, prefix, this, "datatable not defined for field " + this.datasource + this.datasource, "", CheckError.Types.Warning, this.datasource)));
                }
            }
            return ret;
        }

        [XmlIgnore]
        public new mapField parent
        {
            get
            {
                return (mapField)this._parent;
            }
            set
            {
                this._parent = value;
            }
        }


        public override string ToString()
        {
            return this.field + (this.@operator == mapOperators.none ? "" : mapHelpers.GetMapOperatorNameShort(this.@operator) + " " + (mapObject.IsEmpty(this.value) ? "" : this.value));
        }

        public override void getResourceStrings(List<string> resourceids, bool create)
        {
            this.value = addResourceString(resourceids, this.value, create);
        }

        public override void removeResourceStrings(bool remove)
        {
            this.value = this.deleteResourceString(this.value, remove);
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
        }
    }
}
