using System.Xml.Serialization;
namespace Bravinix.ProjectObjectModel
{
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapFieldAction : mapObject, mapHasActions {
        
        private mapAction[] actionField;
        
        private mapAction[] elseactionField;
        
        private string valueField;
        
        private mapOperators operatorField;
        
        private string fieldField;
        
        private string wngField;
        
        [System.Xml.Serialization.XmlElementAttribute("action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapAction[] action {
            get {
                return this.actionField;
            }
            set {
                if (project != null && this.actionField != value) project.dirty = true;
                this.actionField = value;
                this.notifyChange("actionField");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("elseaction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapAction[] elseaction {
            get {
                return this.elseactionField;
            }
            set {
                if (project != null && this.elseactionField != value) project.dirty = true;
                this.elseactionField = value;
                this.notifyChange("elseactionField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                if (project != null && this.valueField != value) project.dirty = true;
                this.valueField = value;
                this.notifyChange("valueField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapOperators @operator {
            get {
                return this.operatorField;
            }
            set {
                if (project != null && this.operatorField != value) project.dirty = true;
                this.operatorField = value;
                this.notifyChange("operatorField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string @field {
            get {
                return this.fieldField;
            }
            set {
                if (project != null && this.fieldField != value) project.dirty = true;
                this.fieldField = value;
                this.notifyChange("fieldField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                if (project != null && this.wngField != value) project.dirty = true;
                this.wngField = value;
                this.notifyChange("wngField");
            }
        }
        
        
        [System.Xml.Serialization.XmlIgnore()]
        public string res_value {
            get {
                return getResourceString(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string[] res_values {
            get {
                return getResourceStrings(value);
            }
            set {
                this.value = setResourceStrings(valueField, value);
            }
        }
        
        public override mapObject deepcopyArray() {
            return new mapFieldAction {
                        action = mapArrays.DeepCopy(this.action),
                        elseaction = mapArrays.DeepCopy(this.elseaction),
                        field = this.field, 
                        @operator = this.@operator,
                        value = this.value};
        }
        
        public override void DeleteMe() {
            throw new System.Exception();
        }
        
        public override void setDefault() {
            this.@operator = mapOperators.eq;
            this.action = new mapAction[]{new mapAction()};
        }

        [System.Xml.Serialization.XmlIgnore()]
        public mapAction[] Actions
        {
            get
            {
                return action;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public mapField  parent
        {
            get
            {
                return (mapField)_parent;
            }
            set
            {
                _parent=value;
            }
        }

        internal override bool Check(string prefix, System.Collections.Generic.List<CheckError> errors, bool reset)  {
            bool result = false;
            if (reset) { this.wng = null;  this.ignoredWarnings = null; }
            if (action == null) {
                result |= addError(errors, new CheckError(130, prefix, this, "action","not set", CheckError.Types.Error));
            } else {
                foreach (var a in action) { 
                    result |= a.CheckField(prefix, errors, @operator);
                    result |= a.Check(prefix, errors, reset);
                }
            }
            if (@operator != mapOperators.always && Bravinix.Utils.Misc.IsEmpty(@field) && !(mParent is mapField)) {
                result |=  addError(errors, new CheckError(110, prefix, this, "operator set but no field","not set", CheckError.Types.Error));
            }
                
            if (@operator != mapOperators.always && 
                @operator != mapOperators.notempty && 
                @operator != mapOperators.empty && 
                Bravinix.Utils.Misc.IsEmpty (value)) {
                result |= addError(errors, new CheckError(131, prefix, this, "compare value","not set", CheckError.Types.Error));
            }


            return result;
        }

        public override string ToString() {
            return "Field Action:" + ((@operator==mapOperators.none) ? "" : ("Field Value " + mapHelpers.GetMapOperatorNameShort(@operator) + " " + (mapObject.IsEmpty(value) ? "" : value))) ; 
        }

        public override void getResourceStrings(System.Collections.Generic.List<string> resourceids, bool create) {
            string s;
            s = addResourceString(resourceids, value, create);
            if (value!=null && !value.Equals(s)) value = s;
            if (action!=null) {
                foreach (var a in action) a.getResourceStrings(resourceids, create);
            }

            if (elseaction!=null) {
                foreach (var a in elseaction) a.getResourceStrings(resourceids, create);
            }
        }

        public override void removeResourceStrings(bool remove) {
            string s;
            s = deleteResourceString(value, remove);
            if (value!=null && !value.Equals(s)) value = s;
            if (action!=null) {
                foreach (var a in action) a.removeResourceStrings(remove);
            }

            if (elseaction!=null) {
                foreach (var a in elseaction) a.removeResourceStrings(remove);
            }
        }

        public override void setParentReferences(mapObject p, mapProject project) {
            this._parent=p;
            this.project=project;
            if (action!=null) {
                foreach (var a in action) a.setParentReferences(this, project);
            }

            if (elseaction!=null) {
                foreach (var a in elseaction) a.setParentReferences(this, project);
            }
        }

        public override void getScripts(System.Collections.Generic.List<mapScript> scripts) {
            if (action!=null) {
                foreach (var a in action) a.getScripts(scripts);
            }

            if (elseaction!=null) {
                foreach (var a in elseaction) a.getScripts(scripts);
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapListValue : mapObject {
        
        private string dbnameField;
        
        private string textField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbname {
            get {
                return this.dbnameField;
            }
            set {
                if (project != null && this.dbnameField != value) project.dirty = true;
                this.dbnameField = value;
                this.notifyChange("dbnameField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string text {
            get {
                return this.textField;
            }
            set {
                if (project != null && this.textField != value) project.dirty = true;
                this.textField = value;
                this.notifyChange("textField");
            }
        }

        public override mapObject deepcopyArray() {
            return new mapListValue {dbname = this.dbname, text = this.text};
        }
        
        public override void DeleteMe() {
            throw new System.Exception();
        }

        internal override bool Check(string prefix, System.Collections.Generic.List<CheckError> errors, bool reset)  {
            return false;
        }

        public override void setParentReferences(mapObject p, mapProject project) {
            this.project=project;
            _parent=p;
        }
    
     }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapConstraint : mapObject {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string constraintFieldValue;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string startsWithField;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string startsWithValue;
        
        private string constraintfieldField;
        
        private string lookupfieldField;
        
        private string wngField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string constraintfield {
            get {
                return this.constraintfieldField;
            }
            set {
                if (project != null && this.constraintfieldField != value) project.dirty = true;
                this.constraintfieldField = value;
                this.notifyChange("constraintfieldField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lookupfield {
            get {
                return this.lookupfieldField;
            }
            set {
                if (project != null && this.lookupfieldField != value) project.dirty = true;
                this.lookupfieldField = value;
                this.notifyChange("lookupfieldField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                if (project != null && this.wngField != value) project.dirty = true;
                this.wngField = value;
                this.notifyChange("wngField");
            }
        }

        public override mapObject deepcopyArray() {
            return new mapConstraint {constraintfield = this.constraintfield, lookupfield = this.lookupfield};
        }
        
        public override void DeleteMe() {
        }
        
        internal override bool Check(string prefix, System.Collections.Generic.List<CheckError> errors, bool reset)  {
            bool result = false;
            if (reset) { this.wng = null;  this.ignoredWarnings = null; }
            if (Bravinix.Utils.Misc.IsEmpty(constraintfield)) {
                result |= addError(errors, new CheckError(115, prefix, this, "constraintfield","not set", CheckError.Types.Error));
            }

            if (Bravinix.Utils.Misc.IsEmpty(lookupfield)) {
                result |= addError(errors, new CheckError(116, prefix, this, "lookupfield","not set", CheckError.Types.Error));
            }

            if (!getOption().tabs.checkFieldIdExists(constraintfield)) {
                result |=  addError(errors, new CheckError(117, prefix, this, "constraintfield","field not found", CheckError.Types.Error, constraintfield));
            }

            if (!getApplication().FindLookupTableField(lookupfield)) {
                result |=  addError(errors, new CheckError(118, prefix, this, "lookupfield","field not found", CheckError.Types.Error, lookupfield));
            }

            return result;
        }

        [System.Xml.Serialization.XmlIgnore()]
        public mapField parent
        {
            get
            {
                return (mapField)_parent;
            }
            set
            {
                _parent=value;
            }
        }

        
        public override string ToString() {
            try {
                return "Field(" + constraintfield + ").Value=" + lookupfield;
            } catch (System.Exception) {
            }
            return "Constraint";
        }
        
        public override void setParentReferences(mapObject p, mapProject project) {
            _parent=p;
            this.project=project;
        }
    }
 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapFields : mapGuiObject { 
        
        public mapFields() {
            this.layoutField = mapGridLayout.vert;
        }
        
        private object[] itemsField;
        
        private mapGridLayout layoutField;
        
        private string wngField;
        
        [System.Xml.Serialization.XmlElementAttribute("field", typeof(mapField))]
        [System.Xml.Serialization.XmlElementAttribute("grid", typeof(mapGrid))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                if (project != null && this.itemsField != value) project.dirty = true;
                this.itemsField = value;
                this.notifyChange("itemsField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapGridLayout.vert)]
        public mapGridLayout layout {
            get {
                return this.layoutField;
            }
            set {
                if (project != null && this.layoutField != value) project.dirty = true;
                this.layoutField = value;
                this.notifyChange("layoutField");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                if (project != null && this.wngField != value) project.dirty = true;
                this.wngField = value;
                this.notifyChange("wngField");
            }
        }
            
        
        public mapFields deepcopy(bool createNewId) {
            int i = 0;
            
            
            mapFields mfs = new mapFields();
            if (Items!=null)
            {
                mfs.Items = new System.Object[Items.Length];
                foreach (var f in Items) {
                    if (f is mapField ) {
                        mfs.Items[i]= ((mapField)f).deepcopy(createNewId);
                    } else if (f is mapGrid) {
                        mfs.Items[i]= ((mapGrid)f).deepcopy(createNewId);
                    }
                    i++;
                }
            }
            mfs.layout = this.layout;
            return mfs;
        }
        
        public override void DeleteMe() {
            throw new System.Exception();
        }
        
        internal override bool Check(string prefix, System.Collections.Generic.List<CheckError> errors, bool reset)  {
            bool result = false;
            if (reset) { this.wng = null;  this.ignoredWarnings = null; }

            if (Items!=null)
            {
                foreach (mapObject o in Items) {
                    result |= o.Check(prefix, errors, reset);
                }
            }
            return result;
        }
        
        public bool checkFieldIdUnique(System.Collections.Generic.HashSet<string> names, string newid, mapField owner) {
            try {
                foreach (object t in Items) {
                    if (t is mapGrid) { 
                        if (((mapGrid)t).id == newid) return false;
                        names.Add(((mapGrid)t).id);
                    } else {
                        if (!(t is mapField) || ((mapField)t).checkIdExists(newid,owner, names))  return false;
                    }
                }
            } catch (System.Exception) {
                Bravinix.Utils.ErrorHandler.Debug("error in checkfieldidunique"); 
                return true;
            }
            return true;
        }
        
        public bool checkIdExists(string newid, mapField owner, System.Collections.Generic.HashSet<string> names) {
            try {
                if (Items!=null)
                {
                    foreach (object t in Items) {
                        if (t is mapGrid ) {
                            if (((mapGrid)t).id == newid) return true;
                        } else if (t is mapField) {
                            if (((mapField)t).checkIdExists(newid,owner, names)) return true;
                        }
                    }
                }
                return false;
                
            } catch (System.Exception) {
            }
            return false;
        }


        [System.Xml.Serialization.XmlIgnore()]
        public override mapColors ForeColor
        {
            get
            {
                return ((mapGuiObject)mParent).ForeColor;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override mapColors BackColor
        {
            get
            {
                return ((mapGuiObject)mParent).BackColor;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override mapColors BorderColor
        {
            get
            {
                return ((mapGuiObject)mParent).BorderColor;
            }
            set
            {
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override mapColors FocusColor
        {
            get
            {
                return ((mapGuiObject)mParent).FocusColor;
            }
            set
            {
            }
        }

        public override string ToString() {
            return "Fields";
        }

        public override void getResourceStrings( System.Collections.Generic.List<string> resourceids, bool create) {
            if (Items!=null)
            {
                foreach (var o in itemsField) {
                    ((mapObject)o).getResourceStrings(resourceids, create);
                }
            }
        }

        public override void removeResourceStrings(bool remove) {
            if (Items!=null)
            {
                foreach (var o in itemsField) {
                    ((mapObject)o).removeResourceStrings(remove);
                }
            }
        }

        public override void setParentReferences(mapObject p, mapProject project) {
            this._parent=p;
            this.project=project;
            if (Items!=null)
            {
                foreach (var o in itemsField) {
                    ((mapObject)o).setParentReferences(this,this.project);
                }
            }
        }

        public override void getScripts(System.Collections.Generic.List<mapScript> getScripts) {
            if (Items!=null)
            {
                foreach (var o in itemsField) {
                    ((mapObject)o).getScripts(getScripts);
                }
            }
        }
    }
}
