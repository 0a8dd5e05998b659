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
    public class mapHeader : mapGuiObject
    {

        private mapFields fieldsField;

        private bool useparentField;

        private mapColors backcolorField;

        private bool backcolorFieldSpecified;

        private string heightField;

        private string shortcutField;

        private string wngField;

        public mapHeader() {
            this.useparentField = false;
            this.heightField = "0";
        }

        /// <remarks/>
        public mapFields fields {
            get {
                return this.fieldsField;
            }
            set {
                if ((this.project != null))
                {
                    if (((object)this.fieldsField != (object)value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.fieldsField = value;

                notifyChange("fieldsField");			
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool useparent {
            get {
                return this.useparentField;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.useparentField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.useparentField = value;

                notifyChange("useparentField");			
            }
        }
 
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors backcolor {
            get {
                return this.backcolorField;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.backcolorField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.backcolorField = value;

                notifyChange("backcolorField");			
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool backcolorSpecified {
            get {
                return this.backcolorFieldSpecified;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.backcolorFieldSpecified != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.backcolorFieldSpecified = value;

                notifyChange("backcolorFieldSpecified");			
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string height {
            get {
                return this.heightField;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.heightField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.heightField = value;

                notifyChange("heightField");			
            }
        }
 
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortcut {
            get {
                return this.shortcutField;
            }
            set {
                if ((this.project != null))
                {
                    if ((this.shortcutField != value))
                    {
                        this.project.dirty = true;
                    }
                }
                this.shortcutField = value;

                notifyChange("shortcutField");			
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

        public void setBackcolorFieldSpecified(bool val) {
            this.backcolorFieldSpecified = true;
        }

        public mapHeader deepcopy (bool createNewId) {
            mapHeader obj = new mapHeader ();
            obj.BackColor = this.BackColor;
            if (this.fields != null) {
                obj.fields = this.fields.deepcopy(createNewId);
            }
            obj.height = this.height;
            obj.useparent = this.useparent;
            return obj;
        }
        public override void DeleteMe() {
            throw new Exception();
        }
        internal override bool Check ( string prefix, List<CheckError> errors, bool reset) {
            bool ok = false;
            
            if (reset) {
                wng = null;
                this.ignoredWarnings = null;
            }
            if (this.useparent) {
				if ((this.getOption().mParent is mapApplication)) {
                    this.useparent = false;
				} else if ( this.getOption().mParent.getOption().tabs.header == null ) {
					this.useparent = false;
				}
			}

            if (this.fields != null) {
                ok |= this.fields.Check(errors, reset);
            }

            return ok;
        }

        public bool checkFieldIdUnique(string newid,mapField owner) {
            HashSet<string> names = new HashSet<string>();
            try {
                if (this.fields != null && this.fields.Items != null) {
                    if (this.fields.checkFieldIdUnique(names,newid,owner)) {
                        return true;
                    } else {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception) {
                ErrorHandler.Debug("error in checkfieldidunique");
            }
            return true;
         }

        private mapColorsCType defcolors;

        [XmlIgnore]
        public mapColorsCType Colors {
            get { return defcolors; }
            set { defcolors = value; }
        }

        public int height_int {
            get {
                if (this.height == null || this.height == "")
                    return 0;
                return Int32.Parse(this.height);
            }
        }

        #region Color Support Methods

        [XmlIgnore]
        public override mapColors BackColor {
            get {
                if ( this.backcolorSpecified ) {
                    return this.backcolor;
                } else {
                    if (this._parent is mapGuiObject) {
                        return ((mapGuiObject)this.mParent).BackColor;
                    }
                    return MapGlobal.backcolor;
                }
            }
            set {
                if (this._parent is mapGuiObject) {
                    if (value == ((mapGuiObject)this._parent).BackColor) {
                        this.backcolorSpecified = false;
                    } else {
                        this.backcolorSpecified = true;
                        this.backcolor = value;
                    }
                    return;
                }
				
				if ( value == MapGlobal.backcolor ) {
						this.backcolorSpecified = false;
                        return;
				}
					
				this.backcolorSpecified = true;
				this.backcolor = value;
            }
        }

        #endregion

        public override string ToString() {
            mapOption op = this.mParent.getOption();
            if (op.tabs.header == this) {
                return "Header";
            }
            return "Footer";
        }

        public override void getResourceStrings(List<string> resourceids, bool create) {
            if (this.fields != null) {
                this.fields.getResourceStrings(resourceids, create);
            }
        }
        public override void removeResourceStrings(bool remove) {
            if (this.fields != null) {
                this.fields.removeResourceStrings(remove);
            }
        }

        public override void setParentReferences(mapObject p, mapProject project) {
            _parent = p;
            this.project = project;
            if (this.fields != null) {
                this.fields.setParentReferences(this,project);
            }
        }

        public override void getScripts(List<mapScript> getScripts) {
            if (this.fields != null) {
                this.fields.getScripts(getScripts);
            }
        }

        #region Public String Support Methods
        public void addChildFieldIds(List<string> fieldnames) {
            if (this.fields == null || this.fields.Items == null) {
                return;
            }
            for (int x = 0; x < this.fields.Items.Length; x++) {
                if (this.fields.Items[x] is mapField) {
                    mapField field = (mapField)this.fields.Items[x];
                    if (field.type == mapFieldType.panel) {
                        //have to grab child and get its fields
                        field.addChildFieldIds(fieldnames);
                    } else {
                        if (!mapObject.IsEmpty(field.id)) {
                            fieldnames.Add(field.id);
                        }
                    }
                }
            }
        }

        #endregion

        #region Public Field Support Methods

        public void addChildFields(List<mapField> fieldlist) {
            if (this.fields == null || this.fields.Items == null) {
                return;
            }
            for ( int x = 0; x < this.fields.Items.Length; x++ ) {
                if (this.fields.Items[x] is mapField) {
                    mapField field = (mapField)this.fields.Items[x];
                    if (field.type == mapFieldType.panel) {
					    //have to grab child and get its fields
                        field.addChildFields(fieldlist);
                    } else {
                        if (!mapObject.IsEmpty(field.id)) {
                            fieldlist.Add(field);
                        }
                    }
                }
            }
        }

        #endregion
   }
}
