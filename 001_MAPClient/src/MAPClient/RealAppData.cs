/*
 * Holds the runtime data of one named map application: the data tables built from its metadata,
 * their descriptors, the synch policy settings and a global workspace object. buildTablesFromXml
 * turns the secondary tables and row objects into descriptors, creates each table through
 * TableFactory, loads it from disk and stores both the table and its descriptor by table name.
 * Later lookups by table name serve rows, descriptors and synch rules. emptyTables clears the
 * tables and listeners and marks the instance uninitialized, so the tables can be built again.
 * Synch rules run through the shared SynchQueue, with this instance wrapped in a new AppData for
 * each call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace MAPClient
{
	public class RealAppData
	{
		private System.String tableFileFolder;
		
		private Bravinix.ProjectObjectModel.mapApplication mapapp;

		/// <summary>
		/// Static, so one counter is shared by every instance.
		/// </summary>
		static private int sessionId = 0;

		/// <summary>
		/// Only setNewRecords and getNewRecords touch this value here.
		/// </summary>
		int msgsWaiting = 0;
		
		string name;
		
		private Bravinix.ProjectObjectModel.mapSynchPolicySettings[] synchPolicySettings;
			

		/// <summary>
		/// Table name to loaded table. emptyTables clears this map but not descriptorsHash, so
		/// descriptors outlive their tables.
		/// </summary>
		Dictionary<System.String, BravinixDataTable> tableHash = new Dictionary<System.String, BravinixDataTable>();
		
		private Dictionary<String, BravinixDataTableDescriptor> descriptorsHash = new Dictionary<System.String, BravinixDataTableDescriptor>();
		
		private System.Boolean initialized;
		
		// nuovo vettore per contenere i dati di esecuzione globale
		private Bravinix.TalroVik.WorkSpaceData m_globalWorkSpaceData = new Bravinix.TalroVik.WorkSpaceData();
		
		public RealAppData(string name, Bravinix.ProjectObjectModel.mapApplication mapapp)
		{
			this.name = name;
			this.mapapp = mapapp;	
		}
		
		public string TableFileFolder
		{
			get
			{
				return tableFileFolder;
			}
			set
			{
				tableFileFolder = value;
			}
		}
		
		public Bravinix.TalroVik.WorkSpaceData getGlobalWorkSpaceData()
		{
			return m_globalWorkSpaceData;
		}
		
		public void setGlobalWorkSpaceData(Bravinix.TalroVik.WorkSpaceData value)
		{
			m_globalWorkSpaceData = value;	
		}
		
		public Bravinix.ProjectObjectModel.mapApplication getMapApp()
		{
			return mapapp;
		}
		
		
		/// <summary>
		/// Post-increment returns the current value and then advances it: the first call returns 0,
		/// the next returns 1.
		/// </summary>
		public int getNextSessionId()
		{
			return sessionId++;
		}
		
		public void runSynch(string rulename)
		{
			SynchQueue.getSynchQueue().ManualRunRule(rulename,new AppData(this),null,false);
			
		}
			
		/// <summary>
		/// Same as the other overload, with seconds passed as an extra argument to ManualRunRule.
		/// </summary>
		public void runSynch(string rulename,int seconds)
		{
			SynchQueue.getSynchQueue().ManualRunRule(rulename,new AppData(this),null,false,seconds);
		}
		
		// read only properties for script usage
		public string getName()
		{
			return name;
		}
		
		/// <summary>
		/// Returns a constant false, whatever the state of the instance.
		/// </summary>
		public System.Boolean getSynchActive()
		{
			return false;
		}
		
		public Bravinix.ProjectObjectModel.mapSynchPolicySettings[] getSynchPolicySettings()
		{
			return this.synchPolicySettings;
		}
		
		/// <summary>
		/// This is a linear search that returns the first exact match on name and throws if none
		/// matches. Before buildTablesFromXml has run, synchPolicySettings is null, so the foreach
		/// throws a NullReferenceException.
		/// </summary>
		public Bravinix.ProjectObjectModel.mapSynchPolicySettings getSynchPolicySettings(string name)
		{
			foreach (Bravinix.ProjectObjectModel.mapSynchPolicySettings rule in this.synchPolicySettings)
			{
				if (rule.name.Equals(name))
					return rule;
			}
			throw new Exception("rule not found " + name);
			
		}
		
		public void setInitialized(bool value)
		{
			this.initialized = value;
		}
		
		public bool isInitialized()
		{
			return this.initialized;
		}
		
		/// <summary>
		/// Each table is cleared before the map is emptied. Descriptors stay, so
		/// getNumDataDescriptors keeps its count.
		/// </summary>
		public void emptyTables()
		{
			foreach (BravinixDataTable table in tableHash.Values)
			{
				table.clear();
			}
			Listeners.removeAllListeners();
			tableHash.Clear();
			initialized = false;
		}
		
		
		public static System.Object[] vectorToArray(System.Collections.Generic.List<System.Object> vec)
		{
			return vec.ToArray();
		}
		
		
		public void buildTablesFromXml(Bravinix.ProjectObjectModel.mapMetaData mapmetadata)
		{
			// Secondary tables are built before row objects. Both type numbers are nonzero, so
			// primary-key fields are recorded for these tables.
			buildTablesFromXML(mapmetadata.secondarytables, 4, new AppData(this));
			buildTablesFromXML(mapmetadata.rowobjects, 5, new AppData(this));
			// Settings are set only here, after the tables exist.
			this.synchPolicySettings = mapmetadata.synchsettingslist;
		}
		
		private void buildTablesFromXML(Bravinix.ProjectObjectModel.mapTable[] tables, int tabletype, AppData appdata)
		{
			if (tables != null)
			{
				
				foreach (Bravinix.ProjectObjectModel.mapTable table in tables)
				{
					System.String tableName = table.name;
					BravinixDataTableDescriptor tableDescriptor = this.buildBravinixDataTableDescriptor(table, tableName, tabletype);
					this.addTable(tableName, tableDescriptor, appdata);
				}
			}
		}
		
		public BravinixDataTable getDataTable(System.String tableName)
		{
			BravinixDataTable res;
			this.tableHash.TryGetValue(tableName, out res);
			return res;
		}
		
		public System.Int32 getNumDataDescriptors()
		{
			return descriptorsHash.Count;
		}
		
		/// <summary>
		/// A name that already exists is not rebuilt: the passed descriptor is discarded and the
		/// existing table is returned. A new table goes into the map before loadFromDisk runs.
		/// </summary>
		private BravinixDataTable addTable(System.String tableName, BravinixDataTableDescriptor tableDescriptor, AppData appdata)
		{
			Logger.monitor("addTable " + tableName);
			if (!this.tableHash.ContainsKey(tableName))
			{
				BravinixDataTable table = TableFactory.createDataTable(tableDescriptor, tableName);
				this.tableHash.Add(tableName, table);
				table.loadFromDisk(appdata);
				if (!this.descriptorsHash.ContainsKey(tableName))
				{
					this.descriptorsHash.Add(tableName, tableDescriptor);
				}
			}
			return this.getDataTable(tableName);
		}
		
		public bool removeAllDataForTable(System.String tableName)
		{
			Logger.monitor("removeAllDataForTable " + tableName);
			BravinixDataTable table = this.getDataTable(tableName);
			if (table != null)
			{
				table.clear();
				return true;
			}
			return false;
		}
		
		public BravinixDataTableDescriptor getDescriptor(System.String tableName)
		{
			BravinixDataTableDescriptor res;
			this.descriptorsHash.TryGetValue(tableName, out res);
			return res;
		}
		
		private BravinixDataTableDescriptor buildBravinixDataTableDescriptor(Bravinix.ProjectObjectModel.mapTable maptable, System.String tableName, int tableType)
		{
			// Column names get the table name as a prefix. For example, table "orders" with field
			// "id" gives the column "orders.id".
			BravinixDataTableDescriptor descr = new BravinixDataTableDescriptor(maptable, tableType, tableName, this.name);
			buildBravinixDataTableDescriptor(descr, maptable, tableName, tableName, tableType);
			return descr;
		}
		
		/// <summary>
		/// This method is recursive. Fields of the table, detail tables and joined tables all go
		/// into descriptors. Joined tables merge into the same descriptor, while each detail table
		/// gets its own descriptor.
		/// </summary>
		private void buildBravinixDataTableDescriptor(BravinixDataTableDescriptor tabledescriptor, Bravinix.ProjectObjectModel.mapTable table, System.String tableName, System.String rootTableName, int tableType)
		{
			foreach (Bravinix.ProjectObjectModel.mapTableField field in table.fields)
			{
				System.String fieldName = field.name;
				// The shown callers always pass a non-null root name, so every column is prefixed.
				if (rootTableName != null)
				{
					fieldName = rootTableName + "." + fieldName;
				}
				tabledescriptor.addColumn(fieldName, field.type, field.synch);
				// Joined tables are built with type 0, so their pk flags never set the primary key
				// of the host descriptor.
				if (tableType != 0)
				{
					if (field.pk)
					{
						tabledescriptor.setPK(fieldName);
						tabledescriptor.setPKPrefix(field.pkprefix);
					}
				}
			}
			if (table.detailtables != null)
			{
				
				foreach (Bravinix.ProjectObjectModel.mapTable detailtable in table.detailtables)
				{
					System.String detailTableName = detailtable.name;
					// The parent gets a placeholder column named after the detail table, marking
					// where the detail rows belong.
					tabledescriptor.addColumn(detailTableName, Bravinix.ProjectObjectModel.mapTableField.DETAILTYPE, false);
					BravinixDataTableDescriptor detailTableDescriptor = new BravinixDataTableDescriptor(detailtable, 1, detailTableName, this.name);
					buildBravinixDataTableDescriptor(detailTableDescriptor, detailtable, detailTableName, detailTableName, 1);
					tabledescriptor.addDetailDescriptor(detailTableName, detailTableDescriptor);
					// The link names come from the detail table's entry and are prefixed with the
					// detail table name. For example, joinfield "orderId" gives "lines.orderId".
					System.String parentLinkTableName = detailtable.joinparentfield;
					System.String childLinkTableName = detailtable.joinfield;
					detailTableDescriptor.setLinkFields(detailTableName + "." + parentLinkTableName, detailTableName + "." + childLinkTableName);
					
				}
			}
			if (table.joinedtables != null)
			{
				foreach (Bravinix.ProjectObjectModel.mapTable joinedtable in table.joinedtables)
				{
					System.String joinedtableName = joinedtable.name;
					// The joined table's fields are added under its own name in the host
					// descriptor. For example, joined "customer" with field "city" adds
					// "customer.city" to the orders descriptor.
					buildBravinixDataTableDescriptor(tabledescriptor, joinedtable, tableName, joinedtableName, 0);
				}
			}
		}
		
		public void setNewRecords(int val)
		{
			this.msgsWaiting = val;
		}
		
		public int getNewRecords()
		{
			return msgsWaiting;
		}
		
		/// <summary>
		/// A missing table gives null from getDataTable, and the findRow call on it then throws.
		/// That exception, like any other from findRow, is caught here, logged, and turned into a
		/// null result.
		/// </summary>
		public BravinixDataRow findTableRow(string labeltable,string labeldatafield,string value)
		{
			try
			{
				BravinixDataTable dataTable = getDataTable(labeltable);
				return dataTable.findRow(labeldatafield,value);
			}
			catch (Exception)
			{
				Logger.error("error setting label from col table " + labeldatafield);
				return null;	
			}
		}
		
		/// <summary>
		/// Each table contributes at most one rule, the one found under the given name, and rules
		/// whose getDoSynch is false are skipped.
		/// </summary>
		public List<SynchRule> getRulesSorted(String ruleName)
		{
			List<SynchRule> fakearray = new List<SynchRule>();
			
			foreach (BravinixDataTable tableOwned in tableHash.Values)
			{
			   SynchRule syrule = tableOwned.getDescriptor().findRuleByName(ruleName);
				
				if (!(syrule == null))
				{
					if (!syrule.getDoSynch())
						continue;
					fakearray.Add(syrule);
				}
			}
			// Rules are sorted by ascending priority, so priorities 3, 1, 2 come out as 1, 2, 3.
			// List.Sort is not stable, so rules of equal priority keep no set order.
			fakearray.Sort((Comparison<SynchRule>) ((s1, s2) =>
			               {
			               	if (s1 == null && s2 == null) return 0;
			               	if (s2 == null) return 1;
			               	if (s1 == null) return -1;
			               	
			               	// priority
			               	int priority1 = s1.getPriority();
			               	int priority2 = s2.getPriority();
			               	if (priority1 > priority2)
			               		return 1;
			               	if (priority2 > priority1)
			               		return -1;
			               	return 0;
			               }));
			return fakearray;
		}
	}
}
