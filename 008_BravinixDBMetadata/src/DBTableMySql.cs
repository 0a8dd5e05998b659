/*
 * Loads the columns of a MySQL table, or of the result of an arbitrary SQL query, into the DBTable
 * field list, with a coarse column type for each. For a named table it first collects the primary
 * key columns, then reads COLUMN_NAME and DATA_TYPE from INFORMATION_SCHEMA.COLUMNS for this table
 * in the database's schema. For SQL it runs the query and reads the names and type names from the
 * result's metadata. Both paths call addField, which maps the type text to a DataUtils.columnTypes
 * value and marks primary key columns. All queries use the database object's shared connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MySql.Data.MySqlClient;
using System.Data.OracleClient;
using System.Data;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
    public class DBTableMySql : DBTable
    {
        /// <summary>
        /// This flag is true only while loadIndexes runs, and loadFields does nothing in that
        /// window.
        /// </summary>
        private bool isLoading = false;
        private bool isSql = false;
        private string sql;
        private DBDatabaseMySql db;
        protected override void loadFields()
        {
            if (!this.isLoading)
            {
                this.fields = new Dictionary<string, DBField>();
                if (isSql)
                {
                    // With a null query the map simply stays empty.
                    if (sql != null)
                    {
                        // The query is prefixed with USE for the connection's current database, so
                        // unqualified table names in it resolve there. Only the column metadata is
                        // read, no rows.
                        MySqlCommand myCommand = new MySqlCommand("USE " + db.conn.Database + ";" + sql, db.conn);
                        MySqlDataReader myDataReader = null;
                        try
                        {
                            // An SQL result has no primary key, so the empty list marks no field
                            // as an index.
                            indexColNames = new List<String>();
                            myDataReader = myCommand.ExecuteReader();
                            string colName, fType;
                            for (int i = 0, len = myDataReader.FieldCount; i < len; i++)
                            {
                                // Type names are lowered here so that the comparisons in addField,
                                // which are case-sensitive, match.
                                fType = myDataReader.GetDataTypeName(i).ToLower();
                                colName = myDataReader.GetName(i);
                                addField(colName, fType);
                            }
                        }
                        finally
                        {
                            if (myDataReader != null)
                                myDataReader.Close();
                            ErrorHandler.Debug("getfields end " + tblName);
                        }
                    }
                }
                else
                {
                    ErrorHandler.Debug("getfields " + tblName);
                    indexColNames = loadIndexes(tblName);
                    string sqlStr = "Select COLUMN_NAME, DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = @tblName and TABLE_SCHEMA = @schema";
                    MySqlCommand myCommand = new MySqlCommand(sqlStr, db.conn);
                    myCommand.Parameters.AddWithValue("@tblName", tblName);
                    myCommand.Parameters.AddWithValue("@schema", db.dbname);
                    MySqlDataReader myDataReader = null;
                    // Allows a long-running metadata query before the command times out.
                    myCommand.CommandTimeout = 1000;
                    try
                    {
                        myDataReader = myCommand.ExecuteReader();
                        while (myDataReader.Read())
                        {
                            string colName, fType;
                            colName = myDataReader.GetString(0);
                            fType = myDataReader.GetString(1);
                            addField(colName, fType);
                        }
                    }
                    finally
                    {
                        if (myDataReader != null)
                            myDataReader.Close();
                        ErrorHandler.Debug("getfields end " + tblName);
                    }
                }
            }
        }

        public DBTableMySql(string strTable, string actualtblname, DBDatabaseMySql db)
            : base(strTable, actualtblname)
        {
            this.db = db;
        }
        public DBTableMySql(string strTable, DBDatabaseMySql db, String sql)
            : base(strTable)
        {
            this.db = db;
            isSql = true;
            this.sql = sql;
        }




        private List<String> loadIndexes(string table)
        {
            // Left-joins the table to its PRIMARY constraint columns. This gives one row per
            // primary key column, or a single row with a NULL colname when the table has no
            // primary key.
            string sqlStr = "select CONCAT(t.table_name,'.',t.table_schema) as tbl,"+
"c.column_name as colname "+
", c.constraint_name "+
"from INFORMATION_SCHEMA.TABLES AS t "+ 
"LEFT JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS c ON (t.TABLE_NAME=c.TABLE_NAME "+
"AND c.CONSTRAINT_SCHEMA=t.TABLE_SCHEMA AND constraint_name='PRIMARY') "+
"WHERE t.table_schema!='information_schema' AND t.table_type = 'BASE TABLE' AND t.table_name = @tblName AND t.table_schema=@schema";
            MySqlCommand myCommand = new MySqlCommand(sqlStr, db.conn);
            myCommand.Parameters.AddWithValue("@tblName", tblName);
            myCommand.Parameters.AddWithValue("@schema", db.dbname);
            MySqlDataReader myDataReader = null;
            try
            {
                isLoading = true;
                myDataReader = myCommand.ExecuteReader();
                List<String> myList = new List<String>();
                int i = myDataReader.GetOrdinal("colname");
                while (myDataReader.Read())
                {
                    // NULL rows come from tables without a primary key and are skipped, and
                    // duplicates are kept out of the list.
                    if(!myDataReader.IsDBNull(i))
                    {
                        string fieldname = myDataReader.GetString(i);
                        if (!myList.Contains(fieldname))
                            myList.Add(fieldname);
                    }
                }
                myDataReader.Close();
                return myList;
            }
            finally
            {
                this.isLoading = false;
                if (myDataReader != null)
                    myDataReader.Close();
            }
        }

        private void addField(string colName, string fType)
        {
            this.fieldnames.Add(colName);
            DataUtils.columnTypes type;
            // The checks run in order, so the first match decides. "bigint" contains "int" and
            // becomes Int, and "varchar" becomes String. "datetime" is caught by the date test
            // before the time test, so only a type like "time" reaches Time. "longblob" becomes
            // Blob, and anything else, such as "text" or "enum", falls back to String.
            if (fType == "real" || fType=="float" || fType == "decimal" || fType == "double")
            {
                type = DataUtils.columnTypes.Decimal;
            }
            else if (fType.Contains("int") || fType == "numeric")
            {
                type = DataUtils.columnTypes.Int;
            }
            else if (fType.Contains("char"))
            {
                type = DataUtils.columnTypes.String;
            }
            else if (fType.Contains("date") || fType == "timestamp")
            {
                type = DataUtils.columnTypes.DateTime;
            }
            else if (!fType.Contains("date") && fType.Contains("time"))
            {
                type = DataUtils.columnTypes.Time;
            }
            else if (fType.Contains("blob") || fType=="varbinary" || fType == "binary")
            {
                type = DataUtils.columnTypes.Blob;
            }
            else
            {
                type = DataUtils.columnTypes.String;
            }
            // Dictionary.Add throws on a duplicate key, so a query result with two columns of the
            // same name fails here.
            this.fields.Add(colName, new DBField(colName, type, indexColNames.Contains(colName)));
        }
    }
}
