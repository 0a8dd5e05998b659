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
    public class mapTabs : mapGuiObject, mapHasFields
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

        public int fontsize_int
        {
            get
            {
                if (this.fontsize == null || this.fontsize == "")
                    return Convert.ToInt32(Math.Round(9F * MapGlobal.BB_WM_fontscaling));
                return Convert.ToInt32(Math.Round(Convert.ToInt32(this.fontsize) * MapGlobal.BB_WM_fontscaling));
            }
        }

        public mapTabs()
        {
            this.fontsizeField = "10";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapHeader header
        {
            get
            {
                return this.headerField;
            }
            set
            {
                if ((this.project != null))
                {
                    if (((object)this.headerField != (object)value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.headerField = value;

                notifyChange("headerField");			
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapHeader footer
        {
            get
            {
                return this.footerField;
            }
            set
            {
                if ((this.project != null))
                {
                    if (((object)this.footerField != (object)value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.footerField = value;

                notifyChange("footerField");			
            }
        }
 
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tab")]
        public mapTab[] tab
        {
            get
            {
                return this.tabField;
            }
            set
            {
                if ((this.project != null))
                {
                    if ((this.tabField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.tabField = value;

                notifyChange("tabField");
            }
        }
 
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapAction[] onloadactions
        {
            get
            {
                return this.onloadactionsField;
            }
            set
            {
                if ((this.project != null))
                {
                    if ((this.onloadactionsField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.onloadactionsField = value;

                notifyChange("onloadactionsField");			
            }
        }
 
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapMenuItem[] menuitems
        {
            get
            {
                return this.menuitemsField;
            }
            set
            {
                if ((this.project != null))
                {
                    if ((this.menuitemsField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.menuitemsField = value;

                notifyChange("menuitemsField");			
            }
        }
 
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript onload
        {
            get
            {
                return this.onloadField;
            }
            set
            {
                if ((this.project != null))
                {
                    if (((object)this.onloadField != (object)value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.onloadField = value;

                notifyChange("onloadField");			
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onloadscript
        {
            get
            {
                return this.onloadscriptField;
            }
            set
            {
                if ((this.project != null))
                {
                    if ((this.onloadscriptField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.onloadscriptField = value;

                notifyChange("onloadscriptField");			
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        [System.ComponentModel.DefaultValueAttribute("10")]
        public string fontsize
        {
            get
            {
                return this.fontsizeField;
            }
            set
            {
                if ((this.project != null))
                {
                    if ((this.fontsizeField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.fontsizeField = value;

                notifyChange("fontsizeField");			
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

        public override void DeleteMe() {
            throw new Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset) {
            bool ok = false;
            
            if (reset) {
                wng = null;
                this.ignoredWarnings = null;
            }
            #region check unique field ids...
            HashSet<string> names = new HashSet<string>();
            List<string> duplicates = new List<string>();
            this.checkFieldIdsUnique(names, duplicates);
            if (duplicates.Count > 0) {
                String lists = "";
                foreach (string dup in duplicates) {
                    lists += dup + ",";
                }
                ok |= addError(errors, new CheckError(
                        168,
                        prefix
                        ,
                        this,
                        "duplicate field ids",
                        lists,
                        CheckError.Types.Error,
                        null
                    ));
            }
            #endregion
            if (this.onloadactions != null) {
                foreach (mapAction act in this.onloadactions) {
                    ok |= act.Check(prefix, errors, reset);
                }
            }
            if ((this.tab == null) || (this.tab.Length == 0)) {
                ok |= addError(errors, new CheckError(
                        165,
                        prefix
                        ,
                        this,
                        "tab",
                        "not set",
                        CheckError.Types.Error,
                        null
                    ));
            } else {
                foreach (mapTab menu in this.tab) {
                    ok |= menu.Check(prefix, errors, reset);
                }
            }
            ok |= mapProject.doCheckScript(this.onload,"",errors);
            if ( project.updradexsdversion && this.header == null) {
                this.header = project.createDefaultHeader(((mapOption)mParent).name);
                this.header.setParentReferences(this, project);
            }
            if (this.header != null) {
                ok |= this.header.Check(prefix, errors, reset);
            }
            if (this.footer != null) {
                ok |= this.footer.Check(prefix, errors, reset);
            }
            return ok;
        }

        public bool checkFieldIdUnique(string newid,mapField owner) {
            HashSet<string> names = new HashSet<string>();
            try {
                if (this.header != null && this.header.fields != null && this.header.fields.Items != null) {
                    if (!this.header.fields.checkFieldIdUnique(names, newid, owner)) {
                        return false;
                    }
                }
                if (this.footer != null && this.footer.fields != null && this.footer.fields.Items != null) {
                    if (!this.footer.fields.checkFieldIdUnique(names, newid, owner)) {
                        return false;
                    }
                }
                if (this.tab != null) {
                    foreach (mapTab mtab in this.tab) {
                        if (mtab.fields != null && mtab.fields.Items != null) {
                            if (!mtab.fields.checkFieldIdUnique(names, newid, owner)) {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception) {
                ErrorHandler.Debug("error in checkfieldidunique");
            }
            return true;
        }

        public mapField findFieldId (string fldid) {
            try {
                if (this.header != null && this.header.fields != null && this.header.fields.Items != null) {
                    foreach (System.Object obj in this.header.fields.Items) {
                        if (!(obj is mapGrid)) {
                            mapField field = ((mapField)obj).findFieldId(fldid);
                            if (field != null) {
                                return field;
                            }
                        }
                    }
                }
                if (this.footer != null && this.footer.fields != null && this.footer.fields.Items != null) {
                    foreach (System.Object obj in this.footer.fields.Items) {
                        if (!(obj is mapGrid)) {
                            mapField field = ((mapField)obj).findFieldId(fldid);
                            if (field != null) {
                                return field;
                            }
                        }
                    }
                }
                if (this.tab != null) {
                    foreach (mapTab mtab in this.tab) {
                        if (mtab.fields != null && mtab.fields.Items != null) {
                            foreach (System.Object obj in mtab.fields.Items) {
                                if (!(obj is mapGrid)) {
                                    mapField field = ((mapField)obj).findFieldId(fldid);
                                    if (field != null) {
                                        return field;
                                    }
                                }
                            }
                        }
                    }
                }

                return null;
            }
            catch (Exception) {
                ErrorHandler.Debug("error in checkfieldidunique");
            }
            return null;
         }
        public void findFieldIdInUse(string fldid, List<string> usedBy) {
            try {
                //checks constraints for reference to id
                if (this.header != null && this.header.fields != null && this.header.fields.Items != null) {
                    foreach (System.Object obj in this.header.fields.Items) {
                        if (!(obj is mapGrid) && ((mapField)obj).doesConstrainUseFieldId(fldid)) {
                            usedBy.Add(((mapField)obj).getId());
                        }
                    }
                }
                if (this.footer != null && this.footer.fields != null && this.footer.fields.Items != null) {
                    foreach (System.Object obj in this.footer.fields.Items) {
                        if (!(obj is mapGrid) && ((mapField)obj).doesConstrainUseFieldId(fldid)) {
                            usedBy.Add(((mapField)obj).getId());
                        }
                    }
                }
                if (this.tab != null) {
                    foreach (mapTab mtab in this.tab) {
                        if (mtab.fields != null && mtab.fields.Items != null) {
                            foreach (System.Object obj in mtab.fields.Items) {
                                if (!(obj is mapGrid) && ((mapField)obj).doesConstrainUseFieldId(fldid)) {
                                    usedBy.Add(((mapField)obj).getId());
                                }
                            }
                        }
                    }
                }
                return;
            }
            catch (Exception) {
                ErrorHandler.Debug("error in checkfieldidunique");
            }
            return;
        }

        public bool checkFieldIdsUnique(HashSet<string> names, List<string> duplicates) {
            try {
                if (this.header != null && this.header.fields != null && this.header.fields.Items != null) {
                    foreach (System.Object obj in this.header.fields.Items) {
                        if (obj is mapField) {
                            ((mapField)obj).checkFieldIdsUnique(names, duplicates);
                        }
                    }
                }
                if (this.footer != null && this.footer.fields != null && this.footer.fields.Items != null) {
                    foreach (System.Object obj in this.footer.fields.Items) {
                        if (obj is mapField) {
                            ((mapField)obj).checkFieldIdsUnique(names, duplicates);
                        }
                    }
                }
                if (this.tab != null) {
                    foreach (mapTab mtab in this.tab) {
                        if (mtab.fields != null && mtab.fields.Items != null) {
                            foreach (System.Object obj in mtab.fields.Items) {
                                if (obj is mapField) {
                                    ((mapField)obj).checkFieldIdsUnique(names, duplicates);
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception) {
                ErrorHandler.Debug("error in checkoptionidunique");
            }
            return true;
        }

        public bool checkFieldIdExists(string newid) {
            try {
                if (this.header != null && this.header.fields.Items != null) {
                    foreach (System.Object obj in this.header.fields.Items) {
                        if ((obj is mapField) && ((mapField)obj).checkIdExists(newid)) {
                            return true;
                        }
                    }
                }
                if (this.footer != null && this.footer.fields != null && this.footer.fields.Items != null) {
                    foreach (System.Object obj in this.footer.fields.Items) {
                        if ((obj is mapField) && ((mapField)obj).checkIdExists(newid)) {
                            return true;
                        }
                    }
                }
                if (this.tab != null) {
                    foreach (mapTab mtab in this.tab) {
                        if (mtab.fields != null && mtab.fields.Items != null) {
                            foreach (System.Object obj in mtab.fields.Items) {
                                if ((obj is mapField) && ((mapField)obj).checkIdExists(newid)) {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception) {
            }
            return false;
        }

        #region Parent

        [System.Xml.Serialization.XmlIgnore]
        public mapOption parent {
            get {
                return (mapOption)this._parent;
            }
            set {
                this._parent = value;
            }
        }

        #endregion

        public override string ToString() {
            return "Tabs " + parent.name;
        }

        #region Public String Methods

        [System.Xml.Serialization.XmlIgnore]
        public string[] FieldNames {
            get {
                if (this.tab == null) {
                    return new string[0];
                }
                List<string> names = new List<string>();
                foreach (mapTab tab in this.tab) {
                    tab.addFieldNamesToList(names);
                }
                if (this.header != null) {
                    this.header.addChildFieldIds(names);
                }
                return names.ToArray();
            }
        }

        #endregion

        #region Public Field Methods

        [System.Xml.Serialization.XmlIgnore]
        public mapField[] Fields {
            get {
                if (this.tab == null) {
                    return new mapField[0];
                }
                List<mapField> fieldlist = new List<mapField>();
                foreach (mapTab tab in this.tab) {
                    tab.addFieldsToList(fieldlist);
                }
                if (this.header != null) {
                    this.header.addChildFields(fieldlist);
                }
                if (this.footer != null) {
                    this.footer.addChildFields(fieldlist);
                }
                return fieldlist.ToArray();
            }
        } 

        #endregion

        #region Public Grid Methods

        [System.Xml.Serialization.XmlIgnore]
        public mapGrid[] Grids {
            get {
                if (this.tab == null) {
                    return new mapGrid[0];
                }
                List<mapGrid> gridlist = new List<mapGrid>();
                foreach (mapTab tab in this.tab) {
                    tab.addGridsToList(gridlist);
                }
                return gridlist.ToArray();
            }
        }

        #endregion

        #region Color Support Methods

        [XmlIgnore]
        public override mapColors ForeColor {
            get {
                return this.parent.ForeColor;
            }
            set {
            }
        }

        [XmlIgnore]
        public override mapColors BackColor {
            get {
                return this.parent.BackColor;
            }
            set {
            }
        }

        [XmlIgnore]
        public override mapColors BorderColor {
            get {
                return this.parent.BorderColor;
            }
            set {
            }
        }

        [XmlIgnore]
        public override mapColors FocusColor {
            get {
                return this.parent.FocusColor;
            }
            set {
            }
        }

        #endregion

        public override void getResourceStrings(List<string> resourceids, bool create) {
            if (this.tab != null) {
                foreach (mapTab item in this.tab) {
                    item.getResourceStrings(resourceids, create);
                }
            }
            if (this.header != null) {
                this.header.getResourceStrings(resourceids, create);
            }
            if (this.footer != null) {
                this.footer.getResourceStrings(resourceids, create);
            }
        }
        public override void removeResourceStrings(bool remove) {
            if (this.tab != null) {
                foreach (mapTab item in this.tab) {
                    item.removeResourceStrings(remove);
                }
            }
            if (this.header != null) {
                this.header.removeResourceStrings(remove);
            }
            if (this.footer != null) {
                this.footer.removeResourceStrings(remove);
            }
        }

        public override void setParentReferences(mapObject p, mapProject project) {
            this._parent = p;
            this.project = project;
            if (this.tab != null) {
                foreach (mapTab item in this.tab) {
                    item.setParentReferences(this,project);
                }
            }
            if (!mapObject.IsEmpty(this.onloadscript)) {
                this.onload = new mapScript(this.onloadscript);
                this.onloadscript = null;
            }
            if (this.onload != null) {
                if (this.onload.ScriptTitle == null) {
                    this.onload.ScriptTitle = this.ToString() + " Onload";
                }
                this.onload.setParentReferences(this, "onload");
            }
            if (this.onload != null) {
                mapAction action = new mapAction();
                action.action = mapActionTypes.Script;
                action.script = this.onload;
                this.onload = null;
                this.onloadactions = mapArrays.InsertAtEnd(this.onloadactions, action);
            }
            if (this.onloadactions != null) {
                foreach (mapAction item in this.onloadactions) {
                    item.setParentReferences(this,project);
                }
            }
            if (this.header != null) {
                this.header.setParentReferences(this,project);
            }
            if (this.footer != null) {
                this.footer.setParentReferences(this,project);
            }
        }

        public override void getScripts(List<mapScript> scripts) {
            if (this.tab != null) {
                foreach (mapTab item in this.tab) {
                    item.getScripts(scripts);
                }
            }
            if (this.onloadactions != null) {
                foreach ( mapAction action in this.onloadactions ) {
                    action.getScripts(scripts);
                }
            }
            if (this.header != null) {
                this.header.getScripts(scripts);
            }
            if (this.footer != null) {
                this.footer.getScripts(scripts);
            }
            addScript ( scripts, this.onload );
        }
     }
}
