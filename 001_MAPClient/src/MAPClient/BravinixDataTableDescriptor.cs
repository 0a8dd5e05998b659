using System;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// Describes a datatable constructed from the m-files, it is mainly columns, but also calculated
    /// columns like primary keys
    /// 
    /// </summary>
    public class BravinixDataTableDescriptor
    {

        private String pk = null;

        private String prefix = "New";

        private bool overSizedTable = false;

        private int colcount = 0;

        private int tableType;
        private SynchRule[] synchRules;

        private bool _readonly;
        private String parentLinkField = null,linkField=null;
        private String appName;

        private Dictionary<String, ColDef> columnDefs = new Dictionary<String, ColDef>();

        private Dictionary<String, BravinixDataTableDescriptor> detailsDescriptors = new Dictionary<String, BravinixDataTableDescriptor>();

        private List<String> columnNames = new List<String>();

        /// <summary>
        /// Only policies marked included become SynchRules. With no policies at all, synchRules
        /// stays null rather than empty. Each SynchRule gets this descriptor before any columns
        /// have been added to it.
        /// </summary>
        public BravinixDataTableDescriptor(mapTable maptable, int tabletype, string tableName, string appName)
        {
            this.appName = appName;
            this.tableType = tabletype;
            m_tableLocation = maptable.tablelocation;

            mapSynchPolicy[] msp = maptable.synchPolicies;
            if (msp != null)
            {
                System.Collections.Generic.List<SynchRule> synchRuleList = new System.Collections.Generic.List<SynchRule>();
                for (int j = 0; j < msp.Length; j++)
                {
                    mapSynchPolicy mapRule = msp[j];
                    if (!mapRule.included) continue;
                    synchRuleList.Add(new SynchRule(tableName, mapRule, this));
                }
                this.synchRules = synchRuleList.ToArray();
            }
            this._readonly = maptable.@readonly;
            // A table counts as oversized only when the map marks it splittable and the device has
            // a database.
            overSizedTable = (maptable.splittable && MapApp.deviceHasDatabase());
        }

        public bool getReadOnly()
        {
            return this._readonly;
        }
        public SynchRule[] getSynchRules()
        {
            return this.synchRules;
        }


        /// <summary>
        /// Gets a synch rule for the table by name.
        /// </summary>
        /// <param name="ruleName">synch rule name</param>
        /// <returns>synch rule of that name, or null if not exist</returns>
        public SynchRule findRuleByName(String ruleName)
        {
            // Names are compared with ==, which is ordinal and case-sensitive. With several rules
            // of the same name, the first one wins.
            if (synchRules == null)
                return null;
            for (int i = 0; i < synchRules.Length; i++)
                if (synchRules[i].getName() == ruleName)
                    return synchRules[i];
            return null;
        }
        public List<String> ColumnNames
        {
            // This hands out the same list instance that addColumn fills, not a copy.
            get { return columnNames; }
        }
        public SynchRule getSynchRule(int i)
        {
            // Returns null when there are no rules, or when i is at or past the end of the array.
            if (this.synchRules == null)
                return null;
            if (i < this.synchRules.Length)
                return this.synchRules[i];
            return null;
        }
        public int getTableType()
        {
            return this.tableType;
        }
        public void addColumn(String name, mapFieldDefType type, Boolean Synch)
        {
            // Duplicate names are ignored, and colcount only grows for new names. So colindex
            // always equals the column's position in columnNames. Adding "a", "b", "a", "c" gives
            // indices 0, 1, 2.
            if (columnNames.Contains(name))
            {
                return;
            }
            ColDef coldef = new ColDef(name, type, Synch, colcount++);
            columnDefs.Add(name, coldef);
            columnNames.Add(name);
        }


        /// <summary>
        /// Gets the type of parsed column
        /// </summary>
        /// <param name="name">column name</param>
        /// <returns>The type of the column</returns>
        public mapFieldDefType getColumnType(String name)
        {
            // Unknown columns are reported as text rather than raising an error.
            if (columnDefs.ContainsKey(name))
                return columnDefs[name].getColumnType();
            return mapFieldDefType.text;
        }

        /// <summary>
        /// the field name which connects this table to a detail
        /// we assume this is the same name in the parent and the child table.
        /// </summary>
        /// <returns></returns>
        public String getLinkField()
        {
            return linkField;
        }

        public void setLinkFields(String parentLinkfield, String linkField)
        {
            this.parentLinkField = parentLinkfield;
            this.linkField = linkField;
        }

        /// <summary>
        /// check if column is declared as not synchable in mfiles
        /// </summary>
        public bool isSynchable(String name)
        {
            // Unknown columns count as not synchable.
            return columnDefs.ContainsKey(name) ? columnDefs[name].Synch : false;
        }

        public void setPKPrefix(String val)
        {
            this.prefix = val;
        }
        public String getPKPrefix()
        {
            return this.prefix;
        }

        /// <summary>
        /// Also used in real BravinixDataTableDescriptors(not only in those belongin to a OptionDataTableDescriptor)
        /// </summary>
        /// <param name="pk"></param>
        public void setPK(String pk)
        {
            // This appends rather than replaces. pk starts null, which concatenates as empty, so
            // the first call stores just the trimmed value. A second call with " id " turns "key"
            // into "keyid".
            this.pk += pk.Trim();
        }
        public String getPK()
        {
            return this.pk;
        }

        /// <summary>
        /// The column a row is labelled by: its primary key, as BravinixDataRow.ToString shows it.
        /// </summary>
        public String getLabelField()
        {
            return this.pk;
        }
        public void addDetailDescriptor(String name, BravinixDataTableDescriptor detailDescriptor)
        {
            // Dictionary.Add throws ArgumentException if a detail of the same name is already
            // registered.
            detailsDescriptors.Add(name, detailDescriptor);
        }

        /// <summary>
        /// Gets an detail table descriptor linked to this descriptor.
        /// </summary>
        /// <param name="name">name of descriptor</param>
        /// <returns>a descriptor</returns>
        public BravinixDataTableDescriptor getDetailDescriptor(String name)
        {
            Logger.monitor("getDetailDescriptor");
            // A missing name is logged and null is returned; nothing is thrown.
            if (detailsDescriptors.ContainsKey(name))
                return detailsDescriptors[name];
            else Logger.log("getDetailDescriptor:not found" + name);

            return null;
        }

        /// <summary>
        /// Returns the names of all the columns in this descriptor.
        /// </summary>
        /// <returns>column names</returns>
        public List<String> getColumnNames()
        {
            return this.columnNames;
        }


        /// <summary>
        /// Creates a fresh new BravinixDataRow and assigns the columns to it.
        /// NEw rows has NO connection to a table, child or other
        /// They are just rows
        /// </summary>
        /// <param name="parent">the table the row is created for</param>
        /// <param name="pkValue">the primary key value</param>
        /// <returns>the new row with columns assigned</returns>
        public BravinixDataRow newRow(BravinixDataTable parent, String pkValue)
        {
            BravinixDataRow newRow = new BravinixDataRow(parent);
            return assignColumns(newRow, pkValue);
        }

        /// <summary>
        /// Assigns columns to a fresh new BravinixDataRow.
        /// NEw rows has NO connection to a table, child or other
        /// They are just rows
        /// </summary>
        /// <param name="newBravinixDataRow">the new row</param>
        /// <returns>the input row with columns assigned</returns>
        public BravinixDataRow assignColumns(BravinixDataRow newBravinixDataRow, String pkValue)
        {
            // Cells are added in columnNames order, which is the order addColumn first saw each
            // name.
            foreach (string col in this.getColumnNames()) //dm-file order should be kept, as this order is used by othere parts of the system
                newBravinixDataRow.addCell(col, pkValue);
            return newBravinixDataRow;
        }

        public bool getOverSizedTable()
        {
            return overSizedTable;
        }

        public int IndexOf(string colname)
        {
            try
            {
                // An unknown column is rethrown as a plain Exception whose message includes the
                // key, instead of KeyNotFoundException.
                return columnDefs[colname].colindex;
            }
            catch (KeyNotFoundException)
            {
                throw new Exception("key " + colname + " not found");
            }
        }
        public SynchRule getSynchRule(string rulename)
        {
            // Same lookup as findRuleByName: ordinal, case-sensitive, first match, and null when
            // there are no rules.
            if (this.synchRules == null)
                return null;
            for (int i = 0; i < this.synchRules.Length; i++)
                if (this.synchRules[i].getName() == rulename)
                    return this.synchRules[i];
            return null;
        }

        /// <summary>
        /// get Location(s) of tables
        /// </summary>
        /// <returns></returns>
        private mapTableLocation m_tableLocation = 0;
        /// <summary>
        /// Defaults to 0 until the constructor copies the map's table location.
        /// </summary>
        public mapTableLocation TableLocation
        {
            get { return m_tableLocation; }
            set { m_tableLocation = value; }
        }
        public String getAppName()
        {
            return appName;
        }
    }
}
