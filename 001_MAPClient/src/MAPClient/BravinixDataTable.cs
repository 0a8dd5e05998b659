/*
 * Holds the rows of one table and moves them between memory, the table file on disk and the sync
 * XML. For an ordinary table, rows live in a primary-key dictionary plus two lists, one for live
 * rows and one for deleted rows. When the device has a database and the descriptor marks the table
 * oversized, reads, counts, filters and inserts go through BravinixDatabase instead. Lua scripts
 * reach the table through getMethods, getLuaIndexedValue and the row enumerators. buildXMLDocument
 * turns rows, and the rows of their detail tables, into record batches. loadFromXml deserializes a
 * maptable and runs updateTableRunnable through the app's InvokeAndWait, which loads any chunks,
 * then the records, then the server deletions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Bravinix.DataRecordModel;
using Bravinix.ProjectObjectModel;
using System.Xml.Serialization;
using Microsoft.WindowsMobile.PocketOutlook;
using System.ComponentModel;
using System.Reflection;
using LuaInterfaceLite;

namespace MAPClient
{
/// <summary>
/// Implements LuaBindable so that Lua sees the methods listed by getMethods and the indexed names
/// handled by getLuaIndexedValue.
/// </summary>
public class BravinixDataTable : LuaBindable
{	

	//public singletons for types of datatable synchs
	private const int NORMALSYNCH = 0;
	private const int ONBOARDCONTACTS = 1;
	
	//field types
	public const int TEXT = 0;
	public const int INT = 1; 
	public const int DATE = 2;
	public string tableName;


    private BravinixDataTableDescriptor descriptor;


	
	/// <summary>
	/// Rows flagged deleted; updateDeletedList moves rows between this list and savedDataVector
	/// without touching dataHash.
	/// </summary>
	private List<BravinixDataRow> deletedDataVector=new List<BravinixDataRow>();
	/// <summary>
	/// Live rows in insertion order; index access, rowCount, getRows, sorting and filtering all
	/// read this list, so deleted rows are left out of them.
	/// </summary>
	private List<BravinixDataRow> savedDataVector=new List<BravinixDataRow>();
	/// <summary>
	/// Primary key to row for every in-memory row, deleted ones included. getAllPKs, getAllRows,
	/// getArrayRows and buildXMLDocument read it, so their results can contain deleted rows.
	/// </summary>
	private Dictionary<string, BravinixDataRow> dataHash=new Dictionary<string, BravinixDataRow>();

	/// <summary>
	/// -1 until findNextID has scanned dataHash once; after that it holds the last number handed
	/// out.
	/// </summary>
	private int lastIndex=-1;

	/// <summary>
	/// Set to true when deletions are applied from a sync or through deleteRecords and
	/// updateContacts; it is only cleared through setDataChanged.
	/// </summary>
	private bool m_dataChanged;
	private BravinixDataRow parentRow=null;
	/// <summary>
	/// Compared with each row's last-updated time when timeValidation is on, so that only rows
	/// changed after this value are sent.
	/// </summary>
	private long lastSynch=0;

	private string pkcolname;
	private int synchtype;
	private BravinixDatabase bravinixDatabase;
	private string detailTableLinkValue;
    #region Lua methods
    /// <summary>
    /// Static, so one list is built on the first getMethods call and shared by every table
    /// instance.
    /// </summary>
    static List<MethodInfo> luaMethods;
    public List<MethodInfo> getMethods()
    {
        if (luaMethods == null)
        {
            luaMethods = new List<MethodInfo>();
            // GetMethod(string) searches public methods only, so the private newRow(string)
            // overload does not make the "newRow" lookup ambiguous.
            luaMethods.Add(typeof(BravinixDataTable).GetMethod("all"));
            luaMethods.Add(typeof(BravinixDataTable).GetMethod("filter"));
            luaMethods.Add(typeof(BravinixDataTable).GetMethod("newRow"));
            luaMethods.Add(typeof(BravinixDataTable).GetMethod("addRow"));
            luaMethods.Add(typeof(BravinixDataTable).GetMethod("clear"));
            
        }

        return luaMethods;
    }

    /// <summary>
    /// Virtual so that a subclass can return another DataSync for the same arguments.
    /// </summary>
    public virtual DataSync getDataSynchObject(AppData appData, string findData, bool noAlerts)
    {
        return new DataSync(appData, findData, noAlerts); 
    }
    public string getTableName()
    {
        return tableName;
    }
    /// <summary>
    /// Empties all three collections, drops the row-change listeners registered under this table
    /// name, and deletes the table file, so a later loadFromDisk finds nothing. updateTableRunnable
    /// calls it when deleteAll is set.
    /// </summary>
    public void clear()
    {
        deletedDataVector.Clear();
        savedDataVector.Clear();
        dataHash.Clear();
        Listeners.removeAllRowChangeListenersForTable(getTableName());
        if (File.Exists(TableFilePath))
        {
            File.Delete(TableFilePath);
        }
    }



    /// <summary>
    /// "rowCount" counts savedDataVector only, so deleted rows are not counted. "rows" returns a
    /// wrapper that is indexed by pk or by position. Any other name gives null.
    /// </summary>
    public object getLuaIndexedValue(Lua lua,string name)
    {// this function will return what the filed name appears to be for lua
        if (name == "rowCount")
        {
            return savedDataVector.Count;
        }
        else if (name == "rows")
        {
            return new MapRowsWrapper(this);
        }
        return null;
    }

    public object getLuaIndexedValue(Lua lua, int index)
    {
        return null;
    }

    /// <summary>
    /// Indexing with a string looks the row up by primary key through getDataRow(string); indexing
    /// with an int goes through getDataRow(int).
    /// </summary>
    public class MapRowsWrapper : LuaBindable
    {
        BravinixDataTable tbl;
        public MapRowsWrapper(BravinixDataTable tbl)
        {
            this.tbl = tbl;
        }

        public List<MethodInfo> getMethods()
        {
            return null;
        }

        public object getLuaIndexedValue(Lua lua, string name)
        {
            return tbl.getDataRow(name);
        }


        public object getLuaIndexedValue(Lua lua, int index)
        {
            try
            {
                // A negative index, or any index on a table with no saved and no deleted rows,
                // fails here. A too-large index fails inside getDataRow(int) with
                // InvalidRowException, and the catch below rethrows it as a LuaBridgeException
                // with the same message.
                if (index < 0 || (index >= 0 && tbl.isEmpty))
                    throw new LuaBridgeException("index out of range");
                return tbl.getDataRow(index);
            }
            catch (Exception e)
            {
                throw new LuaBridgeException(e.Message);
            }
        }
    }
    #endregion

    /// <summary>
    /// Compares rows first by the optional orderBy column and then by each name in sortFields, in
    /// order, skipping null names and the orderBy name itself. orderByAscDesc true keeps the
    /// ascending result; sortAsc[i] equal to 1 keeps it ascending for that field, and any other
    /// value reverses it.
    /// </summary>
    class RowComparator : IComparer<BravinixDataRow>
	{
		string orderBy;
		string[] sortFields;
		int[] sortAsc;
		bool orderByAscDesc;
		mapFieldDefType[] sortFieldTypes;
		
		
		public RowComparator(string orderBy, bool orderByAscDesc, string[] sortFields, int[] sortAsc, mapFieldDefType[] sortFieldTypes) 
        {
			this.orderBy = orderBy;
			this.sortFields = sortFields;
			this.sortAsc = sortAsc;
			this.orderByAscDesc = orderByAscDesc;
			this.sortFieldTypes = sortFieldTypes;
		}
		public int Compare(BravinixDataRow o1,BravinixDataRow o2)
		{
			try {

				int ret;
				if (orderBy != null)
				{
					// The orderBy column is compared with the type in sortFieldTypes[0], so
					// callers that pass orderBy must supply at least one entry in the type array.
					ret = compareRow(o1, o2,orderBy, sortFieldTypes[0]);
				   if (ret != 0)
				   {
					  if (orderByAscDesc)
						 return ret;
					  else
						 return -ret;
				   }
				}
				for(int i=0; i<sortFields.Length; i++){
					string colname=sortFields[i];
					if(colname!=null && colname!=orderBy){
						ret = compareRow(o1, o2, colname, sortFieldTypes[i]);
						if(ret!=0){
							if(sortAsc[i]==1)
								return ret;
							return -ret;
						}
					}
				}
			}
			catch(Exception except) {
				// Any failure is logged and the pair is reported as equal (0), so one bad row does
				// not abort Array.Sort.
				Logger.error("Error in getRowsSorted",except);
			}
			return 0;
		}
		
		public bool equals(object obj)
		{
			return false;
		}
		
		/// <summary>
		/// Null sorts before non-null for the text, integer and real types. Text is compared after
		/// lowercasing, so "apple" vs "Banana" compares "apple" with "banana" and gives a negative
		/// result. Integers are parsed first, so "9" vs "10" gives -1, where a string compare would
		/// put "10" first.
		/// </summary>
		private int compareRow(BravinixDataRow r1, BravinixDataRow r2, string col, mapFieldDefType fieldType)
		{
			try
			{
				switch (fieldType)
				{
					case mapFieldDefType.text:
						{
							string s=(string)r1.getCellData(col);
							string s2=(string)r2.getCellData(col);
							if(s == null){
								if(s2 == null)
									return 0;
								return -1;
							}
							if(s2 == null){
								return 1;
							}
							return s.ToLower().CompareTo(s2.ToLower());
						}
					case mapFieldDefType.integer:
						{
							string i=(string)r1.getCellData(col);
							string i2=(string)r2.getCellData(col);
							if(i == null){
								if(i2 == null)
									return 0;
								return -1;
							}
							if(i2 == null){
								return 1;
							}
							int l = int.Parse(i);
							int j = int.Parse(i2);
							if(l > j)
								return 1;
							else if(l == j)
								return 0;
							else
								return -1;
						}
					case mapFieldDefType.real:
						{
							string l9 = (string)r1.getCellData(col);
							string l10 = (string)r2.getCellData(col);
							if(l9 == null){
								if(l10 == null)
									return 0;
								return -1;
							}
							if(l10 == null){
								return 1;
							}
							float f=float.Parse(l9);
							float f2=float.Parse(l10);
							if(f > f2)
								return 1;
							else if(f == f2)
								return 0;
							else
								return -1;
						}
					case mapFieldDefType.time:
					case mapFieldDefType.datetime:
					case mapFieldDefType.date:
						{
							// Time, datetime and date cells are parsed as long tick strings. A
							// null or unparsable cell throws, and the catch below turns that pair
							// into 0. Types not listed in the switch also give 0.
							long tick1 = long.Parse((string)r1.getCellData(col));
							long tick2 = long.Parse((string)r2.getCellData(col));
							if(tick1 > tick2)
							   return 1;
							if(tick1 == tick2)
							   return 0;
							return -1;   
						}
					}
			}
			catch(Exception ){}
			return 0;
		}
	}//end class RowComparator
	

	
	/// <summary>
	/// The detail-table constructor. It records the parent row and link value and takes the pk
	/// column name from the descriptor. Only when the device has a database and the descriptor
	/// marks the table oversized does it open the app's database, create the table there and load
	/// lastSynch from it. Otherwise bravinixDatabase stays null.
	/// </summary>
	public BravinixDataTable(BravinixDataTableDescriptor descriptor, string tablename, BravinixDataRow parentRow, string detailTableLinkValue) 
    {
		this.descriptor = descriptor;
		this.tableName = tablename;
		this.parentRow=parentRow;
		pkcolname=getDescriptor().getPK();
		this.detailTableLinkValue = detailTableLinkValue;
		// An exact, case-sensitive name match selects the onboard-contacts sync type.
		if(tablename.Equals("OnboardContactsList")){
			synchtype = ONBOARDCONTACTS;
		}
		if(MapApp.deviceHasDatabase() && isOverSizedTable()){
			bravinixDatabase = BravinixDatabase.getInstance(descriptor.getAppName());
			bravinixDatabase.createTable(descriptor, tablename);	
			setLastSynch(bravinixDatabase.getDataTableLastSynch(this)); 
		}
	}
	
	/// <summary>
	/// This constructor sets no parent row or link value and never attaches a database, so
	/// lastSynch starts at 0.
	/// </summary>
	public BravinixDataTable(BravinixDataTableDescriptor descriptor, string tablename) 
    {
		this.descriptor = descriptor;
		tableName = tablename;
		pkcolname = getDescriptor().getPK();
		if(tablename.Equals("OnboardContactsList")){
			synchtype = ONBOARDCONTACTS;
		}
	}
	
	public long getLastSynch()
	{
		return this.lastSynch;
	}
	
	public void setLastSynch(long lst)
	{
		this.lastSynch=lst;
	}
	
	public string getDetailTableLinkValue(){
		return detailTableLinkValue;
	}
	
	/// <summary>
	/// True only when both lists are empty; dataHash is not consulted.
	/// </summary>
	public bool isEmpty
	{
			get
			{
				return deletedDataVector.Count == 0 && savedDataVector.Count == 0;
			}
	}

    /// <summary>
    /// Table type 5 is served as a single row, whatever pkvalue is asked for. Names starting with
    /// "{Logged On User}" return the app's logged-on user row. Otherwise the first call creates,
    /// flags as new and adds a row keyed by pkvalue, or by "0" when pkvalue is null or empty. For
    /// example, getDataRow("abc") on an empty type-5 table creates row "abc", and a later
    /// getDataRow("xyz") returns that same row.
    /// </summary>
    public BravinixDataRow getDataRow(string pkvalue)
    {
        if (this.descriptor.getTableType() == 5)
        {// for a one row table return the first row

            if (tableName.StartsWith("{Logged On User}"))
                return MapApp.getApp().getLoggedOnUserDataRow();
            else
            {
                if (savedDataVector.Count == 0)
                {
                    BravinixDataRow dataTableRow = null;
                    if (pkvalue != null && !pkvalue.Equals(""))
                        dataTableRow = newRowWithPK(pkvalue);
                    else
                        dataTableRow = newRowWithPK("0");
                    dataTableRow.setNewRecord(true);
                    addRowToTable(dataTableRow, dataTableRow.getPKValue());
                }
                return savedDataVector[0];
            }
        }
        return getRow(pkvalue);
    }


	/// <summary>
	/// In memory, this is a dataHash lookup that yields null for a null, empty or unknown key. For
	/// an oversized table, the database is queried by pk instead.
	/// </summary>
	private BravinixDataRow getRow(string pkvalue)
	{
		if(!isOverSizedTable()){
			if (pkvalue != null && pkvalue != "")
			{
				BravinixDataRow dataTableRow = null;
				this.dataHash.TryGetValue(pkvalue, out dataTableRow);
				return dataTableRow;
			}
			else
				return null;
		}
		else{
			if(pkvalue != null && pkvalue != ""){
				BravinixDataRow dataTableRow = null;
				dataTableRow = bravinixDatabase.getRow(this, this.tableName, pkvalue);
				return dataTableRow;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// The type-5 branch matches getDataRow(string), except that the created row gets an empty pk
	/// and is stored through addRowWithPk. Other tables index savedDataVector, and an index at or
	/// beyond Count throws InvalidRowException.
	/// </summary>
	public BravinixDataRow getDataRow(int rowindex)
	{
		if(this.descriptor.getTableType() == 5 )
		{// for a one row table return the first row

			if (this.getTableName().StartsWith("{Logged On User}"))
				return MapApp.getApp().getLoggedOnUserDataRow();
			else
			{
				 if (this.savedDataVector.Count == 0)
				{
					BravinixDataRow dataTableRowT = this.newRowWithPK("");
					dataTableRowT.setNewRecord(true);
					this.addRowWithPk(dataTableRowT, dataTableRowT.getPKValue());
				 }
				return savedDataVector[0];
			}
		}
		else
		{
			if(savedDataVector.Count > rowindex)
			{
				return this.savedDataVector[rowindex];
			}
			else
				throw new InvalidRowException("invalid row index "+rowindex);
		}	
	}
	
	
	/// <summary>
	/// Returns false and logs when the pk is already in dataHash. An in-memory table stores the row
	/// in the hash and the saved list and sets its pk. An oversized table with a database writes
	/// the row there instead, so the duplicate check only sees rows held in memory. In both cases
	/// the row gets its created timestamp.
	/// </summary>
	public bool addRowToTable(BravinixDataRow row, string pkvalue)
	{
		if(!dataHash.ContainsKey(pkvalue))
		{
			if(!isOverSizedTable()){
				dataHash[pkvalue]=row;
				savedDataVector.Add(row);
				row.setPKValue(pkvalue);
			}
			if(bravinixDatabase != null && isOverSizedTable()){
				bravinixDatabase.addRow(row);
			} 
			row.setCreatedTimeStamp();
			return true;
		}
		else
		{
			Logger.log("duplicate pkvalue");
			return false;
		}
	}
	
	/// <summary>
	/// Works on the in-memory collections only; an oversized table just gets a logged warning
	/// first. The row is taken out of dataHash and out of whichever list its deleted flag points
	/// to, then it is told it was deleted. Returns null when the pk is unknown.
	/// </summary>
	public BravinixDataRow removeRow(string pkValue)
	{
		overSizedTableWarning();
		Logger.monitor("removeRow");
		BravinixDataRow dataTableRow = null;
		this.dataHash.TryGetValue(pkValue, out dataTableRow);
		if(dataTableRow != null)
		{
			dataHash.Remove(pkValue);
			if (dataTableRow.isDeleted())
				this.deletedDataVector.Remove(dataTableRow);
			else
				this.savedDataVector.Remove(dataTableRow);

			dataTableRow.notifyDeleted();
			return dataTableRow;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Keys come in dictionary enumeration order and include rows on the deleted list.
	/// </summary>
	public string[] getAllPKs()
	{
		overSizedTableWarning();

		string[] ret = new string[dataHash.Count];
		dataHash.Keys.CopyTo(ret, 0);
		return ret;
	}

    /// <summary>
    /// Built from dataHash, so unlike getRows this includes deleted rows, in dictionary order.
    /// </summary>
    public List<BravinixDataRow> getAllRows()
    {
        List<BravinixDataRow> ret = new List<BravinixDataRow>(dataHash.Values);
        return ret;
    }

    /// <summary>
    /// Also built from dataHash; appendDetailRecords relies on this, so the deleted rows of a
    /// detail table still reach the sync XML.
    /// </summary>
    public BravinixDataRow[] getArrayRows()
    {
        Logger.monitor("getArrayBean");
        BravinixDataRow[] ret = new BravinixDataRow[dataHash.Count];
        dataHash.Values.CopyTo(ret, 0);
        return ret;
    }
	
	/// <summary>
	/// Sorts a copy of the saved rows by the pk column, ascending. Returns null, not an empty
	/// array, when there are no saved rows.
	/// </summary>
	public BravinixDataRow[] getRowsSorted()
	{
		overSizedTableWarning();
		Logger.monitor("getRowsSorted");
		int size = 0;
		
		size = savedDataVector.Count;
		
		if(size > 0){
			BravinixDataRow[] rows= new BravinixDataRow[size];
			savedDataVector.CopyTo(rows);
			// The type array has length one so that sortFieldTypes[0] exists for the pk
			// comparison; its single element is the enum's default value.
			Array.Sort(rows, new RowComparator(getPK(), true, new string[0], new int[0], new mapFieldDefType[1]));
			return rows;
		}
		return null;
		
	}
	
	/// <summary>
	/// Copies the saved rows and hands them to the array overload. The sort happens only when at
	/// least one of the three arrays is non-empty, so an orderBy with three empty arrays leaves the
	/// rows in list order.
	/// </summary>
	public BravinixDataRow[] getRowsSorted(string orderBy, bool orderByAscDesc, string[] sortIndexes, int[] sortAsc, mapFieldDefType[] sortFieldTypes)
	{


		Logger.monitor("getRowsSorted");
		overSizedTableWarning();
		int size = 0;
	
		size = savedDataVector.Count;
		BravinixDataRow[] rows= new BravinixDataRow[size];   // oom risk

		savedDataVector.CopyTo(rows);

		return getRowsSorted(rows, orderBy, orderByAscDesc, sortIndexes, sortAsc, sortFieldTypes);
	}
	
	public BravinixDataRow[] getRowsSorted(BravinixDataRow[] rowArray,string orderBy, bool orderByAscDesc, string[] sortIndexes, int[] sortAsc, mapFieldDefType[] sortFieldTypes)
	{
		overSizedTableWarning();
		if(sortIndexes.Length!=0||sortAsc.Length!=0||sortFieldTypes.Length!=0)
			Array.Sort(rowArray, new RowComparator(orderBy, orderByAscDesc, sortIndexes, sortAsc, sortFieldTypes));
		return rowArray;
	}
	
	/// <summary>
	/// An oversized table delegates to the database. In memory, after the constraint test, only the
	/// first row for each distinct string form of lookupdatafield is kept, and rows whose lookup
	/// value is null are dropped. For example, lookup values "A", "B", "A" keep the first two rows.
	/// </summary>
	public BravinixDataRow[] getRowsFiltered(mapConstraint[] constraints, string lookupdatafield, bool sorted, string lookupdisplayfield)
	{
		
		List<BravinixDataRow> retList = new List<BravinixDataRow>(savedDataVector.Count);
		if(isOverSizedTable()){
			retList = bravinixDatabase.getRowsFiltered(this, constraints, lookupdatafield, null);
		}
		else {
			Dictionary<string, object> hashLookupValues = new Dictionary<string, object>();
			bool constraintsMet; 
			foreach(BravinixDataRow dataTableRow in this.savedDataVector) 
			{
				constraintsMet = true;
				foreach(mapConstraint constraint in constraints) 
				{
					object fieldvalue = dataTableRow.getCellData(constraint.lookupfield);
					try {
						if((fieldvalue== null)||(constraint.constraintFieldValue == null)||(fieldvalue.ToString()!=constraint.constraintFieldValue))
							constraintsMet = false;
						break;
					}
					catch(Exception e) {
						Logger.log("objchoice.constrain "+e.Message);
						constraintsMet = true;
					}
				}
				if(constraintsMet) {
					object lookupvalue = dataTableRow.getCellData(lookupdatafield);
					if(lookupvalue!=null) {
						bool hashed=hashLookupValues.ContainsKey(lookupvalue.ToString());
						if(!hashed) {
							hashLookupValues.Add(lookupvalue.ToString(), lookupvalue);
							retList.Add(dataTableRow);
						}
					}
				}
			}
		}
		return BravinixDataRow.vectorToBravinixDataRowArray(retList);
	}
	
	/// <summary>
	/// Returns a lazy iterator for Lua that tests each saved row as the script advances. An
	/// oversized table is queried from the database first and the same test is applied to that
	/// result. Adding or removing saved rows while a script is still iterating makes the next List
	/// enumerator step throw InvalidOperationException.
	/// </summary>
	public LuaInterfaceLite.IteratorWrapper filter(string field, string data, string operation)
	{	
        if (isOverSizedTable())
        {
            return new FilteredRowEnumerator(getRowsFiltered(field, data, operation, null).GetEnumerator(), field, data, operation); 
        }
        return new FilteredRowEnumerator(savedDataVector.GetEnumerator(), field, data, operation);
	}
	/// <summary>
	/// An oversized table delegates to the database. compareTo must be non-null, because ToString
	/// is called on it at once, and it must be a string when filterOperator is given. With an
	/// operator, only string cells that pass that operator's test are kept. Without one, a string
	/// cell matches on a case-insensitive prefix, or any cell matches on Equals. A null filterfield
	/// keeps every row.
	/// </summary>
	public BravinixDataRow[] getRowsFiltered(string filterfield, object compareTo, string filterOperator, string orderBy)
	{
		if(isOverSizedTable()){
			return bravinixDatabase.getRowsFiltered(this, filterfield, compareTo, filterOperator, orderBy);
		}
		List<BravinixDataRow> filteredList = new List<BravinixDataRow>(savedDataVector.Count);
		List<object> orderByValues = new List<object>(savedDataVector.Count);
        int index = 0;
        string compareToString = compareTo.ToString().ToUpper();
        FilteredRowEnumerator comparator = null;
        if (filterOperator != null)
        {
            comparator = new FilteredRowEnumerator(null, filterfield, (string)compareTo, filterOperator);
        }
        foreach (BravinixDataRow tableRow in (List<BravinixDataRow>)savedDataVector)
        {
            object o = tableRow.getCellData(filterfield);
            if (filterfield != null)
            {
                if (o != null)
                {
                    if (filterOperator != null && comparator != null)
                    {
                        if (o is string && compareTo is string && comparator.compare((string)o, (string)compareTo))
                        {
                            object s = null;
                            s = tableRow.getCellData(orderBy);
                            orderByValues.Add((s == null) ? "" : s.ToString());
                            filteredList.Add(tableRow);
                            index++;
                        }
                    }
                    //in the absence of filter operator then we do different filtering for backwards compatibility
                    else if (o is string && compareTo is string && (((string)o).ToUpper().StartsWith(compareToString))
                        || o.Equals(compareTo))
                    {
                         object s = null;
                        s = tableRow.getCellData(orderBy);
                        orderByValues.Add((s == null) ? "" : s.ToString());
                        filteredList.Add(tableRow);
                        index++;

                    }
                }

            }
            else
            {
                object s = null;
                s = tableRow.getCellData(orderBy);
                orderByValues.Add((s == null) ? "" : s.ToString());
                filteredList.Add(tableRow);
                index++;
            }
        }

		// Rows are ordered by the string form of their orderBy cell, with "" for null, using
		// Array.Sort on parallel key and item arrays. That sort is not stable, so rows with equal
		// keys can come back in any order.
		object[] orderValues = RealAppData.vectorToArray(orderByValues);

        BravinixDataRow[] retRowArray= BravinixDataRow.vectorToBravinixDataRowArray(filteredList);

        Array.Sort(orderValues, retRowArray);

        return retRowArray;

  }
	
	/// <summary>
	/// Each filter cell is parsed as Java-style ticks and kept when it lies between fromDate and
	/// toDate, inclusive at both ends. A null filterfield keeps every saved row.
	/// </summary>
	public BravinixDataRow[] getRowsFiltered(string filterfield, DateTime fromDate, DateTime toDate, string orderBy)
	{
		overSizedTableWarning();
		
		List<BravinixDataRow> filteredList = new List<BravinixDataRow>(savedDataVector.Count);
		List<object> orderByValues = new List<object>(savedDataVector.Count);
		int index = 0;

		foreach(BravinixDataRow tableRow in this.savedDataVector) 
		{
			if(filterfield!=null) {
				object o=tableRow.getCellData(filterfield);
				if(o!=null) {
					DateTime date=Utils.javaDataTicksToDateTime(long.Parse((string)o));//datetime in db is java format

					if(date.CompareTo(fromDate)>=0 && date.CompareTo(toDate)<=0) {
						object s = null;
						s = tableRow.getCellData(orderBy);
						// A null orderBy value sorts as "0". The keys are compared as strings, so
						// "10" sorts before "9".
						orderByValues.Add((s==null)?"0":s.ToString());
						filteredList.Add(tableRow);
						index++;
					}
				}
			}else {
				object s = null;
				s = tableRow.getCellData(orderBy);
				orderByValues.Add((s==null)?"0":s.ToString());
				filteredList.Add(tableRow);
				index++;
			}
		}	
		
		object[] orderValues = RealAppData.vectorToArray(orderByValues);
		
		BravinixDataRow[] retRowArray= BravinixDataRow.vectorToBravinixDataRowArray(filteredList);
		
		Array.Sort(orderValues, retRowArray);
		
		return retRowArray;
	}
	
	/// <summary>
	/// Saved rows only, in list order.
	/// </summary>
	public BravinixDataRow[] getRows()
	{
		overSizedTableWarning();

        BravinixDataRow[] retRowArray = BravinixDataRow.vectorToBravinixDataRowArray((List<BravinixDataRow>)this.savedDataVector);
		
		return retRowArray;
	}
	
	/// <summary>
	/// An oversized table reads every row from the database, and a null result becomes an empty
	/// list. The first row for each distinct string form of distinctBy is kept, and rows with a
	/// null value are dropped. When sorted is true, the kept rows are ordered by displayField.
	/// </summary>
	public BravinixDataRow[] getDistinctRows(string distinctBy, bool sorted, string displayField)
	{
		List<BravinixDataRow> rows;
		if(isOverSizedTable()){
			rows = bravinixDatabase.getRows(this, null, null);
			if(rows == null){
				rows = new List<BravinixDataRow>();
			}
		}
		else {
			rows = savedDataVector;
		}
				
		Dictionary<string, object> hashTable = new Dictionary<string, object>();
		int index = 0;

		List<BravinixDataRow> dataVector = new List<BravinixDataRow>(savedDataVector.Count);
		foreach(BravinixDataRow dataTableRow in rows) {
			object datafield = dataTableRow.getCellData(distinctBy);
			if(datafield!=null) {
				string hashindex=datafield.ToString();
				if(!hashTable.ContainsKey(hashindex)) {
					hashTable[hashindex]="found";
					dataVector.Add(dataTableRow);
					index++;
				}
			}
		}
		BravinixDataRow[] dataRowArray= BravinixDataRow.vectorToBravinixDataRowArray(dataVector);		
		
		if(index > 0){
			if(sorted){
				Array.Sort(dataRowArray, new RowComparator(displayField, true, new string[0], new int[0], new mapFieldDefType[1]));
			}
		}

		return dataRowArray;
	}
	
	/// <summary>
	/// Returns cell values rather than rows. With distinct on, values are deduplicated by the
	/// Hashtable's equality on the value objects themselves, not by their strings, and they come
	/// out in Hashtable order. A sort then needs values that are comparable with each other.
	/// </summary>
	public object[] getDistinctArrayData(string distinctBy, bool distinct, bool sorted)	
	{
		overSizedTableWarning();
		
		List<object> dataVector = new List<object>();
		int index = 0;

        Hashtable hashTable = null;
		
		if(distinct){
            hashTable = new Hashtable(this.savedDataVector.Count);
		}
        dataVector = new List<object>(this.savedDataVector.Count);


		foreach(BravinixDataRow dataTableRow in this.savedDataVector) {
			object datafield = dataTableRow.getCellData(distinctBy);
			if(datafield!=null) {
				if(distinct){
					hashTable[datafield] = datafield;
				}else{
                    dataVector.Add(datafield);
				}
				index++;
			}
		}
		if(distinct) {
            foreach (object obj in hashTable.Keys)
			{
                dataVector.Add(obj);
			}
		}
		
		object[] dataarray= RealAppData.vectorToArray(dataVector); 
		
		if(sorted){
			Array.Sort(dataarray);
		}
		return dataarray;
	}
	
	/// <summary>
	/// An oversized table counts in the database; otherwise only the saved (non-deleted) rows are
	/// counted.
	/// </summary>
	public int getNumRecords()
	{
		Logger.monitor("getSize");
		if(isOverSizedTable()){
			return bravinixDatabase.getRowCount(this);
		}
		return savedDataVector.Count;
	}
	
	public BravinixDataTableDescriptor getDescriptor()
	{
		return this.descriptor;
	}
	
	public string getPK()
	{
		return getDescriptor().getPK();
	}
	
	/// <summary>
	/// The first call scans upward from 1 for the first prefix-plus-number key missing from
	/// dataHash. Later calls only increment lastIndex without looking at dataHash again. For
	/// example, with prefix "T" and keys T1 and T2, the first call returns T3 and the next returns
	/// T4.
	/// </summary>
	public string findNextID()
	{
		string pkvalue = null;
		if(lastIndex==-1) {
			int index = 0;
			do{	
				index++;
				pkvalue= descriptor.getPKPrefix() + index;
			}while(dataHash.ContainsKey(pkvalue));
			
			lastIndex=index;
		}else {
			lastIndex++;
		}
		return descriptor.getPKPrefix() + lastIndex;
	}
	
	/// <summary>
	/// Linear scan of the saved rows that returns the first row whose cell object-Equals the
	/// string. A cell of another type does not match even when its text is the same.
	/// </summary>
	public BravinixDataRow findRow(string labeldatafield, string valueToFind)
	{
		overSizedTableWarning();
		
		for(int index=0; index < this.savedDataVector.Count; index++) 
		{
			BravinixDataRow dataTableRow = savedDataVector[index];
			object fieldvalue = dataTableRow.getCellData(labeldatafield);
			if(fieldvalue!=null && fieldvalue.Equals(valueToFind)) {
				return dataTableRow;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The directory string and the name are concatenated with no separator added, so tableDataDir
	/// must end with one.
	/// </summary>
	public string TableFilePath
	{
		get
		{
			return ApplicationGlobals.tableDataDir + tableName + ".dat";
		}
	}
	
	/// <summary>
	/// Skipped for oversized tables on a device with a database. The file is parsed into XMLData
	/// and loaded with notification off and deleteAll off. The app data is marked initialized only
	/// when the file existed. Failures are logged and not rethrown.
	/// </summary>
	public void loadFromDisk(AppData appData)
	{
		string fileName = TableFilePath;
		try
		{
			if(MapApp.deviceHasDatabase() && isOverSizedTable())
				return;
			if(File.Exists(fileName))
			{				
				FileStream fis = null;
				fis = File.Open(fileName, FileMode.OpenOrCreate);
				
				XMLData mapData = new XMLData();
				mapData.receive(fis, null);
				fis.Close();
				
				loadFromXml(appData, null, mapData, null, false, false, new List<BravinixDataTable>(), new List<BravinixDataRow>());
				
				appData.setInitialized(true);
			}
		}
		catch(Exception e)
		{									
			Logger.error("failed to load table from disk "+e.Message);	
		}
	}
	
	/// <summary>
	/// Skipped for oversized tables on a device with a database. If the old file cannot be deleted,
	/// the save stops there. The document is built with no rule name, no time check, no batch limit
	/// and all fields, so every row goes into the single first batch. A table that produces no
	/// record is written as an empty table document.
	/// </summary>
	public void saveDataToFile(AppData appdata)
	{
		if(MapApp.deviceHasDatabase() && isOverSizedTable())
			return;
		string fileName = TableFilePath;
		
		try
		{
			if(File.Exists(fileName))
			{
				File.Delete(fileName);
			}
		}
		catch(Exception e)
		{
			Logger.error("failed to delete tbl file "+e.Message);
			return;
		}
		
		if (!Directory.Exists(ApplicationGlobals.tableDataDir))
			Directory.CreateDirectory(ApplicationGlobals.tableDataDir);
		  
		RecordsToSend[] recordsToSend = buildXMLDocument(appdata, null, false, -1, true);
		
		RecordsToSend dataToSend =null;
		if(recordsToSend!=null && recordsToSend.Length>0)
			dataToSend = recordsToSend[0];
		else
			dataToSend = buildEmptyTable();

        FileStream fos = null;

        try
        {
            fos = File.Open(fileName, FileMode.OpenOrCreate);
            dataToSend.xmlData.send(fos);                      
        }
        catch(Exception e)//IO error
        {
            Logger.error("error saving xml "+fileName + " " + e.Message);
        }
        finally
        {
            if (fos != null)
                fos.Close();
        }
	}
	
	/// <summary>
	/// Writes the same header as buildXMLDocument, with a current timestamp converted to Java
	/// ticks, and no records. It passes the fixed value 1 to the RecordsToSend constructor where
	/// buildXMLDocument passes the next session id.
	/// </summary>
	private RecordsToSend buildEmptyTable()
	{		
		RecordsToSend recordsToSend=new RecordsToSend(1);
		XMLData xmlData=new XMLData();
		
		StringBuilder xml=new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"+
			"<table name=\""+tableName+"\" timestamp=\""+Utils.DateTimeTicksTojavaTicks(System.DateTime.Now.Ticks)+"\">"+"<records>");
		
		xml.Append("</records></table>");
		
		xmlData.setXml(xml.ToString());

		recordsToSend.xmlData=xmlData;
		
		return recordsToSend;		
	}
	
	/// <summary>
	/// One enumerator over dataHash is shared by all batches, so each new batch resumes where the
	/// previous one stopped. total counts every row visited, whether sent or not, which is what
	/// ends the outer loop. maxRecordsPerPost -1 means no limit. For example, 5 rows with a limit
	/// of 2 visit 2, 2 and then 1 rows per batch. Batches in which no row was sent are dropped.
	/// </summary>
	public RecordsToSend[] buildXMLDocument(AppData appdata, string rulename, bool timeValidation, int maxRecordsPerPost, bool getAllFields)
	{
		List<RecordsToSend> documentBatchList = new List<RecordsToSend>();
		int total = 0;
		IEnumerator enu=dataHash.GetEnumerator();

		while(total < dataHash.Count)
		{
			int limit = dataHash.Count;
			if(limit > maxRecordsPerPost && maxRecordsPerPost != -1){
				limit = maxRecordsPerPost;
			}

			RecordsToSend recordsToSend=new RecordsToSend(appdata.getNextSessionId());

			bool recordsfound = false;
			
			XMLData xmlData=new XMLData();

	    	StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"+
	    	    "<table name=\""+tableName+"\" timestamp=\""+Utils.DateTimeTicksTojavaTicks(System.DateTime.Now.Ticks)+"\">"+"<records>");
	    	  
			

		    // pks is sized to the batch limit and filled only at the positions of rows that were
		    // sent; the remaining slots stay null.
		    string[] pks = new string[limit];  
	    	int count=0;
			int pksidx = 0;
			for(;enu.MoveNext();) // all of the eligible rows for this record set are built here
			{
               KeyValuePair<string, BravinixDataRow> myrow = (KeyValuePair<string, BravinixDataRow>)enu.Current;

				BravinixDataRow bravinixDataRow = myrow.Value;
			
				bool ret=buildRecordNodeXml(rulename, timeValidation, xml, xmlData, bravinixDataRow, this.lastSynch, getAllFields);
				
				if(ret==true)
				{
					string pkeyvalue = bravinixDataRow.getPKValue();
					if(pkeyvalue != null)
						pks[pksidx] = bravinixDataRow.getPKValue();
					pksidx++;
					recordsfound=true;
				}
					
				total++;
				count++;
				if(count >= maxRecordsPerPost && maxRecordsPerPost >= 0)
					break;
			}

	    	
	    	xml.Append("</records></table>");
			
			xmlData.setXml(xml.ToString());
			recordsToSend.xmlData = xmlData;
			
			recordsToSend.pks = pks;
	    
			if(recordsfound==true){
				
				documentBatchList.Add(recordsToSend);
			}
		}//end while loop
		
		enu.Reset();
	
		return documentBatchList.ToArray();
	}
	  
	private bool buildRecordNodeXml(string rulename, bool timeValidation, StringBuilder XMLRecordNode,XMLData XmlData, BravinixDataRow bravinixDataRow, long lastSynchMainTable, bool getAllFields)
	{
		Logger.monitor("buildRecordNode");
		bool dorecord=false;
		
		dorecord = getXmlForColumns("record",rulename, timeValidation, XMLRecordNode, XmlData, bravinixDataRow, lastSynchMainTable, getAllFields);
		
		return dorecord;
	}

	/// <summary>
	/// The node is built in a private buffer and copied into the caller's buffer only when dorecord
	/// ends up true, so a row that is not sent leaves nothing behind. The pk attribute is the
	/// ToString of the pk column's cell.
	/// </summary>
	private bool getXmlForColumns(string starttag, string rulename, bool timeValidation, StringBuilder XMLRecordNodeIn,XMLData XmlData, BravinixDataRow bravinixDataRow, long lastSynchMainTable, bool getAllFields)
	{
		StringBuilder XMLRecordNode=new StringBuilder();		
		XMLRecordNode.Append("<");
		XMLRecordNode.Append(starttag);
		XMLRecordNode.Append(" pk=\"");
		string keyvalue = bravinixDataRow.getCellData(pkcolname).ToString();
		XMLRecordNode.Append(keyvalue);
		XMLRecordNode.Append("\"");
		
		bool dorecord;
		
		// A row that exists on the server and was deleted locally is sent as a pk with a deleted
		// flag only; no fields are added, and the detail loop below can still append to it.
		if (!(bravinixDataRow.isNewRecord()) && bravinixDataRow.isDeleted())
		{// only pk is synched if already exists and has been deleted on client
			XMLRecordNode.Append(" deleted=\"true\">");
			dorecord = true;
		}
		else {
			
			if (bravinixDataRow.isNewRecord())
			{
				XMLRecordNode.Append(" newrecord=\"true\"");
				dorecord = true;
			}
			
			XMLRecordNode.Append(">");
			
			// When a rule with this name exists, the row's fields are sent only if the time check
			// passes and the rule's requiresUpdate accepts the row; otherwise dorecord becomes
			// false, even for a row flagged new. For example, with timeValidation on and
			// lastSynchMainTable 1000, a row updated at 1500 passes and one updated at 900 does
			// not. Without a rule, fields are sent only when timeValidation is off.
			SynchRule synchRule=getDescriptor().getSynchRule(rulename);
			if(synchRule!=null){
				if(timeValidation==false || ( timeValidation &&lastSynchMainTable < bravinixDataRow.getLastUpdatedTime()))
				{
					if(synchRule.requiresUpdate(bravinixDataRow))
					{
						//add all fields
						addFieldXml(bravinixDataRow, XMLRecordNode, XmlData, getAllFields);
						dorecord = true;
					}
					else
					{
						
						//donothing
						dorecord = false;
					}
				}
				else
				{
					
					//donothing
					dorecord = false;
				}
			}
			else if(timeValidation==false)
			{						
				addFieldXml(bravinixDataRow, XMLRecordNode, XmlData, getAllFields);
				dorecord = true;
			}
			else
			{
				//donothin
				dorecord = false;
			}
		}	
		
		// Every detail-table column whose cell holds a non-empty table adds its detail records.
		// The |= means the parent row is sent whenever any of its detail rows is, even when its
		// own fields were not.
		List<string> detailCols = getDescriptor().getColumnNames();
		foreach(string colname in detailCols)
		{	
				mapFieldDefType coltype = getDescriptor().getColumnType(colname);
				   
				if(coltype == mapFieldDefType.detailTable)
				{
				   BravinixDataTable dataTable=(BravinixDataTable)bravinixDataRow.getCellData(colname);
				   if(dataTable!=null && !dataTable.isEmpty) {
				     dorecord |= dataTable.appendDetailRecords(rulename, timeValidation, lastSynchMainTable, XMLRecordNode, XmlData, colname, getAllFields);
				   }
				}
		}
		
		if(dorecord)
		{
			XMLRecordNodeIn.Append(XMLRecordNode.ToString());
			XMLRecordNodeIn.Append("</");
			XMLRecordNodeIn.Append(starttag);
			XMLRecordNodeIn.Append(">");
		}
		return dorecord;
	}
	
	
	/// <summary>
	/// Runs on the detail table itself and wraps each qualifying row as a "detailrecord". It is
	/// judged against the parent's lastSynchMainTable, not this table's own lastSynch. The
	/// detailrecords element is appended to the parent node only when at least one row was emitted.
	/// </summary>
	private bool appendDetailRecords(string rulename, bool timeValidation, long lastSynchMainTable, StringBuilder XMLRecordNodeIn,XMLData XmlData, string pcolName, bool getAllFields)
	{
		StringBuilder XMLDetailNode=new StringBuilder();

		XMLDetailNode.Append("<detailrecords field=\"" + StringUtility.replaceXMLTags(pcolName) + "\">");

		bool ret=false;
		
		BravinixDataRow[] processArray=getArrayRows();


        foreach (BravinixDataRow bravinixDataRow in processArray)
        { 
			bool foundDetail=false;
			StringBuilder XMLDetailNode2=new StringBuilder();
			foundDetail=getXmlForColumns("detailrecord", rulename, timeValidation, XMLDetailNode2, XmlData, bravinixDataRow, lastSynchMainTable, getAllFields);
				
			if(foundDetail) {			
				ret=true;
				XMLDetailNode.Append(XMLDetailNode2.ToString());
			}
		}	//end foreach
		XMLDetailNode.Append("</detailrecords>");

		if(ret) {
			XMLRecordNodeIn.Append(XMLDetailNode.ToString());
		}
		return ret;
	}
	
	/// <summary>
	/// Emits one field element per column that has a real type, is not a detail table, is synchable
	/// or requested through getAllFields, has a non-null cell and is not the pk. A bitmap or blob
	/// column adds its bytes to XmlData under a generated name plus "-" plus the column name, and
	/// the field value carries that name.
	/// </summary>
	private void addFieldXml(BravinixDataRow bravinixDataRow, StringBuilder XMLRecordNode,XMLData XmlData, bool getAllFields)
	{		
		XMLRecordNode.Append("<fields>");

		List<string> tabColNames=getDescriptor().getColumnNames();
		
		foreach(string colname in tabColNames)
		{
			mapFieldDefType coltype = getDescriptor().getColumnType(colname);
			
			// A detail column's rows go as detailrecords, not as a field.
			if(coltype !=  mapFieldDefType.none && coltype != mapFieldDefType.detailTable)
			{
				if ((getDescriptor().isSynchable(colname)) || getAllFields) 
				{ // skip read only fields unless wanted

					if (bravinixDataRow.getCellData(colname) != null && colname != pkcolname)
					{
						if (coltype == mapFieldDefType.bitmap || coltype == mapFieldDefType.blob)
						{
							string blobName = XmlData.getNextBlobName() + "-" + colname;

							XmlData.addBlob(blobName, bravinixDataRow.getCellDataBytes(colname));

							XMLRecordNode.Append("<field name=\"" + colname + "\" value=\"" +
									StringUtility.replaceXMLTags(blobName) + "\"/> ");
						}
						else
						{
							XMLRecordNode.Append("<field name=\"" + colname + "\" value=\"" +
									StringUtility.replaceXMLTags(bravinixDataRow.getCellData(colname).ToString()) + "\"/> ");
						}
					}
				}
			}
		}
		XMLRecordNode.Append("</fields>");
	}
	
	/// <summary>
	/// The twelve parameters arrive in the fixed order loadFromXml packs them, and each cast here
	/// depends on its position. When chunk is n greater than 1, blobs named after the table plus 1
	/// through n-1 are unzipped into xmlData, deserialized and loaded in that order, and the main
	/// maptable is loaded last. For example, chunk "3" loads blobs name1 and name2, then the main
	/// data.
	/// </summary>
	public void updateTableRunnable(object[] parameters)
	{
		maptable mapData = (maptable)parameters[0];
		XMLData xmlData = (XMLData)parameters[1];
		XmlSerializer[] serial = (XmlSerializer[])parameters[2];
		List<NotifyObject> listenersNotified = (List<NotifyObject>)parameters[3];
		StringBuilder notifyReceivedXml = (StringBuilder)parameters[4];
		bool notify = (bool)parameters[5];
		SynchResults sr = (SynchResults)parameters[6];
		AppData appData = (AppData)parameters[7];
		bool deleteAll = (bool)parameters[8];
		BaseMainForm.AskWait waitAsk = (BaseMainForm.AskWait)parameters[9];
		List<BravinixDataTable> tablesToUpdate = (List<BravinixDataTable>)parameters[10];
		List<BravinixDataRow> rowsToUpdate = (List<BravinixDataRow>)parameters[11];

		try
		{
			int chunks = 0;
			if (mapData.chunk != null) 
			{
				chunks = int.Parse(mapData.chunk);
			}

			if(deleteAll){
				clear();
			}

			if(chunks > 1){				
				for(int i = 1; i < chunks; i++)
				{
					ProgressScreen.setString("Loading: " + mapData.name + ". " + i + " of " + mapData.chunk);
					
					// TryGetValue overwrites this empty array; when the blob is missing it leaves
					// the variable null.
					byte[] chunkByteArray = new byte[]{}; 
					string chunkblobname = mapData.name +  i;
					xmlData.getBlobs().TryGetValue(chunkblobname, out chunkByteArray);
					xmlData.setXMLFromZip(chunkByteArray);
					// Each chunk blob is removed from xmlData once its XML has been taken out.
					xmlData.getBlobs().Remove(chunkblobname);
				
					maptable chunkedMapData = (maptable)serial[0].Deserialize(xmlData.getXmlStream());
					
					loadFromChunkedXml(chunkedMapData, listenersNotified, notifyReceivedXml, notify, sr, xmlData, appData, tablesToUpdate, rowsToUpdate);
				}
			}
			loadFromChunkedXml(mapData, listenersNotified, notifyReceivedXml, notify, sr, xmlData, appData, tablesToUpdate, rowsToUpdate);
		}
		finally
		{
			// Setting the event in finally releases the thread waiting in InvokeAndWait even when
			// loading throws.
			waitAsk._event.Set();
		}
	}

	public SynchResults loadFromXml(AppData appData,
		List<NotifyObject> listenersNotified, XMLData mapData, bool notify, List<BravinixDataTable> tablesToUpdate,
		List<BravinixDataRow> rowsToUpdate)
	{
		// Convenience overload with no received-pk XML and no full clear.
		return loadFromXml(appData,listenersNotified, mapData, null, notify, false, tablesToUpdate, rowsToUpdate);
	}

	/// <summary>
	/// Deserializes the maptable on the calling thread and returns empty results when that yields
	/// null. The actual update runs through the app's InvokeAndWait, which waits on the AskWait
	/// that updateTableRunnable signals. sr is filled by that run and returned afterwards. The XML
	/// stream is closed in every case.
	/// </summary>
	public SynchResults loadFromXml(AppData appdata, 
		List<NotifyObject> listenersNotified, XMLData xmlData, StringBuilder notifyReceivedXml, 
		bool notify, bool deleteAll, List<BravinixDataTable> tablesToUpdate, List<BravinixDataRow> rowsToUpdate)
	{	
		if(!isOverSizedTable()){
			ProgressScreen.setString("Loading Data");
		}
		Logger.monitor("synch.update");


		// The serializer is held in an array so that it travels through the object[] parameters
		// and is reused for every chunk.
		XmlSerializer[] serial = { new XmlSerializer(typeof(maptable)) };
		SynchResults sr = new SynchResults();

		MemoryStream xmlStream = xmlData.getXmlStream();
				
		try{
			maptable mapData = (maptable)serial[0].Deserialize(xmlStream);
			if(mapData == null){
				return sr;
			}

			BaseMainForm.AskWait lockobject =  new BaseMainForm.AskWait();
			// The order of this array must match the casts at the start of updateTableRunnable.
			Action actionobj= new Action(updateTableRunnable, new object[]{ mapData, xmlData, serial, listenersNotified, 
			notifyReceivedXml, notify, sr, appdata, deleteAll, lockobject, tablesToUpdate, rowsToUpdate});
			
			MapApp.getApp().InvokeAndWait(actionobj, lockobject);

		}			
		finally{
			if(xmlStream!=null){
				xmlStream.Close();					
			}
		}
		return sr;
	}

	public void loadFromChunkedXml(maptable mapData,
		List<NotifyObject> listenersNotified, StringBuilder notifyReceivedXml, bool notify, SynchResults results,
		XMLData xmlData, AppData appdata, List<BravinixDataTable> tablesToUpdate, List<BravinixDataRow> rowsToUpdate)
	{

		// Records are applied before deletions. Deletions are handled only when the records array
		// is also present. The rows removeRecords returns are notified here, the table is marked
		// changed, and removeRecords itself rewrites the table file.
		if( mapData != null &&
		   mapData.records != null && mapData.records.Length > 0) {
			// The XML held by xmlData is cleared before loading; loadRecords reads blob contents
			// from xmlData.getBlobs().
			xmlData.setXml((byte[])null);
			List<string> recordsreceived=loadRecords(appdata, listenersNotified, mapData.records, xmlData, notifyReceivedXml, notify, results, tablesToUpdate, rowsToUpdate);
			results.setRecordsReceived(recordsreceived);
		}
		if( mapData != null &&
		   mapData.records != null&& mapData.deleted!=null && mapData.deleted.Length>0)
		{
			results.setDeletedRecords(mapData.deleted);
			Dictionary<string, BravinixDataRow> removedRows = removeRecords(appdata, mapData.deleted, notifyReceivedXml);
            foreach (BravinixDataRow row in removedRows.Values)
            {
                row.notifyDeleted();
            }
			m_dataChanged = true;
		}
	}

	public bool getDataChanged(){
		return m_dataChanged;
	}

	public void setDataChanged(bool value){
		m_dataChanged=value;
	}

	/// <summary>
	/// Applies each incoming record in turn. A record flagged as a server error only sets the
	/// progress error text. The pk comes from the field named after the descriptor's pk, falling
	/// back to the record's pk attribute. When notifyReceivedXml is given, it collects one pk
	/// element per record inside a received element. The returned list holds the pk of every record
	/// that was not an error.
	/// </summary>
	private List<string> loadRecords(AppData appdata, List<NotifyObject> listenersNotified, maprecord[] mapdatarecords, 
	                                 XMLData xmlData, StringBuilder notifyReceivedXml, bool notify, SynchResults results,
		List<BravinixDataTable> tablesToUpdate, List<BravinixDataRow> rowsToUpdate)
	{
		int numrecords=mapdatarecords==null?0:mapdatarecords.Length;
		
		if(notifyReceivedXml!=null) {
			notifyReceivedXml.Append("<received>");
		}

		List<string> recordsreceived=new List<string>();
		List<BravinixDataRow> newrows=new List<BravinixDataRow>();
		List<BravinixDataRow> deletedrows=new List<BravinixDataRow>();
		
		for(int i = 0; i < numrecords; i++)
		{

            maprecord recordsMap = mapdatarecords[i];
			
			if(recordsMap.error) {
				ProgressScreen.setErrorString("Server error. Check server log for record: '" + recordsMap.pk + "'");
				continue;
			}

			String pkname = descriptor.getPK();
			String pkeyvalue = recordsMap.getFieldValue(pkname);
			if (pkeyvalue == null)
				pkeyvalue = recordsMap.pk;
			if(notifyReceivedXml!=null && pkeyvalue!=null){
				notifyReceivedXml.Append("<pk value=\"");
				notifyReceivedXml.Append(StringUtility.replaceXMLTags(pkeyvalue));
				notifyReceivedXml.Append("\"/>");
			}
			
			recordsreceived.Add(pkeyvalue);
			BravinixDataRow dataTableRow;
			// origpk means the server gave the row a new key: the row is looked up under its old
			// key and re-keyed before its fields are applied, and changeRowsPK clears its new
			// flag.
			if(recordsMap.origpk!=null) {
				// need to change for the key to have changed,and may have already done it
				dataTableRow = getDataRow(recordsMap.origpk);
				changeRowsPK(dataTableRow, recordsMap.origpk,pkeyvalue ,listenersNotified, notify, false);
			}
			else
				dataTableRow = getDataRow(pkeyvalue);


			bool newrecord = false;
			bool wasdeleted = false;
			if (dataTableRow == null)
			{
			   // where new records are added
			   if (pkeyvalue == null||pkeyvalue.Equals("")) //should not happen ever but just in case
			   {
				   Logger.error("no pk provided in new record");
				  continue;
			   }
			   // New rows are built here but added to the table in one addRows call after the
			   // loop, so every new row in this call is stored together.
			   dataTableRow = this.newRow(pkeyvalue);
			   newrecord = true;
			   // A row received from the server is not new, so it is not sent back as a newrecord
			   // on the next sync; a row read back from the table file keeps its flags.
			   dataTableRow.setNewRecordLocal(recordsMap.newrecord); // with pk when true the record is sent to server for new ids only
			   // The table file keeps no row times: a new row read back from it is stamped, so the next
			   // sync still sends it.
			   if(recordsMap.newrecord)
				   dataTableRow.setTimeStampLocal(Utils.javaTimeNow());
			   if(recordsMap.deleted)
				   deletedrows.Add(dataTableRow);
			}
			else
			{
			   wasdeleted = dataTableRow.isDeleted();
			   // An incoming update revives a locally deleted row; it is moved back to the saved
			   // list further down. A row that was not deleted keeps its time, so it is not sent
			   // back as changed on the device.
			   if(wasdeleted)
				   dataTableRow.setDeleted(false);
			}

			List<string> changedFieldArray=new List<string>();

			List<BravinixDataField> cfl=new List<BravinixDataField>();
			if(recordsMap.fields!=null) {
				for(int j = 0; j < recordsMap.fields.Length; j++)
				{
					mapfield mapField = recordsMap.fields[j];

					// use this loop to detect changes in data for reindexing cached queries later

					
					changedFieldArray.Add(mapField.name);
		
					// For a blob or bitmap column the field value is a blob name that is resolved
					// in xmlData; a name not found there is logged and the field is skipped.
					mapFieldDefType mftype=getDescriptor().getColumnType(mapField.name);
					// get data or blob info from the xml
					if (mftype == mapFieldDefType.bitmap || mftype == mapFieldDefType.blob)
					{
						string blobName = mapField.value;
						if (blobName != null && blobName.Length > 0)
						{
							if(!xmlData.getBlobs().ContainsKey(blobName))
							{
								Logger.error("blob not found "+blobName);
							}
							else
							{
								byte[] blob = xmlData.getBlobs()[blobName];
		                                            	
								if (blob == null)
								{
									Logger.error("blob not found "+blobName);
								}
								// fieldChanged compares against the current cell, so only values
								// that differ are collected, except for new rows, which take every
								// field.
								if (newrecord || fieldChanged(blob, dataTableRow.getCellData(mapField.name)))
								{
									cfl.Add(new BravinixDataField(mapField.name, blob));
									changedFieldArray.Add(mapField.name);
								}
							}
						}
					}
					else
					{
						if (newrecord || fieldChanged(mapField.value, dataTableRow.getCellData(mapField.name)))
						{
							cfl.Add(new BravinixDataField(mapField.name, mapField.value));
							changedFieldArray.Add(mapField.name);
						}
					}
				}
			
			    // get only the changed fields if not new record
				if (cfl.Count > 0)   
                {
					// All changed fields are set in one call. Listeners are notified only for
					// existing rows, and only those rows are counted as updated results.
					dataTableRow.setCellData(cfl, notify && !newrecord, newrecord, listenersNotified, -1);
					
					if(!newrecord)
						results.getUpdatedRecords().Add(dataTableRow);
				}
			}

			// Detail rows are loaded into the row's own detail tables.
			if(recordsMap.detailrecords!=null)
				foreach(mapdetailrecords details in recordsMap.detailrecords)
					((BravinixDataTable)dataTableRow.getCellData(details.field)).loadRecords(appdata, listenersNotified, details.detailrecord, xmlData, null, notify, new SynchResults(), tablesToUpdate, rowsToUpdate);

			if(newrecord)
				newrows.Add(dataTableRow);

			else if(wasdeleted)
				updateDeletedList(dataTableRow, false);
			// Drops the reference to the processed record from the array, which is the caller's
			// own array.
			mapdatarecords[i]=null;
		}
		if(newrows.Count != 0){
			addRows(newrows);
			// The list move must come before setDeletedLocal(true), because updateDeletedList only
			// acts while the row's flag still differs from the requested state.
			foreach(BravinixDataRow row in deletedrows) {
				updateDeletedList(row, true);
				row.setDeletedLocal(true);
			}
			
			results.getNewRecords().AddRange(newrows);
		}
				
		if(notifyReceivedXml!=null) {
			notifyReceivedXml.Append("</received>");
		}
		return recordsreceived;
	}
	
	/// <summary>
	/// Two nulls count as unchanged and a single null as changed. Byte arrays are compared by
	/// length and then byte by byte. Anything else is compared by ToString, so a new "5" against a
	/// stored integer 5 counts as unchanged.
	/// </summary>
	private bool fieldChanged(object newField, object oldField)
	{
		if(newField==null && oldField==null)
			return false;
		if((newField==null && oldField!=null) || (newField!=null && oldField==null))
			return true;
		if(newField is byte[]) {
			byte[] newblob=(byte[])oldField;
			byte[] blob=(byte[])newField;
			if(newblob.Length==blob.Length) {
				for(int i=0; i<newblob.Length; i++) {
					if(newblob[i]!=blob[i])
						return true;
				}
			}
			else
				return true;
			return false;
		}
		return !newField.ToString().Equals(oldField.ToString());
	}
	
	/// <summary>
	/// Used for rows arriving in sync data; it sets the pk through setPKValueLocal, whereas the
	/// public newRowWithPK uses setPKValue.
	/// </summary>
	private BravinixDataRow newRow(string pkValue)
	{
		BravinixDataRow newTableRow = getDescriptor().newRow(this, pkValue); 		
		newTableRow.setPKValueLocal(pkValue);
		return newTableRow;
	}
	
	/// <summary>
	/// A null row is logged and ignored. A type-5 table empties its hash and saved list, since it
	/// holds one row. Otherwise the old key and the row are removed when the old key is present.
	/// The row is then registered under the new key, its pk cell is set, listeners are told on
	/// request, the new flag is set to setNew, and the row is appended to the end of
	/// savedDataVector. Failures are logged, not rethrown.
	/// </summary>
	public void changeRowsPK(BravinixDataRow dataTableRow, string originalPK, string pkfieldvalue, List<NotifyObject> listenersNotified, bool notify, bool setNew)
	{
		try
		{
			overSizedTableWarning();
			if (dataTableRow == null)
			{
				Logger.error("updating row not present "+originalPK);
				return;
			}

			if(this.descriptor.getTableType() == 5 )
			{// disk image has only one row
				dataHash.Clear();
				savedDataVector.Clear();
			}
			else 
			{
				if(dataHash.ContainsKey(originalPK))
				{
					dataHash.Remove(originalPK);
					savedDataVector.Remove(dataTableRow);
				}
				else
					Logger.log("originalPK not found in dataHash");
			}
			dataHash[pkfieldvalue] = dataTableRow;
			dataTableRow.setCellData(descriptor.getPK(), pkfieldvalue, false);
			if(notify)
			{
				Listeners.notifyRowChanging(listenersNotified, tableName, originalPK, descriptor.getPK(), dataTableRow, RowChangeListeners.ListenTypes.FIELDS_CHANGED);
			}
			dataTableRow.setNewRecord(setNew);
			savedDataVector.Add(dataTableRow);
			
		}
		catch(Exception e)
		{
			Logger.error("changeRowsPK failed " + e.Message);
		}
	}

	/// <summary>
	/// Returns the row's position in the saved list, in the same order getDataRow(int) uses, or -1
	/// when absent.
	/// </summary>
	public int getRowPosition(string pk)
	{
		BravinixDataRow[] rows  = getRows();

		for(int i = 0 ; i < rows.Length ; i++)
		{
			if(rows[i].getPKValue() == pk){
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Nothing is removed unless delafter is true. When it is, every non-null pk is removed, and
	/// because || short-circuits, getDataRow is never reached inside the loop.
	/// </summary>
	public void deleteRecords(List<string> pks, bool delafter)
	{
		Logger.monitor("deleteRecords");

		if(delafter) {
			
			for (int i = 0; i < pks.Count; i++)
			{
				string pkeyvalue = pks[i];
				if(pkeyvalue != null){
					if (delafter || getDataRow(pkeyvalue).isNewRecord())
					{
						removeRow(pkeyvalue);
						m_dataChanged=true;
					}
				}
			}
		}
	}
	
	public bool updateContacts(bool timeValidation, SynchRule requestingSynchRule)
	{
		// The keys are copied first so that removeRow can change dataHash while this loop runs
		// without breaking its enumeration.
		string[] keySetCopy = new string[dataHash.Keys.Count];
		dataHash.Keys.CopyTo(keySetCopy,0);

		foreach(string val in keySetCopy)
		{
			BravinixDataRow dataTableRow = dataHash[val];
			// The rule is looked up by the requesting rule's name, and a row is processed only
			// when that rule exists and, with timeValidation on, the row was updated after
			// lastSynch.
			SynchRule synchRule = getDescriptor().getSynchRule(requestingSynchRule.getName());
			if(synchRule != null){
				if(!timeValidation  || ( timeValidation &&lastSynch < dataTableRow.getLastUpdatedTime()))
				{						
					string ownerpk = dataTableRow.getPKValue();
					using (OutlookSession session = new OutlookSession())
					{
						// See if the item already exists in the contacts
						var index = -1;
						// The row's pk must be integer text, because it is parsed into an Outlook
						// ItemId; a non-numeric pk throws out of this method.
						ItemId ownerId = new ItemId(int.Parse(ownerpk));
						PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(Microsoft.WindowsMobile.PocketOutlook.Contact))["ItemId"];
						index = session.Contacts.Items.Find(property, ownerId);
					}

					// With the requesting rule's delete-after setting, the row is removed and the
					// table marked changed. The method returns true in every case that does not
					// throw.
					if(requestingSynchRule.getDeleteAfter()){
						removeRow(ownerpk);
						setDataChanged(true);
					}
				}
			}
		}
		return true;
	}
	
	
	/// <summary>
	/// Returns null for a null or empty list. Otherwise each pk is removed, the rows actually found
	/// are collected by pk, and every requested pk, found or not, goes into the deleted XML. The
	/// table file is then rewritten.
	/// </summary>
	public Dictionary<string, BravinixDataRow> removeRecords(AppData appdata, mappk[] pks, StringBuilder notifyDeletedXml)
	{
		overSizedTableWarning();
				
		Logger.monitor("deleteRecords");
		if(pks==null || pks.Length==0)
			return null;
		
		if(notifyDeletedXml!=null) {
			notifyDeletedXml.Append("<deleted>");
		}

		Dictionary<string, BravinixDataRow> rowsRemoved=new Dictionary<string, BravinixDataRow>();
		
		for (int i = 0; i < pks.Length; i++)
		{
		      string pkeyvalue = pks[i].value;			
		      BravinixDataRow row=removeRow(pkeyvalue);
		      if(row!=null) {
					rowsRemoved[pkeyvalue] = row;
		      }
		      if(notifyDeletedXml!=null)
		         notifyDeletedXml.Append("<pk value=\"").Append(pkeyvalue).Append("\"/>");		      
		}

		if(notifyDeletedXml!=null)
			notifyDeletedXml.Append("</deleted>");
		saveDataToFile(appdata);
		
		return rowsRemoved;
	}
	
	/// <summary>
	/// Only moves the row when its current deleted flag differs from the requested state. dataHash
	/// is left alone, so the row stays reachable by pk on either list.
	/// </summary>
	public void updateDeletedList(BravinixDataRow row, bool deleted)
	{
		if (row.isDeleted() != deleted)
		{
			try
			{
				if(deleted) {
					savedDataVector.Remove(row);
					deletedDataVector.Add(row);
				} else {
					savedDataVector.Add(row);
					deletedDataVector.Remove(row);					
				}
			}
			catch(Exception e) {
				Logger.error("updateDeletedList failed", e);
			}
		}
	}
	
	public BravinixDataRow getParentRow()
	{
		return parentRow;
	}
	
	/// <summary>
	/// Builds a row under newPkValue and copies fields from copyFrom when given; the row is not
	/// added to the table here.
	/// </summary>
	public BravinixDataRow makeNewDataRow(BravinixDataRow copyFrom, string newPkValue, BravinixDataRow fieldsToCopy)
	{
		BravinixDataRow newTableRow = newRowWithPK(newPkValue);
		if(copyFrom != null){
			newTableRow.copyFrom(copyFrom, newPkValue, fieldsToCopy);
		}
		return newTableRow;
	}
	
	/// <summary>
	/// Returns the row when it was stored, and null when the pk already exists.
	/// </summary>
	public BravinixDataRow saveRow(BravinixDataRow row, string pkValue)
	{
		overSizedTableWarning();
		
		if(!dataHash.ContainsKey(pkValue))
		{
			if(addRowToTable(row, pkValue))
				return row;
			else
				return null;
		}else{
			return null;
		}
	}

	/// <summary>
	/// Each saved row of the source, deleted rows excluded, is copied into a new row under the next
	/// generated id and added to this table.
	/// </summary>
	public void copyFrom(BravinixDataTable sourceTable, BravinixDataRow parentRow)
	{
		for(int i=0; i < sourceTable.savedDataVector.Count; i++) 
		{
			BravinixDataRow userBean = sourceTable.savedDataVector[i];
			string pkValue = findNextID();
			this.addRowToTable(makeNewDataRow(userBean, pkValue, null), pkValue);
		}
	}
	

	
	/// <summary>
	/// Builds a "find" table with one record whose fields are the non-null entries of
	/// fieldListFindData followed by every non-null column of the logged-on user row. It returns
	/// null only when the dictionary is null or empty and there is no logged-on user row with
	/// columns; for example, an empty dictionary and no logged-on user give null.
	/// </summary>
	public static string createFindString(Dictionary<string, string> fieldListFindData)
	{// this function will insert the find criteria as an xml node into the sync

		bool onefindrecord = false;
		StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>"+
			"<table name=\"find\" timestamp=\""+Utils.javaTimeNow()+"\">"+"<records>");
		// build the XmlFindNode
	    Logger.log("name\t\tvalue");
		xml.Append("<record>");
		xml.Append("<fields>");
		
		        
		if(fieldListFindData!=null && fieldListFindData.Count > 0)
		{                   
		   onefindrecord = true;
		   foreach(string fieldname in fieldListFindData.Keys) 
		   {
			   string cellData = null;
			   fieldListFindData.TryGetValue(fieldname, out cellData);
			   if(cellData != null) {
			     Logger.log("find data " + fieldname + "\t\t" + cellData.ToString());
			     xml.Append("<field name=\""+fieldname+"\" value=\""+StringUtility.replaceXMLTags(cellData.ToString())+"\"/> ");
			   }
		   }
		}
		
		// find the user bean to get the userid field name
		BravinixDataRow loggedOnUserDataRow = MapApp.getApp().getLoggedOnUserDataRow();
		if(loggedOnUserDataRow != null)
		{
			BravinixDataTableDescriptor userdesc = loggedOnUserDataRow.getParentTable().getDescriptor();

			List<string> tabColNames=userdesc.getColumnNames();
			if(tabColNames.Count > 0)
			{
				onefindrecord = true;
				foreach(string colname in tabColNames)
				{
					Object cellData = loggedOnUserDataRow.getCellData(colname);
					string cellDataStr=null;
					if(cellData != null)
						cellDataStr = cellData.ToString();
					if(colname != null && cellDataStr != null) {
						xml.Append("<field name=\"" + colname+"\" value=\"" +StringUtility.replaceXMLTags(cellDataStr)+"\"/> ");
					}
				}
			}
		}
		xml.Append("</fields>");
		
		xml.Append("</record>");       
		xml.Append("</records>"+"</table>");
		
		if(onefindrecord)
		   return xml.ToString(); // no record with just userid
		else
		   return null;
	}

	
	/// <summary>
	/// The base version returns empty results; subclasses may override it.
	/// </summary>
	public virtual SynchResults loadOnboardTable(SynchRule synchRule, List<NotifyObject> listenersNotified)
	{
		return new SynchResults();
	}
  
	public string getLabelField()
	{
		return this.getDescriptor().getLabelField();		
	}
	
	/// <summary>
	/// Creates a row under the next generated id without adding it; exposed to Lua along with
	/// addRow, which stores it.
	/// </summary>
	public BravinixDataRow newRow()
	{
		return newRowWithPK(findNextID());
	}
	
    public virtual BravinixDataRow newRowWithPK(string pkValue)
	{
		BravinixDataRow newTableRow = getDescriptor().newRow(this, pkValue);   
		newTableRow.setPKValue(pkValue);
		return newTableRow;
	}
	
	/// <summary>
	/// The descriptor's flag that decides whether rows live in memory or in the database.
	/// </summary>
	public bool isOverSizedTable()
	{
		return descriptor.getOverSizedTable();
	}

	/// <summary>
	/// Only logs; the caller goes on to use the in-memory collections.
	/// </summary>
	private void overSizedTableWarning()
	{
		if(isOverSizedTable())
			Logger.error("This action is not permitted on a read only, optimized, table.");
	}
    /// <summary>
    /// Unlike addRowToTable, it does not set the row's pk or created timestamp and never writes to
    /// the database. An oversized table reports true without storing the row anywhere.
    /// </summary>
    public virtual bool addRowWithPk(BravinixDataRow row, string pkvalue)
	{
		if(!dataHash.ContainsKey(pkvalue))
		{
			if(!isOverSizedTable()){
				dataHash.Add(pkvalue, row);
				savedDataVector.Add(row);
			}
			return true;
		}
		else
		{
			Logger.log("duplicate pkvalue");
			return false;
		}
	}

	/// <summary>
	/// Stores the row under its own pk through saveRow; notifyAdded runs whether or not the row was
	/// stored.
	/// </summary>
	public void addRow(BravinixDataRow newRow)
	{
		saveRow(newRow, newRow.getPKValue());
        newRow.notifyAdded();
	}
		
	/// <summary>
	/// Duplicates are logged and make the result false, but the other rows are still added. For an
	/// oversized table with a database, the whole list goes there in one call. No created
	/// timestamps are set here.
	/// </summary>
	private bool addRows(List<BravinixDataRow> newRows)
	{
        int numRows = newRows.Count; 
		bool ret = true;
		if(!isOverSizedTable()){
			for(int i=0; i<numRows; i++)
			{
				BravinixDataRow row=newRows[i];
				string pkvalue = row.getPKValue();
				if(!dataHash.ContainsKey(pkvalue)) {
					dataHash[pkvalue]=row;
					savedDataVector.Add(row);
				} else {
					Logger.error(tableName + " duplicate pkvalue: " + pkvalue);
					ret = false;
				}
			}
		}
		if(bravinixDatabase != null && isOverSizedTable()){
			bravinixDatabase.addRows(newRows);
		}
		return ret;
	}

    public LuaInterfaceLite.IteratorWrapper all()
    {
        return new RowEnumerator(savedDataVector.GetEnumerator());
    }

    public class RowEnumerator : IteratorWrapper
    {
        public RowEnumerator(System.Collections.IEnumerator enumer) :
            base(enumer)
        {
        }
        /// <summary>
        /// Returns the next saved row, or null once the list is exhausted.
        /// </summary>
        public override LuaBindable next()
        {
            if (enumer.MoveNext())
            {
                return (LuaBindable)enumer.Current;
            }
            return null;
        }
    }
    /// <summary>
    /// Wraps a row enumerator and passes on only the rows whose field matches filter under the
    /// chosen operation: =, == or is; !=, &lt;&gt; or isnot; startswith, endswith, contains,
    /// notcontains, empty or notempty. An unknown operation is logged as an error.
    /// </summary>
    public class FilteredRowEnumerator : IteratorWrapper
    {
        string field;
        string filter;
        string operation;
        private stringcomparer mycomparer;

        public FilteredRowEnumerator(System.Collections.IEnumerator enumer, string field, string filter, string operation) :
            base(enumer)
        {
            this.field = field;
            this.filter = filter;
            this.operation = operation.ToLower();

            // All of these tests are case-sensitive, and == on string operands compares values.
            if (operation == "=" || operation == "==" || operation == "is")
                mycomparer = (a,b) => (a == b);
            else if (operation == "!=" || operation == "<>" || operation == "isnot")
                mycomparer = (a,b) => (a != b);
            else if (operation == "startswith")
                mycomparer = (a,b) => (a.StartsWith(b));
            else if (operation == "endswith")
                mycomparer = (a,b) => (a.EndsWith(b));
            else if (operation == "contains")
                mycomparer = (a,b) => (a.Contains(b));
            else if (operation == "notcontains")
                mycomparer = (a,b) => (!a.Contains(b));
            else if (operation == "empty")
                mycomparer = (a,b) => (a == null|| a == "");
            else if (operation == "notempty")
                mycomparer = (a,b) => (a != null && a != "");
            else
                Logger.error("invalid filter operation");
      
        }
        /// <summary>
        /// Skips rows until one has a string cell that passes the test. Null and non-string cells
        /// are always skipped, so "empty" matches only "" and never a missing cell.
        /// </summary>
        public override LuaBindable next()
        {

            while (enumer.MoveNext())
            {
                BravinixDataRow current = ((BravinixDataRow)enumer.Current);

				object o = current.getCellData(field);

				if(o is string && mycomparer((string)o, filter))
				{
						return current;
				}
            }
            return null;
        }

        /// <summary>
        /// Exposes the test directly; getRowsFiltered builds an instance with a null enumerator
        /// just to call this.
        /// </summary>
        public bool compare(string a, string b)
        {
            return mycomparer(a, b);
        }

        private delegate bool stringcomparer(string a, string b);
    }

}
}
