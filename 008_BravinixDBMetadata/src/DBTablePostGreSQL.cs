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
				NpgsqlCommand cmd = new NpgsqlCommand(sqlStr, db.conn);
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
				fields = new Dictionary<string, DBField>();
				string sql = "Select " +
								"COLUMN_NAME, DATA_TYPE " +
							"FROM INFORMATION_SCHEMA.COLUMNS " +
							"where TABLE_NAME = @tableName";
				NpgsqlCommand cmd = new NpgsqlCommand(sql, db.conn);
				// Null becomes an empty string, which matches no table, leaving fields empty.
				cmd.Parameters.AddWithValue("@tableName", tblName ?? "");
				NpgsqlDataReader rdr = null;
				isLoading = true;
				try
				{
					// The key query is inside the try too, so its failure also clears the flag.
					indexColNames = loadIndexes(tblName);
					rdr = cmd.ExecuteReader();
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
			// The primary key's columns.
			string sql = "SELECT k.column_name FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS t " +
				"JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.constraint_name = t.constraint_name AND k.table_name = t.table_name " +
				"WHERE t.constraint_type = 'PRIMARY KEY' AND t.table_name = @tableName";
			NpgsqlCommand cmd = new NpgsqlCommand(sql, db.conn);
			cmd.Parameters.AddWithValue("@tableName", table ?? "");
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
			if(fType == "real" || fType == "float" || fType == "decimal" || fType == "double precision")
				colType = DataUtils.columnTypes.AttributeTypeFloat;
			else if(fType.Contains("int") || fType == "numeric" || fType == "bool")
				colType = DataUtils.columnTypes.AttributeTypeINT;
			else if(fType.Contains("char"))
				colType = DataUtils.columnTypes.AttributeTypeStr;
			else if(fType.Contains("date") || fType.Contains("time"))
				colType = DataUtils.columnTypes.AttributeTypeDatetime;
			else if(fType.Contains("blob") || fType.Contains("binary") || fType == "bytea")
				colType = DataUtils.columnTypes.AttributeTypeBlob;
			else
				colType = DataUtils.columnTypes.AttributeTypeStr;
			fields.Add(colName, new DBField(colName, colType, index));
		}
	}
}
