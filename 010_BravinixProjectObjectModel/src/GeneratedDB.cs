using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bravinix.Utils;

namespace Bravinix.ProjectObjectModel
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapWhereclause : mapObject
    {
        private string sendrecordsField;

        private string updaterecordsField;

        private string insertrecordsField;

        private string recordsreceivedField;

        private string removerecordsField;

        private string recordsremovedField;

        private string deleterecordField;

        private string devicesnewrecordsField;

        private string wngField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sendrecords
        {
            get
            {
                return this.sendrecordsField;
            }
            set
            {
                if (project != null && sendrecordsField != value)
                {
                    project.dirty = true;
                }
                this.sendrecordsField = value;
                notifyChange("sendrecordsField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string updaterecords
        {
            get
            {
                return this.updaterecordsField;
            }
            set
            {
                if (project != null && updaterecordsField != value)
                {
                    project.dirty = true;
                }
                this.updaterecordsField = value;
                notifyChange("updaterecordsField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string insertrecords
        {
            get
            {
                return this.insertrecordsField;
            }
            set
            {
                if (project != null && insertrecordsField != value)
                {
                    project.dirty = true;
                }
                this.insertrecordsField = value;
                notifyChange("insertrecordsField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string recordsreceived
        {
            get
            {
                return this.recordsreceivedField;
            }
            set
            {
                if (project != null && recordsreceivedField != value)
                {
                    project.dirty = true;
                }
                this.recordsreceivedField = value;
                notifyChange("recordsreceivedField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string removerecords
        {
            get
            {
                return this.removerecordsField;
            }
            set
            {
                if (project != null && removerecordsField != value)
                {
                    project.dirty = true;
                }
                this.removerecordsField = value;
                notifyChange("removerecordsField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string recordsremoved
        {
            get
            {
                return this.recordsremovedField;
            }
            set
            {
                if (project != null && recordsremovedField != value)
                {
                    project.dirty = true;
                }
                this.recordsremovedField = value;
                notifyChange("recordsremovedField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deleterecord
        {
            get
            {
                return this.deleterecordField;
            }
            set
            {
                if (project != null && deleterecordField != value)
                {
                    project.dirty = true;
                }
                this.deleterecordField = value;
                notifyChange("deleterecordField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string devicesnewrecords
        {
            get
            {
                return this.devicesnewrecordsField;
            }
            set
            {
                if (project != null && devicesnewrecordsField != value)
                {
                    project.dirty = true;
                }
                this.devicesnewrecordsField = value;
                notifyChange("devicesnewrecordsField");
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
                if (project != null && wngField != value)
                {
                    project.dirty = true;
                }
                this.wngField = value;
                notifyChange("wngField");
            }
        }

        public override void DeleteMe()
        {
            throw new Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool hasErrors = false;

            if (reset) { wng = null; ignoredWarnings = null; }

            return hasErrors;
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this.project = project;
            _parent = p;
            if (project.upgradexsdversion3 && mapObject.IsEmpty(this.sendrecords))
            {
                this.sendrecords = "<%TABLESELECT%>";
            }
            if (project.upgradexsdversion32 && !mapObject.IsEmpty(this.sendrecords))
            {
                if (this.updaterecords == null)
                {
                    this.updaterecords = "<%TABLEUPDATE%>";
                }
                if (this.insertrecords == null)
                {
                    this.insertrecords = "<%TABLEINSERT%>";
                }
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapSynchCondition : mapObject
    {

        private string fieldField;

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
                if (project != null && fieldField != value)
                {
                    project.dirty = true;
                }
                this.fieldField = value;
                notifyChange("fieldField");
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
                if (project != null && valueField != value)
                {
                    project.dirty = true;
                }
                this.valueField = value;
                notifyChange("valueField");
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
                if (project != null && operatorField != value)
                {
                    project.dirty = true;
                }
                this.operatorField = value;
                notifyChange("operatorField");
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
                if (project != null && wngField != value)
                {
                    project.dirty = true;
                }
                this.wngField = value;
                notifyChange("wngField");
            }
        }

        public override void DeleteMe()
        {
            throw new Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool hasFailed = false;

            if (reset) { wng = null; ignoredWarnings = null; }

            if (Bravinix.Utils.Misc.IsEmpty(this.field) && this.@operator != mapOperators.always) hasFailed |= addError(errors, new CheckError(149, prefix, this, "field", "not set", CheckError.Types.Error, null));
            if (Bravinix.Utils.Misc.IsEmpty(this.value) && this.@operator != mapOperators.always && this.@operator != mapOperators.empty && this.@operator != mapOperators.notempty)
                hasFailed |= addError(errors, new CheckError(150, prefix, this, "value", "not set", CheckError.Types.Error, this.value));

            return hasFailed;
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            _parent = p;
            this.project = project;
        }

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapSynchPolicy : mapObject
    {

        private mapSynchCondition[] synchConditionsField;

        private mapWhereclause whereclauseField;

        private mapScript newrecordsField;

        private string nameField;

        private string synchronizeField;

        private bool deleteAfterField;

        private string notifyField;

        private bool vibrateField;

        private bool ringField;

        private bool popupField;

        private int repeatsecsField;

        private string newrecordscriptField;

        private bool fg_vibrateField;

        private bool fg_ringField;

        private bool fg_popupField;

        private bool includedField;

        private bool deleteallField;

        private int priorityField;

        private string popupstringField;

        private string wngField;

        private bool slowField;

        private bool notificationField;

        private string notificationTitleField;

        private string notificationMessageField;

        private bool notificationClearOnForegroundField;

        private bool notificationAutoRunField;

        private bool notifyOnNewField;

        private bool notifyOnUpdateField;

        private mapSynchTypes synchtypeField;

        /// <remarks/>
        public mapSynchPolicy()
        {
            this.deleteAfterField = true;
            this.vibrateField = true;
            this.ringField = true;
            this.popupField = true;
            this.repeatsecsField = 0;
            this.newrecordscriptField = "";
            this.fg_vibrateField = false;
            this.fg_ringField = false;
            this.fg_popupField = false;
            this.includedField = true;
            this.deleteallField = false;
            this.priorityField = 0;
            this.popupstringField = "";
            this.slowField = false;
            this.notificationField = false;
            this.notificationTitleField = "";
            this.notificationMessageField = "";
            this.notificationClearOnForegroundField = true;
            this.notificationAutoRunField = true;
            this.notifyOnNewField = true;
            this.notifyOnUpdateField = true;
            this.synchtypeField = mapSynchTypes.Standard;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("synchCondition", IsNullable = false)]
        public mapSynchCondition[] synchConditions
        {
            get
            {
                return this.synchConditionsField;
            }
            set
            {
                if (project != null && synchConditionsField != value)
                {
                    project.dirty = true;
                }
                this.synchConditionsField = value;
                notifyChange("synchConditionsField");
            }
        }

        /// <remarks/>
        public mapWhereclause whereclause
        {
            get
            {
                return this.whereclauseField;
            }
            set
            {
                if (project != null && !Object.ReferenceEquals(whereclauseField, value))
                {
                    project.dirty = true;
                }
                this.whereclauseField = value;
                notifyChange("whereclauseField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript newrecords
        {
            get
            {
                return this.newrecordsField;
            }
            set
            {
                if (project != null && !Object.ReferenceEquals(newrecordsField, value))
                {
                    project.dirty = true;
                }
                this.newrecordsField = value;
                notifyChange("newrecordsField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if (project != null && nameField != value)
                {
                    project.dirty = true;
                }
                this.nameField = value;
                notifyChange("nameField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "nonNegativeInteger")]
        public string synchronize
        {
            get
            {
                return this.synchronizeField;
            }
            set
            {
                if (project != null && synchronizeField != value)
                {
                    project.dirty = true;
                }
                this.synchronizeField = value;
                notifyChange("synchronizeField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool deleteAfter
        {
            get
            {
                return this.deleteAfterField;
            }
            set
            {
                if (project != null && deleteAfterField != value)
                {
                    project.dirty = true;
                }
                this.deleteAfterField = value;
                notifyChange("deleteAfterField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string notify
        {
            get
            {
                return this.notifyField;
            }
            set
            {
                if (project != null && notifyField != value)
                {
                    project.dirty = true;
                }
                this.notifyField = value;
                notifyChange("notifyField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool vibrate
        {
            get
            {
                return this.vibrateField;
            }
            set
            {
                if (project != null && vibrateField != value)
                {
                    project.dirty = true;
                }
                this.vibrateField = value;
                notifyChange("vibrateField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ring
        {
            get
            {
                return this.ringField;
            }
            set
            {
                if (project != null && ringField != value)
                {
                    project.dirty = true;
                }
                this.ringField = value;
                notifyChange("ringField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool popup
        {
            get
            {
                return this.popupField;
            }
            set
            {
                if (project != null && popupField != value)
                {
                    project.dirty = true;
                }
                this.popupField = value;
                notifyChange("popupField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int repeatsecs
        {
            get
            {
                return this.repeatsecsField;
            }
            set
            {
                if (project != null && repeatsecsField != value)
                {
                    project.dirty = true;
                }
                this.repeatsecsField = value;
                notifyChange("repeatsecsField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string newrecordscript
        {
            get
            {
                return this.newrecordscriptField;
            }
            set
            {
                if (project != null && newrecordscriptField != value)
                {
                    project.dirty = true;
                }
                this.newrecordscriptField = value;
                notifyChange("newrecordscriptField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool fg_vibrate
        {
            get
            {
                return this.fg_vibrateField;
            }
            set
            {
                if (project != null && fg_vibrateField != value)
                {
                    project.dirty = true;
                }
                this.fg_vibrateField = value;
                notifyChange("fg_vibrateField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool fg_ring
        {
            get
            {
                return this.fg_ringField;
            }
            set
            {
                if (project != null && fg_ringField != value)
                {
                    project.dirty = true;
                }
                this.fg_ringField = value;
                notifyChange("fg_ringField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool fg_popup
        {
            get
            {
                return this.fg_popupField;
            }
            set
            {
                if (project != null && fg_popupField != value)
                {
                    project.dirty = true;
                }
                this.fg_popupField = value;
                notifyChange("fg_popupField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool included
        {
            get
            {
                return this.includedField;
            }
            set
            {
                if (project != null && includedField != value)
                {
                    project.dirty = true;
                }
                this.includedField = value;
                notifyChange("includedField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool deleteall
        {
            get
            {
                return this.deleteallField;
            }
            set
            {
                if (project != null && deleteallField != value)
                {
                    project.dirty = true;
                }
                this.deleteallField = value;
                notifyChange("deleteallField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                if (project != null && priorityField != value)
                {
                    project.dirty = true;
                }
                this.priorityField = value;
                notifyChange("priorityField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string popupstring
        {
            get
            {
                return this.popupstringField;
            }
            set
            {
                if (project != null && popupstringField != value)
                {
                    project.dirty = true;
                }
                this.popupstringField = value;
                notifyChange("popupstringField");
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
                if (project != null && wngField != value)
                {
                    project.dirty = true;
                }
                this.wngField = value;
                notifyChange("wngField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool slow
        {
            get
            {
                return this.slowField;
            }
            set
            {
                if (project != null && slowField != value)
                {
                    project.dirty = true;
                }
                this.slowField = value;
                notifyChange("slowField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool notification
        {
            get
            {
                return this.notificationField;
            }
            set
            {
                if (project != null && notificationField != value)
                {
                    project.dirty = true;
                }
                this.notificationField = value;
                notifyChange("notificationField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string notificationTitle
        {
            get
            {
                return this.notificationTitleField;
            }
            set
            {
                if (project != null && notificationTitleField != value)
                {
                    project.dirty = true;
                }
                this.notificationTitleField = value;
                notifyChange("notificationTitleField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string notificationMessage
        {
            get
            {
                return this.notificationMessageField;
            }
            set
            {
                if (project != null && notificationMessageField != value)
                {
                    project.dirty = true;
                }
                this.notificationMessageField = value;
                notifyChange("notificationMessageField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool notificationClearOnForeground
        {
            get
            {
                return this.notificationClearOnForegroundField;
            }
            set
            {
                if (project != null && notificationClearOnForegroundField != value)
                {
                    project.dirty = true;
                }
                this.notificationClearOnForegroundField = value;
                notifyChange("notificationClearOnForegroundField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool notificationAutoRun
        {
            get
            {
                return this.notificationAutoRunField;
            }
            set
            {
                if (project != null && notificationAutoRunField != value)
                {
                    project.dirty = true;
                }
                this.notificationAutoRunField = value;
                notifyChange("notificationAutoRunField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool notifyOnNew
        {
            get
            {
                return this.notifyOnNewField;
            }
            set
            {
                if (project != null && notifyOnNewField != value)
                {
                    project.dirty = true;
                }
                this.notifyOnNewField = value;
                notifyChange("notifyOnNewField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool notifyOnUpdate
        {
            get
            {
                return this.notifyOnUpdateField;
            }
            set
            {
                if (project != null && notifyOnUpdateField != value)
                {
                    project.dirty = true;
                }
                this.notifyOnUpdateField = value;
                notifyChange("notifyOnUpdateField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapSynchTypes.Standard)]
        public mapSynchTypes synchtype
        {
            get
            {
                return this.synchtypeField;
            }
            set
            {
                if (project != null && synchtypeField != value)
                {
                    project.dirty = true;
                }
                this.synchtypeField = value;
                notifyChange("synchtypeField");
            }
        }

        public override void DeleteMe()
        {
            throw new Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool hasErrors = false;

            if (reset) { wng = null; ignoredWarnings = null; }

            if (synchConditions != null) foreach (mapSynchCondition sc in synchConditions) hasErrors |= sc.Check(prefix, errors, reset);

            if (((mapTable)this._parent).type == tableTypes.Secondary && included)
                if (whereclause == null) 
                    hasErrors |= addError(errors, new CheckError(151, prefix, this, "where clause", "not set", CheckError.Types.Warning, ""));
                else
                    hasErrors |= whereclause.Check(prefix, errors, reset);

            return hasErrors;
        }

        public void setWhereClause()
        {
            if (whereclause == null)
            {
                this.whereclause = new mapWhereclause();
                whereclause.setParentReferences(this, project);
            }
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            _parent = p;
            this.project = project;

            if (synchConditions != null)
                foreach (mapSynchCondition synchCond in synchConditions)
                    synchCond.setParentReferences(this, project);

            if (whereclause != null)
                whereclause.setParentReferences(this, project);

            if (synchronize == "") synchronize = null;
            mapSynchPolicySettings sync = getApplication().metadata.findSynchSettings(this.name);
            if (sync == null)
            {
                mapSynchPolicySettings synchsetting = new mapSynchPolicySettings();
                synchsetting.setParentReferences(this);

                synchsetting.name = name;
                mapMetaData md = getApplication().metadata;
                md.synchsettingslist = mapArrays.InsertAtEnd(md.synchsettingslist, synchsetting);
                sync = synchsetting;
            }

            if (synchronize != null)
            {
                sync.synchsecs = synchronize;
                synchronize = null;
            }

            if (!mapObject.IsEmpty(newrecordscript))
            {
                newrecords = new mapScript(newrecordscript);
                newrecordscript = null;
            }
            if (newrecords != null)
            {
                if (newrecords.ScriptTitle == null)
                {
                    newrecords.ScriptTitle = ToString() + " NewRecords";
                }

                newrecords.setParentReferences(this, "newrecords");
            }
        }

        public override void getScripts(List<mapScript> scripts)
        {
            addScript(scripts, newrecords);
        }

        public override string ToString()
        {
            if (!mapObject.IsEmpty(name)) return name;
            return "SynchPolicy" + getArrayPosition(((mapTable)mParent).synchPolicies);
        }

        public override void getResourceStrings(List<string> resourceids, bool create)
        {
            notificationMessage = addResourceString(resourceids, notificationMessage, create);
            notificationTitle = addResourceString(resourceids, notificationTitle, create);
        }

        public override void removeResourceStrings(bool remove)
        {
            notificationMessage = deleteResourceString(notificationMessage, remove);
            notificationTitle = deleteResourceString(notificationTitle, remove);
        }
    }
}
