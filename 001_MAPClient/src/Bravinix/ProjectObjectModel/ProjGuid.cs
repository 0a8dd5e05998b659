using System;

namespace Bravinix.ProjectObjectModel
{
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class mapSynchPolicy
    {

        long lastSynchTime;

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

        public bool getNotifyDelete()
        {
            return whereclause != null && whereclause.recordsremoved != null && whereclause.recordsremoved != "";
        }

        public long LastSynchTime
        {
            get
            {
                return lastSynchTime;
            }
            set
            {
                lastSynchTime = value;
            }
        }

        public int synchronizeLong
        {
            get
            {
                if (synchronizeField == null || synchronizeField == "")
                {
                    return 0;
                }
                else
                {
                    try
                    {
                        return int.Parse(synchronizeField);
                    }
                    catch (Exception ex)
                    {
                        return 0;
                    }
                }

            }
        }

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

        [System.Xml.Serialization.XmlArrayItemAttribute("synchCondition", IsNullable = false)]
        public mapSynchCondition[] synchConditions
        {
            get
            {
                return synchConditionsField;
            }
            set
            {
                synchConditionsField = value;
            }
        }

        public mapWhereclause whereclause
        {
            get
            {
                return whereclauseField;
            }
            set
            {
                whereclauseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapScript newrecords
        {
            get
            {
                return newrecordsField;
            }
            set
            {
                newrecordsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "nonNegativeInteger")]
        public string synchronize
        {
            get
            {
                return synchronizeField;
            }
            set
            {
                synchronizeField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool deleteAfter
        {
            get
            {
                return deleteAfterField;
            }
            set
            {
                deleteAfterField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string notify
        {
            get
            {
                return notifyField;
            }
            set
            {
                notifyField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool vibrate
        {
            get
            {
                return vibrateField;
            }
            set
            {
                vibrateField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ring
        {
            get
            {
                return ringField;
            }
            set
            {
                ringField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool popup
        {
            get
            {
                return popupField;
            }
            set
            {
                popupField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int repeatsecs
        {
            get
            {
                return repeatsecsField;
            }
            set
            {
                repeatsecsField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string newrecordscript
        {
            get
            {
                return newrecordscriptField;
            }
            set
            {
                newrecordscriptField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool fg_vibrate
        {
            get
            {
                return fg_vibrateField;
            }
            set
            {
                fg_vibrateField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool fg_ring
        {
            get
            {
                return fg_ringField;
            }
            set
            {
                fg_ringField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool fg_popup
        {
            get
            {
                return fg_popupField;
            }
            set
            {
                fg_popupField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool included
        {
            get
            {
                return includedField;
            }
            set
            {
                includedField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool deleteall
        {
            get
            {
                return deleteallField;
            }
            set
            {
                deleteallField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int priority
        {
            get
            {
                return priorityField;
            }
            set
            {
                priorityField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string popupstring
        {
            get
            {
                return popupstringField;
            }
            set
            {
                popupstringField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng
        {
            get
            {
                return wngField;
            }
            set
            {
                wngField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool slow
        {
            get
            {
                return slowField;
            }
            set
            {
                slowField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool notification
        {
            get
            {
                return notificationField;
            }
            set
            {
                notificationField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string notificationTitle
        {
            get
            {
                return notificationTitleField;
            }
            set
            {
                notificationTitleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string notificationMessage
        {
            get
            {
                return notificationMessageField;
            }
            set
            {
                notificationMessageField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool notificationClearOnForeground
        {
            get
            {
                return notificationClearOnForegroundField;
            }
            set
            {
                notificationClearOnForegroundField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool notificationAutoRun
        {
            get
            {
                return notificationAutoRunField;
            }
            set
            {
                notificationAutoRunField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool notifyOnNew
        {
            get
            {
                return notifyOnNewField;
            }
            set
            {
                notifyOnNewField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool notifyOnUpdate
        {
            get
            {
                return notifyOnUpdateField;
            }
            set
            {
                notifyOnUpdateField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(mapSynchTypes.Standard)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapSynchTypes synchtype
        {
            get
            {
                return synchtypeField;
            }
            set
            {
                synchtypeField = value;
            }
        }
    }

    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class mapSynchPolicySettings
    {

        long lastSynchRunTime = 0;

        private bool runoncradleField;
        private string nameField;
        private string synchsecsField;
        private mapPollTypes polltypeField;
        private bool fg_pollField;
        private bool bg_pollField;
        private string wngField;

        public void updateLastSynch()
        {
            lastSynchRunTime = MAPClient.Utils.javaTimeNow();
        }
        public long getLastSynch()
        {
            return lastSynchRunTime;
        }

        int synchSecondsInt = -1;
        public int getSynchSecs()
        {
            if (synchSecondsInt == -1)
            {
                if (synchsecsField == null || synchsecsField.Equals(""))
                {
                    synchSecondsInt = 0;
                }
                else
                {
                    synchSecondsInt = int.Parse(synchsecsField);
                }
            }
            return synchSecondsInt;
        }

        public mapSynchPolicySettings()
        {
            this.runoncradleField = false;
            this.polltypeField = mapPollTypes.none;
            this.fg_pollField = false;
            this.bg_pollField = true;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool runoncradle
        {
            get
            {
                return runoncradleField;
            }
            set
            {
                runoncradleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return nameField;
            }
            set
            {
                nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string synchsecs
        {
            get
            {
                return synchsecsField;
            }
            set
            {
                synchsecsField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(mapPollTypes.none)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapPollTypes polltype
        {
            get
            {
                return polltypeField;
            }
            set
            {
                polltypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool fg_poll
        {
            get
            {
                return fg_pollField;
            }
            set
            {
                fg_pollField = value;
            }
        }

        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool bg_poll
        {
            get
            {
                return bg_pollField;
            }
            set
            {
                bg_pollField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng
        {
            get
            {
                return wngField;
            }
            set
            {
                wngField = value;
            }
        }
    }
}
