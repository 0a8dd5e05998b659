namespace Bravinix.ProjectObjectModel
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using Bravinix.Utils;
    using System.ComponentModel; // for DefaultValueAttribute
    using Bravinix.DBMetadata;
    using System.Windows.Forms;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapTableField : mapObject
    {

        private string nameField;

        private mapFieldDefType typeField;

        private bool pkField;

        private string pkprefixField;

        private bool synchField;

        private string querysqlField;

        private string updatesqlField;

        private string insertsqlField;

        private bool errorField;

        private string wngField;



        /// <summary>
        /// The column type the client gives a detail table's column.
        /// </summary>
        public static mapFieldDefType DETAILTYPE = mapFieldDefType.detailTable;

        public mapTableField()
        {
            this.pkField = false;
            this.pkprefixField = "New";
            this.synchField = false;
            this.errorField = false;
        }
        public static string MapSynchErrorfield = "**MapSynchError";
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if (project != null && this.nameField != value)
                    project.dirty = true;

                this.nameField = value;
                this.notifyChange("nameField");
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapFieldDefType type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                if (project != null && this.typeField != value)
                    project.dirty = true;

                this.typeField = value;
                this.notifyChange("typeField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool pk
        {
            get
            {
                return this.pkField;
            }
            set
            {
                if (project != null && this.pkField != value)
                    project.dirty = true;

                this.pkField = value;
                this.notifyChange("pkField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValue("New")]
        public string pkprefix
        {
            get
            {
                return this.pkprefixField;
            }
            set
            {
                if (project != null && this.pkprefixField != value)
                    project.dirty = true;

                this.pkprefixField = value;
                this.notifyChange("pkprefixField");
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool synch
        {
            get
            {
                return this.synchField;
            }
            set
            {
                if (project != null && this.synchField != value)
                    project.dirty = true;

                this.synchField = value;
                this.notifyChange("synchField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string querysql
        {
            get
            {
                return this.querysqlField;
            }
            set
            {
                if (project != null && this.querysqlField != value)
                    project.dirty = true;

                this.querysqlField = value;
                this.notifyChange("querysqlField");
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string updatesql
        {
            get
            {
                return this.updatesqlField;
            }
            set
            {
                if (project != null && this.updatesqlField != value)
                    project.dirty = true;

                this.updatesqlField = value;
                this.notifyChange("updatesqlField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string insertsql
        {
            get
            {
                return this.insertsqlField;
            }
            set
            {
                if (project != null && this.insertsqlField != value)
                    project.dirty = true;

                this.insertsqlField = value;
                this.notifyChange("insertsqlField");
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool error
        {
            get
            {
                return this.errorField;
            }
            set
            {
                if (project != null && this.errorField != value)
                    project.dirty = true;

                this.errorField = value;
                this.notifyChange("errorField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng
        {
            get
            {
                return this.wngField;
            }
            set
            {
                if (project != null && this.wngField != value)
                    project.dirty = true;

                this.wngField = value;
                this.notifyChange("wngField");
            }
        }


        public override void DeleteMe()
        {
            throw new Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool error = false;

            if (type == mapFieldDefType.bitmap)
                type = mapFieldDefType.blob;

            if (reset)
            {
                this.wng = null;
                this.ignoredWarnings = null;
            }
            if (Misc.IsEmpty(this.name))
                error |= this.addError(errors, new CheckError(162, prefix, this, "name", "not set", CheckError.Types.Error, null));

            if (this.pk && !synch)
                this.synch = true;

            if (project.dbservertype != mapServerType.None && project.dbservertype != mapServerType.WebService)
            {
                string[] fieldNames = this.parent.getDbFieldNames();
                if (Array.Find<string>(fieldNames, obj => obj == name) == null)
                {
                    if (IsEmpty(querysql) && (parent.tablesql == null || !parent.tablesql.select_override))
                    {
                        error |= this.addError(errors, new CheckError(163, prefix, this, "Field", "field does not exist and no query sql", CheckError.Types.Warning, name));
                        return error;
                    }
                    if (synch && !pk)
                    {
                        if (IsEmpty(updatesql) && (parent.tablesql == null || !parent.tablesql.update_override))
                            error |= this.addError(errors, new CheckError(164, prefix, this, "Field", "Custom sql fields cannot be synchable unless update sql is entered or override is enabled for the table update sql", CheckError.Types.Error, name));
                        if (IsEmpty(insertsql) && (parent.tablesql == null || !parent.tablesql.insert_override))
                            error |= this.addError(errors, new CheckError(170, prefix, this, "Field", "Custom sql fields cannot be synchable unless insert sql is entered or override is enabled for table insert sql", CheckError.Types.Error, name));
                    }

                }
            }

            return error;
        }

        public bool hasSql()
        {
            if (IsEmpty(insertsql) && IsEmpty(querysql))
                return false;
            return true;
        }

        [XmlIgnore]
        public new mapTable parent
        {
            get { return ((mapTable)this._parent); }
            set { this._parent = value; }
        }


        public override string ToString()
        {

            return "Data Field#" + getArrayPosition(parent.fields) + (IsEmpty(name) ? "" : name);
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
        }




    }
}
