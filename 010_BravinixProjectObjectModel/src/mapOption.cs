using System;
using System.ComponentModel;
using System.Xml;
using System.Collections.Generic;

using System.Xml.Serialization;

using System.Windows.Forms;

using Bravinix.Utils;

namespace Bravinix.ProjectObjectModel {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapOption : mapGuiObject
    {
        
        private mapColorsCType colorsField;
        
        private mapTabs tabsField;
        
        private mapMenuItem[] contextmenusField;
        
        private mapMenuItem[] escapemenusField;
        
        private string nameField;
        
        private string idField;
        
        private string wngField;
        
        /// <remarks/>
        public mapColorsCType colors {
            get {
                return this.colorsField;
            }
            set {
                if ((this.project != null)) {
                    if (((object)this.colorsField != (object)value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.colorsField = value;

                notifyChange("colorsField");
            }
        }
        
        /// <remarks/>
        public mapTabs tabs {
            get {
                return this.tabsField;
            }
            set {
                if ((this.project != null))
                {
                    if (((object)this.tabsField != (object)value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.tabsField = value;

                notifyChange("tabsField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapMenuItem[] contextmenus {
            get {
                return this.contextmenusField;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.contextmenusField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.contextmenusField = value;

                notifyChange("contextmenusField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapMenuItem[] escapemenus {
            get {
                return this.escapemenusField;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.escapemenusField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.escapemenusField = value;

                notifyChange("escapemenusField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.nameField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.nameField = value;

                notifyChange("nameField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.idField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.idField = value;

                notifyChange("idField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.wngField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.wngField = value;

                notifyChange("wngField");
            }
        }

        public override mapObject deepcopyArray(bool createNewId) {
            mapOption o = new mapOption();
            if (this.tabs != null) {
                o.tabs = new mapTabs();
                o.tabs.tab = new mapTab[this.tabs.tab.Length];
                int i = 0;
                foreach ( mapTab tab in this.tabs.tab ) {
                    o.tabs.tab[i++] = tab.deepcopy ( createNewId);
                }
            }
            if (this.colors != null) {
                o.colors = this.colors.deepcopy();
            }
            if ( this.contextmenus != null ) {
                o.contextmenus = mapArrays.DeepCopy(this.contextmenus, createNewId);
            }
            if ( this.escapemenus != null ) {
                o.escapemenus = mapArrays.DeepCopy(this.escapemenus, createNewId);
            }
            if (createNewId) {
                o.id = this.id + (int)(new Random().NextDouble() * 10000);
            } else {
                o.id = this.id;
            }
            o.name = o.id;


            if (tabs != null && tabs.header != null) {
                o.tabs.header = tabs.header.deepcopy(createNewId);
            }
            if (tabs != null && tabs.footer != null) {
                o.tabs.footer = tabs.footer.deepcopy(createNewId);
            }
            if (tabs != null && tabs.onloadactions != null) {
                o.tabs.onloadactions = mapArrays.DeepCopy(tabs.onloadactions);
            }
            if (colors != null) {
                o.colors = this.colors.deepcopy();
            }
            return o;
        }

        public static Random Random = new Random();

        public bool checkOptionIdExistsRecursive(string newid,mapOption owner,HashSet<string> names) {
            if (((object)owner == (object)this) && (this.id == newid)) {
                return true;
            }
            try {
                if (((object)owner != (object)this) && (newid == this.id)) {
                    return true;
                } else if (names.Contains(newid)) {
                    return true;
                } else {
                    names.Add(this.id);
                }
            }
            catch (Exception) {
            }
            return false;
        }


        public override void DeleteMe() {
            if (this.mParent is mapGrid) {
                this.gridparent.forms = mapArrays.RemoveItem(this.gridparent.forms, this);
            } else {
                this.appparent.forms = mapArrays.RemoveItem(this.appparent.forms, this);
            }
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset) {
            bool ok = false;
            
            if (reset) {
                wng = null;
                this.ignoredWarnings = null;
            }
            #region tabs null
            if (this.tabs == null) {
                ok |= addError(errors, new CheckError(
                        146,
                        prefix
                        ,
                        this,
                        "screen or tab",
                        "not set",
                        CheckError.Types.Error,
                        this.name
                    ));
            } else {
				ok |= this.tabs.Check(prefix,errors,reset);
            }
			#endregion
			#region escapemenus null
            if (this.escapemenus == null || this.escapemenus.Length == 0) {
                ok |= addError(errors, new CheckError(
                        166,
                        prefix
                        ,
                        this,
                        "escapemenu",
                        "not set",
                        CheckError.Types.Warning,
                        null
                        ));
            } else {
                foreach (mapMenuItem menuitem in this.escapemenus) {
                    ok |= menuitem.Check(prefix, errors, reset);
                }
			}
            #endregion	
            #region contextmenus null 
            if (this.contextmenus != null) {
                foreach (mapMenuItem menuitem in this.contextmenus) {
                    ok |= menuitem.Check(prefix, errors, reset);
                }
            }
            #endregion
            return ok;
        }

        [System.Xml.Serialization.XmlIgnore]
        private mapGrid gridparent {
            get {
                return (mapGrid)this._parent;
            }
            set {
                this._parent = value;
            }
        }
        private mapApplication appparent {
            get {
                return (mapApplication)this._parent;
            }
            set {
                this._parent = value;
            }
        }

        public override string ToString() {
            if (this.mParent is mapGrid) {
                return "Form #" + getArrayPosition(gridparent.forms) + (IsEmpty(id) ? "" : this.id);
            } else {
                return "Form #" + getArrayPosition(appparent.forms) + (IsEmpty(id) ? "" : this.id);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string[] FieldNames {
            get {
                if (this.tabs != null) {
                    return this.tabs.FieldNames;
                }
                return new string[0];
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public mapField[] FieldObjects {
            get {
                if (this.tabs != null) {
                    return this.tabs.Fields;
                }
                return new mapField[0];
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public mapGrid[] GridObjects {
            get {
                if (this.tabs != null) {
                    return this.tabs.Grids;
                }
                return new mapGrid[0];
            }
        }
        [XmlIgnore]
        public override mapColors ForeColor {
            get {
                if (this.colors != null) {
                    return this.colors.ForeColor;
                }
                return MapGlobal.forecolor;
            }
            set {
                mapColors old = this.ForeColor;
                if (colors == null) {
                    colors = new mapColorsCType();
                    colors.setParentReferences(this, project);
                }
                colors.setForeColorFromProperty(value, old);
            }
        }

        [XmlIgnore]
        public override mapColors BackColor {
            get {
                if (this.colors != null) {
                    return this.colors.BackColor;
                }
                return MapGlobal.backcolor;
            }
            set {
                mapColors old = this.BackColor;
                if (colors == null) {
                    colors = new mapColorsCType();
                    colors.setParentReferences(this, project);
                }
                colors.setBackColorFromProperty(value, old);
            }
        }

        [XmlIgnore]
        public override mapColors BorderColor {
            get {
                if (this.colors != null) {
                    return this.colors.BorderColor;
                }
                return MapGlobal.bordercolor;
            }
            set {
                if (colors == null) {
                    colors = new mapColorsCType();
                    colors.setParentReferences(this, project);
                }
                colors.setBorderColorFromProperty(value);
            }
        }

        [XmlIgnore]
        public override mapColors FocusColor {
            get {
                if (this.colors != null) {
                    return this.colors.FocusColor;
                }
                return MapGlobal.focuscolor;
            }
            set {
                if (colors == null) {
                    colors = new mapColorsCType();
                    colors.setParentReferences(this, project);
                }
                colors.setFocusColorFromProperty(value);
            }
        }
        public override void getResourceStrings(List<string> resourceids, bool create) {
            if (this.tabs != null) {
                this.tabs.getResourceStrings(resourceids, create);
            }
            if (this.contextmenus != null) {
                foreach (mapMenuItem item in this.contextmenus) {
                    item.getResourceStrings(resourceids, create);
                }
            }
            if (this.escapemenus != null) {
                foreach (mapMenuItem item in this.escapemenus) {
                    item.getResourceStrings(resourceids, create);
                }
            }
        }
        public override void removeResourceStrings(bool remove) {
            if (this.tabs != null) {
                this.tabs.removeResourceStrings(remove);
            }
            if (this.contextmenus != null) {
                foreach (mapMenuItem item in this.contextmenus) {
                    item.removeResourceStrings(remove);
                }
            }
            if (this.escapemenus != null) {
                foreach (mapMenuItem item in this.escapemenus) {
                    item.removeResourceStrings(remove);
                }
            }
        }
        public override void setParentReferences(mapObject p, mapProject project) {
            _parent = p;
            this.project = project;
            if (this.tabs != null) {
                if (this.tabs.menuitems != null) {
                    this.escapemenus = this.tabs.menuitems;
                    this.tabs.menuitems = null;
                }
                this.tabs.setParentReferences(this,project);
            }
            if (this.colors != null) {
                this.colors.setParentReferences(this,project);
            }
            if (this.contextmenus != null) {
                foreach (mapMenuItem item in this.contextmenus) {
                    item.setParentReferences(this,project);
                }
            }
            if (this.escapemenus != null) {
                foreach (mapMenuItem item in this.escapemenus) {
                    item.setParentReferences(this,project);
                }
            }
            if (this.id == null) {
                this.id = getDefaultOptionId ();
            }
        }

        public string getDefaultOptionId () {
            if (this.mParent is mapApplication) {
                this.id = this.name;
                return this.name + (int)(new Random().NextDouble() * 10000);
            } else if ( this.mParent is mapGrid) {
                mapGrid parent = (mapGrid)this.mParent;
                this.id = parent.table + "." + this.name + (int)(new Random().NextDouble() * 10000);
                return id;
            }
            return "Form";
        }

        public override void getScripts(List<mapScript> scripts) {
            if (this.escapemenus != null) {
                foreach (mapMenuItem item in this.escapemenus) {
                    item.getScripts(scripts);
                }
            }
            if (this.contextmenus != null) {
                foreach (mapMenuItem item in this.contextmenus) {
                    item.getScripts(scripts);
                }
            }
            if ( this.tabs != null ) {
                this.tabs.getScripts (scripts);
            }
        }
    }
}
