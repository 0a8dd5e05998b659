namespace Bravinix.ProjectObjectModel
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapMetaData : mapObject {
        
        private mapTable tableField;
        
        private mapTable[] secondarytablesField;
        
        private mapTable[] rowobjectsField;
        
        private mapSynchPolicySettings[] synchsettingslistField;
        
        private string wngField;
        
        /// <remarks/>
        public mapTable table {
            get {
                return this.tableField;
            }
            set {
                if (project != null && !ReferenceEquals(this.tableField, value))
                {
                    project.dirty = true;
                }
                this.tableField = value;
                notifyChange("tableField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("table", IsNullable=false)]
        public mapTable[] secondarytables {
            get {
                return this.secondarytablesField;
            }
            set {
                if (project != null && this.secondarytablesField != value)
                {
                    project.dirty = true;
                }
                this.secondarytablesField = value;
                notifyChange("secondarytablesField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("table", IsNullable=false)]
        public mapTable[] rowobjects {
            get {
                return this.rowobjectsField;
            }
            set {
                if (project != null && this.rowobjectsField != value)
                {
                    project.dirty = true;
                }
                this.rowobjectsField = value;
                notifyChange("rowobjectsField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("synchsettings", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapSynchPolicySettings[] synchsettingslist {
            get {
                return this.synchsettingslistField;
            }
            set {
                if (project != null && this.synchsettingslistField != value)
                {
                    project.dirty = true;
                }
                this.synchsettingslistField = value;
                notifyChange("synchsettingslistField");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                if (project != null && this.wngField != value)
                {
                    project.dirty = true;
                }
                this.wngField = value;
                notifyChange("wngField");
            }
        }

        // This function extracts the names of the synchronization policies in the model if any.
        //
        public string[] getSynchPolicyNames()
        {
            if (this.synchsettingslist == null)
            {
                return new string[0];
            }

            string[] output = new string[this.synchsettingslist.Length];

            int i = 0;
            foreach (mapSynchPolicySettings argsettings in this.synchsettingslist)
            {
                output[i++] = argsettings.name;
            }

            return output;
        }


        // This function gets an array of the names of the secondary (non-owned) tables in the model.
        //
        [XmlIgnore]
        public string[] LookupTableNames
        {
            get
            {
                if (secondarytables == null)
                    return new string[0];
                string[] output = new string[secondarytables.Length];
                for (int i = 0; i < secondarytables.Length; i++)
                    output[i] = secondarytables[i].name;
                return output;
            }
        }

        public override void DeleteMe()
        {
            throw new System.Exception();
        }

        public mapTable setWizardTable(string tableName, string sql)
        {
            mapTable td = this.secondarytables[0];
            td.reset();

            td.name = tableName;
            td.fields = null;
            td.joinedtables = null;
            td.joinfield = null;
            td.joinparentfield = null;
            td.querysql = sql;
            td.tablesql = null;
            td.setParentReferences(this);
            return td;
        }

        public mapSynchPolicySettings findSynchSettings(string name)
        {
            if (this.synchsettingslist == null)
            {
                this.synchsettingslist = new mapSynchPolicySettings[] {
                    new mapSynchPolicySettings()
                };
                this.synchsettingslist[0].setParentReferences(this);
                this.synchsettingslist[0].name = name;
                return this.synchsettingslist[0];
            }
            foreach (mapSynchPolicySettings argsettings in this.synchsettingslist)
            {
                if (argsettings.name == name || (argsettings.name == null && mapObject.IsEmpty(name)))
                    return argsettings;
            }
            mapSynchPolicySettings output = new mapSynchPolicySettings();
            this.synchsettingslist = mapArrays.InsertAtEnd(this.synchsettingslist, output);
            output.setParentReferences(this);
            output.name = name;
            return output;
        }

        internal override bool Check(
                    string prefix,
                    System.Collections.Generic.List<CheckError> errors,
                    bool reset)
        {
            bool rc = false;
            if (reset) {
                this.wng = null;
                this.ignoredWarnings = null;
            }

            if (this.secondarytables != null) {
                foreach (mapTable d in this.secondarytables) {
                    rc = rc | d.Check(prefix, errors, reset);
                }
            }

            if (this.rowobjects != null) {
                foreach (mapTable d in this.rowobjects) {
                    rc = rc | d.Check(prefix, errors, reset);
                }
            }

            if (this.synchsettingslist != null) {
                foreach (mapSynchPolicySettings r in this.synchsettingslist) {
                    rc = rc | r.Check(prefix, errors, reset);
                }
            }

            return rc;
        }

        internal void loadDbMetaData()
        {
            if (this.secondarytables != null) {
                foreach(mapTable tab in this.secondarytables) {
                    tab.loadDbFields();
                }
            }

            if (this.rowobjects != null) {
                foreach (mapTable tab in this.rowobjects) {
                    tab.loadDbFields();
                }
            }
        }


        [XmlIgnore]
        public Bravinix.ProjectObjectModel.mapProject parent
        {
            get
            {
                return ((Bravinix.ProjectObjectModel.mapProject) (this._parent));
            }
            set
            {
                this._parent = value;
            }
        }

        public override string ToString()
        {
            return "Metadata";
        }

        internal bool FindRule(string ruleName)
        {
            foreach (mapSynchPolicySettings rule in synchsettingslist)
            {
                if (rule.name != null && rule.name.ToLower() == ruleName.ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        public tableTypes getTableType(string tablename)
        {
            if (this.secondarytables != null) {
                mapTable argtable = findTable(this.secondarytables, tablename);
                if (argtable != null)
                    return tableTypes.Secondary;
            }
            if (this.rowobjects != null) {
                mapTable argtable2 = findTable(this.rowobjects, tablename);
                if (argtable2 != null) {
                    return tableTypes.RowObject;
                }
            }
            mapTable argtable3 = this.project.getLogonAppTable();
            if (argtable3 != null && argtable3.getLogonTableName() == tablename)
            {
                return tableTypes.RowObject;
            }
            return tableTypes.Unknown;
        }

        public mapTable findTable(string tablename)
        {
            if (this.secondarytables != null)
            {
                mapTable argtable = findTable(this.secondarytables, tablename);
                if (argtable != null)
                {
                    return argtable;
                }
            }
            if (this.rowobjects != null)
            {
                mapTable argtable2 = findTable(this.rowobjects, tablename);
                if (argtable2 != null)
                {
                    return argtable2;
                }
            }
            mapTable argtable3 = this.project.getLogonAppTable();
            if (argtable3 != null && argtable3.getLogonTableName() == tablename)
            {
                return argtable3;
            }
            return null;
        }

        public static mapTable findTable(mapTable[] tables, string tablename)
        {
            foreach (mapTable table in tables)
            {
                if (table.name == tablename)
                    return table;

                // Else if the passed in table name is present as one of the master tables joined to this one?
                mapTable tbl = table.FindJoinedTable(tablename);
                if (tbl != null)
                {
                    return tbl;
                }

                // Else if the passed in table name is a detail table of this one?
                tbl = table.FindDetailTable(tablename);
                if (tbl != null)
                {
                    return tbl;
                }
            }
            return null;
        }

        /// <summary>
        /// Query the data model to get the names of all 'secondary' tables
        /// </summary>
        /// <param name="names"></param>
        public void getMainSecondaryTableNames(System.Collections.Generic.List<string> names)
        {
            if (this.secondarytables != null)
            {
                foreach (mapTable argtable in this.secondarytables)
                {
                    names.Add(argtable.name);
                }
            }
        }

        public void addRowObjectNames(System.Collections.Generic.List<string> names)
        {
            if (this.rowobjects != null)
            {
                foreach (mapTable argtable in this.rowobjects)
                {
                    names.Add(argtable.name);
                }
            }

            // Sadly the project logon table is sort of in a unique place, but it behaves as a row object for this purpose at least
            mapTable at = this.project.getLogonAppTable();
            if (at != null)
            {
                names.Add(at.getLogonTableName());
            }
        }



        // When importing an older style project model (where the table is the root and this.table != null),
        // we move that table into the secondary tables so the in-memory model has only one style
        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
            if (this.table != null)
            {
                this.secondarytables = mapArrays.InsertAt(this.secondarytables, this.table, 0);
                this.table.type = tableTypes.Secondary;
                this.table = null;
            }

            // Give tables and sync policies a reference back to the object model object
            if (null != this.secondarytables)
            {
                foreach (mapTable argtable in this.secondarytables)
                {
                    argtable.setParentReferences(this, project);
                    argtable.type = tableTypes.Secondary;
                }
            }

            if (null != this.rowobjects)
            {
                foreach (mapTable argtable1 in this.rowobjects)
                {
                    argtable1.setParentReferences(this, project);
                    argtable1.type = tableTypes.RowObject;
                }
            }

            if (null != this.synchsettingslist)
            {
                System.Collections.Generic.List<mapSynchPolicySettings> argsettingstodelete = null;
                foreach (mapSynchPolicySettings argsettings in this.synchsettingslist)
                {
                    if (mapObject.IsEmpty(argsettings.name))
                    {
                        if (argsettingstodelete == null)
                            argsettingstodelete = new System.Collections.Generic.List<mapSynchPolicySettings>();
                        argsettingstodelete.Add(argsettings);
                    }
                    else
                        argsettings.setParentReferences(this, project);
                }
                if (argsettingstodelete != null) {
                    foreach (mapSynchPolicySettings argsetting in argsettingstodelete) {
                        this.synchsettingslist = mapArrays.RemoveItem<mapSynchPolicySettings>(this.synchsettingslist, argsetting);
                    }
                }
            }
            else {
                this.synchsettingslist = new mapSynchPolicySettings[0];
            }

        }

        public override void getScripts(System.Collections.Generic.List<mapScript> scripts)
        {

            if (this.secondarytables != null)
            {
                foreach (mapTable d in this.secondarytables)
                {
                    d.getScripts(scripts);
                }
            }

            if (this.rowobjects != null)
            {
                foreach (mapTable d in this.rowobjects)
                {
                    d.getScripts(scripts);
                }
            }
        }

        public override void getResourceStrings(System.Collections.Generic.List<string> resourceids, bool create)
        {
            if (this.secondarytablesField != null) {
                foreach (mapTable argtable in this.secondarytablesField) {
                    argtable.getResourceStrings(resourceids, create);
                }
            }

            if (this.rowobjectsField != null) {
                foreach (mapTable argtable in this.rowobjectsField) {
                    argtable.getResourceStrings(resourceids, create);
                }
            }
        }

        public override void removeResourceStrings(bool remove)
        {
            if (this.secondarytablesField != null) {
                foreach (mapTable argtable in this.secondarytablesField) {
                    argtable.removeResourceStrings(remove);
                }
            }

            if (this.rowobjectsField != null) {
                foreach (mapTable argtable in this.rowobjectsField) {
                    argtable.removeResourceStrings(remove);
                }
            }
        }
    }
}
