namespace Bravinix.ProjectObjectModel
{
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Bravinix.Utils;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    public class mapTab :  mapGuiObject, mapHasFields
    {       
        private mapColorsCType colorsField;
        
        private mapField tabtitleField;
        
        private mapFields fieldsField;
        
        private mapMenuItem[] menuitemsField;
        
        private string nameField;
        
        private bool activeField;
        
        private int sizeField;
        
        private string shortcutField;
        
        private string wngField;
        
        private bool visibleheaderField;
        
        private bool boldField;
                
        /// <remarks/>
        public mapColorsCType colors {
            get {
                return this.colorsField;
            }
            set {
                if ((project != null)) {
                    if ((this.colorsField != value)) {
                        project.dirty = true;
                    }
                }
                this.colorsField = value;
                this.notifyChange("colorsField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapField tabtitle
        {
            get
            {
                return this.tabtitleField;
            }
            set
            {
                if ((project != null))
                {
                    if ((this.tabtitleField != value))
                    {
                        project.dirty = true;
                    }
                }
                this.tabtitleField = value;
                this.notifyChange("tabtitleField");
            }
        }
        
        /// <remarks/>
        public mapFields fields {
            get {
                return this.fieldsField;
            }
            set {
                if ((project != null)) {
                    if ((this.fieldsField != value)) {
                        project.dirty = true;
                    }
                }
                this.fieldsField = value;
                this.notifyChange("fieldsField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapMenuItem[] menuitems {
            get {
                return this.menuitemsField;
            }
            set {
                if ((project != null)
                            && (this.menuitemsField != value))
                {
                    project.dirty = true;
                }
                this.menuitemsField = value;
                this.notifyChange("menuitemsField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("tab")]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((project != null)
                            && (this.nameField != value))
                {
                    project.dirty = true;
                }
                this.nameField = value;
                this.notifyChange("nameField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool active
        {
            get
            {
                return this.activeField;
            }
            set
            {
                if ((project != null)
                            && (this.activeField != value))
                {
                    project.dirty = true;
                }
                this.activeField = value;
                this.notifyChange("activeField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(70)]
        public int size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                if ((project != null)
                            && (this.sizeField != value))
                {
                    project.dirty = true;
                }
                this.sizeField = value;
                this.notifyChange("sizeField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortcut
        {
            get
            {
                return this.shortcutField;
            }
            set
            {
                if ((project != null)
                            && (this.shortcutField != value))
                {
                    project.dirty = true;
                }
                this.shortcutField = value;
                this.notifyChange("shortcutField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                if ((project != null)
                            && (this.wngField != value))
                {
                    project.dirty = true;
                }
                this.wngField = value;
                this.notifyChange("wngField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool visibleheader
        {
            get
            {
                return this.visibleheaderField;
            }
            set
            {
                if ((project != null)
                            && (this.visibleheaderField != value))
                {
                    project.dirty = true;
                }
                this.visibleheaderField = value;
                this.notifyChange("visibleheaderField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool bold
        {
            get
            {
                return this.boldField;
            }
            set
            {
                if ((project != null)
                            && (this.boldField != value))
                {
                    project.dirty = true;
                }
                this.boldField = value;
                this.notifyChange("boldField");
            }
        }

        [XmlIgnore()]
        public String res_name
        {
            get { return this.getResourceString(name); }

        }

        [XmlIgnore()]
        public String[] res_names
        {
            set { this.name = this.setResourceStrings(nameField,value); }
            get { return this.getResourceStrings(name); }
        }

        #region constructor
        
        public mapTab()
        {
            this.nameField = "tab";
            this.activeField = true;
            this.sizeField = 70;
            this.visibleheaderField = true;
            this.boldField = false;
        }
        #endregion


        public mapTab deepcopy(bool createNewId)
        {
            mapTab newm = new mapTab();

            newm.active = this.active;
            if (this.colors != null)
            {
                newm.colors = this.colors.deepcopy();
            }

            if (this.fields != null)
            {
                newm.fields = this.fields.deepcopy(createNewId);
            }
            newm.menuitems = mapArrays.DeepCopy(this.menuitems,createNewId);

            if (createNewId)
            {
                newm.name = this.project.copyResourceStrings(res_name + " Copy " + ((int)(new Random().NextDouble() * 10000)));
            }
            else
            {
                newm.name = this.project.copyResourceStrings(this.name);
            }
            newm.size = this.size;
            newm.bold = this.bold;
            newm.visibleheader = this.visibleheader;
            newm.shortcut = this.shortcut;
            if (this.tabtitle != null)
            {
                newm.tabtitle = this.tabtitle.deepcopy(createNewId);
            }
            return newm;
        }

        public override void DeleteMe()
        {
            this.parent.tab = mapArrays.RemoveItem(this.parent.tab,this);

            // reset tab colors...
            if (parent.tab.Length == 1)
            {
                parent.tab[0].BackColor  = parent.tab[0].mParent.getOption().BackColor;
                parent.tab[0].BorderColor = parent.tab[0].mParent.getOption().BorderColor;
                parent.tab[0].FocusColor = parent.tab[0].mParent.getOption().FocusColor;
                parent.tab[0].ForeColor = parent.tab[0].mParent.getOption().ForeColor;
            }

        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            /// see if there are any fields or grids...
            bool bad = false;
            
            if (reset)
            {
                this.wng = null;
                this.ignoredWarnings = null;
            }
            if (this.fields == null || this.fields.Items == null || this.fields.Items.Length == 0)
            {
                bad = this.addError(errors, new CheckError(152, prefix,this, "screen", "no grid or fields", CheckError.Types.Warning, null));
            }
            else
            {
                foreach (mapObject m in fields.Items)
                {
                    bad |= m.Check(prefix, errors,reset);
                }
            }

            if (this.tabtitle != null)
            {
                bad |= this.tabtitle.Check(prefix, errors, reset);
            }
            return bad;
        }

        [XmlIgnore]
        public mapTabs parent
        {
            get { return (mapTabs)this._parent; }
            set { this._parent = value; }
        }

        public override string ToString()
        {
            if (getOption().tabs.tab.Length == 1)
            {
                if (this.mParent != null)
                {
                    return this.mParent.ToString();
                }
                return "No tabs shown";
            }
           String ss = project.getResourceString(name);
            return "Tab#" + this.getArrayPosition(this.parent.tab) + (IsEmpty(ss) ? "" : ss);
        }

  

        [XmlIgnore()]
        public mapField[] Fields
        {
            get
            {
                List<mapField> c = new List<mapField>();
                if (fields == null || fields.Items == null) return c.ToArray();
                foreach (mapObject o in this.fields.Items)
                {
                    if (o is mapField)
                    {
                        mapField f = (mapField)o;
                        if (f.type == mapFieldType.panel)
                        {
                            f.addChildFields(c);
                        }
                        else
                        {
                            c.Add(f);
                        }
                    }
                
                }

                return c.ToArray();
            }
        }

        [XmlIgnore()]
        public mapField SubTitle
        {
            get { return tabtitle; }
            set { tabtitle = value; }
        }

   
        /// <summary>
        /// add the field names
        /// </summary>
        /// <param name="fieldnames"></param>
        public void addFieldNamesToList(List<String> fieldnames)
        {
            if (fields == null || fields.Items == null)
                return;
            for (int i = 0; i < this.fields.Items.Length; i++)
            {
                if (fields.Items[i] is mapField)
                {
                    mapField f = (mapField)fields.Items[i];
                    if (f.type == mapFieldType.panel)
                    {
                        f.addChildFieldIds(fieldnames);
                    }
                    else 
                     if (!IsEmpty(f.id))
                        fieldnames.Add(f.id);
                }
            }                        
        }

        /// <summary>
        /// add the fields
        /// </summary>
        /// <param name="fieldlist"></param>
        public void addFieldsToList(List<mapField> fieldlist)
        {
            if (fields == null || fields.Items == null)
                return;
            for (int i = 0; i < this.fields.Items.Length; i++)
            {
                if (fields.Items[i] is mapField)
                {
                    mapField f = (mapField)fields.Items[i];
                    if (f.type == mapFieldType.panel)
                    {
                        f.addChildFields(fieldlist);
                    }
                    if (IsEmpty(f.id)==false)
                        fieldlist.Add(f);
                }
            }            
        }

        public void addGridsToList(List<mapGrid> fieldlist)
        {
            if (fields == null || fields.Items == null)
                return;
            for (int i = 0; i < this.fields.Items.Length; i++)
            {
                if (fields.Items[i] is mapGrid)
                {
                    mapGrid f = (mapGrid)fields.Items[i];
                    if (IsEmpty(f.id) == false)
                        fieldlist.Add(f);
                }
            }
        }
        /// <summary>
        /// get the array of field names
        /// </summary>
        [XmlIgnore]
        public String[] FieldNames
        {
            get
            {
                List<String> fks = new List<String>();

                if (fields == null || fields.Items == null) return new String[0];
                for (int i = 0; i < this.fields.Items.Length; i++)
                {
                    if (fields.Items[i] is mapField)
                    {
                        mapField fff = (mapField)fields.Items[i];
                        if ( ! IsEmpty(fff.id)) 
                            fks.Add(fff.id);
                        if (fff.fields != null && fff.fields.Items != null)
                        {
                            for (int j = 0; j < fff.fields.Items.Length; j++)
                            {
                                if (fff.fields.Items[j] is mapField)
                                {
                                    mapField f = (mapField)fff.fields.Items[j];
                                    if (IsEmpty(f.id)==false)
                                        fks.Add(f.id);
                                }
                                
                            }
                        }
                    }
                }
                return fks.ToArray();
            }
        }

        public bool findFieldName(String field)
        {
            foreach (String s in this.FieldNames)
                if (s == field) return true;
            return false;
        }
        /// <summary>
        /// get the foreground color
        /// </summary>
        [XmlIgnore]
        public override mapColors ForeColor
        {
            get
            {
                if (this.colors == null || this.colors.forecolor == mapColors.Default)
                {
                    return ((mapGuiObject)this.mParent).ForeColor;
                }
                else
                    return this.colors.ForeColor;
            }
            set
            {
                this.ensureColors().setForeColorFromProperty(value, this.parent.ForeColor);
            }
        }

        [XmlIgnore]
        public override mapColors BackColor
        {
            get
            {
                if (this.colors == null || this.colors.backcolor == mapColors.Default)
                {
                    return ((mapGuiObject)this.mParent).BackColor;
                }
                else
                    return this.colors.BackColor;
            }
            set
            {
                this.ensureColors().setBackColorFromProperty(value, this.parent.BackColor);
            }
        }

        [XmlIgnore]
        public override mapColors BorderColor
        {
            get
            {
                if (this.colors == null || this.colors.bordercolor == mapColors.Default)
                {
                    return ((mapGuiObject)this.mParent).BorderColor;
                }
                else
                    return this.colors.BorderColor;
            }
            set
            {
                this.ensureColors().setBorderColorFromProperty(value);
            }
        }

        [XmlIgnore]
        public override mapColors FocusColor
        {
            get
            {
                if (this.colors == null || this.colors.focuscolor == mapColors.Default)
                {
                    return ((mapGuiObject)this.mParent).FocusColor;
                }
                else
                    return this.colors.FocusColor;
            }
            set
            {
                this.ensureColors().setFocusColorFromProperty(value);
            }
        }

        private mapColorsCType ensureColors()
        {
            if (this.colors == null)
            {
                this.colors = new mapColorsCType();
                this.colors.setParentReferences(this, project);
            }
            return this.colors;
        }

        #region resources
        public override void getResourceStrings(List<String> resourceids,bool create)
        {
            String res = this.addResourceString(resourceids,this.name,create);
            if (this.name != null && ! this.name.Equals(res))
            {
                this.name = res;
            }

            if (fields != null)
            {
                this.fields.getResourceStrings(resourceids,create);
            }
            if (tabtitle != null)
            {
                this.tabtitle.getResourceStrings(resourceids,create);
            }
            if (this.menuitems != null)
            {
                foreach (mapMenuItem mm in this.menuitems)
                {
                    mm.getResourceStrings(resourceids,create);
                }
            }
        }

        public override void removeResourceStrings(bool remove)
        {
            String res = this.deleteResourceString(this.name,remove);
            if (this.name != null && !this.name.Equals(res))
            {
                this.name = res;
            }

            if (fields != null)
            {
                this.fields.removeResourceStrings(remove);
            }
            if (tabtitle != null)
            {
                this.tabtitle.removeResourceStrings(remove);
            }
            if (this.menuitems != null)
            {
                foreach (mapMenuItem mm in this.menuitems)
                {
                    mm.removeResourceStrings(remove);
                }
            }
        }
        #endregion
        #region implement mapObject


        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
            if (this.fields != null)
            {
                this.fields.setParentReferences(this, project);
            }
            if (this.tabtitle != null)
            {
                this.tabtitle.setParentReferences(this, project);
                this.tabtitle.isSubTitle = true;
            }
            if (this.colors != null)
            {
                this.colors.setParentReferences(this, project);
            }
            if (this.menuitems != null)
            {
                foreach (mapMenuItem mm in this.menuitems)
                {
                    mm.setParentReferences(this, project);
                }
            }
        }
        public override void getScripts(List<mapScript> scripts)
        {
            /// first the menu items
            if (this.menuitems != null)
            {
                foreach (mapMenuItem mm in this.menuitems)
                {
                    mm.getScripts(scripts);
                }
            }
            if (this.fields != null && this.fields.Items != null)
            {
                foreach (mapObject mo in this.fields.Items)
                {
                    if (mo is mapGrid)
                    {
                        ((mapGrid)mo).getScripts(scripts);
                    }
                    else
                       ((mapField)mo).getScripts(scripts);
                }
            }
        }
        #endregion
    }
}
