/*
 * Stores the client's application data in one SQLite file, main.db, under
 * ApplicationGlobals.DataStoreFolder, and converts BravinixDataTable rows to and from SQL rows.
 * getInstance hands out one BravinixDatabase per application name, but every instance shares a
 * single static SqlLiteHelper and its static connection. On first open, that helper creates the
 * Map, MapApps and MapDataTables bookkeeping tables and seeds Map with one row whose PK is 1. Each
 * application table is named by the instance's appName, an underscore and the table name; every
 * column is TEXT, and dots in column names become underscores in both column and parameter names.
 * Reads go through query into an in-memory DataTable and are rebuilt by buildRow; writes go
 * through insert, which turns a key clash into an UPDATE, and through update. Byte arrays are
 * written to files by DeviceSpecificUtils, and only the returned filename is kept in the cell.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SQLite;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class BravinixDatabase
    {

        /// <summary>
        /// Public name that createTable's reserved-name check compares against appName, with a
        /// trailing dot appended there.
        /// </summary>
        public static string SYSTEM_DB = "System";

        /// <summary>
        /// Name of the single-row settings table; the getters and setters below all read or write
        /// the one row keyed by MAP_TABLE_PK_VALUE, which SqlLiteHelper.open inserts.
        /// </summary>
        static string MAP_TABLE = "Map";
        static int MAP_TABLE_PK_VALUE = 1;
        /// <summary>
        /// Column names of the Map table; each getX/setX pair further down reads or writes exactly
        /// one of these columns.
        /// </summary>
        static string MAP_TABLE_PK = "PK";
        static string MAP_TABLE_PROJECT = "ProjectXml";
        static string MAP_TABLE_SESSION_ID = "SessionId";
        static string MAP_TABLE_USERNAME = "Username";
        static string MAP_TABLE_PASSWORD = "Password";
        static string MAP_TABLE_SERVER_PIN = "ServerPin";
        static string MAP_TABLE_SERVER_URL = "ServerURL";
        static string MAP_TABLE_SERVER_USER = "ServerUser";
        static string MAP_TABLE_SERVER_PASS = "ServerPassword";
        static string MAP_TABLE_GPS_STATUS = "GPSStatus";
        static string MAP_TABLE_NEW_PROJECT = "NewProject";
        static string MAP_TABLE_NEW_RUNTIME = "NewRuntime";
        static string MAP_TABLE_LOGGED_ON_TABLE = "LoggedOnTable";
        static string MAP_TABLE_LOGGED_ON_PK = "LoggedOnPk";
        static string MAP_TABLE_LAST_UPDATE_WARNING = "LastUpdateWarning";
        /// <summary>
        /// Create statement for Map: every column is TEXT except PK, which is INTEGER with no
        /// PRIMARY KEY constraint, so the settings row is unique only because open inserts it once,
        /// when it builds the table.
        /// </summary>
        static string MAP_TABLE_CREATE = "CREATE TABLE \"" + MAP_TABLE + "\" ("
            + MAP_TABLE_PROJECT + " TEXT, "
            + MAP_TABLE_SERVER_PIN + " TEXT, "
                    + MAP_TABLE_SERVER_URL + " TEXT, "
                            + MAP_TABLE_SERVER_USER + " TEXT, "
                                    + MAP_TABLE_SERVER_PASS + " TEXT, "
                                            + MAP_TABLE_PK + " INTEGER, "
                                                    + MAP_TABLE_USERNAME + " TEXT, "
                                                            + MAP_TABLE_PASSWORD + " TEXT, "
                                                                    + MAP_TABLE_GPS_STATUS + " TEXT, "
                                                                            + MAP_TABLE_SESSION_ID + " TEXT, "
                                                                                    + MAP_TABLE_NEW_PROJECT + " TEXT, "
                                                                                            + MAP_TABLE_NEW_RUNTIME + " TEXT, "
                                                                                                    + MAP_TABLE_LAST_UPDATE_WARNING + " TEXT, "
                                                                                                            + MAP_TABLE_LOGGED_ON_TABLE + " TEXT, "
                                                                                                                    + MAP_TABLE_LOGGED_ON_PK + " TEXT);";

        /// <summary>
        /// MapApps keeps one row per application, keyed by AppName; Initialized holds the text
        /// "True" or "False" written by setInitialized.
        /// </summary>
        static string MAPAPP_TABLE = "MapApps";
        static string MAPAPP_TABLE_INIT = "Initialized";
        static string MAPAPP_TABLE_APP_NAME = "AppName";
        static string MAPAPP_TABLE_CREATE = "CREATE TABLE \"" + MAPAPP_TABLE
            + "\" (" + MAPAPP_TABLE_INIT + " TEXT, "
                    + MAPAPP_TABLE_APP_NAME + " TEXT PRIMARY KEY);";


        /// <summary>
        /// MapDataTables keeps one row per application table, keyed by the prefixed table name (for
        /// example "App_Orders"); createTable inserts LastSynch 0 and the LastSynch getter and
        /// setter read and update it.
        /// </summary>
        static string MAP_DATATABLES_TABLE = "MapDataTables";
        static string MAP_DATATABLES_TABLE_NAME = "TableName";
        static string MAP_DATATABLES_TABLE_LAST_SYNCH = "LastSynch";
        static string MAP_DATATABLES_CREATE = "CREATE TABLE \"" + MAP_DATATABLES_TABLE
            + "\" (" + MAP_DATATABLES_TABLE_NAME + " TEXT PRIMARY KEY, "
                    + MAP_DATATABLES_TABLE_LAST_SYNCH + " INTEGER);";

        static string SQLITE_MASTER_TABLE = "sqlite_master";
        static string META_DATA_TABLE = "android_metadata";

        /// <summary>
        /// Appended to the prefixed table name to name the linkField index of a detail table, so
        /// table "App_Orders" gets index "App_Orders_INDEX".
        /// </summary>
        static string INDEX_SUFFIX = "_INDEX";

        /// <summary>
        /// Bookkeeping columns that createTable adds to every application table and addRow fills on
        /// every insert; buildRow reads _new and _deleted back with bool.Parse, and lastSynch and
        /// createTime with long.Parse.
        /// </summary>
        public static string ROW_MEMBER_DATA_NEW = "_new";
        public static string ROW_MEMBER_DATA_DELETED = "_deleted";
        public static string ROW_MEMBER_DATA_LAST_SYNCH = "lastSynch";
        /// <summary>
        /// Extra column present only on detail tables (table type 1); it holds the parent link
        /// value from getDetailTableLinkValue and carries an index.
        /// </summary>
        public static string ROW_DETAIL_TABLE_LINK_FIELD = "linkField";
        public static string ROW_MEMBER_DATA_CREATE_TIME = "createTime";

        /// <summary>
        /// Names of the bookkeeping tables; getInstance appends them each time it finds no helper
        /// yet.
        /// </summary>
        private static List<String> systemTables = new List<String>();
        /// <summary>
        /// Cache of instances keyed by the exact name passed to getInstance, before spaces are
        /// replaced.
        /// </summary>
        private static Dictionary<String, BravinixDatabase> databaseHash = new Dictionary<String, BravinixDatabase>();

        /// <summary>
        /// Prefix for every application table name and for blob storage paths; the constructor
        /// replaces spaces with underscores.
        /// </summary>
        private string appName;


        /// <summary>
        /// One helper for the whole process; it is built by the first getInstance call with that
        /// call's instance, which the helper then uses to build parameters in update and open.
        /// </summary>
        private static SqlLiteHelper db;
        /// <summary>
        /// Closing first releases and nulls the static connection so the file can be deleted;
        /// reopening then finds no Map table and rebuilds the bookkeeping tables and the settings
        /// row. Nothing here recreates application tables, so createTable must run again for them.
        /// </summary>
        public static void reset()
        {

            if (db != null)
            {
                db.close();
            }

            // Same backslash-joined path as the helper's connection string, so both refer to the
            // one database file.
            if (System.IO.File.Exists(ApplicationGlobals.DataStoreFolder + "\\main.db"))
            {
                try
                {
                    System.IO.File.Delete(ApplicationGlobals.DataStoreFolder + "\\main.db");
                }
                catch (Exception)
                {
                    // A failed delete is only logged, and the method goes on to reopen the
                    // existing file.
                    Logger.log("error deleting db file");
                }
            }

            // If getInstance has not run yet there is no helper, and no connection is opened here;
            // the first getInstance opens it instead.
            if (db != null)
            {
                db.open();
            }
        }

        /// <summary>
        /// Returns the cached instance for appName, creating it on first request; the shared helper
        /// and its connection are created on the very first call for any name.
        /// </summary>
        public static BravinixDatabase getInstance(string appName)
        {
            if (!databaseHash.ContainsKey(appName))
            {
                BravinixDatabase bravinixDatabase = new BravinixDatabase(appName);
                databaseHash[appName] = bravinixDatabase;
            }

            // Runs only while db is null, that is before any instance has been handed out; reset
            // keeps db non-null, so this block does not run again after a reset.
            if (BravinixDatabase.db == null)
            {
                systemTables.Add(BravinixDatabase.MAP_TABLE);
                systemTables.Add(BravinixDatabase.MAPAPP_TABLE);
                systemTables.Add(BravinixDatabase.MAP_DATATABLES_TABLE);
                systemTables.Add(BravinixDatabase.META_DATA_TABLE);
                BravinixDatabase.db = new SqlLiteHelper(databaseHash[appName]);
            }
            return (databaseHash[appName]);
        }

        /// <summary>
        /// Private, so instances come only from getInstance; for example "My App" becomes the
        /// prefix "My_App".
        /// </summary>
        private BravinixDatabase(String appName)
        {
            this.appName = appName.Replace(' ', '_');
        }

        /// <summary>
        /// Creates the application table appName_name if absent, with one TEXT column per
        /// descriptor column, an optional linkField, and the four bookkeeping columns. Detail
        /// tables also get an index, and a MapDataTables row is registered for the table. Example:
        /// columns ID and Name, PK ID, type 1, appName "App", name "Orders" gives CREATE TABLE IF
        /// NOT EXISTS "App_Orders" ("ID" TEXT PRIMARY KEY, "Name" TEXT, linkField TEXT, _deleted
        /// TEXT, _new TEXT, createTime TEXT, lastSynch TEXT);
        /// </summary>
        public void createTable(BravinixDataTableDescriptor descriptor, string name)
        {
            String pkDef = "PRIMARY KEY";

            // Check if reserved name.
            if (name == BravinixDatabase.MAP_TABLE || name == BravinixDatabase.MAPAPP_TABLE)
            {
                // Throws only when name is Map or MapApps and this instance's appName is exactly
                // SYSTEM_DB plus a dot; for any other appName the prefix keeps such a table apart
                // from the bookkeeping ones.
                if (appName == BravinixDatabase.SYSTEM_DB + ".")
                { // This is a system app
                    throw new System.Exception("Reserved tablename: '" + appName + "_" + name + "'.");
                }
            }

            List<String> columnNames = descriptor.getColumnNames();

            StringBuilder sb = new StringBuilder();
            sb.Append("CREATE TABLE IF NOT EXISTS \"");
            sb.Append(appName).Append("_").Append(name);
            // Opens the quote for the first column name; each separator appended in the loop opens
            // the quote for the next column, so the last column leaves no quote open.
            sb.Append("\" (\"");

            int size = columnNames.Count;
            string pkField = descriptor.getPK();
            // Descriptor order decides column order; the PK column gets PRIMARY KEY wherever it
            // sits in that order.
            for (int i = 0; i < size; i++)
            {
                string c = columnNames[i];
                Bravinix.ProjectObjectModel.mapFieldDefType colType = descriptor.getColumnType(c);
                // getSqlType returns TEXT for every field type, so numbers and dates are stored as
                // text.
                String sqlType = getSqlType(colType);
                // Dots become underscores so that "Customer.Name" is stored as column
                // Customer_Name, the same form makeparam and buildRow use.
                string replacedC = c.Replace(".", "_");
                sb.Append(replacedC).Append("\" ");
                sb.Append(sqlType);
                // The PK is matched against the column name before dot replacement.
                if (c == pkField)
                {
                    sb.Append(" ");
                    sb.Append(pkDef);
                }
                if (i < size - 1)
                {
                    sb.Append(", \"");
                }
            }

            // Add link field column for detail tables
            if (descriptor.getTableType() == 1)
            {
                // Added only for detail tables; addRow fills it for rows of type-1 tables, and
                // getRows can filter on it.
                sb.Append(", ").Append(BravinixDatabase.ROW_DETAIL_TABLE_LINK_FIELD);
                sb.Append(" TEXT");
            }

            // Add additional columns
            sb.Append(", ").Append(BravinixDatabase.ROW_MEMBER_DATA_DELETED).Append(" TEXT, ");
            sb.Append(BravinixDatabase.ROW_MEMBER_DATA_NEW).Append(" TEXT, ");
            sb.Append(BravinixDatabase.ROW_MEMBER_DATA_CREATE_TIME).Append(" TEXT, ");
            sb.Append(BravinixDatabase.ROW_MEMBER_DATA_LAST_SYNCH).Append(" TEXT);");

            // execSQL catches every error and returns 0, so a failed create does not throw here.
            // IF NOT EXISTS makes repeat calls harmless, but it also means an existing table keeps
            // its old columns.
            BravinixDatabase.db.execSQL(sb.ToString(), null);

            // Add index for detail tables
            if (descriptor.getTableType() == 1)
            {
                // Create Index On Linkfield
                sb = new StringBuilder();
                // Index on linkField, so that lookups of child rows by parent link stay fast as
                // the detail table grows.
                sb.Append("CREATE INDEX IF NOT EXISTS \"");
                sb.Append(appName).Append("_").Append(name);
                sb.Append(BravinixDatabase.INDEX_SUFFIX);
                sb.Append("\" ON \"");
                sb.Append(appName).Append("_").Append(name);
                sb.Append("\" (");
                sb.Append(BravinixDatabase.ROW_DETAIL_TABLE_LINK_FIELD);
                sb.Append(");");
                BravinixDatabase.db.execSQL(sb.ToString(), null);
            }

            // Update data tables sql
            sb = new StringBuilder();
            // MapDataTables is quoted here and addressed without the appName prefix, because it is
            // a shared bookkeeping table.
            sb.Append("\"").Append(BravinixDatabase.MAP_DATATABLES_TABLE).Append("\"");
            String tableName = sb.ToString();
            // Get LastSynch
            DataTable rows = BravinixDatabase.db.query(tableName, null,
                    getWhereClause(BravinixDatabase.MAP_DATATABLES_TABLE_NAME),
                    new SQLiteParameter[] { makeparam(BravinixDatabase.MAP_DATATABLES_TABLE_NAME, appName + "_" + name) });
            // The lookup key is the prefixed name, the same key the LastSynch getter and setter
            // use.
            try
            {
                // Inserts only when no row exists, so re-creating a table keeps its recorded
                // LastSynch.
                if (rows.Rows.Count < 1)
                { // No row
                    // Update Last Synch
                    List<SQLiteParameter> values = new List<SQLiteParameter>();
                    SQLiteParameter p = makeparam(BravinixDatabase.MAP_DATATABLES_TABLE_NAME, appName + "_" + name);
                    p.SourceColumn = BravinixDatabase.MAP_DATATABLES_TABLE_NAME;
                    values.Add(p);
                    // A new table starts at LastSynch 0, the same value getDataTableLastSynch
                    // returns when it finds no row.
                    p = makeparam(BravinixDatabase.MAP_DATATABLES_TABLE_LAST_SYNCH,0);
                    p.SourceColumn = BravinixDatabase.MAP_DATATABLES_TABLE_LAST_SYNCH;
                    values.Add(p);
                    // pk is null, so if the insert hits a constraint there is no key to build the
                    // fallback UPDATE on.
                    BravinixDatabase.db.insert(tableName, values, null);
                }
            }
            finally
            {
                // Query results are already held in memory, so clearing the DataTable is the only
                // release needed.
                rows.Clear();
            }
        }

        /// <summary>
        /// Maps every field type to TEXT; the field type is not used in the mapping.
        /// </summary>
        private String getSqlType(mapFieldDefType mapColumnType)
        {
            return "TEXT";
        }

        /// <summary>
        /// Writes one row into appName_tablename: one parameter per cell, the link value for detail
        /// tables, and then the four bookkeeping columns. An existing row with the same key is
        /// overwritten through insert's UPDATE fallback.
        /// </summary>
        public void addRow(BravinixDataRow row)
        {
            List<SQLiteParameter> values = new List<SQLiteParameter>();
            // The row's cell index supplies the column names, and with them the order of the
            // INSERT column list.
            List<object> cellDataIndex = row.getCellDataIndex();
            // Get column ordering from descriptor - MapFields is in proper order
            BravinixDataTableDescriptor descriptor = row.getParentTable().getDescriptor();
            int size = cellDataIndex.Count;
            for (int idx = 0; idx < size; idx++)
            {
                string colName = (string)cellDataIndex[idx];
                Object colValue = row.getCellData(colName);
                // Special case: if a column with a string data type actually contains
                // a number, you can't insert it in the table as a number as it will
                // not match the column type. Below is a hack to deal with the case
                // where an AutoId field is a string but each row in the table has it
                // set to 0 because we are adding records in runtime.
                if ((descriptor.getTableType() == 5)
                        && (row.m_parentTable.getPK() == colName)
                        && (((string)colValue) == ""))
                {
                    colValue = new string('0', 1);
                }

                // Blobs are written to a file keyed by appName without its last character, the
                // table name, the row's PK and the column; the cell keeps only the returned
                // filename, which buildRow later reads back.
                if (colValue is byte[])
                {
                    // Store blobs as files, and put the reference in the database
                    String filename = DeviceSpecificUtils.writeBlobToFile(
                            (byte[])colValue, appName.Substring(0, appName.Length - 1),
                            row.m_parentTable.tableName, row.getPKValue(), colName);
                    SQLiteParameter p = makeinsertparam(colName, filename);
                    values.Add(p);
                }
                else
                {
                    // A null value stays null and is stored as SQL NULL; anything else is stored
                    // as its ToString text.
                    String data = null;
                    if (colValue != null)
                    {
                        data = colValue.ToString();
                    }
                    SQLiteParameter p = makeinsertparam(colName, data);
                    values.Add(p);
                }
            }

            // Detail rows take their link value from the parent table, so all rows added through
            // one table object share the same link.
            if (descriptor.getTableType() == 1)
            {
                String linkdata = row.getParentTable().getDetailTableLinkValue();
                SQLiteParameter p = makeinsertparam(BravinixDatabase.ROW_DETAIL_TABLE_LINK_FIELD, linkdata);
                values.Add(p);
            }

            // bool.ToString gives "True" or "False", which buildRow turns back into a bool with
            // bool.Parse.
            SQLiteParameter pDeleted = makeinsertparam(BravinixDatabase.ROW_MEMBER_DATA_DELETED, row.isDeleted().ToString());
            values.Add(pDeleted);

            SQLiteParameter pNew = makeinsertparam(BravinixDatabase.ROW_MEMBER_DATA_NEW, row.isNewRecord().ToString());
            values.Add(pNew);

            // Both timestamps are stored as the decimal text of their values, which buildRow reads
            // back with long.Parse.
            SQLiteParameter pSynch = makeinsertparam(BravinixDatabase.ROW_MEMBER_DATA_LAST_SYNCH, row.getLastUpdatedTime().ToString());
            values.Add(pSynch);

            SQLiteParameter pCreate = makeinsertparam(BravinixDatabase.ROW_MEMBER_DATA_CREATE_TIME, row.getCreatedTime().ToString());
            values.Add(pCreate);

            // Passing the PK name lets insert pick out the key parameter for its fallback UPDATE;
            // the table name is prefixed here but not quoted.
            BravinixDatabase.db.insert(appName + "_" + row.getTablename(), values,
                    row.getParentTable().getPK());
        }

        public SQLiteParameter makeparam(string name, object value)
        {
            string sqliteFriendlyName = name.Replace(".", "_");
            SQLiteParameter p = new SQLiteParameter("@" + sqliteFriendlyName, value);
            p.SourceColumn = sqliteFriendlyName;
            return p;
        }
        /// <summary>
        /// Same mapping as makeparam; insert reads SourceColumn as the column name and
        /// ParameterName as the VALUES placeholder.
        /// </summary>
        public SQLiteParameter makeinsertparam(string name, object value)
        {
            string sqliteFriendlyName = name.Replace(".", "_");
            SQLiteParameter p = new SQLiteParameter("@" + sqliteFriendlyName, value);
            p.SourceColumn = sqliteFriendlyName;
            return p;
        }

        /// <summary>
        /// Adds the rows in list order. setTransactionSuccessful is reached only when every addRow
        /// returned, and endTransaction runs in finally either way.
        /// </summary>
        public void addRows(List<BravinixDataRow> rows)
        {
            db.startTransaction();
            try
            {
                int size = rows.Count;
                for (int idx = 0; idx < size; idx++)
                {
                    BravinixDataRow row = rows[idx];
                    addRow(row);
                }
                db.setTransactionSuccessful();
            }
            finally
            {
                db.endTransaction();
            }
        }

        /// <summary>
        /// These three forward straight to the shared helper, so they act on the one connection
        /// used by every instance.
        /// </summary>
        public void startTransaction()
        {
            db.startTransaction();
        }

        public void setTransactionSuccessful()
        {
            db.setTransactionSuccessful();
        }

        public void endTransaction()
        {
            db.endTransaction();
        }

        /// <summary>
        /// Queries appName_tablename by the table's PK column, rebuilds each result and returns the
        /// first whose PK text equals pk; it returns null when nothing matches, including when the
        /// query failed and came back empty.
        /// </summary>
        public BravinixDataRow getRow(BravinixDataTable table, string tablename, String pk)
        {
            DataTable rows = getRowInternal(tablename, null, pk, table.getPK());
            try
            {
                int size = rows.Rows.Count;
                if (size > 0)
                {
                    for (int idx = 0; idx < size; idx++)
                    {
                        BravinixDataRow row = buildRow(rows, rows.Rows[idx], table);
                        // string == compares by value, so a rebuilt PK matches as long as its text
                        // is identical.
                        if (row.getPKValue() == pk)
                        {
                            return row;
                        }
                    }
                }
            }
            finally
            {
                rows.Clear();
            }
            return null;
        }

        /// <summary>
        /// Returns every row whose column equals key; a null key leaves out the WHERE clause, so
        /// the whole table comes back.
        /// </summary>
        public List<BravinixDataRow> getRows(BravinixDataTable table, string key, string column)
        {
            List<BravinixDataRow> rows = new List<BravinixDataRow>();
            DataTable cursor = getRowInternal(table.getTableName(), null, key, column);
            try
            {
                int size = cursor.Rows.Count;
                if (size > 0)
                {
                    for (int idx = 0; idx < size; idx++)
                    {
                        BravinixDataRow row = buildRow(cursor, cursor.Rows[idx], table);
                        rows.Add(row);
                    }
                }
            }
            finally
            {
                cursor.Clear();
            }
            return (rows);
        }


        /// <summary>
        /// Appends one AND-joined condition per usable constraint to sb and adds its parameter to
        /// args. A constraint with a lookup field and a non-empty value becomes equality; otherwise
        /// a startsWith pair becomes a prefix LIKE; a constraint with neither adds nothing.
        /// </summary>
        private void setupFilter(StringBuilder sb, mapConstraint[] filters, List<SQLiteParameter> args)
        {
            if (filters != null)
            {
                for (int idx = 0; idx < filters.Length; idx++)
                {
                    mapConstraint constraint = filters[idx];
                    String lookupfield = constraint.lookupfield;
                    String filtervalue = constraint.constraintFieldValue;
                    // The name comes from the array index, so skipped constraints leave gaps:
                    // filters [skip, Status=Open] produce only "Status" = @filter1.
                    String paramName = "@filter" + idx;
                    // An empty value does not count as an equality filter; the constraint then
                    // falls through to the startsWith test.
                    if ((lookupfield != null) && (filtervalue != null)
                            && (filtervalue.Length > 0))
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(" AND ");
                        }
                        // The lookup field is quoted but used as given, without the
                        // dot-to-underscore change other paths apply.
                        sb.Append("\"").Append(lookupfield).Append("\" = ");
                        sb.Append(paramName);
                        args.Add(new SQLiteParameter(paramName, filtervalue));
                    }
                    else if ((constraint.startsWithField != null) && (constraint.startsWithValue != null))
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(" AND ");
                        }
                        sb.Append("\"").Append(constraint.startsWithField).Append("\" LIKE ");
                        sb.Append(paramName);
                        // Appending % turns the LIKE into a prefix match: startsWithValue "Ab"
                        // matches "Abc" and "Ab", but not "xAb".
                        args.Add(new SQLiteParameter(paramName, constraint.startsWithValue + "%"));
                    }
                }
            }
        }

        /// <summary>
        /// Returns rows where one column compares to compareTo with the given SQL operator; a null
        /// filterfield returns the whole table.
        /// </summary>
        internal BravinixDataRow[] getRowsFiltered(BravinixDataTable table, String filterfield, Object compareTo, String filterOperator, String orderBy)
        {
            List<BravinixDataRow> rows = new List<BravinixDataRow>();
            StringBuilder sb = new StringBuilder();
            sb.Append("\"").Append(appName).Append("_").Append(table.getTableName()).Append("\"");
            String sb2;
            if (filterfield == null)
            {
                sb2 = null;
            }
            else
            {
                // Field, operator and placeholder are joined with no spaces: filterfield
                // "Order.Qty", operator ">" gives Order_Qty>@compareto; the operator text goes
                // into the SQL as given.
                sb2 = filterfield.Replace(".", "_") + filterOperator + "@compareto";
            }
            // The parameter is named "compareto" and makeparam adds the @, which matches the
            // placeholder above; a null compareTo binds no parameter at all.
            DataTable cursor = BravinixDatabase.db.query("\"" + appName + "_" + table.getTableName() + "\"", null,
                    sb2,
                    compareTo == null ? null : new SQLiteParameter[] { makeparam("compareto", compareTo) });
            try
            {
                int size = cursor.Rows.Count;
                if (size > 0)
                {
                    for (int idx = 0; idx < size; idx++)
                    {
                        BravinixDataRow row = buildRow(cursor, cursor.Rows[idx], table);
                        rows.Add(row);
                    }
                }
            }
            finally
            {
                cursor.Clear();
            }

            return (rows.ToArray());
        }

        /// <summary>
        /// Returns rows matching all usable constraints, grouped by groupByField and cut to limit,
        /// with the filter built by setupFilter.
        /// </summary>
        public List<BravinixDataRow> getRowsFiltered(BravinixDataTable table, mapConstraint[] filters,
                                String groupByField, String limit)
        {
            List<BravinixDataRow> rows = new List<BravinixDataRow>();

            StringBuilder sb = new StringBuilder();
            List<SQLiteParameter> filterArgs = new List<SQLiteParameter>();
            setupFilter(sb, filters, filterArgs);

            // groupByField is always wrapped in quotes and passed on, and limit is appended after
            // LIMIT as raw text such as "50"; an empty filter gives null, so no WHERE is added.
            DataTable cursor = BravinixDatabase.db.query("\"" + appName + "_" + table.getTableName()
                    + "\"", null, sb.Length > 0 ? sb.ToString() : null, filterArgs.ToArray(), "\"" + groupByField + "\"", null,
                    null, limit);

            try
            {
                int size = cursor.Rows.Count;
                if (size > 0)
                {
                    for (int idx = 0; idx < size; idx++)
                    {
                        BravinixDataRow row = buildRow(cursor, cursor.Rows[idx], table);
                        rows.Add(row);
                    }
                }
            }
            finally
            {
                cursor.Clear();
            }

            return (rows);
        }

        /// <summary>
        /// Turns one DataRow into a BravinixDataRow of table. It first finds the PK column so the
        /// row can be created with its key, then copies each non-detail column, then restores the
        /// deleted and new flags and both timestamps from the bookkeeping columns.
        /// </summary>
        public BravinixDataRow buildRow(DataTable datatable, DataRow datarow, BravinixDataTable table)
        {
            BravinixDataTableDescriptor descriptor = table.getDescriptor();
            List<string> colNames = descriptor.getColumnNames();
            int size = colNames.Count;
            string pk = descriptor.getPK();
            String pkValue = null;

            int pkIdx = -1;
            // Get PK value
            for (int i = 0; i < size; i++)
            {
                // The first pass looks only for the PK column and stops at it; pkIdx remembers its
                // position so the second pass can route its value to setPKValueLocal.
                String colName = colNames[i];
                String fixColName = colName.Replace(".", "_");
                if (fixColName == pk)
                {
                    // Result columns are looked up by name rather than position, because a SELECT
                    // * returns them in table order, which can differ from descriptor order.
                    int realColNum = datatable.Columns.IndexOf(fixColName);
                    pkValue = getStringValue(datarow.ItemArray[realColNum]);
                    pkIdx = i;
                    break;
                }
            }

            // The row is created with its key up front, so code in newRowWithPK that depends on
            // the key sees it before any cell is set.
            BravinixDataRow row = table.newRowWithPK(pkValue);

            for (int idx = 0; idx < size; idx++)
            {
                String colName = colNames[idx];
                Bravinix.ProjectObjectModel.mapFieldDefType mapColType = descriptor.getColumnType(colName);
                // DETAILTYPE columns are not read back from the result.
                if (mapColType != mapTableField.DETAILTYPE)
                {
                    Object data = null;
                    int cursorIdx = datatable.Columns.IndexOf(colName.Replace(".", "_"));
                    // For bitmap and blob columns the cell holds a filename, and readBlobFromFile
                    // swaps it for the file's bytes.
                    if (mapColType == Bravinix.ProjectObjectModel.mapFieldDefType.bitmap || mapColType == Bravinix.ProjectObjectModel.mapFieldDefType.blob)
                    {
                        if (datarow.ItemArray[cursorIdx] != null)
                        {
                            data = DeviceSpecificUtils
                                    .readBlobFromFile(getStringValue(datarow.ItemArray[cursorIdx]));
                        }
                        else
                        {
                            data = null;
                        }
                    }
                    else
                    {
                        data = getStringValue(datarow.ItemArray[cursorIdx]);
                    }

                    // The PK goes through setPKValueLocal and every other column through
                    // setCellDataLocal, so the key is never also stored as an ordinary cell.
                    if (idx == pkIdx)
                    {
                        row.setPKValueLocal(data.ToString());
                    }
                    else
                    {
                        row.setCellDataLocal(colName, data);
                    }
                }
            }

            // Get deleted and new flag. Database is a string.
            row.setDeletedLocal(bool.Parse(getDataString(datatable, datarow, BravinixDatabase.ROW_MEMBER_DATA_DELETED)));
            row.setNewRecordLocal(bool.Parse(getDataString(datatable, datarow, BravinixDatabase.ROW_MEMBER_DATA_NEW)));

            // Get lastSynch
            row.setTimeStampLocal(long.Parse(getDataString(datatable, datarow, BravinixDatabase.ROW_MEMBER_DATA_LAST_SYNCH)));
            // long.Parse needs decimal text; addRow always writes both timestamps, so rows it
            // inserted parse, while text that is not a number makes Parse throw.
            row.setCreatedTimeStampLocal(long.Parse(getDataString(datatable, datarow, BravinixDatabase.ROW_MEMBER_DATA_CREATE_TIME)));

            return (row);
        }

        /// <summary>
        /// Returns a named column of datarow as text; the column must be in the result, because
        /// IndexOf returns -1 for a missing name and ItemArray[-1] throws.
        /// </summary>
        private String getDataString(DataTable datatable, DataRow datarow, String colname)
        {
            int cursorIdx = datatable.Columns.IndexOf(colname);
            return (getStringValue(datarow.ItemArray[cursorIdx]));
        }

        /// <summary>
        /// Counts rows with a raw SELECT count(*) on the prefixed table; it returns 0 when the
        /// query fails or returns nothing.
        /// </summary>
        public int getRowCount(BravinixDataTable table)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("select count (*) from \"").Append(appName).Append("_");
            sb.Append(table.tableName).Append("\"");
            DataTable cursor = db.rawQuery(sb.ToString());
            int count = 0;
            try
            {
                if (cursor.Rows.Count > 0)
                {
                    // SQLite hands count(*) back as a 64-bit integer, so Convert.ToInt32 narrows
                    // it for the int result.
                    count = Convert.ToInt32(cursor.Rows[0].ItemArray[0]);
                }
            }
            finally
            {
                cursor.Clear();
            }
            return (count);
        }

        /// <summary>
        /// Returns null for null and the ToString text otherwise. A SQL NULL read through a
        /// DataTable arrives as DBNull.Value rather than null, so it takes the ToString path and
        /// gives an empty string.
        /// </summary>
        private String getStringValue(Object s)
        { // Needed this since default SQL stores as 0 value
            if (s != null)
            {
                if (s == (object)"")
                {
                    return "0";
                }
                return s.ToString();
            }
            return null;
        }

        /// <summary>
        /// Removes the row's blob folder first, then deletes by key from appName_tablename; the
        /// folder is removed even when the SQL delete matches no row.
        /// </summary>
        public void deleteRow(String tablename, String pk, string pkColName)
        {
            DeviceSpecificUtils.deleteBlobRowDir(appName.Substring(0, appName.Length - 1),
                    tablename, pk);
            String whereClause = null;
            // With a null pk there is no WHERE clause, so every row in the table is deleted.
            if (pk != null)
            {
                whereClause = getWhereClause(pkColName);
            }

            BravinixDatabase.db
            .delete("\"" + appName + "_" + tablename + "\"", whereClause,
                    new SQLiteParameter[] { makeparam(pkColName, pk) });
        }

        /// <summary>
        /// Selects from the quoted, prefixed table; null columns selects *, and a null pk drops the
        /// WHERE clause so all rows are returned.
        /// </summary>
        private DataTable getRowInternal(string tablename, String[] columns, String pk, string pkColName)
        {
            String whereClause = null;

            if (pk != null)
            {
                whereClause = getWhereClause(pkColName);
            }
            return (BravinixDatabase.db.query("\"" + appName + "_" + tablename + "\"",
                    columns,
                    whereClause,
                    new SQLiteParameter[] { makeparam(pkColName, pk) }));
        }

        /// <summary>
        /// Reads a single column of the row keyed by pk and returns the first result's value as
        /// text, or null when no row is found.
        /// </summary>
        private Object getCellData(BravinixDataTable table, string tablename, String colName, String pk, string pkColName)
        {
            DataTable cursor = getRowInternal(tablename,
                    new String[] { "\"" + colName + "\"" }, pk, pkColName);

            try
            {
                if (cursor.Rows.Count > 0)
                {
                    DataRow r = cursor.Rows[0];
                    return (getStringValue(r.ItemArray[0]));
                }
            }
            finally
            {
                cursor.Clear();
            }
            return null;
        }


        private String getWhereClause(string pkColName)
        {
            StringBuilder sb = new StringBuilder();
            String columnName = pkColName.Replace(".", "_");
            return sb.Append("\"").Append(columnName).Append("\" = @" + columnName).ToString();
        }

        /// <summary>
        /// Updates one cell of the row keyed by pk in appName_tablename; byte arrays are stored as
        /// files, and other values as ToString text or NULL.
        /// </summary>
        public void setCellData(String tablename, String colName, Object colValue, String pk,
                string pkColName)
        {
            String whereClause = null;

            // A null or empty pk leaves out the WHERE clause, so the UPDATE changes that column in
            // every row.
            if ((pk != null) && (pk != ""))
            {
                whereClause = getWhereClause(pkColName);
            }

            List<paramvalue> values = new List<paramvalue>();
            if (colValue is byte[])
            {
                // The blob file is keyed by pk and colName, the same key addRow uses, so an update
                // replaces what buildRow will later read.
                String filename = DeviceSpecificUtils.writeBlobToFile((byte[])colValue,
                        appName.Substring(0, appName.Length - 1), tablename, pk, colName);
                values.Add(new paramvalue(colName, filename));
            }
            else
            {
                String data = null;
                if (colValue != null)
                {
                    data = colValue.ToString();
                }
                values.Add(new paramvalue(colName, data));
            }

            BravinixDatabase.db.update("\"" + appName + "_" + tablename + "\"", values,
                    whereClause, new SQLiteParameter[] { makeparam(pkColName, pk) });
        }

        /// <summary>
        /// Updates several cells of one row in a single UPDATE, one paramvalue per field; blobs go
        /// to files as in the single-cell overload.
        /// </summary>
        public void setCellData(String tablename, List<BravinixDataField> paramvalues, String pk,
                string pkColName)
        {
            String whereClause = null;

            // Here only a null pk drops the WHERE clause; an empty string still filters on a key
            // equal to ''.
            if (pk != null)
            {
                whereClause = getWhereClause(pkColName);
            }

            List<paramvalue> values = new List<paramvalue>();
            StringBuilder sb = new StringBuilder();
            for (int idx = 0; idx < paramvalues.Count; idx++)
            {
                BravinixDataField field = paramvalues[idx];
                // Clearing the builder each time means sb holds only the current field's name.
                sb.Length = 0;
                sb.Append(field.getName());
                Object value = field.getValue();
                if (value is byte[])
                {
                    String filename = DeviceSpecificUtils.writeBlobToFile((byte[])value,
                            appName.Substring(0, appName.Length - 1), tablename,
                            pk, field.getName());
                    values.Add(new paramvalue(sb.ToString(), filename));
                }
                else
                {
                   string data = null;
                    if ((value != null))
                    {
                        // Non-blob values pass through trimEscapeChar before they are bound.
                        data = trimEscapeChar( value.ToString());
                    }
                    values.Add(new paramvalue(sb.ToString(), data));
                }
            }

            BravinixDatabase.db.update("\"" + appName + "_" + tablename + "\"", values,
                    whereClause, new SQLiteParameter[] { makeparam(pkColName, pk) });
        }

        /// <summary>
        /// Reads the Initialized cell of the MapApps row whose AppName equals the argument; a
        /// missing row or NULL cell gives false.
        /// </summary>
        public bool initialized(String appName)
        {
            Object initialized = getCellData(null, BravinixDatabase.MAPAPP_TABLE,
                    BravinixDatabase.MAPAPP_TABLE_INIT, appName,
                    BravinixDatabase.MAPAPP_TABLE_APP_NAME);
            if (initialized == null)
            {
                return (false);
            }
            // bool.Parse accepts the "True" or "False" text that setInitialized stores, in any
            // letter case.
            return (bool.Parse(initialized.ToString()));
        }

        /// <summary>
        /// Performs an UPDATE only, so if there is no row for appName, none is created and nothing
        /// changes.
        /// </summary>
        public void setInitialized(String appName, bool initialized)
        {
            setCellData(BravinixDatabase.MAPAPP_TABLE, BravinixDatabase.MAPAPP_TABLE_INIT,
                    initialized.ToString(), appName,
                    BravinixDatabase.MAPAPP_TABLE_APP_NAME);
        }

        /// <summary>
        /// Reads one column from the first row of the Map settings table; it returns null when the
        /// table has no rows.
        /// </summary>
        private String getMapTableValue(String colName)
        {
            String data = null;
            // Both pk and pkColName are null, so there is no WHERE clause and the first row
            // returned is used.
            DataTable rows = getRowInternal(BravinixDatabase.MAP_TABLE, null, null, null);
            try
            {
                if (rows.Rows.Count > 0)
                {
                    data = getDataString(rows, rows.Rows[0], colName);
                }
            }
            finally
            {
                rows.Clear();
            }
            return (data);
        }

        public String getProject()
        {
            return getMapTableValue(BravinixDatabase.MAP_TABLE_PROJECT);
        }

        public String getUsername()
        {
            return getMapTableValue(BravinixDatabase.MAP_TABLE_USERNAME);
        }

        public String getPassword()
        {
            return getMapTableValue(BravinixDatabase.MAP_TABLE_PASSWORD);
        }

        /// <summary>
        /// Returns 0 when no value is stored; stored text that is not an integer makes int.Parse
        /// throw.
        /// </summary>
        public int getSessionId()
        {
            String data = getMapTableValue(BravinixDatabase.MAP_TABLE_SESSION_ID);
            if (data == null)
            {
                return (0);
            }
            return int.Parse(data);
        }

        /// <summary>
        /// Returns false when no value is stored; anything other than "True" or "False" makes
        /// bool.Parse throw.
        /// </summary>
        public bool getGPSStatus()
        {
            String data = getMapTableValue(BravinixDatabase.MAP_TABLE_GPS_STATUS);
            if (data == null)
            {
                return (false);
            }
            return bool.Parse(data);
        }

        /// <summary>
        /// Writes into the settings row keyed by MAP_TABLE_PK_VALUE, so the key passed is "1"; the
        /// other setters below follow the same pattern.
        /// </summary>
        public void setProject(String projectXml)
        {
            setCellData(BravinixDatabase.MAP_TABLE, BravinixDatabase.MAP_TABLE_PROJECT, projectXml,
                    BravinixDatabase.MAP_TABLE_PK_VALUE.ToString(), BravinixDatabase.MAP_TABLE_PK);
        }

        public void setUsername(String username)
        {
            setCellData(BravinixDatabase.MAP_TABLE, BravinixDatabase.MAP_TABLE_USERNAME, username,
                    BravinixDatabase.MAP_TABLE_PK_VALUE.ToString(), BravinixDatabase.MAP_TABLE_PK);
        }

        public void setPassword(String password)
        {
            setCellData(BravinixDatabase.MAP_TABLE, BravinixDatabase.MAP_TABLE_PASSWORD, password,
                    BravinixDatabase.MAP_TABLE_PK_VALUE.ToString(), BravinixDatabase.MAP_TABLE_PK);
        }

        public void setSessionId(int sessionId)
        {
            // The int is passed as an object, and setCellData stores its ToString text, which
            // getSessionId parses back.
            setCellData(BravinixDatabase.MAP_TABLE, BravinixDatabase.MAP_TABLE_SESSION_ID, sessionId,
                    BravinixDatabase.MAP_TABLE_PK_VALUE.ToString(), BravinixDatabase.MAP_TABLE_PK);
        }

        public void setGPSStatus(bool gpsStatus)
        {
            setCellData(BravinixDatabase.MAP_TABLE, BravinixDatabase.MAP_TABLE_GPS_STATUS, gpsStatus,
                    BravinixDatabase.MAP_TABLE_PK_VALUE.ToString(), BravinixDatabase.MAP_TABLE_PK);
        }

        /// <summary>
        /// Looks up the table's MapDataTables row by its prefixed name; it returns 0 when there is
        /// no row or when the stored value is not a number.
        /// </summary>
        public long getDataTableLastSynch(BravinixDataTable dataTable)
        {
            long lastSynch = 0;
            String tableName;
            StringBuilder sb = new StringBuilder();
            sb.Append("\"").Append(BravinixDatabase.MAP_DATATABLES_TABLE).Append("\"");
            tableName = sb.ToString();
            // Get LastSynch
            DataTable rows = BravinixDatabase.db.query(tableName, null,
                    getWhereClause(BravinixDatabase.MAP_DATATABLES_TABLE_NAME),
                    new SQLiteParameter[] { makeparam(BravinixDatabase.MAP_DATATABLES_TABLE_NAME,
                            appName + "_" + dataTable.tableName) });

            try
            {
                if (rows.Rows.Count != 0)
                {
                    try
                    {
                        lastSynch = long.Parse(getDataString(rows, rows.Rows[0],
                                BravinixDatabase.MAP_DATATABLES_TABLE_LAST_SYNCH));
                    }
                    catch (FormatException)
                    {
                        // Ignored - default 0
                    }
                }
            }
            finally
            {
                rows.Clear();
            }
            return (lastSynch);
        }

        /// <summary>
        /// Performs an UPDATE only, so it relies on createTable having already inserted the table's
        /// MapDataTables row.
        /// </summary>
        public void setDataTableLastSynch(BravinixDataTable dataTable, long lastSynch)
        {
            String tableName;
            StringBuilder sb = new StringBuilder();
            sb.Append("\"").Append(BravinixDatabase.MAP_DATATABLES_TABLE).Append("\"");
            tableName = sb.ToString();
            List<paramvalue> values = new List<paramvalue>();
            values.Add(new paramvalue(BravinixDatabase.MAP_DATATABLES_TABLE_LAST_SYNCH,
                    lastSynch));

            BravinixDatabase.db.update(tableName, values,
                    getWhereClause(BravinixDatabase.MAP_DATATABLES_TABLE_NAME),
                    new SQLiteParameter[] { makeparam(
                            BravinixDatabase.MAP_DATATABLES_TABLE_NAME,
                            appName + "_" + dataTable.tableName) });
        }

        /// <summary>
        /// Writes lastProjectWarning as text into the LastUpdateWarning column of the row with PK
        /// 1, in the table named appName plus "_Map".
        /// </summary>
        public void setUpgradeInfo(bool projectUpdateReq, String runtimeUpdateReq, long lastProjectWarning)
        {
            String whereClause = getWhereClause(BravinixDatabase.MAP_TABLE_PK);

            List<paramvalue> values = new List<paramvalue>();
            values.Add(new paramvalue("\"" + BravinixDatabase.MAP_TABLE_LAST_UPDATE_WARNING + "\"",
                    lastProjectWarning.ToString()));

            BravinixDatabase.db.update(
                            "\"" + appName + "_" + BravinixDatabase.MAP_TABLE + "\"", values,
                            whereClause,
                            new SQLiteParameter[] { makeparam(BravinixDatabase.MAP_TABLE_PK,
                                    BravinixDatabase.MAP_TABLE_PK_VALUE) });
        }

        /// <summary>
        /// Doubles each single quote, so "it's" becomes "it''s".
        /// </summary>
        private string trimEscapeChar(string input)
        {
            return input.Replace("'", "''");
        }

        /// <summary>
        /// Wraps the one SQLite connection: it opens and seeds the database, and builds SELECT,
        /// INSERT, UPDATE and DELETE text from table names and parameter lists. Most methods catch
        /// their own exceptions.
        /// </summary>
        private class SqlLiteHelper
        {
            /// <summary>
            /// Static, so every helper shares one connection; close nulls it so that the next open
            /// reconnects.
            /// </summary>
            static SQLiteConnection cnn;
            /// <summary>
            /// Built when the helper is created, so a later change to DataStoreFolder does not move
            /// the database.
            /// </summary>
            private String dbconnstring = "Data Source=" + ApplicationGlobals.DataStoreFolder + "\\main.db";
            private BravinixDatabase bravinixDatabase;
            public SqlLiteHelper(BravinixDatabase bravinixDatabase)
            {
                this.bravinixDatabase = bravinixDatabase;
                this.open();
            }

            /// <summary>
            /// Connects if there is no connection yet and checks for the Map table; when that check
            /// fails, it drops any leftover bookkeeping tables and recreates all three with the
            /// single settings row.
            /// </summary>
            public void open()
            {
                try
                {
                    // An existing connection makes open do nothing, so calling it twice neither
                    // reconnects nor re-seeds.
                    if (null == cnn)
                    {
                        
                        cnn = new SQLiteConnection(this.dbconnstring);
                        cnn.Open();
                        SQLiteCommand cmd = null;
                        try
                        {
                            cmd = new SQLiteCommand(cnn);
                            cmd.CommandText = "SELECT * FROM \"" + BravinixDatabase.MAP_TABLE
                                    + "\"";
                            // The SELECT is executed only to see whether it fails; a missing Map
                            // table throws and sends control to the rebuild below.
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                            // No core tables - try dropping them before recreating
                            try
                            {
                                cmd = new SQLiteCommand(cnn);
                                cmd.CommandText = "DROP TABLE \"" + BravinixDatabase.MAP_TABLE + "\"";
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception)
                            { // This is an intended blank catch
                              // fires because there is usually no table but the app should continue anyway.
                            }
                            try
                            {
                                cmd = new SQLiteCommand(cnn);
                                cmd.CommandText = "DROP TABLE \""
                                        + BravinixDatabase.MAPAPP_TABLE + "\"";
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception)
                            { // This is an intended blank catch
                              // fires because there is usually no table but the app should continue anyway.
                            }
                            try
                            {
                                cmd = new SQLiteCommand(cnn);
                                cmd.CommandText = "DROP TABLE \"MapDataTables\"";
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception)
                            { // This is an intended blank catch
                              // fires because there is usually no table but the app should continue anyway.
                            }
                            try
                            {
                                cmd = new SQLiteCommand(cnn);
                                // MapApps, Map and MapDataTables are created in this order inside
                                // one try, so a failure stops the remaining creates and the seed
                                // insert.
                                cmd.CommandText = BravinixDatabase.MAPAPP_TABLE_CREATE;
                                cmd.ExecuteNonQuery();
                                cmd = new SQLiteCommand(cnn);
                                cmd.CommandText = BravinixDatabase.MAP_TABLE_CREATE;
                                cmd.ExecuteNonQuery();
                                cmd = new SQLiteCommand(cnn);
                                cmd.CommandText = BravinixDatabase.MAP_DATATABLES_CREATE;
                                cmd.ExecuteNonQuery();
                                cmd = new SQLiteCommand(cnn);
                                // Seeds the one settings row with PK 1; every Map getter and
                                // setter relies on this row.
                                cmd.CommandText = "INSERT INTO " + BravinixDatabase.MAP_TABLE
                                        + " (" + BravinixDatabase.MAP_TABLE_PK + ")"
                                        + " VALUES(@" + BravinixDatabase.MAP_TABLE_PK + ")";
                                // makeparam names the parameter @PK, which matches the placeholder
                                // in the INSERT text.
                                cmd.Parameters.Add(bravinixDatabase.makeparam(BravinixDatabase.MAP_TABLE_PK,
                                        BravinixDatabase.MAP_TABLE_PK_VALUE));
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Closes and nulls the shared connection; a later open makes a new one.
            /// </summary>
            public void close()
            {
                try
                {
                    if (null != cnn)
                    {
                        cnn.Close();
                        cnn = null;
                    }
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Runs a non-query with optional parameters and returns the affected row count, or 0
            /// when anything throws.
            /// </summary>
            public int execSQL(string sql, SQLiteParameter[] args)
            {
                SQLiteCommand cmd;
                try
                {
                    cmd = new SQLiteCommand(cnn);
                    cmd.CommandText = sql;
                    if (args != null)
                    {
                        foreach (SQLiteParameter p in args)
                        {
                            cmd.Parameters.Add(p);
                        }
                    }
                    return cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return 0;
                }
            }

            public DataTable query(string table, String[] columns, String selection,
                                    SQLiteParameter[] selectionArgs, String groupBy, String having,
                                    String orderBy, String limit)
            {
                string q = "SELECT ";
                bool first = true;
                if (columns == null)
                {
                    q += " * ";
                }
                else
                {
                    foreach (String c in columns)
                    {
                        if (!first)
                        {
                            q += " ,";
                        }
                        first = false;
                        q += c;
                    }
                }
                q += " FROM " + table;
                if (selection != null)
                {
                    q += " WHERE " + selection;
                }
                if (groupBy != null)
                {
                    q += " GROUP By " + groupBy;
                }
                if (having != null)
                {
                    q += " HAVING " + having;
                }
                if (limit != null)
                {
                    q += " LIMIT " + limit;
                }

                return getDataTable(q, selectionArgs);
            }

            /// <summary>
            /// Shorthand for the full query with no grouping, having or limit.
            /// </summary>
            public DataTable query(String table, String[] columns, String selection,
                                    SQLiteParameter[] selectionArgs)
            {
                return query(table, columns, selection, selectionArgs, null, null, null, null);
            }

            public void insert(String table, List<SQLiteParameter> values, String pk)
            {
                SQLiteCommand cmd = null;
                SQLiteParameter pkParameter = null;
                String update = "";

                try
                {
                    cmd = new SQLiteCommand(cnn);
                    string query = "INSERT INTO " + table + " (";
                    bool first = true;

                    String valParms = "";
                    foreach (SQLiteParameter p in values)
                    {
                        if (!first)
                        {
                            query += " ,";
                            valParms += ",";
                        }
                        query += p.SourceColumn;
                        valParms += p.ParameterName;
                        // The key is compared after dot replacement, because SourceColumn already
                        // has dots turned into underscores.
                        if ((pk != null) && (p.SourceColumn == pk.Replace(".", "_")))
                        {
                            pkParameter = p;
                        }
                        else
                        {
                            if (update.Length > 0)
                            {
                                update += ",";
                            }
                            update += p.SourceColumn + "="
                                    + p.ParameterName;
                        }
                        first = false;
                        cmd.Parameters.Add(p);
                    }


                    query = query + ") VALUES (" + valParms + ")";
                    cmd.CommandText = query;
                    cmd.ExecuteNonQuery();

                }
                catch (SQLiteException uniqueError)
                {
                    // Only constraint errors lead to the UPDATE; other SQLite errors are dropped
                    // here without a retry.
                    if (uniqueError.ErrorCode == SQLiteErrorCode.Constraint)
                    {
                        // The error here is that we are actually trying to update a row
                        // instead of adding one.
                        String qupdate = "UPDATE " + table + " SET ";
                        qupdate = qupdate + update + " WHERE "
                                + pkParameter.SourceColumn + "=" + pkParameter.ParameterName;
                        cmd.CommandText = qupdate;
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (System.Exception)
                {

                }
            }

            /// <summary>
            /// List form of getDataTable; the list is copied to an array and passed on.
            /// </summary>
            private DataTable getDataTable(string sql, List<SQLiteParameter> selectionArgs)
            {

                return getDataTable(sql, selectionArgs.ToArray());
            }

            /// <summary>
            /// Runs sql with the given parameters and loads every result row into a new DataTable;
            /// on any error it returns that table empty, so callers see zero rows instead of an
            /// exception.
            /// </summary>
            private DataTable getDataTable(string sql, SQLiteParameter[] selectionArgs)
            {
                DataTable datatable = new DataTable();
                SQLiteCommand cmd = null;
                try
                {
                    cmd = new SQLiteCommand(cnn);
                    cmd.CommandText = sql;
                    if (selectionArgs != null)
                    {
                        foreach (SQLiteParameter p in selectionArgs)
                        {
                            cmd.Parameters.Add(p);
                        }
                    }
                    SQLiteDataReader rdr = cmd.ExecuteReader();
                    // Load reads the whole result into memory before the reader is closed, so
                    // callers can walk the rows after the command is finished.
                    datatable.Load(rdr);
                    rdr.Close();
                }
                catch (Exception)
                { 
                }
                return datatable;
            }

            /// <summary>
            /// Runs a SELECT with no parameters, as getRowCount does.
            /// </summary>
            public DataTable rawQuery(String sql)
            {
                return getDataTable(sql, (SQLiteParameter[])null);
            }


            /// <summary>
            /// List form of delete; the arguments are copied to an array.
            /// </summary>
            public void delete(String table, String where, List<SQLiteParameter> args)
            {
                delete(table, where, args.ToArray());
            }

            /// <summary>
            /// Builds DELETE FROM table with an optional WHERE and runs it through execSQL, so
            /// errors give 0 rows rather than an exception; a null where empties the table.
            /// </summary>
            public void delete(String table, String where, SQLiteParameter[] args)
            {
                string query = "DELETE FROM " + table;
                if (where != null)
                {
                    query += " WHERE " + where;
                }

                execSQL(query, args);
            }

            public void update(String table, List<paramvalue> values, String whereClause,
                                List<SQLiteParameter> whereArgs)
            {
                SQLiteCommand cmd = null;
                try
                {
                    cmd = new SQLiteCommand(cnn);
                    String sql = "UPDATE " + table + " SET ";
                    bool first = true;
                    foreach (paramvalue cv in values)
                    {
                        if (!first)
                        {
                            sql += " ,";
                        }
                        first = false;
                        // The column in SET uses cv.name as given, while makeparam turns dots into
                        // underscores for the parameter name.
                        sql = sql + cv.name + " =@" + cv.name + "";
                        cmd.Parameters.Add(bravinixDatabase.makeparam(cv.name, cv.value));
                    }

                    if (whereClause != null)
                    {
                        sql += " WHERE " + whereClause;
                    }
                    if (whereArgs != null)
                    {
                        foreach (Object o in whereArgs)
                        {
                            cmd.Parameters.Add(o);
                        }
                    }

                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {

                }
            }

            /// <summary>
            /// Array form of update, used by every writer in the outer class; SET parameters are
            /// added before the WHERE parameters.
            /// </summary>
            public void update(String table, List<paramvalue> values, String whereClause,
                                SQLiteParameter[] whereArgs)
            {
                SQLiteCommand cmd = null;

                try
                {
                    cmd = new SQLiteCommand(cnn);
                    String sql = "UPDATE " + table + " SET ";
                    bool first = true;
                    foreach (paramvalue cv in values)
                    {
                        if (!first)
                        {
                            sql += " ,";
                        }
                        first = false;
                        sql = sql + cv.name + " =@"+cv.name+" ";
                        cmd.Parameters.Add(bravinixDatabase.makeparam(cv.name, cv.value));
                    }

                    if (whereClause != null)
                    {
                        sql += " WHERE " + whereClause;
                    }
                    if (whereArgs != null)
                    {
                        foreach (Object o in whereArgs)
                        {
                            cmd.Parameters.Add(o);
                        }
                    }

                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {

                }
            }

            /// <summary>
            /// Runs sql and returns its first value as text, or null when the result is null or the
            /// command throws.
            /// </summary>
            public string ExecuteScalar(String sql)
            {
                SQLiteCommand cmd;

                try
                {
                    cmd = new SQLiteCommand(cnn);
                    cmd.CommandText = (sql);
                    object o = cmd.ExecuteScalar();
                    if (o != null)
                    {
                        return (o.ToString());
                    }
                }
                catch (Exception)
                {

                }
                return (null);
            }

            public void startTransaction()
            {
            }

            public void setTransactionSuccessful()
            {
            }

            public void endTransaction()
            {
            }
        }


        /// <summary>
        /// Keeps one query result and rebuilds BravinixDataRow objects from it on demand through
        /// buildRow, so each getRows or getRow call creates new row objects.
        /// </summary>
        public class RowCache
        {
            private DataTable sqldt;
            private BravinixDataTable table;
            private BravinixDatabase bravinixDatabase;

            public RowCache(BravinixDatabase bravinixDatabase, BravinixDataTable table, DataTable sqldt)
            {
                this.table = table;
                this.sqldt = sqldt;
                this.bravinixDatabase = bravinixDatabase;
            }

            /// <summary>
            /// Number of rows held in the cached result.
            /// </summary>
            public int size()
            {
                return (sqldt.Rows.Count);
            }

            public List<BravinixDataRow> getRows()
            {
                List<BravinixDataRow> rows = new List<BravinixDataRow>();

                int count = size();
                if (count > 0)
                {
                    for (int idx = 0; idx < count; idx++)
                    {
                        BravinixDataRow row = bravinixDatabase.buildRow(sqldt, sqldt.Rows[idx], table);
                        rows.Add(row);
                    }
                }
                return (rows);
            }

            /// <summary>
            /// Rebuilds rows in order until one has the requested PK text, and returns null if none
            /// does; each call is a fresh scan.
            /// </summary>
            public BravinixDataRow getRow(String pkValue)
            {
                int count = size();
                if (count > 0)
                {
                    for (int idx = 0; idx < count; idx++)
                    {
                        BravinixDataRow row = bravinixDatabase.buildRow(sqldt, sqldt.Rows[idx], table);
                        if (row.getPKValue() == pkValue)
                        {
                            return (row);
                        }
                    }
                }
                return (null);
            }

            /// <summary>
            /// Clears the cached result, after which size is 0 and both getters return nothing.
            /// </summary>
            public void close()
            {
                sqldt.Clear();
            }
        }

        /// <summary>
        /// Column-name and value pair passed to update; name serves as both the SET column and the
        /// base of the parameter name.
        /// </summary>
        public class paramvalue
        {
            private string nameField;
            private object valueField;
            public paramvalue(string name, object value)
            {
                nameField = name;
                valueField = value;
            }

            public String name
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

            public Object value
            {
                get
                {
                    return valueField;
                }
                set
                {
                    valueField = value;
                }
            }
        }
    }
}
