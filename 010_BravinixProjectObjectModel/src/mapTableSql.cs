using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Schema;
using System.Text.RegularExpressions;

namespace Bravinix.ProjectObjectModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapTableSql : mapObject
    {
        private string selectField;

        private string updateField;

        private string insertField;

        private bool select_overrideField;

        private bool update_overrideField;

        private bool insert_overrideField;

        private string wngField;

        public mapTableSql()
        {
            this.select_overrideField = false;
            this.update_overrideField = false;
            this.insert_overrideField = false;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string select
        {
            get
            {
                return this.selectField;
            }
            set
            {
                if (project != null && this.selectField != value)
                    project.dirty = true;
                this.selectField = value;
                notifyChange("selectField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string update
        {
            get
            {
                return this.updateField;
            }
            set
            {
                if (project != null && this.updateField != value)
                    project.dirty = true;
                this.updateField = value;
                notifyChange("updateField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string insert
        {
            get
            {
                return this.insertField;
            }
            set
            {
                if (project != null && this.insertField != value)
                    project.dirty = true;
                this.insertField = value;
                notifyChange("insertField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool select_override
        {
            get
            {
                return this.select_overrideField;
            }
            set
            {
                if (project != null && this.select_overrideField != value)
                    project.dirty = true;
                this.select_overrideField = value;
                notifyChange("select_overrideField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool update_override
        {
            get
            {
                return this.update_overrideField;
            }
            set
            {
                if (project != null && this.update_overrideField != value)
                    project.dirty = true;
                this.update_overrideField = value;
                notifyChange("update_overrideField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool insert_override
        {
            get
            {
                return this.insert_overrideField;
            }
            set
            {
                if (project != null && this.insert_overrideField != value)
                    project.dirty = true;
                this.insert_overrideField = value;
                notifyChange("insert_overrideField");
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
                notifyChange("wngField");
            }
        }

        public override void DeleteMe()
        {
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            if (reset)
            {
                wng = null;
                ignoredWarnings = null;
            }
            checkSql("update sql", update, (mapTable)mParent, errors);
            checkSql("insert sql", insert, (mapTable)mParent, errors);
            return false;
        }

        private void checkSql(string sqlname, string sql, mapTable parent_tbl, List<CheckError> errors)
        {
            if (sql != null)
            {
                if (sql.Contains(":"))
                {
                    MatchCollection mc;
                    Regex reg = new Regex(":.+?:");
                    mc = reg.Matches(sql);
                    for (int i = 0; i < mc.Count; i++)
                    {
                        string fld = mc[i].Value;
                        if (fld.Length > 2)
                        {
                            fld = fld.Substring(1, fld.Length - 2);

                            mapTableField field = ((mapTable)mParent).FindField(fld);
                            if (field != null)
                            {
                                if (!field.synch)
                                {
                                    if (sql.Length > 40)
                                        sql = sql.Substring(0, 39) + "...";
                                    errors.Add(new CheckError(178, sqlname, this, fld, "field specified in sql but is not marked as updateable", CheckError.Types.Warning, sql));
                                }
                            }
                        }
                    }
                }
            }
        }

        public bool hasSql()
        {
            if (insert_override || select_override || update_override)
                return true;
            return false;
        }
        public override string ToString()
        {
            return "mapTableSql";
        }
        public override void setParentReferences(mapObject p, mapProject project)
        {
            _parent = p;
            this.project = project;
        }
    }
}
