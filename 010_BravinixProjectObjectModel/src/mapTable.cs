using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Schema;
using Bravinix.Utils;
using Bravinix.DBMetadata;

namespace Bravinix.ProjectObjectModel
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapTable : mapObject
    {
        private mapTableSql tablesqlField;

        private mapTableField[] fieldsField;

        private mapSynchPolicy[] synchPoliciesField;

        private mapTable[] joinedtablesField;

        private mapTable[] detailtablesField;

        private string nameField;

        private string sqlnameField;

        private metatabletypes metatabletypeField;

        private bool readonlyField;

        private bool splittableField;

        private mapTableLocation tablelocationField;

        private string querysqlField;

        private string joinparentfieldField;

        private string joinfieldField;

        private string wngField;

        public mapTable()
        {
            this.metatabletypeField = metatabletypes.db;
            this.readonlyField = false;
            this.splittableField = false;
            this.tablelocationField = mapTableLocation.ServerSide;
        }

        public mapTableSql tablesql
        {
            get
            {
                return this.tablesqlField;
            }
            set
            {
                if (project != null && this.tablesqlField != value)
                    project.dirty = true;
                this.tablesqlField = value;
                notifyChange("tablesqlField");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("field", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [System.Xml.Serialization.XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapTableField[] fields
        {
            get
            {
                return this.fieldsField;
            }
            set
            {
                if (project != null && this.fieldsField != value)
                    project.dirty = true;
                this.fieldsField = value;
                notifyChange("fieldsField");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("synchPolicy", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [System.Xml.Serialization.XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapSynchPolicy[] synchPolicies
        {
            get
            {
                return this.synchPoliciesField;
            }
            set
            {
                if (project != null && this.synchPoliciesField != value)
                    project.dirty = true;
                this.synchPoliciesField = value;
                notifyChange("synchPoliciesField");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("table", IsNullable = false)]
        [System.Xml.Serialization.XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapTable[] joinedtables
        {
            get
            {
                return this.joinedtablesField;
            }
            set
            {
                if (project != null && this.joinedtablesField != value)
                    project.dirty = true;
                this.joinedtablesField = value;
                notifyChange("joinedtablesField");
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("table", IsNullable = false)]
        [System.Xml.Serialization.XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapTable[] detailtables
        {
            get
            {
                return this.detailtablesField;
            }
            set
            {
                if (project != null && this.detailtablesField != value)
                    project.dirty = true;
                this.detailtablesField = value;
                notifyChange("detailtablesField");
            }
        }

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
                notifyChange("nameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sqlname
        {
            get
            {
                return this.sqlnameField;
            }
            set
            {
                if (project != null && this.sqlnameField != value)
                    project.dirty = true;
                this.sqlnameField = value;
                notifyChange("sqlnameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(metatabletypes.db)]
        public metatabletypes metatabletype
        {
            get
            {
                return this.metatabletypeField;
            }
            set
            {
                if (project != null && this.metatabletypeField != value)
                    project.dirty = true;
                this.metatabletypeField = value;
                notifyChange("metatabletypeField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool @readonly
        {
            get
            {
                return this.readonlyField;
            }
            set
            {
                if (project != null && this.readonlyField != value)
                    project.dirty = true;
                this.readonlyField = value;
                notifyChange("readonlyField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool splittable
        {
            get
            {
                return this.splittableField;
            }
            set
            {
                if (project != null && this.splittableField != value)
                    project.dirty = true;
                this.splittableField = value;
                notifyChange("splittableField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapTableLocation.ServerSide)]
        public mapTableLocation tablelocation
        {
            get
            {
                return this.tablelocationField;
            }
            set
            {
                if (project != null && this.tablelocationField != value)
                    project.dirty = true;
                this.tablelocationField = value;
                notifyChange("tablelocationField");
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
                notifyChange("querysqlField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string joinparentfield
        {
            get
            {
                return this.joinparentfieldField;
            }
            set
            {
                if (project != null && this.joinparentfieldField != value)
                    project.dirty = true;
                this.joinparentfieldField = value;
                notifyChange("joinparentfieldField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string joinfield
        {
            get
            {
                return this.joinfieldField;
            }
            set
            {
                if (project != null && this.joinfieldField != value)
                    project.dirty = true;
                this.joinfieldField = value;
                notifyChange("joinfieldField");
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

        [XmlIgnoreAttribute]
        List<DBField> m_DbFieldsAvailable = null;
        bool loadingFields = false;

        public void reset()
        {
            m_DbFieldsAvailable = null;
        }

        public bool hasDbFieldsAvailable()
        {
            return m_DbFieldsAvailable != null;
        }

        public string dbtblname
        {
            get
            {
                if (metatabletype == metatabletypes.db)
                {
                    if (querysql != null)
                        return querysql;
                    else
                        return name;
                }
                else if (metatabletype == metatabletypes.sql)
                {
                    return name;
                }
                else
                {
                    return name;
                }
            }
        }
        public string findPkfield()
        {
            if (fields == null)
                return "";
            foreach(mapTableField fld in fields)
            {
                if (fld.pk)
                    return fld.name;
            }
            return "";
        }

        public string getLogonTableName()
        {
            return "{Logged On User Data):" + name;
        }
        public string[] getDbFieldNames()
        {
            if (project.DoneDBWarning)
            {
                throw(new DbException("No database metadata loaded. \r\nClick \"Database Connection\" property and check the connection setting"));
            }
            if (project.dbservertype == mapServerType.None)
            {
                return new string[] { };
            }
            List<DBField> fields = getDbFields();
            if (fields != null)
            {
                string[] names = new string[fields.Count];
                int idx = 0;
                foreach (DBField fld in fields)
                {
                    names[idx++] = fld.Name;
                }
                return names;
            }
            return new string[] { };
        }
        public  override bool hasTableName()
        {
            return true;
        }

        public override string getTableName()
        {
            return name;
        }
        public List<DBField> getDbFields()
        {
            if (project.DoneDBWarning)
            {
                throw(new DbException("No database metadata available"));
            }
            if (loadingFields)
            {
                throw(new DbException("Canceled"));
            }
            if (m_DbFieldsAvailable != null)
                return m_DbFieldsAvailable;
            DBDatabase db = project.getDbDatabase();
            if (db != null)
            {
                m_DbFieldsAvailable = db.getTableFields(this.dbtblname, querysql, metatabletype == metatabletypes.sql);
            }

            return m_DbFieldsAvailable;
        }
        internal void loadDbFields()
        {
            loadingFields = true;
            try
            {
                DBDatabase db = project.getDbDatabase();
                if (db != null)
                {
                    db.loadTableFields(name, Misc.EnumToEnum<DBTable.DataTableLocation, mapTableLocation>(tablelocation), querysql, metatabletype == metatabletypes.sql);
                }
            }
            catch (DbException)
            {
            }
            finally
            {
                loadingFields = false;
            }
            if (joinedtables != null)
            {
                foreach (mapTable jtb in joinedtables)
                {
                    jtb.loadDbFields();
                }
            }
            if (detailtables != null)
            {
                foreach (mapTable jtb in detailtables)
                {
                    jtb.loadDbFields();
                }
            }
        }

        public string[] getDbFieldNames(string prefix)
        {
            while (loadingFields)
            {
                DialogResult result = MessageBox.Show("Loading Database metadata, Ok to try again or Cancel to continue without database table and field information", "", MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    // cancelled
                    return null;
                }
            }
            string[] names = getDbFieldNames();
            string[] newnames = new string[names.Length];
            for (int z = 0; z < names.Length; z++)
            {
                newnames[z] = prefix + names[z];
            }
            return newnames;
        }

        public DBField findDBField(string idfield)
        {
            List<DBField> fields = getDbFields();
            if (fields == null)
                return null;
            foreach (DBField fld in fields)
            {
                if (fld.Name == idfield)
                    return fld;
            }
            return null;
        }

        public void AddDbJoinFieldNames(List<string> fieldNames)
        {
            try
            {
                string[] names = getDbFieldNames();
                fieldNames.AddRange(names);
            }
            catch(DbException)
            {
            }
        }
        public void addPKField()
        {
            List<DBField> lst = null;
            try
            {
                lst = getDbFields();
            }
            catch (Exception)
            {
            }
            if (lst == null)
                return;
            foreach (DBField fld in lst)
            {
                if (fld.IsPrimary)
                {
                    if (fields != null)
                    {
                        if (Array.Find(fields, delegate(mapTableField obj)
                        {
                            return obj.name == fld.Name;
                        }) != null)
                            continue; // already defined
                    }
                    mapTableField f = new mapTableField();
                    f.setParentReferences(this, project);
                    fields = mapArrays.InsertAtEnd<mapTableField>(fields, f);
                    f.pk = true;
                    f.name = fld.Name;
                    f.type = mapProject.convertDef(fld.Type);
                    break;
                }
            }
            if (fields == null)
                fields = new mapTableField[] { };
        }
        public void getAllFields(List<mapTableField> list)
        {
            foreach(mapTableField fld in fields)
            {
                list.Add(fld);
            }
            if (joinedtables != null)
            {
                foreach (mapTable tbl in joinedtables)
                {
                    tbl.getAllFields(list);
                }
            }
        }
        public void doCallBackJoinedTables(CallBack cb, object stuff)
        {
            if (joinedtables != null)
            {
                foreach (mapTable tbl in joinedtables)
                {
                    cb(tbl, stuff);
                    tbl.doCallBackJoinedTables(cb, stuff);
                }
            }
        }

        public delegate void CallBack(mapTable tbl, object stuff);

        public bool hasSql()
        {
            if (tablesql != null && tablesql.hasSql())
                return true;
            if (fields != null)
            {
                foreach (mapTableField fld in fields)
                {
                    if (fld.hasSql())
                        return true;
                }
            }
            if (joinedtables != null)
            {
                foreach (mapTable tbl in joinedtables)
                {
                    if (tbl.hasSql())
                        return true;
                }
            }
            return false;
        }
        [XmlIgnoreAttribute]
        public object dataTable = null;

        public void AddAvailableJoinedTableCols(List<string> cols, bool addTblName)
        {
            if (joinedtables == null)
                return;
            foreach (mapTable tbl in joinedtables)
            {
                try
                {
                    string[] names = tbl.getDbFieldNames((addTblName ? tbl.name + "." : ""));
                    if (names != null)
                        cols.AddRange(names);
                    tbl.AddAvailableJoinedTableCols(cols, addTblName);
                } catch(DbException)
                {
                }
            }
        }	

        public mapTableField FindNamedField(string fldname)
        {
            if (fields == null)
                return null;
            foreach (mapTableField f in fields)
            {
                if (f.name == fldname)
                    return f;
            }
            return null;
        }
		
		/// <summary>
		/// Searches the Synch Policy for a specific policy by name
		/// </summary>
        public mapSynchPolicy findPolicyByName(string name)
        {
            if (synchPolicies == null || synchPolicies.Length == 0)
                return null;
            for (int i = 0; i < synchPolicies.Length; i++)
            {
                if (synchPolicies[i].name == name)
                    return synchPolicies[i];
            }
            return null;
        }

        public List<string> getPrimaryKeys()
        {
            List<string> ret = new List<string>();
            if (fields == null)
                return ret;
            foreach (mapTableField f in fields)
            {
                if (f.pk)
                    ret.Add(name + "." + f.name);
            }
            return ret;
        }
        public string getPrimaryKeys_Concat()
        {
            List<string> ret = new List<string>();
            if (fields == null)
                return "nopk";
            string pks = null;
            foreach (mapTableField f in fields)
            {
                if (f.pk)
                {
                    if (pks == null)
                        pks = f.name;
                    else
                        pks += f.name;
                }
            }
            return pks;
        }
        public void getDetailTableNames(List<string> tablenames)
        {
            if (detailtables != null)
            {
                foreach (mapTable tbl in detailtables)
                {
                    tablenames.Add(tbl.name);
                }
            }
        }

        public void AddFields(List<mapTableField> fieldlst, bool addJoins)
        {
            if (fields != null)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    fieldlst.Add(fields[i]);
                }
            }
            if (addJoins)
            {
                if (joinedtables != null)
                {
                    foreach (mapTable jtb in joinedtables)
                    {
                        jtb.AddFields(fieldlst, true);
                    }
                }
            }
        }
        public void AddTableFieldNames(List<string> fieldNames, bool addJoins, bool addBrackets)
        {
            if (fields != null)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    if (addBrackets)
                        fieldNames.Add(project.dbAddBrackets(name) + "." + project.dbAddBrackets(fields[i].name));
                    else
                        fieldNames.Add(name + "." + fields[i].name);
                }
            }
            if (addJoins)
            {
                if (joinedtables != null)
                {
                    foreach (mapTable jtb in joinedtables)
                    {
                        jtb.AddTableFieldNames(fieldNames, true, addBrackets);
                    }
                }
            }
        }
        public void AddFieldNames(List<string> fieldNames)
        {
            if (fields != null)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    fieldNames.Add(fields[i].name);
                }
            }
        }
        public void AddJoinedTable(mapTable tbl)
        {
            if (joinedtables == null)
                joinedtables = new mapTable[] { tbl };
            else
                joinedtables = mapArrays.InsertAtEnd<mapTable>(joinedtables, tbl);
        }
        public void AddDetailTable(mapTable tbl)
        {
            if (detailtables == null)
                detailtables = new mapTable[] { tbl };
            else
                detailtables = mapArrays.InsertAtEnd<mapTable>(detailtables, tbl);
        }
        public override void DeleteMe()
        {
            if (_parent is mapTable)
            {
                mapTable ptable = (mapTable)_parent;
                if (ptable.joinedtables != null && type == tableTypes.Join)
                {
                    ptable.joinedtables = mapArrays.RemoveItem<mapTable>(ptable.joinedtables, this);
                }
                else if (ptable.detailtables != null && type == tableTypes.Detail)
                {
                    ptable.detailtables = mapArrays.RemoveItem<mapTable>(ptable.detailtables, this);
                }
            }
            else if (_parent is mapMetaData)
            {
                mapMetaData meta = (mapMetaData)_parent;
                if (type == tableTypes.Secondary)
                {
                    if (meta.secondarytables != null)
                        meta.secondarytables = mapArrays.RemoveItem<mapTable>(meta.secondarytables, this);
                }
                else if (type == tableTypes.RowObject)
                {
                    if (meta.rowobjects != null)
                        meta.rowobjects = mapArrays.RemoveItem<mapTable>(meta.rowobjects, this);
                }
            }
        }
        public mapTableField addField(string columnname, string columntype, bool pk, bool Sync)
        {
            if (fields != null)
            {
                foreach(mapTableField field in fields)
                {
                    if (field.name == columnname)
                        return field;
                }
            }
            List<mapTableField> lst = new List<mapTableField>();
            if (fields != null)
                lst.AddRange(fields);
            mapTableField newfld = new mapTableField();
            newfld.parent = this;
            newfld.name = columnname;
            if (pk)
                newfld.pk = true;
            else
                newfld.pk = false;
            newfld.synch = Sync;
            newfld.type = mapFieldDefTypeFromString(columntype);
            lst.Add(newfld);
            fields = lst.ToArray();
            return newfld;
        }

        public static mapFieldDefType mapFieldDefTypeFromString(string str)
        {
            return (mapFieldDefType)Enum.Parse(typeof(mapFieldDefType), str, true);
        }

        public bool CheckJoinFields(string prefix, List<CheckError> errors)
        {
            bool ret = false;
            if (Misc.IsEmpty(joinfield))
            {
                ret |= addError(errors, new CheckError(153, prefix, this, "joinedfield", "not set", CheckError.Types.Error, null));
            }
            if (Misc.IsEmpty(joinparentfield))
            {
                ret |= addError(errors, new CheckError(154, prefix, this, "joinparentfield", "not set", CheckError.Types.Error, null));
            }
            return ret;
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return Check(prefix, errors, reset, false);
        }
        public bool Check(string prefix, List<CheckError> errors, bool reset, bool dataFieldsOnly)
        {
            bool ret = false;
            if (reset)
            {
                wng = null;
                ignoredWarnings = null;
            }

            bool bound = true;
            string[] fldnames = getDbFieldNames();
            if (bound)
            {
                if (fields != null)
                {
                    foreach (mapTableField fld in fields)
                        ret |= fld.Check(prefix, errors, reset);
                }
                if (type == tableTypes.Join || type == tableTypes.Detail)
                    ret |= CheckJoinFields(prefix, errors);
                if (detailtables != null)
                {
                    foreach (mapTable fld in detailtables)
                        ret |= fld.Check(prefix, errors, reset);
                }
                if (joinedtables != null)
                {
                    foreach (mapTable fld in joinedtables)
                        ret |= fld.Check(prefix, errors, reset);
                }
            }
            if (Misc.IsEmpty(name))
                ret |= addError(errors, new CheckError(155, prefix, this, "name", "not set", CheckError.Types.Error, null));

            if (type == tableTypes.Secondary || type == tableTypes.Lookup || type == tableTypes.RowObject)
            {
                if (!dataFieldsOnly)
                {
                    if (synchPolicies == null)
                        ret |= addError(errors, new CheckError(156, prefix, this, "Synch Rules", "not set", CheckError.Types.Error, null));
                    else if (synchPolicies.Length < 1)
                        ret |= addError(errors, new CheckError(157, prefix, this, "Synch Rules", "no 'getall' rule", CheckError.Types.Error, null));
                    else
                    {
                        foreach (mapSynchPolicy fld in synchPolicies)
                        {
                            if (fld.included)
                                ret |= fld.Check(prefix, errors, reset);
                        }
                    }
                }
            }

            bool pkfound = false;
            if (fields == null || fields.Length == 0)
            {
                ret |= addError(errors, new CheckError(158, prefix, this, "Table", "no fields defined", CheckError.Types.Error, null));
                return ret;
            }
            {
                foreach (mapTableField fld in fields)
                {
                    if (fld.pk)
                        pkfound = true;
                    if (mapObject.IsEmpty(fld.name))
                    {
                        ret |= addError(errors, new CheckError(159, prefix, this, "Field", "field name is empty", CheckError.Types.Error, null));
                        ret |= fld.Check(prefix, errors, reset);
                    }
                }
                if (!pkfound)
                    ret |= addError(errors, new CheckError(160, prefix, this, "Table", "no field with primary key", CheckError.Types.Error, null));
            }
            {
                List<string> fldnms = new List<string>();
                if (FieldNames != null)
                {
                    foreach (string fld in FieldNames)
                    {
                        if (fldnms.Contains(fld))
                            ret |= addError(errors, new CheckError(161, prefix, this, "Field", "duplicate", CheckError.Types.Error, fld));
                        else
                            fldnms.Add(fld);
                    }
                }
            }

            if (tablesql != null)
                ret |= tablesql.Check(prefix, errors, reset);

            return ret;
        }

        public mapMetaData getMetaData()
        {
            mapObject p = this.mParent;
            while (p != null && !(p is mapMetaData))
            {
                p = p.mParent;
            }
            return (mapMetaData)p;
        }

        [XmlIgnoreAttribute()]
        public tableTypes type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }
        [XmlIgnoreAttribute]
        tableTypes m_type;

        [XmlIgnoreAttribute()]
        public string[] FieldNames
        {
            get
            {
                if (fields == null)
                    return null;
                string[] ret = new string[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    ret[i] = fields[i].name;
                }
                return ret;
            }
        }
        internal bool IsFieldPresent(string fldname)
        {
            return FindField(fldname) != null;
        }
        internal mapTableField FindField(string fldname)
        {
            if (fields != null)
            {
                if (fldname.IndexOf(".") != -1)
                {
                    string[] split = fldname.Split(new char[] { '.' });
                    fldname = split[1];
                    string tblname = split[0];
                    if (tblname != name)
                    {
                        if (joinedtables != null)
                        {
                            foreach (mapTable jtbl in joinedtables)
                            {
                                mapTableField fld = null;
                                if (jtbl.name == tblname)
                                    fld = jtbl.FindField(fldname);
                                else
                                    fld = jtbl.FindField(tblname + "." + fldname); // try the fullname 

                                if (fld != null)
                                    return fld;
                            }
                        }
                        return null;
                    }
                }
                foreach (mapTableField fld in fields)
                {
                    if (fld.name == fldname)
                        return fld;
                }
            }
            return null;
        }
        public mapTable FindJoinedTable(string tblname)
        {
            if (joinedtables == null)
                return null;
            foreach (mapTable tbl in joinedtables)
            {
                if (tblname == tbl.name)
                    return tbl;
                mapTable tbl2 = tbl.FindJoinedTable(tblname);
                if (tbl2 != null)
                    return tbl2;
            }
            return null;
        }
        public mapTable FindDetailTable(string tblname)
        {
            if (detailtables == null)
                return null;
            foreach (mapTable tbl in detailtables)
            {
                if (tblname == tbl.name)
                    return tbl;
                mapTable tbl2 = tbl.FindJoinedTable(tblname);
                if (tbl2 != null)
                    return tbl2;
                tbl2 = tbl.FindDetailTable(tblname);
                if (tbl2 != null)
                    return tbl2;
            }
            return null;
        }

        public override string ToString()
        {
            return name;
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            _parent = p;
            this.project = project;
            if (joinedtables != null)
            {
                foreach (mapTable tbl in joinedtables)
                {
                    tbl.setParentReferences(this, project);
                    tbl.type = tableTypes.Join;
                }
            }
            if (detailtables != null)
            {
                foreach (mapTable tbl in detailtables)
                {
                    tbl.setParentReferences(this, project);
                    tbl.type = tableTypes.Detail;
                }
            }
            if (synchPolicies != null)
            {
                List<mapSynchPolicy> rem=new List<mapSynchPolicy>();
                foreach(mapSynchPolicy policy in synchPolicies)
                {
                    if (mapObject.IsEmpty(policy.name))
                    {
                        rem.Add(policy); // remove these
                        continue;
                    }
                    policy.setParentReferences(this, project);
                }
                if (rem.Count > 0)
                {
                    foreach (mapSynchPolicy policy in rem)
                    {
                        synchPolicies = mapArrays.RemoveItem<mapSynchPolicy>(synchPolicies, policy);
                    }
                }
            }
            if (fields == null)
                fields = new mapTableField[] { };
            foreach(mapTableField fld in fields)
            {
                fld.setParentReferences(this, project);
            }
            if (tablesql != null)
                tablesql.setParentReferences(this, project);
        }

        public override void getScripts(List<mapScript> scripts)
        {
            if (synchPolicies != null)
            {
                foreach (mapSynchPolicy pol in synchPolicies)
                {
                    pol.getScripts(scripts);
                }
            }
        }
        public override void getResourceStrings(List<string> resourceids, bool create)
        {
            if (synchPoliciesField != null)
            {
                foreach (mapSynchPolicy policy in synchPoliciesField)
                {
                    policy.getResourceStrings(resourceids, create);
                }
            }
        }
        public override void removeResourceStrings(bool remove)
        {
            if (synchPoliciesField != null)
            {
                foreach (mapSynchPolicy policy in synchPoliciesField)
                {
                    policy.removeResourceStrings(remove);
                }
            }
        }
    }
}
