using System;
using System.Collections.Generic;

namespace Bravinix.ProjectObjectModel {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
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
        
        /// <remarks/>
        public mapAction() {
            this.databindtypeField = mapDataBindType.none;
            this.actionField = mapActionTypes.NoAction;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript script {
            get {
                return this.scriptField;
            }
            set {
                if (((this.project != null) 
                            && (this.scriptField != value))) {
                    this.project.dirty = true;
                }
                this.scriptField = value;
                this.notifyChange("scriptField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string field {
            get {
                return this.fieldField;
            }
            set {
                if (((this.project != null) 
                            && (this.fieldField != value))) {
                    this.project.dirty = true;
                }
                this.fieldField = value;
                this.notifyChange("fieldField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string newvalue {
            get {
                return this.newvalueField;
            }
            set {
                if (((this.project != null) 
                            && (this.newvalueField != value))) {
                    this.project.dirty = true;
                }
                this.newvalueField = value;
                this.notifyChange("newvalueField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors backcolor {
            get {
                return this.backcolorField;
            }
            set {
                if (((this.project != null) 
                            && (this.backcolorField != value))) {
                    this.project.dirty = true;
                }
                this.backcolorField = value;
                this.notifyChange("backcolorField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool backcolorSpecified {
            get {
                return this.backcolorFieldSpecified;
            }
            set {
                if (((this.project != null) 
                            && (this.backcolorFieldSpecified != value))) {
                    this.project.dirty = true;
                }
                this.backcolorFieldSpecified = value;
                this.notifyChange("backcolorFieldSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors forecolor {
            get {
                return this.forecolorField;
            }
            set {
                if (((this.project != null) 
                            && (this.forecolorField != value))) {
                    this.project.dirty = true;
                }
                this.forecolorField = value;
                this.notifyChange("forecolorField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool forecolorSpecified {
            get {
                return this.forecolorFieldSpecified;
            }
            set {
                if (((this.project != null) 
                            && (this.forecolorFieldSpecified != value))) {
                    this.project.dirty = true;
                }
                this.forecolorFieldSpecified = value;
                this.notifyChange("forecolorFieldSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors focuscolor {
            get {
                return this.focuscolorField;
            }
            set {
                if (((this.project != null) 
                            && (this.focuscolorField != value))) {
                    this.project.dirty = true;
                }
                this.focuscolorField = value;
                this.notifyChange("focuscolorField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool focuscolorSpecified {
            get {
                return this.focuscolorFieldSpecified;
            }
            set {
                if (((this.project != null) 
                            && (this.focuscolorFieldSpecified != value))) {
                    this.project.dirty = true;
                }
                this.focuscolorFieldSpecified = value;
                this.notifyChange("focuscolorFieldSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @readonly {
            get {
                return this.readonlyField;
            }
            set {
                if (((this.project != null) 
                            && (this.readonlyField != value))) {
                    this.project.dirty = true;
                }
                this.readonlyField = value;
                this.notifyChange("readonlyField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool readonlySpecified {
            get {
                return this.readonlyFieldSpecified;
            }
            set {
                if (((this.project != null) 
                            && (this.readonlyFieldSpecified != value))) {
                    this.project.dirty = true;
                }
                this.readonlyFieldSpecified = value;
                this.notifyChange("readonlyFieldSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapDataBindType.none)]
        public mapDataBindType databindtype {
            get {
                return this.databindtypeField;
            }
            set {
                if (((this.project != null) 
                            && (this.databindtypeField != value))) {
                    this.project.dirty = true;
                }
                this.databindtypeField = value;
                this.notifyChange("databindtypeField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool visible {
            get {
                return this.visibleField;
            }
            set {
                if (((this.project != null) 
                            && (this.visibleField != value))) {
                    this.project.dirty = true;
                }
                this.visibleField = value;
                this.notifyChange("visibleField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool visibleSpecified {
            get {
                return this.visibleFieldSpecified;
            }
            set {
                if (((this.project != null) 
                            && (this.visibleFieldSpecified != value))) {
                    this.project.dirty = true;
                }
                this.visibleFieldSpecified = value;
                this.notifyChange("visibleFieldSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool hidefield {
            get {
                return this.hidefieldField;
            }
            set {
                if (((this.project != null) 
                            && (this.hidefieldField != value))) {
                    this.project.dirty = true;
                }
                this.hidefieldField = value;
                this.notifyChange("hidefieldField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hidefieldSpecified {
            get {
                return this.hidefieldFieldSpecified;
            }
            set {
                if (((this.project != null) 
                            && (this.hidefieldFieldSpecified != value))) {
                    this.project.dirty = true;
                }
                this.hidefieldFieldSpecified = value;
                this.notifyChange("hidefieldFieldSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapActionTypes.NoAction)]
        public mapActionTypes action {
            get {
                return this.actionField;
            }
            set {
                if (((this.project != null) 
                            && (this.actionField != value))) {
                    this.project.dirty = true;
                }
                this.actionField = value;
                this.notifyChange("actionField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string actionstring {
            get {
                return this.actionstringField;
            }
            set {
                if (((this.project != null) 
                            && (this.actionstringField != value))) {
                    this.project.dirty = true;
                }
                this.actionstringField = value;
                this.notifyChange("actionstringField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string confirm {
            get {
                return this.confirmField;
            }
            set {
                if (((this.project != null) 
                            && (this.confirmField != value))) {
                    this.project.dirty = true;
                }
                this.confirmField = value;
                this.notifyChange("confirmField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string validationstr {
            get {
                return this.validationstrField;
            }
            set {
                if (((this.project != null) 
                            && (this.validationstrField != value))) {
                    this.project.dirty = true;
                }
                this.validationstrField = value;
                this.notifyChange("validationstrField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                if (((this.project != null) 
                            && (this.wngField != value))) {
                    this.project.dirty = true;
                }
                this.wngField = value;
                this.notifyChange("wngField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string res_newvalue {
            get {
                return this.getResourceString(this.newvalue);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string[] res_newvalues {
            get {
                return this.getResourceStrings(this.newvalue);
            }
            set {
                this.newvalue = this.setResourceStrings(this.newvalueField, value);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string res_validationStr {
            get {
                return this.getResourceString(this.validationstr);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string[] res_validationStrs {
            get {
                return this.getResourceStrings(this.validationstr);
            }
            set {
                this.validationstr = this.setResourceStrings(this.validationstrField, value);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string res_actionstring {
            get {
                return this.getResourceString(this.actionstring);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string[] res_actionstrings {
            get {
                return this.getResourceStrings(this.actionstring);
            }
            set {
                this.actionstring = this.setResourceStrings(this.actionstringField, value);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string res_confirm {
            get {
                return this.getResourceString(this.confirm);
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string[] res_confirms {
            get {
                return this.getResourceStrings(this.confirm);
            }
            set {
                this.confirm = this.setResourceStrings(this.confirmField, value);
            }
        }

        public override mapObject deepcopyArray() {
            mapAction copy = new mapAction();
            copy.action = this.action;
            copy.actionstring = this.project.copyResourceStrings(this.actionstring);
            copy.backcolor = this.backcolor;
            copy.backcolorSpecified = this.backcolorSpecified;
            copy.confirm = this.project.copyResourceStrings(this.confirm);
            copy.databindtype = this.databindtype;
            copy.field = this.field;
            copy.focuscolor = this.focuscolor;
            copy.focuscolorSpecified = this.focuscolorSpecified;
            copy.forecolor = this.forecolor;
            copy.forecolorSpecified = this.forecolorSpecified;
            copy.hidefield = this.hidefield;
            copy.hidefieldSpecified = this.hidefieldSpecified;
            copy.validationstr = this.project.copyResourceStrings(this.validationstr);
            copy.newvalue = this.newvalue;
            copy.@readonly = this.@readonly;
            copy.readonlySpecified = this.readonlySpecified;
            if ((this.script != null)) {
                copy.script = this.script.deepcopy();
            }
            copy.visible = this.visible;
            copy.visibleSpecified = this.visibleSpecified;
            return copy;
        }

        public override void DeleteMe() {
            throw new Exception();
        }

        internal override bool Check(String prefix, List<CheckError> errors, bool reset) {

            bool hasErrors = false;
            if(reset){
                wng = null;
                ignoredWarnings = null;
            }

            if (action == (mapActionTypes.Synch)) {
                if (IsEmpty(actionstring)) {
                    hasErrors |= addError(errors, new CheckError(105, prefix, this, "no synch rule set", "not set", CheckError.Types.Error));
                }
                else if (!getApplication().FindRule(actionstring)) {
                    hasErrors |= addError(errors, new CheckError(106, prefix, this, "no synch rule not found " + actionstring, "not set", CheckError.Types.Error));
                }
            }
            else if (action == (mapActionTypes.ShowScreen)) {

                bool found;

                String formname1 = actionstring;
                if (formname1 == null) { errors.Add(new CheckError(202, prefix, this, "", "form not configure")); return hasErrors = true; }
                if (formname1.StartsWith("Form")) {
                    String formname = formname1.Substring(6);
                    mapOption[] forms = null;
                    if (this.mParent is mapApplication) {
                        forms = ((mapApplication)this.mParent).forms;
                    }else
                        forms = getGrid().forms;
                    found = false;
                    foreach (mapOption opt in forms) {
                        if (opt.id == formname) {
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        errors.Add(new CheckError(202, prefix, this, "", "form not found", CheckError.Types.Error, formname1));
                        hasErrors = true;
                    }
                }
                else if (formname1.StartsWith("GridForm")) {
                    int dip1 = formname1.Substring(10).IndexOf("::");
                    if (dip1 != -1) {
                        String gridName = formname1.Substring(10).Substring(0, dip1);
                        String formName = formname1.Substring(10).Substring(dip1 + 2);
                        mapGrid Grid = null;
                        found = false;
                        foreach (mapGrid Grid1 in getOption().GridObjects) {
                            if (Grid1.id == gridName) {
                                Grid = Grid1;
                                found = true;
                                break;
                            }
                        }
                        if (!found) {
                            errors.Add(new CheckError(203, prefix, this, "", "grid not found", CheckError.Types.Error, formname1));
                            hasErrors = true;
                        }
                        else {
                            found = false;
                            foreach (mapOption opt in Grid.forms) {
                                if (opt.id == formName) {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found) {
                                errors.Add(new CheckError(202, prefix, this, "", "form not found", CheckError.Types.Error, formname1));
                                hasErrors = true;
                            }
                        }
                    }
                }
                else if (formname1.StartsWith("Toplevel")) {
                    found = false;
                    String formname = formname1.Substring(10);
                    foreach (mapOption opt in getApplication().forms) {
                        if (opt.id == formname) {
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        errors.Add(new CheckError(202, prefix, this, "", "form not found", CheckError.Types.Error, formname1));
                        hasErrors = true;
                    }
                }
                else if (formname1.StartsWith("TopLevelGridForm")) {
                    String formpart = formname1.Substring(18);

                    int dip3 = formpart.IndexOf("::");
                    if (dip3 != -1) {
                        String formName = formpart.Substring(0, dip3);
                        String String2 = formpart.Substring(dip3 + 2);
                        found = false;
                        mapOption form = null;
                        foreach (mapOption opt in getApplication().forms) {
                            if (opt.id == formName) {
                                found = true;
                                form = opt;
                                break;
                            }
                        }
                        if (!found) {
                            errors.Add(new CheckError(202, prefix, this, "", "form not found", CheckError.Types.Error, formname1));
                            hasErrors = true;
                        }

                        int dip2 = String2.IndexOf("::");
                        if (dip2 != -1 && form != null) {
                            String gridId = String2.Substring(0, dip2);
                            String gridForm = String2.Substring(dip2 + 2);
                            found = false;
                            mapGrid grid = null;
                            foreach (mapGrid Grid1 in form.GridObjects) {
                                if (Grid1.id == gridId) {
                                    grid = Grid1;
                                    found = true;
                                    break;
                                }
                            }
                            if (!found) {
                                errors.Add(new CheckError(203, prefix, this, "", "grid not found", CheckError.Types.Error, formname1));
                                hasErrors = true;
                            }
                            else {
                                found = false;
                                foreach (mapOption opt in grid.forms) {
                                    if (opt.id == gridForm) {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found) {
                                    errors.Add(new CheckError(202, prefix, this, "", "form not found", CheckError.Types.Error, formname1));
                                    hasErrors = true;
                                }
                            }
                        }

                    }
                }
                else if (formname1.StartsWith("App")) {
                    int dip3 = formname1.Substring(5).IndexOf("::");
                    if (dip3 != -1) {
                        String appName = formname1.Substring(5).Substring(0, dip3);
                        String formId = formname1.Substring(5).Substring(dip3 + 2);
                        mapApplication app = null;
                        found = false;
                        foreach (mapApplication tapp in project.applications.application) {
                            if (tapp.name == appName) {
                                app = tapp;
                                found = true;
                                break;
                            }
                        }
                        if (!found) {
                            errors.Add(new CheckError(204, prefix, this, "", "app not found", CheckError.Types.Error, formname1));
                            hasErrors = true;
                        }
                        else {
                            found = false;

                            foreach (mapOption opt in app.forms) {
                                if (opt.id == formId) {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found) {
                                errors.Add(new CheckError(202, prefix, this, "", "form not found", CheckError.Types.Error, formname1));
                                hasErrors = true;
                            }
                        }

                    }
                }
            }
            else if (action == mapActionTypes.Image_Camera || action == mapActionTypes.Image_FromFile || action == mapActionTypes.Image_View || action == mapActionTypes.GPS_GetLocation || action == mapActionTypes.GPS_ShowLocation || action == mapActionTypes.ReadBarcode || action==mapActionTypes.OpenInBrowser) {
                bool found = false;
                mapTabs tabs = getMapTabs();
                if (tabs != null) {
                    mapField parentField = this.mParent.getField();
                    mapField[] fields = getMapTabs().Fields;
                    for (int i = 0; i < fields.Length; i++) {
                        if (fields[i] != null) {
                            mapField datafield = fields[i];
                            if (this.@field != null && (this.@field.Substring(this.@field.IndexOf(":") + 1) == datafield.id || (this.@field == "this" && datafield.id == parentField.id))) {
                                found = true;
                                switch(action){
                                    case mapActionTypes.Image_View:
                                    case mapActionTypes.Image_Camera:
                                    case mapActionTypes.Image_FromFile:
                                       if ( datafield.type != mapFieldType.image) {
                                            errors.Add(new CheckError(205, prefix, this._parent.mParent, datafield.id, "can not apply image action", CheckError.Types.Error));
                                            hasErrors = true;
                                        }
                                        break;
                                    case mapActionTypes.GPS_ShowLocation:
                                    case mapActionTypes.GPS_GetLocation:
                                       if ( datafield.type != mapFieldType.gpslocation && datafield.type!=mapFieldType.textbox && datafield.type!=mapFieldType.list) {
                                            errors.Add(new CheckError(205, prefix, this._parent.mParent, datafield.id, "can not apply GPS action", CheckError.Types.Error));
                                            hasErrors = true;
                                        }
                                        break;
                                    case mapActionTypes.ReadBarcode:
                                    case mapActionTypes.OpenInBrowser: 
                                        if (datafield.type != mapFieldType.textbox && datafield.type != mapFieldType.list) {
                                            errors.Add(new CheckError(205, prefix, this._parent.mParent, datafield.id, "can not apply Barcode action", CheckError.Types.Error));
                                            hasErrors = true;
                                        }
                                        break;
                                }
                                break;
                            }
                        }
                    }
                    if (!found) {
                        errors.Add(new CheckError(201, prefix, this, this._parent.mParent.ToString(), "field Id not configured in Menu Action", CheckError.Types.Error));
                        hasErrors = true;
                    }
                }
            }
            else if(action==mapActionTypes.Ring || action==mapActionTypes.Vibrate){
                int i;
                if (actionstring!=null && actionstring!="" && !Int32.TryParse(actionstring, out i)) {
                    errors.Add(new CheckError(206, prefix, this._parent.mParent, null, "invalid repeat interval for Ring or Vibrate actincan not apply Barcode action", CheckError.Types.Error));
                    hasErrors = true;
                }
            }

            return hasErrors;
        }



        private mapTabs getMapTabs() {

            mapObject parent = this._parent.mParent;
            if (parent is mapOption) {
                return parent.getTabs();
            }

            while (!(parent.mParent is mapTabs)) {
                if (parent.mParent == null) return null;
                parent = parent.mParent;
            }
            return (mapTabs)parent.mParent;
        }

        internal bool CheckField(String prefix, List<CheckError> errors, mapOperators parentOperator) {

            bool hasErrors = false;

            return hasErrors;
        }

        public override string ToString() {
            String pset = mapHelpers.FirstName(this.action);
            if (this.mParent == null) return pset;
            if (this.mParent is mapHasActions) {
                return pset + "Action#" + this.getArrayPosition(((mapHasActions)this.mParent).Actions) + (IsEmpty(this.field) ? "" : this.field);
            }
            if (this.mParent.mParent is mapHasActions) {
                return pset + "Action#" + this.getArrayPosition(((mapHasActions)this.mParent.mParent).Actions) + (IsEmpty(this.field) ? "" : this.field);
            }
            if (pset.Equals("HideRecord")) {
                return "Remove Record";
            }
            return pset;
        }

        public override void getResourceStrings(List<String> resourceids, bool create) {
            bool createResource = create;
            if (this.action == mapActionTypes.ShowScreen || this.action == mapActionTypes.Synch || this.action == mapActionTypes.Ring || this.action == mapActionTypes.Vibrate) {
                createResource = false;
            }
            this.actionstring = this.addResourceString(resourceids, this.actionstring, createResource);
            this.confirm = this.addResourceString(resourceids, this.confirm, create);
            this.newvalue = this.addResourceString(resourceids, this.newvalue, create);
        }

        public override void removeResourceStrings(bool remove) {
            this.actionstring = this.deleteResourceString(actionstring, remove);
            this.confirm = this.deleteResourceString(confirm, remove);
            this.newvalue = this.deleteResourceString(newvalue, remove);
        }

        public override void setParentReferences(mapObject p, mapProject project) {
            this._parent = p;
            this.project = project;
            if (this.script != null) {
                this.script.setParentReferences(this, "script");
            }
            if (this.action == mapActionTypes.Script && actionstring != null && actionstring != "") {
                this.script = new mapScript(actionstring);
                actionstring = null;
            }
            if (this.databindtype == mapDataBindType.find) {
                this.databindtype = mapDataBindType.none;
            }

        }

        internal void setScriptTitles() {
            if (this.script != null) {
                this.script.setParentReferences(this, "script");
                if (this.script.ScriptTitle == null) {
                    this.script.ScriptTitle = this.mParent.ToString() + " script";
                }
            }
        }

        public override void getScripts(List<mapScript> scripts) {
            if ((this.action == mapActionTypes.Script)) {
                if ((script != null)) {
                    addScript(scripts, script);
                }
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapScript : mapObject {
        
        private string scriptField;

        private string compiledField;
        
        private mapScriptType typeField;

        private mapScriptThreading bgField;

        private string titleField;

        private bool debugField;
        
        /// <remarks/>
        public mapScript() {
            this.typeField = mapScriptType.lua;
            this.bgField = mapScriptThreading.fore;
            this.debugField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string script {
            get {
                return this.scriptField;
            }
            set {
                if (((this.project != null) 
                            && (this.scriptField != value))) {
                    this.project.dirty = true;
                }
                this.scriptField = value;
                this.notifyChange("scriptField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string compiled {
            get {
                return this.compiledField;
            }
            set {
                if (((this.project != null) 
                            && (this.compiledField != value))) {
                    this.project.dirty = true;
                }
                this.compiledField = value;
                this.notifyChange("compiledField");
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(mapScriptType.lua)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapScriptType type {
            get {
                return this.typeField;
            }
            set {
                if (((this.project != null) 
                            && (this.typeField != value))) {
                    this.project.dirty = true;
                }
                this.typeField = value;
                this.notifyChange("typeField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapScriptThreading.fore)]
        public mapScriptThreading bg {
            get {
                return this.bgField;
            }
            set {
                if (((this.project != null) 
                            && (this.bgField != value))) {
                    this.project.dirty = true;
                }
                this.bgField = value;
                this.notifyChange("bgField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string title {
            get {
                return this.titleField;
            }
            set {
                if (((this.project != null) 
                            && (this.titleField != value))) {
                    this.project.dirty = true;
                }
                this.titleField = value;
                this.notifyChange("titleField");
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool debug {
            get {
                return this.debugField;
            }
            set {
                if (((this.project != null) 
                            && (this.debugField != value))) {
                    this.project.dirty = true;
                }
                this.debugField = value;
                this.notifyChange("debugField");
            }
        }

        public mapScript deepcopy() {
            mapScript script2 = new mapScript();
            script2.bg = this.bg;
            script2.debug = this.debug;
            script2.script = this.script;
            script2.ScriptTitle = this.ScriptTitle + " Copy " + ((int)(new Random().NextDouble() * 10000)).ToString();
            script2.type = this.type;
            return script2;
        }

        public override void DeleteMe() {
            throw new Exception();
        }

        internal override bool Check(String prefix, List<CheckError> errors, bool reset) {
            return false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public String ScriptTitle {
            get {
                return this.title;
            }
            set {
                this.title = value;
            }
        }


        [System.Xml.Serialization.XmlIgnore()]
        public bool changed;
        [System.Xml.Serialization.XmlIgnore()]
        public String propname;

        public override string ToString() {
            if (this.title != null) return this.title;
            if (this.ScriptTitle != null) return this.ScriptTitle;
            return this.GetHashCode().ToString();
        }

        public mapScript(String talrovik) {
            this.type = mapScriptType.talrovik;
            this.script = talrovik;
        }
        public void setscript(String script) {

           
            if (script == null || (script.ToString() == "" || (script.Length==1 && script.ToString()=="\n"))) {
                this.mParent.GetType().GetProperty(this.propname).SetValue(mParent, null, new object[0]);
            }
            else {
                this.script = script;
            }
        }

        public override void setParentReferences(mapObject p, mapProject project) {
            this._parent = p;
            this.project = project;
        }

        public void setParentReferences(mapObject p, String propname) {
            this.propname = propname;
            this.setParentReferences(p);
        }

    }

    public abstract class mapGuiObject : mapObject {

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual mapColors ForeColor {
            get {
                return MapGlobal.forecolor;
            }
            set {
             
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual mapColors BackColor {
            get {
                return MapGlobal.backcolor;
            }
            set {

            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual mapColors BorderColor {
            get {
                return MapGlobal.bordercolor;
            }
            set {

            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual mapColors FocusColor {
            get {
                return MapGlobal.focuscolor;
            }
            set {

            }
        }

    }
}
