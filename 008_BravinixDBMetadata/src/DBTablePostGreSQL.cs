using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using Bravinix.Utils;
using Npgsql;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBTable.
	/// </summary>
	public class DBTablePostGreSQL: DBTable
	{
		private bool isLoading = false;
		private DBDatabasePostGreSQL db;
		
		protected override void loadFields()
		{
			//Note that this "isLoading" variable is useful only in certain cases, and is not 
			//accurate in general; just because isLoading == true, there is no guarantee 
			//that the loading had been finished, like the case when an error occurred in 
			//the middle of a table loading. However, isLoading==true works fine in this case,
			//since the primary use case for this is only when user switched databases in
			//the middle of a loading action. 
			if(isLoading)
				return;
			isLoading = true;

			if(isSqlTable)
			{
				// Prepends the database name to the user's query; the name is not escaped.
				NpgsqlCommand cmd = new NpgsqlCommand("USE " + db.dbname + ";" + sqlStr, db.conn);
				NpgsqlDataReader rdr = null;
				try
				{
					indexColNames = new List<string>();

					List<string> primaries = new List<string>();
					rdr = cmd.ExecuteReader();
					int fcount = rdr.FieldCount;
					for(int i = 0; i < fcount; i++)
					{
						string columnTypeName = rdr.GetDataTypeName(i);
						string name = rdr.GetName(i);

						addField(name, columnTypeName, false);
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
				// Stays empty, so no field here is ever flagged primary.
				indexColNames = new List<string>();
				fields = new Dictionary<string, DBField>();
				string sql = "Select " +
								"COLUMN_NAME, DATA_TYPE " +
							"FROM INFORMATION_SCHEMA.COLUMNS " +
							"where TABLE_NAME = @tableName";
				NpgsqlCommand cmd = new NpgsqlCommand(sql, db.conn);
				// Null becomes an empty string, which matches no table, leaving fields empty.
				cmd.Parameters.AddWithValue("@tableName", tblName ?? "");
				NpgsqlDataReader rdr = cmd.ExecuteReader();
				isLoading = true;
				try
				{
					while(rdr.Read())
					{
						string colName = rdr.GetString(0);
						string fType = rdr.GetString(1);
						addField(colName, fType, indexColNames.Contains(colName));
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
		
		public DBTablePostGreSQL(string strTable, string actualtblname, DBDatabasePostGreSQL db):base(strTable, actualtblname)
		{
			this.db = db;
		}
		public DBTablePostGreSQL(string strTable, DBDatabasePostGreSQL db, string sql):base(strTable)
		{
			this.db = db;
			isSqlTable = true;
			this.sqlStr = sql;
		}
		
		private List<string> loadIndexes(string table)
		{
			// The table name is inlined unescaped.
			string sql = "SHOW INDEX FROM " + table + " WHERE Non_unique = 0";
			NpgsqlCommand cmd = new NpgsqlCommand(sql, db.conn);
			NpgsqlDataReader rdr = cmd.ExecuteReader();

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

		private void addField(string colName, string fType, bool index)
		{			
			DataUtils.columnTypes colType; 
			// Real, float and decimal map to integer here, unlike the other providers.
			if(fType == "real" || fType == "float" || fType == "decimal" )
				colType = DataUtils.columnTypes.AttributeTypeINT;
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
