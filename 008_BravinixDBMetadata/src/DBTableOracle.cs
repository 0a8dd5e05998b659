using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBTable.
	/// </summary>
	public class DBTableOracle: DBTable
	{
		private bool isLoading = false;
		private DBDatabaseOracle db;
		
		protected override void loadFields()
		{
			/* Note that this "isLoading" variable is useful only in certain cases, and is not 
			 * accurate in general; just because isLoading == true, there is no guarantee 
			 * that the loading had been finished, like the case when an error occurred in 
			 * the middle of a table loading. However, isLoading==true works fine in this case,
			 * since the primary use case for this is only when user switched databases in
			 * the middle of a loading action. 
			 */
			if (!isLoading)
			{

				if(isSqlTable)
				{
					// Set after the command is built; the finally always clears it again, so a
					// failed load does not block a retry.
					isLoading = true;
					OracleCommand cmd = new OracleCommand(sqlStr, db.conn);
					OracleDataReader rdr = null;
					try
					{
						indexColNames = new List<string>();

						// Collected for nothing; a SQL table gets no primary key columns.
						List<string> primaries = new List<string>();
						rdr = cmd.ExecuteReader();
						int fcount = rdr.FieldCount;
						for(int i = 0; i < fcount; i++)
						{
							string columnTypeName = rdr.GetDataTypeName(i);
							string name = rdr.GetName(i);

							addField(name, columnTypeName);
						}
					}
					finally
					{
						isLoading = false;
						if(rdr != null)
							rdr.Close();
						ErrorHandler.Debug("getfields end " + 
							tblName);
					}
				}
				else
				{
					// Primary key columns must be known before addField runs, because each field's
					// primary flag is looked up in this list.
					indexColNames = loadIndexes(tblName);
					fields = new Dictionary<string, DBField>();
					string sql = "SELECT COLUMN_NAME, DATA_TYPE FROM USER_TAB_COLUMNS where TABLE_NAME = :tableName";
					OracleCommand cmd = new OracleCommand(sql, db.conn);
					// Oracle stores unquoted names in upper case, so the name is upper-cased to
					// match USER_TAB_COLUMNS.
					cmd.Parameters.AddWithValue("tableName", tblName.ToUpper());
					OracleDataReader rdr = cmd.ExecuteReader();
					// Set only after ExecuteReader succeeds, so an exception from the query leaves
					// the flag false.
					isLoading = true;
					try
					{
						while(rdr.Read())
						{
							string colName = rdr.GetString(0);
							string fType = rdr.GetString(1);
							addField(colName, fType);
						}
					}
					finally
					{
						isLoading = false;
						if(rdr != null)
							rdr.Close();
						ErrorHandler.Debug("getfields end " + 
							tblName);
					}
					isLoading = false;
				}
			}
		}
		/// <summary>
		/// Type names are matched in upper case as Oracle reports them; anything unrecognised
		/// becomes a string. Dictionary.Add throws on a repeated column name.
		/// </summary>
		private void addField(string colName, string fType)
		{
			DataUtils.columnTypes colType; 
			if(fType == "REAL" ||   fType == "FLOAT" )
				colType = DataUtils.columnTypes.AttributeTypeFloat;
			else if(fType.Contains("INT") || fType == "NUMBER" || fType == "DECIMAL")
				colType = DataUtils.columnTypes.AttributeTypeINT;
			else if(fType.Contains("CHAR"))
				colType = DataUtils.columnTypes.AttributeTypeStr;
			else if(fType.Contains("DATE") || fType.Contains("TIME"))
				colType = DataUtils.columnTypes.AttributeTypeDatetime;
			else if(fType == "BLOB")
				colType = DataUtils.columnTypes.AttributeTypeBlob;
			else
				colType = DataUtils.columnTypes.AttributeTypeStr;
			fields.Add(colName, new DBField(colName, colType, indexColNames.Contains(colName)));
		}
		public DBTableOracle(string strTable, DBDatabaseOracle db):base(strTable)
		{
			this.db = db;
		}
		public DBTableOracle(string strTable, DBDatabaseOracle db, string sql):base(strTable)
		{
			this.db = db;
			isSqlTable = true;
			this.sqlStr = sql;
		}
		private List<string> loadIndexes(string table)
		{
			string sql = "SELECT cols.column_name " + 
					"FROM all_constraints cons, all_cons_columns cols  " + 
					"WHERE cols.table_name = :tableName " + 
					"AND cons.constraint_type = 'P' " + 
					"AND cons.constraint_name = cols.constraint_name  " + 
					"AND cons.owner = cols.owner";
			OracleCommand cmd = new OracleCommand(sql, db.conn);
			cmd.Parameters.AddWithValue("tableName", tblName.ToUpper());
			OracleDataReader rdr = cmd.ExecuteReader();

			List<string> indices = new List<string>();
			while(rdr.Read())
			{
				// Duplicate column names from several matching constraints are kept only once.
				string colName = rdr.GetString(rdr.GetOrdinal("column_name"));
				if(!indices.Contains(colName))
					indices.Add(colName);
			}
			rdr.Close();
			return indices;
		}
	}
}
