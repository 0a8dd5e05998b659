using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml;
using Bravinix.Utils;

namespace Bravinix.ProjectObjectModel
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapChartColor : mapGuiObject
    {
        private mapColors backcolorField;

        private bool backcolorFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapColors backcolor
        {
            get
            {
                return this.backcolorField;
            }
            set
            {
                if (project != null && backcolorField != value)
                {
                    project.dirty = true;
                }
                this.backcolorField = value;
                notifyChange("backcolorField");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool backcolorSpecified
        {
            get
            {
                return this.backcolorFieldSpecified;
            }
            set
            {
                if (project != null && backcolorFieldSpecified != value)
                {
                    project.dirty = true;
                }
                this.backcolorFieldSpecified = value;
                notifyChange("backcolorFieldSpecified");
            }
        }

        public override void DeleteMe()
        {
            throw new Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }

        public static mapChartColor Create(mapObject parent, mapColors f, mapColors b, mapColors fc, mapColors bc)
        {
            mapChartColor cc = new mapChartColor();
            cc.backcolor = b;
            cc.backcolorSpecified = true;
            cc.setParentReferences(parent, parent.project);
            return cc;
        }

        public static mapChartColor createDefault()
        {
            mapChartColor cc = new mapChartColor();
            cc.backcolorFieldSpecified = true;
            cc.backcolor = mapColors.White;
            return cc;
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            _parent = p;
            this.project = project;
        }

        [XmlIgnore]
        public override mapColors BackColor
        {
            get
            {
                if (backcolorSpecified) return backcolor;
                return MapGlobal.backcolor;
            }

            set
            {
                // do nothing!!!
            }
        }

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapChartLine : mapGuiObject
    {
        private string columnField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string column
        {
            get
            {
                return this.columnField;
            }
            set
            {
                if (project != null && columnField != value)
                {
                    project.dirty = true;
                }
                this.columnField = value;
                notifyChange("columnField");
            }
        }

        public override void DeleteMe()
        {
            throw new Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }

        public static mapChartLine Create(mapObject parent, mapColors f, mapColors b, mapColors fc, mapColors bc)
        {
            mapChartLine cc = new mapChartLine();
            cc.setParentReferences(parent, parent.project);
            return cc;
        }

        public static mapChartLine createDefault()
        {
            return new mapChartLine();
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
    public class mapSynchPolicySettings : mapObject
    {

        private bool runoncradleField;

        private string nameField;

        private string synchsecsField;

        private mapPollTypes polltypeField;

        private bool fg_pollField;

        private bool bg_pollField;

        private string wngField;

        long lastSynchRunTime = 0;

        public void updateLastSynch()
        {
            lastSynchRunTime = (DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerMillisecond;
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
                if (synchsecs == null || synchsecs.Equals(""))
                    synchSecondsInt = 0;
                else
                    synchSecondsInt = int.Parse(synchsecs);
            }
            return synchSecondsInt;
        }

        /// <remarks/>
        public mapSynchPolicySettings()
        {
            this.runoncradleField = false;
            this.polltypeField = mapPollTypes.none;
            this.fg_pollField = false;
            this.bg_pollField = true;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool runoncradle
        {
            get
            {
                return this.runoncradleField;
            }
            set
            {

                if (project != null && runoncradleField != value)
                {
                    project.dirty = true;
                }
                this.runoncradleField = value;
                notifyChange("runoncradleField");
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
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string synchsecs
        {
            get
            {
                return this.synchsecsField;
            }
            set
            {
                if (project != null && synchsecsField != value)
                {
                    project.dirty = true;
                }
                this.synchsecsField = value;
                notifyChange("synchsecsField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapPollTypes.none)]
        public mapPollTypes polltype
        {
            get
            {
                return this.polltypeField;
            }
            set
            {
                if (project != null && polltypeField != value)
                {
                    project.dirty = true;
                }
                this.polltypeField = value;
                notifyChange("polltypeField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool fg_poll
        {
            get
            {
                return this.fg_pollField;
            }
            set
            {
                if (project != null && fg_pollField != value)
                {
                    project.dirty = true;
                }
                this.fg_pollField = value;
                notifyChange("fg_pollField");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool bg_poll
        {
            get
            {
                return this.bg_pollField;
            }
            set
            {
                if (project != null && bg_pollField != value)
                {
                    project.dirty = true;
                }
                this.bg_pollField = value;
                notifyChange("bg_pollField");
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
            _parent = p;
            this.project = project;
        }

        public override string ToString() { if (!IsEmpty(name)) return name; return "unnamed SynchPolicySettings"; }
    }
}
