using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Bravinix.DBMetadata;
using Bravinix.Utils;

namespace Bravinix.ProjectObjectModel {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class mapApplication : mapObject {
    private mapMetaData metadataField;

    private mapOption[] formsField;

    private mapScript globalField;
    private mapScript timerField;

    private mapMenuItem[] contactmenuitemsField;

    private mapMenuItem[] calendarmenuitemsField;

    private mapMenuItem[] mapsmenuitemsField;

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

    public int timerscriptinterval_int {
        get {
            if (this.timerscriptinterval == null || this.timerscriptinterval == "")
                return 0;
            return Int32.Parse(this.timerscriptinterval);
        }
    }

    public mapApplication() {
        this.timerscriptintervalField = "0";
        this.logintypeField = mapAppLoginTypes.none;
        this.showsystemmenudefaultField = false;
    }
    
    /// <remarks/>
    public mapMetaData metadata {
        get {
            return this.metadataField;
        }
        set {
            if (project != null)
                if ((object)this.metadataField != value)
                    project.dirty = true;
            this.metadataField = value;
            notifyChange("metadataField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("forms", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public mapOption[] forms {
        get {
            return this.formsField;
        }
        set {
            if (project != null)
                if (this.formsField != value)
                    project.dirty = true;
            this.formsField = value;
            notifyChange("formsField");;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public mapScript global {
        get {
            return this.globalField;
        }
        set {
            if (project != null)
                if ((object)this.globalField != value)
                    project.dirty = true;
            this.globalField = value;
            notifyChange("globalField");;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public mapScript timer {
        get {
            return this.timerField;
        }
        set {
            if (project != null)
                if ((object)this.timerField != value)
                    project.dirty = true;
            this.timerField = value;
            notifyChange("timerField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public mapMenuItem[] contactmenuitems {
        get {
            return this.contactmenuitemsField;
        }
        set {
            if (project != null)
                if (this.contactmenuitemsField != value)
                    project.dirty = true;
            this.contactmenuitemsField = value;
            notifyChange("contactmenuitemsField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public mapMenuItem[] calendarmenuitems {
        get {
            return this.calendarmenuitemsField;
        }
        set {
            if (project != null)
                if (this.calendarmenuitemsField != value)
                    project.dirty = true;
            this.calendarmenuitemsField = value;
            notifyChange("calendarmenuitemsField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public mapMenuItem[] mapsmenuitems {
        get {
            return this.mapsmenuitemsField;
        }
        set {
            if (project != null)
                if (this.mapsmenuitemsField != value)
                    project.dirty = true;
            this.mapsmenuitemsField = value;
            notifyChange("mapsmenuitemsField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public mapAction[] incomingcallevent {
        get {
            return this.incomingcalleventField;
        }
        set {
            if (project != null)
                if (this.incomingcalleventField != value)
                    project.dirty = true;
            this.incomingcalleventField = value;
            notifyChange("incomingcalleventField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute("action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    public mapAction[] answeredcallevent {
        get {
            return this.answeredcalleventField;
        }
        set {
            if (project != null)
                if (this.answeredcalleventField != value)
                    project.dirty = true;
            this.answeredcalleventField = value;
            notifyChange("answeredcalleventField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute("action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    public mapAction[] mapsactionitems {
        get {
            return this.mapsactionitemsField;
        }
        set {
            if (project != null)
                if (this.mapsactionitemsField != value)
                    project.dirty = true;
            this.mapsactionitemsField = value;
            notifyChange("mapsactionitemsField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("pushactionlists", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public mapActionList[] pushactionlists {
        get {
            return this.pushactionlistsField;
        }
        set {
            if (project != null)
                if (this.pushactionlistsField != value)
                    project.dirty = true;
            this.pushactionlistsField = value;
            notifyChange("pushactionlistsField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
        get {
            return this.nameField;
        }
        set {
            if (project != null)
                if (this.nameField != value)
                    project.dirty = true;
            this.nameField = value;
            notifyChange("nameField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string initialscreen {
        get {
            return this.initialscreenField;
        }
        set {
            if (project != null)
                if (this.initialscreenField != value)
                    project.dirty = true;
            this.initialscreenField = value;
            notifyChange("initialscreenField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string globalscript {
        get {
            return this.globalscriptField;
        }
        set {
            if (project != null)
                if (this.globalscriptField != value)
                    project.dirty = true;
            this.globalscriptField = value;
            notifyChange("globalscriptField");;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string timerscript {
        get {
            return this.timerscriptField;
        }
        set {
            if (project != null)
                if (this.timerscriptField != value)
                    project.dirty = true;
            this.timerscriptField = value;
            notifyChange("timerscriptField");;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    [System.ComponentModel.DefaultValueAttribute("0")]
    public string timerscriptinterval {
        get {
            return this.timerscriptintervalField;
        }
        set {
            if (project != null)
                if (this.timerscriptintervalField != value)
                    project.dirty = true;
            this.timerscriptintervalField = value;
            notifyChange("timerscriptintervalField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string gpstable {
        get {
            return this.gpstableField;
        }
        set {
            if (project != null)
                if (this.gpstableField != value)
                    project.dirty = true;
            this.gpstableField = value;
            notifyChange("gpstableField");;
        }
    }
    
    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(mapAppLoginTypes.none)]
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public mapAppLoginTypes logintype {
        get {
            return this.logintypeField;
        }
        set {
            if (project != null)
                if (this.logintypeField != value)
                    project.dirty = true;
            this.logintypeField = value;
            notifyChange("logintypeField");;
        }
    }
    
    /// <remarks/>
    [System.ComponentModel.DefaultValueAttribute(false)]
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool showsystemmenudefault {
        get {
            return this.showsystemmenudefaultField;
        }
        set {
            if (project != null)
                if (this.showsystemmenudefaultField != value)
                    project.dirty = true;
            this.showsystemmenudefaultField = value;
            notifyChange("showsystemmenudefaultField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string wng {
        get {
            return this.wngField;
        }
        set {
            if (project != null)
                if (this.wngField != value)
                    project.dirty = true;
            this.wngField = value;
            notifyChange("wngField");;
        }
    }
 
    public List<mapScript> getScripts() {
        return null;
    }

    public bool checkOptionIdUnique(string newid, mapOption owner) {
        HashSet<string> uids = new HashSet<string>();
        try {
            if (owner != null && owner.getGrid() != null) { // check unique for grid
                if (owner.getGrid().forms == null) 
                    return true;
                foreach (mapOption opt in owner.getGrid().forms) {
                    if (opt.checkOptionIdExistsRecursive(newid, owner, uids))
                        return false;
                }
            }
            else {
                foreach (mapOption opt in forms) {
                    if (opt.checkOptionIdExistsRecursive(newid, owner, uids))
                        return false;
                }
            }
        }
        catch (Exception) {
            ErrorHandler.Debug("error in checkoptionidunique");
        }
        return true;
    }

    public bool findInitialScreen(string formId) {
        bool found = false;

        if (formId.StartsWith("Toplevel:")) {
            string toplevelid = formId.Substring(10);
            foreach (mapOption opt in getApplication().forms)
                if (opt.id == toplevelid) {
                    found = true;
                    break;
                }
            return found;
        }

        if (formId.StartsWith("TopLevelGridForm")) {
            string id = formId.Substring(18);
            int colon = id.IndexOf("::"); // toplevel grid form
            if (colon != -1) {
                found = false;
                string toplevelid = id.Substring(0, colon);
                string gridid = id.Substring(colon+2);
                mapOption owner = null;
                foreach (mapOption opt in getApplication().forms)
                    if (opt.id == toplevelid) {
                        found = true;
                        owner = opt;
                        break;
                    }
                if (!found)
                    return found;
                int colon2 = gridid.IndexOf("::"); // toplevel grid form
                if (colon2 != -1) {
                    found = false;
                    string gridid2 = gridid.Substring(0, colon2);
                    string optionid = gridid.Substring(colon2+2);
                    mapGrid grid = null;
                    foreach (mapGrid g in owner.GridObjects)
                        if (g.id == gridid2) {
                            grid = g;
                            found = true;
                            break;
                        }
                    if (!found)
                        return found;
                    found = false;
                    if (grid.forms == null)
                        return found;
                    foreach (mapOption opt in grid.forms)
                        if (opt.id == optionid) {
                            found = true;
                            break;
                        }
                    if (!found)
                        return found;
                }
            }
        }

        return found;
    }
    public string[] AvailableDbColNamesForTable(string tablename, bool includeJoins) {
        if (metadata != null) {
            mapTable tbl = metadata.findTable(tablename);
            if (tbl != null) {
                if (!includeJoins || tbl.joinedtables == null)
                    return tbl.getDbFieldNames();
                else {
                    List<string> lfields = new List<string>(tbl.getDbFieldNames());
                    tbl.AddAvailableJoinedTableCols(lfields, false);
                    return lfields.ToArray();
                }
            }
            else
                return new string[] { "no columns found" };
        }
        else {
            DBDatabase db = project.getDbDatabase();
            if (db != null)
                return db.getTableFieldNames(tablename, 
                    Utils.Misc.EnumToEnum<DBTable.DataTableLocation, mapTableLocation>(mapTableLocation.ServerSide), null, false);
        }
        return null;
    }

    public override void DeleteMe() {
        ((mapApplications)mParent).application = mapArrays.RemoveItem(((mapApplications)mParent).application, this);
    }
    internal override bool Check(string prefix, List<CheckError> errors, bool reset) {
        bool error = false;
        if (reset) {
            wng = null;
            ignoredWarnings = null;
        }
        if (forms == null || forms.Length == 0) {
            error |= addError(errors, new CheckError(107, prefix, this, "form", "not set", CheckError.Types.Error));
        }
        if (metadata == null) {
            error |= addError(errors, new CheckError(108, prefix, this, "metadata", "not set", CheckError.Types.Error));
        }
        else
            error |= metadata.Check(prefix, errors, reset);
        if (!checkOptionIdUnique("", null)) {
            error |= addError(errors, new CheckError(109, prefix, this, "option id not unique", "not set", CheckError.Types.Error));
        }
        if (forms != null)
            foreach (mapOption form in forms) {
                error |= form.Check(prefix, errors, reset);
            }

        if (initialscreen != null && initialscreen != "") {
            if (forms == null)
                error |= addError(errors, new CheckError(107, prefix, this, initialscreen.ToString(), "does not exist", CheckError.Types.Error));
            else {
                bool found = false;
                found = findInitialScreen(initialscreen.ToString());
                if (!found)
                    error |= addError(errors, new CheckError(107, prefix, this, initialscreen.ToString(), "does not exist", CheckError.Types.Error));
            }
        }

        if (gpstable != null && gpstable != "") {
            if (((mapApplications)mParent).application.Length > 1) {
                foreach (mapApplication app in ((mapApplications)mParent).application) {
                    if (!app.name.Equals(name) && app.gpstable != null && app.gpstable != "") {
                        error |= addError(errors, new CheckError(124, prefix, app, gpstable, "other gps tables exist", CheckError.Types.Warning));
                    }
                }
            }
        }
        
        return error;
    }

    internal bool FindLookuptable(string tblname) {
        if (metadata == null || metadata.secondarytables == null)
            return false;
        foreach (mapTable tb in metadata.secondarytables)
            if (tb.name == tblname)
                return true;
        return false;
    }

    public bool FindTableField(string tablename, string fldname) {
        if (metadata == null)
            return false;
        mapTable tb = metadata.findTable(tablename);
        if (tb == null)
            return false;
        if (fldname.IndexOf(".") != -1) {// ALS=Table.Fld + add joined table fields
            string[] parts = fldname.Split(new char[] { '.' });
            mapTable tb2;
            if (tablename == parts[0])
                tb2 = tb;
            else {
                tb2 = tb.FindJoinedTable(parts[0]);
                if (tb2 == null) 
                    return false;
            }
            return tb2.IsFieldPresent(parts[1]);
        }
        return false;
    }

    internal bool FindRule(string ruleName) {
        if (metadata == null || metadata.synchsettingslist == null)
            return false;
        return metadata.FindRule(ruleName);
    }
    internal bool FindLookupTableField(string fldname) {
        if (metadata == null || metadata.secondarytables == null)
            return false;
        string[] parts = fldname.Split(new char[] { '.' });
        string tablename = parts[0];
        if (parts.Length <= 1)
            return false;
        foreach (mapTable tb in metadata.secondarytables) {
            string fieldname = parts[1];
            if (tb.name == tablename) {
                if (tb.fields == null)
                    return false;
                foreach (mapTableField fld in tb.fields)
                    if (fld.name == fieldname)
                        return true;
                return false;
            }
        }
        return false;
    }

    internal bool FindSynch(string name) {
        if(metadata == null || metadata.synchsettingslist == null)
            return false;
        foreach (mapSynchPolicySettings rule in metadata.synchsettingslist) {
            if (rule.name == name)
                return true;
        }
        return false;
    }
    [XmlIgnore]
    public mapApplications parent {
        get { return (mapApplications)_parent; }
        set { _parent = value; }
    }
 
    public override string ToString() {
        return "Application " + (IsEmpty(name) ? "" : name);
    }
    public override void getResourceStrings(List<string> resourceids, bool create) {
        if(forms != null)
            foreach (mapOption item in forms) {
                item.getResourceStrings(resourceids, create);
            }
        if(contactmenuitems != null)
            foreach (mapMenuItem item in contactmenuitems) {
                item.getResourceStrings(resourceids, create);
            }
        if (calendarmenuitems != null)
            foreach (mapMenuItem item in calendarmenuitems) {
                item.getResourceStrings(resourceids, create);
            }
        if (mapsmenuitems != null)
            foreach (mapMenuItem item in mapsmenuitems) {
                item.getResourceStrings(resourceids, create);
            }
        if(incomingcallevent != null)
            foreach (mapAction item in incomingcallevent) {
                item.getResourceStrings(resourceids, create);
            }
        if (answeredcallevent != null)
            foreach (mapAction item in answeredcallevent) {
                item.getResourceStrings(resourceids, create);
            }
        if(metadataField != null)
            metadataField.getResourceStrings(resourceids, create);
    }

    public override void removeResourceStrings(bool remove) {
        if (forms != null)
            foreach (mapOption item in forms) {
                item.removeResourceStrings(remove);
            }
        if (contactmenuitems != null)
            foreach (mapMenuItem item in contactmenuitems) {
                item.removeResourceStrings(remove);
            }
        if (calendarmenuitems != null)
            foreach (mapMenuItem item in calendarmenuitems) {
                item.removeResourceStrings(remove);
            }
        if (mapsmenuitems != null)
            foreach (mapMenuItem item in mapsmenuitems) {
                item.removeResourceStrings(remove);
            }
        if (incomingcallevent != null)
            foreach (mapAction item in incomingcallevent) {
                item.removeResourceStrings(remove);
            }
        if (answeredcallevent != null)
            foreach (mapAction item in answeredcallevent) {
                item.removeResourceStrings(remove);
            }
        if (metadataField != null)
            metadataField.removeResourceStrings(remove);
    }

    public override void setParentReferences(mapObject p, mapProject project) {
        _parent = p;
        this.project = project;
        if (metadata != null)
            metadata.setParentReferences(this, project);
        if (forms != null)
            foreach (mapOption item in forms) {
                item.setParentReferences(this);
            }

        if (globalscript != null) {
            global = new mapScript(globalscript);
            globalscript = null;
        }
        if (global != null) {
            global.setParentReferences(this, "global");
            if (global.ScriptTitle == null)
                global.ScriptTitle = "Global Script";
        }

        if(!IsEmpty(timerscript)) {
            timer = new mapScript(timerscript);
            timerscript = null;
        }
        if (timer != null) {
            timer.setParentReferences(this, "timer");
            if (timer.ScriptTitle == null)
                timer.ScriptTitle = "Timer Script";
        }

        if (contactmenuitems != null)
            foreach (mapMenuItem item in contactmenuitems) {
                item.setParentReferences(this);
            }
        if (calendarmenuitems != null)
            foreach (mapMenuItem item in calendarmenuitems) {
                item.setParentReferences(this);
            }
        if (mapsmenuitems != null)
            foreach (mapMenuItem item in mapsmenuitems) {
                item.setParentReferences(this);
            }
        if (incomingcallevent != null)
            foreach (mapAction item in incomingcallevent) {
                item.setParentReferences(this);
            }
        if (answeredcallevent != null)
            foreach (mapAction item in answeredcallevent) {
                item.setParentReferences(this);
            }
        if (pushactionlists != null)
            foreach (mapActionList item in pushactionlists) {
                item.setParentReferences(this);
            }
    }
    public override void getScripts(List<mapScript> scripts) {
        if(metadata != null)
            metadata.getScripts(scripts);
        if(forms != null)
            foreach(mapOption opt in forms) {
                opt.getScripts(scripts);
            }
        addScript(scripts, global);
        addScript(scripts, timer);
    }
}

}
