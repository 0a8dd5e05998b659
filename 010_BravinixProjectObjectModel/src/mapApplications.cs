using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Bravinix.ProjectObjectModel {

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class mapApplications : mapObject {
    
    private mapApplication[] applicationField;
    
    private mapStartScreen startscreenField;
    
    private string dummyField;
    
    private string wngField;
    
    [System.Xml.Serialization.XmlElementAttribute("application")]
    public mapApplication[] application {
        get {
            return this.applicationField;
        }
        set {
            if (project != null)
                if (this.applicationField != value)
                    project.dirty = true;
            this.applicationField = value;
            notifyChange("applicationField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public mapStartScreen startscreen {
        get {
            return this.startscreenField;
        }
        set {
            if (project != null)
                if ((object)this.startscreenField != value)
                    project.dirty = true;
            this.startscreenField = value;
            notifyChange("startscreenField");;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string dummy {
        get {
            return this.dummyField;
        }
        set {
            if (project != null)
                if (this.dummyField != value)
                    project.dirty = true;
            this.dummyField = value;
            notifyChange("dummyField");;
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
 
    public override void DeleteMe() {
        throw new System.Exception();
    }
    internal override bool Check(string prefix, List<CheckError> errors, bool reset) {
        bool error = false;
        if (reset) {
            wng = null;
            ignoredWarnings = null;
        }

        if (application == null) {
            error |= addError(errors, new CheckError(114, prefix, this, "application", "not set", CheckError.Types.Error));
        }
        else
            foreach (mapApplication app in application)
                error |= app.Check(prefix, errors, reset);

        if (startscreen != null && startscreen.html != null) {
            if (project.localized) {
                foreach (mapLanguageResource langres in project.languages) {
                    checkAppsInHtml(project.getResourceString(startscreen.html, langres.id), ref error, errors, prefix);
                }
            }
            else {
                checkAppsInHtml(startscreen.html, ref error, errors, prefix);
            }
        }

        return error;
    }

    private void checkAppsInHtml(string html, ref bool error, List<CheckError> errors, string prefix) {
        int i = -1;
        while (html != null && (i = html.IndexOf("\"app-", i + 1)) != -1) {
            try {
                int i2 = html.IndexOf("\"", i + 1);
                string appname = html.Substring(i + 5, i2 - i - 5);
                bool found = false;
                foreach (mapApplication app in application) {
                    if (app.name == appname) {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    error |= addError(errors, new CheckError(111, prefix, this, "application " + appname, "not found in startscreen", CheckError.Types.Error));
            }
            catch (Exception) {
                break;
            }
        }
    }
    [XmlIgnore]
    public mapProject parent {
        get { return (mapProject)_parent; }
        set { _parent = value; }
    }
 
    public override string ToString() {
        return "Applications " + mapHelpers.ArrayLengthString(application);
    }
    public override void getResourceStrings(List<string> resourceids, bool create) {
        if(application != null)
            foreach (mapApplication item in application) {
                item.getResourceStrings(resourceids, create);
            }
        if (startscreen != null)
            startscreen.getResourceStrings(resourceids, create);
    }

    public override void removeResourceStrings(bool remove) {
        if(application != null)
            foreach (mapApplication item in application) {
                item.removeResourceStrings(remove);
            }
        if (startscreen != null)
            startscreen.removeResourceStrings(remove);
    }

    public override void setParentReferences(mapObject p, mapProject project) {
        _parent = p;
        this.project = project;
        if (application != null)
            foreach (mapApplication item in application) {
                item.setParentReferences(this, project);
            }
        if (startscreen != null)
            startscreen.setParentReferences(this, project);
    }
}

}
