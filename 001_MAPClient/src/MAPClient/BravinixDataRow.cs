/*
 * Keeps one record's cells in two parallel lists, cell values and field names, and serves them to
 * C# callers and to Lua scripts. Writes made through setCellData update the in-memory cell and the
 * cached primary key, notify row listeners, and stamp the row when the field is synchable. For an
 * over-sized table on a device with a database, they also write through to BravinixDatabase, while
 * the *Local setters change memory only. Cells must be created with addCell, in the descriptor's
 * column order, before any read or write can find them. OnboardDataRow and CalendarDataRow replace
 * stored cells with values read from and written to a Pocket Outlook Appointment.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using LuaInterfaceLite;
using Bravinix.ProjectObjectModel;
using Microsoft.WindowsMobile.PocketOutlook;

namespace MAPClient
{
    /// <summary>
    /// A record in a BravinixDataTable. Cell values are kept positionally in cellData, parallel to
    /// the field names in cellDataIndex. When the device has a database and the parent table is
    /// over-sized, every persistent change is also written through to BravinixDatabase.
    /// </summary>
    public class BravinixDataRow : LuaBindable
    {
        private long lastUpdatedTime = 0;
		/// <summary>
		/// Set to null by setDeleted when a new row is deleted; from then on every database
		/// write-through is skipped and getParentTable returns null.
		/// </summary>
		public BravinixDataTable m_parentTable;
		private String tablename;
		/// <summary>
		/// Reads index this list by the descriptor's column position, while writes find the slot
		/// through cellDataIndex, so both orders must agree.
		/// </summary>
		private List<object> cellData = new List<object>();
		private List<object> cellDataIndex = new List<object>();
		/// <summary>
		/// Rows start out new; setDeleted removes a new row from its table outright instead of
		/// adding it to the deleted list.
		/// </summary>
		private bool newRecord = true;
		private bool deleted = false;
        /// <summary>
        /// Stays null when the device has no database, which turns off every write-through below.
        /// </summary>
        private BravinixDatabase bravinixDatabase = null;
        private long createdTime;
        /// <summary>
        /// Cache of the primary key as text, filled lazily by getPKValue and updated by the PK
        /// setters and by setCellData when the PK field is written.
        /// </summary>
        protected string m_pkValue = null;

        public void addListener(RowChangeListenerInterface listener)
		{
			// Listeners are keyed by table name and PK value, so a listener added before the row
			// has a PK is registered under a null key.
			Listeners.addRowChangeListener(tablename, getPKValue(), listener);			
		}
		
		public void removeListener(RowChangeListenerInterface listener)
		{
			Listeners.removeRowChangeListener(tablename, getPKValue(), listener);
		}
		
		public void notifyDeleted()
        {
            Listeners.notifyRowDeleted(tablename, getPKValue(), this);
            Listeners.notifyTableChanged(tablename, getPKValue());
        }

        /// <summary>
        /// Besides the table-level change, a row added to a detail table is reported to its owning
        /// row as a change of the field named after this table.
        /// </summary>
        public void notifyAdded()
        {
            Listeners.notifyTableChanged(tablename, getPKValue());
            BravinixDataRow parentRow = getParentTable().getParentRow();
            if (parentRow != null)
            {
                Listeners.notifyRowChanging(null,
                            parentRow.getParentTable().getTableName(),
                            parentRow.getPKValue(),
                            tablename, parentRow, RowChangeListeners.ListenTypes.FIELDS_CHANGED);
            }
        }
		
		//----------------------------------------------------------------------------

		public BravinixDataRow(BravinixDataTable parenttable)
		{
			m_parentTable = parenttable;
            tablename = m_parentTable.getTableName();

            // One database instance per application name, taken from the table descriptor.
            if (MapApp.deviceHasDatabase())
                bravinixDatabase = BravinixDatabase.getInstance(parenttable.getDescriptor().getAppName());
		}
		
		public override String ToString()
		{
			try 
			{
				// Any failure, such as a missing PK cell, is shown as "no value" rather than
				// thrown.
				return getCellData(m_parentTable.getDescriptor().getPK()).ToString();
			}
			catch (Exception) 
			{
				return "no value";
			}
		}
		
		public void debugString()
		{
		}
					
		//----------------------------------------------------------------------------
		
		public void addCell(String name, String pkValue)
		{
			// A detail-type column holds a whole child table, created from the detail descriptor
			// and keyed by pkValue; other columns start as null.
			mapFieldDefType type = getParentTable().getDescriptor().getColumnType(name);
			if (type == mapTableField.DETAILTYPE)
			{
				BravinixDataTableDescriptor olddesc = getParentTable().getDescriptor();
				BravinixDataTableDescriptor desc = olddesc.getDetailDescriptor(name);
                String dataStr = pkValue;
				BravinixDataTable table = TableFactory.createDataTable(desc, name, this, dataStr);

				cellDataIndex.Add(name);
				// IndexOf returns the first entry with this name, so for a name not yet added the
				// cell lands in the last slot, keeping both lists the same length.
				cellData.Insert(cellDataIndex.IndexOf(name), table);
			}
			else
			{
				cellDataIndex.Add(name);
				cellData.Insert(cellDataIndex.IndexOf(name), null);
			}

		}

        public virtual object getCellData(String name)
		{
			// An empty or null name returns null without logging; an unknown name is logged and
			// also returns null.
			if (name == null || name == "")
				return null;
			
			int cellIndex = -1;
			try
			{
				// An exception from the descriptor lookup is treated the same as a name that is
				// not found.
				cellIndex = m_parentTable.getDescriptor().IndexOf(name);
			}
			catch (Exception)
			{
			}
			
			if (cellIndex == -1) 
			{
				Logger.error("get sdr_attr " + name + " not found in " + m_parentTable.tableName);
				debugString();
				return null;
			}
			return cellData[cellIndex];
		}

        /// <summary>
        /// Script-facing read: unlike getCellData, it throws LuaBridgeException for an empty or
        /// unknown name instead of returning null.
        /// </summary>
        private object getCellDataScript(String name)
        {
            if (name == null || name == "")
                throw new LuaBridgeException("no field ");

            int cellIndex = -1;
            try
            {
                cellIndex = m_parentTable.getDescriptor().IndexOf(name);
            }
            catch (Exception)
            {
            }

            if (cellIndex == -1)
            {                
                throw new LuaBridgeException("field not found " +name);
            }
            object data = cellData[cellIndex];
            // Byte arrays are wrapped in LuaBindableObject for Lua; setCellData unwraps the same
            // wrapper when a script writes it back.
            if (data is byte [])
            {
                return new LuaBindableObject(data);                
            }
            return data;
        }

		public byte[] getCellDataBytes(String name)
		{
			if (name == null)
				return null;
			
			int cellIndex = -1;
			try
			{
				cellIndex = m_parentTable.getDescriptor().IndexOf(name);
			}
			catch (Exception)
			{
			}
			
			if (cellIndex == -1) 
			{
				Logger.error("getRow ->Field Name: " + name + " not found in " + m_parentTable.tableName);
				debugString();
				return null;
			}
			
			// A null cell returns null; a non-null cell that is not a byte array makes the cast
			// throw InvalidCastException.
			return (byte[]) cellData[cellIndex];
		}
		
		public String getPKValue()
		{
            // A null PK cell is not cached, so the next call looks it up again.
            if (m_pkValue == null)
            {
                object o = getCellData(m_parentTable.getDescriptor().getPK());
                if (o == null)
                    return null;
                m_pkValue = o.ToString();
            }
            return m_pkValue;
		}
        /// <summary>
        /// Virtual so that OnboardDataRow can route the PK through the base setCellData; here it
        /// writes memory only, with no database write or notification.
        /// </summary>
        public virtual String setPKValue(String value)
        {
            m_pkValue = value;
                setCellDataLocal(getParentTable().getDescriptor().getPK(), value);
            return m_pkValue;
        }

        public String setPKValueLocal(String value)
        {
            m_pkValue = value;
            setCellDataLocal(getParentTable().getDescriptor().getPK(), value);
            return m_pkValue;
        }

        public void setCellData(String fieldname, Object val, bool notify)
        {
            // Stores the raw object inside a Lua wrapper, such as a byte array, rather than the
            // wrapper itself.
            if (val is LuaBindableObject)
                val = ((LuaBindableObject)val).getObject();

            setCellData(fieldname,val, notify, null);
        }

		public void setCellDataLocal(String fieldname, Object val)
		{
            int cellIndex = cellDataIndex.IndexOf(fieldname);
            // An unknown field is logged and the write is dropped.
            if (cellIndex == -1)
            {
                Logger.error("set Row ->Field Name: " + fieldname + " not found in " + getParentTable().tableName);
                debugString();
                return;
            }

            cellData[cellIndex] = val;
		}

        /// <summary>
        /// Order matters: database write first, then the PK cache, the memory cell, listeners, and
        /// last the timestamp.
        /// </summary>
        public virtual void setCellData(String fieldname, Object value, bool notify, List<NotifyObject> listenersNotified)
		{
            // This is the name of the PK column, not a key value; it is compared with fieldname
            // below.
            String pkValue = m_parentTable.getPK();

            if (bravinixDatabase != null
                && m_parentTable != null
                && getParentTable().isOverSizedTable())
            {
                // Runs before m_pkValue is updated, so when the PK field itself changes, the
                // database call still gets the previous key.
                bravinixDatabase.setCellData(tablename, 
                    fieldname, 
                    value,
                    m_pkValue, pkValue);
            }

            if (pkValue == fieldname)                          
                m_pkValue = value.ToString();

            setCellDataLocal(fieldname, value);
            if (notify)
            {
                Listeners.notifyRowChanging(listenersNotified,
                            tablename,
                            getPKValue(),
                            fieldname, this, RowChangeListeners.ListenTypes.FIELDS_CHANGED);
            }

            // Only synchable fields move lastUpdatedTime; other fields change without touching it.
            if (m_parentTable.getDescriptor().isSynchable(fieldname))
            {
                updateTimeStamp();
            }
		}

        /// <summary>
        /// Bulk write: all pairs go to memory first, then one database call carries them all; a
        /// timeStamp of -1 means no timestamp is set.
        /// </summary>
        public void setCellData(List<BravinixDataField> nameValuePairs,
            bool notify,
            bool newRecordFromServer,
             List<NotifyObject> listenersNotified,
             long timeStamp)
        {
            String pkValue = m_parentTable.getPK();
            for (int i = 0; i < nameValuePairs.Count; i++)
            {
                BravinixDataField sdr_attr = nameValuePairs[i];
                String fieldname = sdr_attr.getName();
                Object value = sdr_attr.getValue();

                if (pkValue == fieldname)                  
                    m_pkValue = value.ToString();

                setCellDataLocal(fieldname, value);
            }

            if (timeStamp != -1)
                setTimeStampLocal(timeStamp);

            // Rows just received from the server are not written back to the database.
            if (bravinixDatabase != null
                && newRecordFromServer == false
                && m_parentTable != null
                && getParentTable().isOverSizedTable())
            {
                if (timeStamp != -1)
                {
                    // This adds the entry to the caller's own list, so the caller sees one extra
                    // pair after the call.
                    nameValuePairs.Add(new BravinixDataField(BravinixDatabase.ROW_MEMBER_DATA_LAST_SYNCH, timeStamp.ToString()));
                }

                bravinixDatabase.setCellData(tablename, nameValuePairs, m_pkValue, pkValue);
            }

            if (notify)
            {
                // Notifying here only refills the PK cache; no listener is called.
                getPKValue();
            }
        }

        public long getCellDataLong(String name)
        {
            // A null cell yields 0. Blank text yields 0, as does text that does not parse.
            String o = Convert.ToString(getCellData(name));
            long longData = 0;
            if (o.Trim() != "")
            {
                Utils.TryParse(o, out longData);
            }
            return longData;
        }

		public long getLastUpdatedTime()
		{
			return lastUpdatedTime;
		}

        public void updateTimeStamp()
        {
            updateTimeStamp(Utils.javaTimeNow());
        }

		/// <summary>
		/// Persists the time as text in the row's last-synch member when the table is over-sized.
		/// </summary>
		public void updateTimeStamp(long time)
		{
            lastUpdatedTime = time;
            
            if (bravinixDatabase != null
                && m_parentTable != null
                && getParentTable().isOverSizedTable())
            {
                bravinixDatabase.setCellData(tablename, BravinixDatabase.ROW_MEMBER_DATA_LAST_SYNCH,
                    lastUpdatedTime.ToString(),
                    m_pkValue, m_parentTable.getPK());
            }
		}
		
		/// <summary>
		/// The flag is persisted as the text of the bool, "True" or "False".
		/// </summary>
		public void setNewRecord(bool isNewRecord)
		{
			newRecord = isNewRecord;
            if (bravinixDatabase != null
                && m_parentTable != null
                && getParentTable().isOverSizedTable())
            {
                bravinixDatabase.setCellData(tablename, BravinixDatabase.ROW_MEMBER_DATA_NEW,
                    isNewRecord.ToString(),
                    m_pkValue, m_parentTable.getPK());
            }
		}
		
		public bool isNewRecord()
		{
			return newRecord;
		}
		
		/// <summary>
		/// Three cases: deleting an already deleted row changes nothing in the table; deleting a
		/// new row removes it from the table and detaches it; anything else, including undelete,
		/// updates the table's deleted list, and only a delete notifies. The flag and timestamp are
		/// then always set.
		/// </summary>
		public void setDeleted(bool del)
		{
            if (deleted && del)
            { }
            else if (del && newRecord)
            {
                m_parentTable.removeRow(getPKValue());
                m_parentTable = null; // do not update sql
            }
            else
            {
                m_parentTable.updateDeletedList(this, del); //this is required to be called before notifyDeleted
                if (del)
                    notifyDeleted();
            }
 
			deleted = del;
            long timeStamp = Utils.javaTimeNow();

            // Deleted flag and last-synch time go to the database in one call; a detached new row
            // skips this because m_parentTable is now null.
            if (bravinixDatabase != null 
                && m_parentTable != null
                && getParentTable().isOverSizedTable())
            {
                List<BravinixDataField> nameValuePairs = new List<BravinixDataField>();
                nameValuePairs.Add(new BravinixDataField(BravinixDatabase.ROW_MEMBER_DATA_DELETED, deleted.ToString()));
                nameValuePairs.Add(new BravinixDataField(BravinixDatabase.ROW_MEMBER_DATA_LAST_SYNCH, timeStamp.ToString()));
                bravinixDatabase.setCellData(tablename, nameValuePairs,
                    m_pkValue, m_parentTable.getPK());
            }

            setTimeStampLocal(timeStamp);
		}
		
		public bool isDeleted()
		{
			return deleted;
		}
		
		public BravinixDataTable getParentTable()
		{
			return m_parentTable;
		}
		
		/// <summary>
		/// Walks up through each table's owning row. For example, a row in detail table "items"
		/// under an "orders" row returns the "orders" row when asked for "orders", and returns null
		/// when no ancestor's table has that name.
		/// </summary>
		public BravinixDataRow getParentRowRecursive(String fieldtablename)
		{
			BravinixDataRow row = this;
			while (row != null)
			{
				if (fieldtablename == row.getParentTable().getTableName())
					return row;

				row = row.getParentTable().getParentRow();
			}
			return null;											
		}
		
		/// <summary>
		/// Builds "&amp;name=value" pairs in cell order, with a leading "&amp;" and bitmap columns
		/// skipped; columns a = 1 and b = null give "&amp;a=1&amp;b=".
		/// </summary>
		public String getColumnsAsParameters()
		{
			StringBuilder sbRel = new StringBuilder();
			
			BravinixDataTableDescriptor dataDescriptor = m_parentTable.getDescriptor();
			
			for (int cnt = 0; cnt < cellDataIndex.Count; cnt++)
			{
				String columnName = (String) cellDataIndex[cnt];
				if (dataDescriptor.getColumnType(columnName) != mapFieldDefType.bitmap)			
				{
					// A null cell is posted as an empty value.
					String value = Convert.ToString(cellData[cnt]);
					sbRel.Append("&")
						.Append(StringUtility.replaceForHTTPPost(columnName))
						.Append("=")
						.Append(StringUtility.replaceForHTTPPost(value));			
				}
			}
			return sbRel.ToString();
		}
		
		public String getTablename()
		{
			return tablename;
		}
		
		/// <summary>
		/// The PK gets newPkValue; every other destination column is copied unless fieldCopyDefsRow
		/// holds "&lt;its table&gt;.copy_&lt;column&gt;" equal to "0". A null definitions row or a
		/// missing flag means copy.
		/// </summary>
		public void copyFrom(BravinixDataRow sourceRow, String newPkValue, BravinixDataRow fieldCopyDefsRow)
		{
			BravinixDataTableDescriptor destTableDescriptor = m_parentTable.getDescriptor();

			foreach(String member in destTableDescriptor.getColumnNames())
			{
                if (member == destTableDescriptor.getPK())
                    setCellData(member, newPkValue, false);
                else
                {
                    mapFieldDefType memberType = destTableDescriptor.getColumnType(member);
                    bool copy = false;
                    if (fieldCopyDefsRow == null)
                        copy = true;
                    else
                    {
                        String tableName = fieldCopyDefsRow.tablename;
                        Object o = fieldCopyDefsRow.getCellData(tableName + ".copy_" + member);
                        if (o == null || o.ToString() != "0")
                            copy = true;
                    }

                    if (copy)
                    {
                        // Detail tables are copied into a new child table owned by this row
                        // instead of sharing the source table.
                        if (memberType == mapTableField.DETAILTYPE)
                        {
                            BravinixDataTable sourceDetailTable = (BravinixDataTable)sourceRow.getCellData(member);
                            if (sourceDetailTable != null)
                            {
                                BravinixDataTableDescriptor newDestTableDescriptor = destTableDescriptor.getDetailDescriptor(sourceDetailTable.tableName);
                                BravinixDataTable newDestTable = TableFactory.createDataTable(newDestTableDescriptor, sourceDetailTable.tableName, this);
                                newDestTable.copyFrom(sourceDetailTable, this);
                                setCellData(member, newDestTable, false);
                            }
                        }
                        else
                            setCellData(member, sourceRow.getCellData(member), false);
                    }
                }
			}
		}	

		// Start LuaBindable methods
        private static List<MethodInfo> luaMethods = null;
        /// <summary>
        /// The list is static and built once, shared by every row; these four public methods are
        /// the ones Lua can call by name.
        /// </summary>
        public List<MethodInfo> getMethods()
        {
            if (luaMethods == null)
            {
                luaMethods = new List<MethodInfo>();
                luaMethods.Add(typeof(BravinixDataRow).GetMethod("getColumnValue"));
                luaMethods.Add(typeof(BravinixDataRow).GetMethod("setColumnValue"));
                luaMethods.Add(typeof(BravinixDataRow).GetMethod("copy"));
                luaMethods.Add(typeof(BravinixDataRow).GetMethod("deepCopy"));
            }
            return luaMethods;
        }

        /// <summary>
        /// Only these three names are readable from Lua; any other name yields null. "pkValue"
        /// returns the cache as it stands, which is null until getPKValue has filled it.
        /// </summary>
        public object getLuaIndexedValue(Lua lua, string name)
        {
            if (name == "pkValue")
                return m_pkValue;
            else if (name == "parentTable")
                return m_parentTable;
            else if (name == "deleted")
                return Deleted;
            return null;
        }

        public bool Deleted
        {
            get { return deleted; }
            // Assigning from Lua runs the full setDeleted logic, including removal or notification
            // and the database write.
            set { setDeleted(value); }
        }

        public object getLuaIndexedValue(Lua lua, int index)
        {
            return null;
        }

        public void setColumnValue(string field, object data)
        {
            // Script writes always notify listeners.
            this.setCellData(field, data, true);
        }
        public object getColumnValue(string field)
        {
            return getCellDataScript(field);
        }

        public BravinixDataRow deepCopy(BravinixDataRow fieldCopyDefsRow)
        {
            return deepCopyDataRow(fieldCopyDefsRow);
        }

        private BravinixDataRow deepCopyDataRow(BravinixDataRow fieldCopyDefsRow)
        {
            // The copy gets the next free ID from the same table and is built by the descriptor;
            // copyFrom then writes that ID into the PK cell again.
            String pkvalue = getParentTable().findNextID();
            BravinixDataRow rowCopy = getParentTable().getDescriptor().newRow(getParentTable(), pkvalue);
            rowCopy.setPKValue(pkvalue);
            rowCopy.copyFrom(this, pkvalue, fieldCopyDefsRow);
            return rowCopy;
        }
        public BravinixDataRow copy()
        {
            return deepCopyDataRow(null);
        }
        // End LuaBindable methods
        public void loadFromContact(Contact contact, List<string> fieldsChanged, List<NotifyObject> listenersNotified)
        {
            // Field names are prefixed with this row's table name, e.g. table "contacts" gives
            // "contacts.FirstName", and none of these writes notify.
            setCellData(tablename + ".UID", contact.ItemId.ToString(), false);
            setCellData(tablename + ".FirstName", contact.FirstName, false);
            setCellData(tablename + ".LastName", contact.LastName, false);
            setCellData(tablename + ".Email", contact.Email1Address, false);
        }

        public static BravinixDataRow[] vectorToBravinixDataRowArray(List<BravinixDataRow> vec)
        {
            BravinixDataRow[] array = new BravinixDataRow[vec.Count];
            for (int i = 0; i < vec.Count; i++)
                array[i] = vec[i];

            return array; 
        }

        /// <summary>
        /// Stamps creation with the current time and persists it for over-sized tables;
        /// setCreatedTimeStampLocal sets the value in memory only.
        /// </summary>
        internal void setCreatedTimeStamp()
        {
            createdTime =  Utils.javaTimeNow(); 
            if (bravinixDatabase != null
                && m_parentTable != null 
                && getParentTable().isOverSizedTable())
            {
                bravinixDatabase.setCellData(tablename, BravinixDatabase.ROW_MEMBER_DATA_CREATE_TIME, 
                    createdTime.ToString(),
                    m_pkValue, m_parentTable.getPK());
            }
        }

        public void setCreatedTimeStampLocal(long createdTime)
        {
            this.createdTime = createdTime;
        }

        public long getCreatedTime()
        {
            return createdTime;
        }

        /// <summary>
        /// Memory only: no database write, no table update and no listener call, unlike
        /// setNewRecord and setDeleted.
        /// </summary>
        public void setNewRecordLocal(bool newRecord)
        {
            this.newRecord = newRecord;
        }

        public void setDeletedLocal(bool del)
        {
            deleted = del;
        }

        public List<object> getCellDataIndex()
        {
            return cellDataIndex;
        }

        public void setTimeStampLocal(long  lastUpdateTime)
        {
            this.lastUpdatedTime = lastUpdateTime;
        }          
	}
	
	/// <summary>
	/// Base for rows whose values come from a device store. Unless isCopy is set, reads go to
	/// getOnboardCellData, and subclasses call getSuperCellData to fall back to the stored cells.
	/// </summary>
	public abstract class OnboardDataRow: BravinixDataRow
	{
	    protected bool isCopy = false;
	    public OnboardDataRow(BravinixDataTable table) : base(table) {}	
	    protected abstract List<string> getSupportedFields();
	    protected abstract object getOnboardCellData(string name);

        protected object getSuperCellData(string name)
        {
            return base.getCellData(name);
        }
        public override object getCellData(string name)
        { 
	        if (name == null)
		        return null;
	        
	        // A copy reads its own stored cells instead of the device store.
	        if (isCopy)
	        {
	            return base.getCellData(name);
	        }

	        return getOnboardCellData(name);
	    }	
        public override string setPKValue(string pkValue)
        {
            m_pkValue = pkValue;
            // Calls BravinixDataRow.setCellData directly, so a subclass override such as the
            // calendar one is bypassed and the PK lands in the stored cells and the database.
            base.setCellData(getParentTable().getDescriptor().getPK(), pkValue, false, null);
            return pkValue;
        }        
    }
	
	/// <summary>
	/// A row backed by a Pocket Outlook Appointment: the supported fields are read from and written
	/// to the appointment, and all other fields use the stored cells.
	/// </summary>
	class CalendarDataRow: OnboardDataRow
    {
	    Appointment appointment = null;
	    /// <summary>
	    /// Each constant is the position of its name in supportedFields, and the switches below
	    /// rely on that, so the two lists must stay in the same order.
	    /// </summary>
	    private const int UID=0;
	    private const int SUMMARY=1;
	    private const int NOTES=2;
	    private const int LOCATION=3;
	    private const int STARTTIME=4;
	    private const int ENDTIME=5;
	    private const int STARTDATE=6;
	    private const int ENDDATE=7;
	    
        static List<string> supportedFields;
        /// <summary>
        /// Field names are matched without the table prefix and are case-sensitive.
        /// </summary>
        static CalendarDataRow()
        {
            supportedFields = new List<string>();
	        supportedFields.Add("UID");
	        supportedFields.Add("Summary");
	        supportedFields.Add("Notes");
	        supportedFields.Add("Location");
	        supportedFields.Add("StartTime");
	        supportedFields.Add("EndTime");
	        supportedFields.Add("StartDate");
	        supportedFields.Add("EndDate");
        }	    

	    public CalendarDataRow(BravinixDataTable dataTable, string pkValue) : base(dataTable)
        {
        }

        protected override List<string> getSupportedFields()
        {
            return supportedFields;
        }

        /// <summary>
        /// Binds an existing appointment and marks the row as not new, which also persists that
        /// flag for over-sized tables.
        /// </summary>
        public void setAppointment(ref Appointment appointment)
        {
            this.appointment = appointment;
            setNewRecord(false);
        }
        
	    public override void setCellData(String fieldname, Object val, bool notify, List<NotifyObject> listenersNotified)
		{
		    Appointment appt = null;
		    // The first write to a new row with no appointment creates one, so later writes and
		    // reads go to it rather than to the stored cells.
		    if (isNewRecord () && appointment == null)
		    {
		        appointment = new Appointment();
		        appt = appointment;
		        isCopy = false;
		    }
		    else
		        appt = appointment;
			
			// Drops everything up to the first dot: "cal.Summary" gives "Summary", which maps to
			// Subject. A name with no dot is used whole, since IndexOf returns -1.
			int tableindex = fieldname.IndexOf(".");
			string field = fieldname.Substring(tableindex + 1);
			
			if (appt != null)
			{
			    int r = supportedFields.IndexOf(field);
			    switch(r)
			    {
			        // Writes to UID are ignored, because the value comes from the appointment's
			        // ItemId.
			        case UID:
			            return;
			        case SUMMARY:
			            appt.Subject = Convert.ToString(val);
			            break;
			        case NOTES:
			            appt.Body = Convert.ToString(val);
			            break;
			        case LOCATION:
			            appt.Location = Convert.ToString(val);
			            break;
			        case STARTTIME:
			        case STARTDATE:
			            // The value's text must parse as a long, else Int64.Parse throws; start
			            // time and start date both set the one Start value.
			            appt.Start = Utils.javaDataTicksToDateTime(Int64.Parse(val.ToString()));
			            break;
			        case ENDTIME:
			        case ENDDATE:
			            appt.End = Utils.javaDataTicksToDateTime(Int64.Parse(val.ToString()));
			            break;
			        default:
			            base.setCellData(fieldname, val, notify, listenersNotified);
			            return;
			    }
			    // New appointments are only held in memory until commitRow adds them; existing
			    // ones are saved right away.
			    if (! isNewRecord())
			        appt.Update();
			        
				if (notify)
				    Listeners.notifyRowChanging(listenersNotified, getTablename(), getPKValue(), fieldname, this, RowChangeListeners.ListenTypes.FIELDS_CHANGED);
			    // Unlike the base setCellData, every write to a supported field stamps the row,
			    // whether the field is synchable or not.
			    updateTimeStamp();
			}
			else
			   base.setCellData(fieldname, val, notify, listenersNotified);
        }
	    
	    /// <summary>
	    /// With no appointment bound, every field comes from the stored cells.
	    /// </summary>
	    protected override object getOnboardCellData(string name)
	    {
	        if (name == null)
		        return null;
	        
	        Appointment appt = appointment;
	        if (appt == null)
	        {
		        return getSuperCellData(name);
	        }


			int tableindex = name.IndexOf(".");
			string field = name.Substring(tableindex + 1);
			
			if (name == null)
		        return null;
			
			int r = supportedFields.IndexOf(field);
			switch(r)
			{
			    case UID:
			        return  appt.ItemId.ToString();
			    case SUMMARY:
			        return appt.Subject;
			    case NOTES:
			        return appt.Body;
			    case LOCATION:
			        return appt.Location;
			    case STARTTIME:
			    case STARTDATE:
			        DateTime start = appt.Start;
			        
			        long stime = Utils.DateTimeTicksTojavaTicks((start).Ticks);
			        // Times are returned as decimal strings of the converted tick count, the same
			        // form that setCellData parses back.
			        return "" + stime;
			    case ENDTIME:
			    case ENDDATE:
			        DateTime end = appt.End;
			        return ""+Utils.DateTimeTicksTojavaTicks(end.Ticks);
			}

		    return getSuperCellData(name);
        }
	    
	    /// <summary>
	    /// Adds the appointment to the device calendar only if it is not there yet, then makes its
	    /// ItemId the row's PK through the OnboardDataRow override.
	    /// </summary>
	    public void commitRow()
	    {
	        if (appointment != null)
	        {
                using (OutlookSession session = new OutlookSession())
	            {
                    if (!session.Appointments.Items.Contains(appointment))
                    {
                        session.Appointments.Items.Add(appointment);
                        setPKValue(appointment.ItemId.ToString());   
                    }
                }
            }
	    }
    }
}
