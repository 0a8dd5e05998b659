/*
 * Loads column metadata for one SQL Server table into fields. A stored table is read through
 * INFORMATION_SCHEMA, and a SQL string is read from the schema of its result. Every batch starts
 * with "USE <db>" so that it runs in this table's database on the db.conn connection. A named
 * table gets its primary flags from the columns of its PRIMARY KEY constraint, which are read
 * before the column list. isLoading makes a call a no-op while a named-table load is marked as
 * running.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBTable.
	/// </summary>
	public class DBTableSqlServer: DBTable
	{
		private bool isLoading = false;
		private DBDatabaseSqlServer db;
		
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
					// SqlCommand needs an open connection, so one is opened here if it is not
					// already.
					if(db.conn.State != ConnectionState.Open)
						db.conn.Open();
					// USE switches the session to db.dbname so that an unqualified sqlStr resolves
					// there; the switch also stays in effect on the connection afterwards.
					SqlCommand cmd = new SqlCommand("USE " + db.dbname + ";" + sqlStr, db.conn);
					SqlDataReader rdr = null;
					try
					{
						indexColNames = new List<string>();
		
						List<string> primaries = new List<string>();
						// Only the result schema is read, never the rows.
						rdr = cmd.ExecuteReader();
						int fcount = rdr.FieldCount;
						for(int i = 0; i < fcount; i++)
						{
							string columnTypeName = rdr.GetDataTypeName(i);
							string name = rdr.GetName(i);
		
							// GetDataTypeName returns SQL Server names such as "nvarchar" or
							// "int"; every column is added as non-primary.
							addField(name, columnTypeName, false);
						}
					}
					finally
					{
						if(rdr != null)
							rdr.Close();
						ErrorHandler.Debug("getfields end " + 
							tblName);
					}
				}
				else
				{
					// Table and catalog are passed as parameters, and only the database name in
					// USE is concatenated into the batch.
					string sql = "USE " + db.dbname + ";Select COLUMN_NAME, DATA_TYPE " +
						"FROM INFORMATION_SCHEMA.COLUMNS " +
						"where TABLE_NAME = @tableName and TABLE_CATALOG = @catalogName";
					// Returns the columns of the constraint whose name matches the table's PRIMARY
					// KEY constraint in this catalog.
					string primaryKey = "USE " + db.dbname + ";Select COLUMN_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE " +
							"where CONSTRAINT_NAME = (Select CONSTRAINT_NAME from INFORMATION_SCHEMA.TABLE_CONSTRAINTS " +
									"where TABLE_NAME = @tableName and CONSTRAINT_TYPE = 'PRIMARY KEY' and CONSTRAINT_CATALOG = @catalogName)";
					List<string> primaryColumns = new List<string>();
	
					SqlCommand cmd = new SqlCommand(sql, db.conn);
					cmd.Parameters.AddWithValue("@tableName", tblName ?? "");
					cmd.Parameters.AddWithValue("@catalogName", db.dbname ?? "");
					SqlCommand pcmd = new SqlCommand(primaryKey, db.conn);
					pcmd.Parameters.AddWithValue("@tableName", tblName ?? "");
					pcmd.Parameters.AddWithValue("@catalogName", db.dbname ?? "");
	
					SqlDataReader rdrp = null;
					SqlDataReader rdr = null;
					// Set just before the queries run; the finally block clears it whether they
					// succeed or fail.
					isLoading = true;
					try
					{
						// The key reader is drained and closed before the column query starts,
						// because a SqlConnection without multiple active result sets allows only
						// one open reader at a time.
						rdrp = pcmd.ExecuteReader();
						while(rdrp.Read())
						{
							primaryColumns.Add(rdrp.GetString(0));
						}
						rdrp.Close();
						rdr = cmd.ExecuteReader();
						// Created only after the key query succeeds, so a failure there leaves the
						// previous fields in place.
						fields = new Dictionary<string, DBField>();
						while(rdr.Read())
						{
							string colName = rdr.GetString(0);
							string fType = rdr.GetString(1);
							// The primary flag is case-sensitive membership in primaryColumns: a
							// key column "Id" marks the column "Id" but not "ID".
							addField(colName, fType, primaryColumns.Contains(colName));
						}
					}
					finally
					{
						if(rdr != null)
							rdr.Close();
						if(rdrp != null)
							rdrp.Close();
						ErrorHandler.Debug("getfields end " + 
							tblName);
						isLoading = false;
					}
				}
			}			
		}
		public DBTableSqlServer(string strTable, string actualtblname, DBDatabaseSqlServer db):base(strTable, actualtblname)
		{
			this.db = db;
		}
		public DBTableSqlServer(string strTable, DBDatabaseSqlServer db, string sql):base(strTable)
		{
			this.db = db;
			isSqlTable = true;
			this.sqlStr = sql;
		}

		/// <summary>
		/// Collects distinct column_name values from a SHOW INDEX query limited to Non_unique = 0;
		/// a column found in several such indexes is kept once.
		/// </summary>
		private List<string> loadIndexes(string table)
		{
			string sql = "SHOW INDEX FROM " + table + " WHERE Non_unique = 0";
			SqlCommand cmd = new SqlCommand(sql, db.conn);
			SqlDataReader rdr = cmd.ExecuteReader();

			List<string> indices = new List<string>();
			while(rdr.Read())
			{
				string colName = rdr.GetString(rdr.GetOrdinal("column_name"));
				if(!indices.Contains(colName))
					indices.Add(colName);
			}
			rdr.Close();
			return indices;
		}

		/// <summary>
		/// Maps type names in order: "datetime2" gives Datetime through "date", "nvarchar" gives
		/// Str, "varbinary" gives Blob, "smallint" gives INT, and "bit" or "money" fall back to
		/// Str.
		/// </summary>
		private void addField(string colName, string fType, bool index)
		{			
			DataUtils.columnTypes colType; 
			if(fType == "real" || fType == "float" || fType == "decimal" )
				colType = DataUtils.columnTypes.AttributeTypeFloat;
			else if(fType.Contains("int") || fType == "numeric" || fType == "bool")
				colType = DataUtils.columnTypes.AttributeTypeINT;
			else if(fType.Contains("char"))
				colType = DataUtils.columnTypes.AttributeTypeStr;
			else if(fType.Contains("date") || fType.Contains("time"))
				colType = DataUtils.columnTypes.AttributeTypeDatetime;
			else if(fType.Contains("blob") || fType.Contains("binary"))
				colType = DataUtils.columnTypes.AttributeTypeBlob;
			else
				colType = DataUtils.columnTypes.AttributeTypeStr;
			fields.Add(colName, new DBField(colName, colType, index));
		}
	}
}
