/*
 * Reads column metadata for one table reached through a DBDatabaseODBC connection and fills the
 * inherited fields dictionary with typed DBField entries that carry a primary flag. A table built
 * from SQL is described from the column headers of its result set. A named table is described by a
 * catalog query chosen from the driver kind that DBServerODBC.getDBType reports. Driver branches
 * convert type names with getAttributeType, while the SQL path uses addField. isLoading makes a
 * call that arrives while a load is marked as running return at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBTable.
	/// </summary>
	public class DBTableODBC: DBTable
	{
		/// <summary>
		/// Owning database; all queries go through its conn property, which reopens the shared
		/// server connection when it is closed.
		/// </summary>
		private DBDatabaseODBC db;
		private bool isLoading = false;
		
		/// <summary>
		/// Named-table form: both names go to the base class, and queries below use tblName.
		/// </summary>
		public DBTableODBC(string strTable, string actualtblname, DBDatabaseODBC db):base(strTable, actualtblname)
		{
			this.db = db;
		}
		/// <summary>
		/// SQL form: isSqlTable makes loadFields describe the columns returned by sql instead of a
		/// stored table.
		/// </summary>
		public DBTableODBC(string strTable, DBDatabaseODBC db, string sql):base(strTable)
		{
			this.db = db;
			isSqlTable = true;
			this.sqlStr = sql;
		}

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
			// The SQL path and each driver branch clear the flag again in a finally or catch
			// block.
			isLoading = true;

			if(isSqlTable)
			{
				OdbcCommand cmd = new OdbcCommand(sqlStr, db.conn);
				OdbcDataReader rdr = null;
				try
				{
					// Reset to empty, so no column of a SQL result is counted as indexed.
					indexColNames = new List<string>();

					List<string> primaries = new List<string>();
					// The statement runs only so its result schema can be read; FieldCount,
					// GetDataTypeName and GetName describe the columns without reading rows.
					rdr = cmd.ExecuteReader();
					int fcount = rdr.FieldCount;
					for(int i = 0; i < fcount; i++)
					{
						string columnTypeName = rdr.GetDataTypeName(i);
						string name = rdr.GetName(i);

						// Each result column is added as non-primary; two result columns with the
						// same name make fields.Add throw.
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
				// Starts from an empty dictionary so a reload replaces the earlier fields instead
				// of adding to them.
				fields = new Dictionary<string, DBField>();
				// A driver kind that matches no branch below leaves fields empty.
				DataUtils.DBTypes dbt = DBServerODBC.getDBType(db.conn);
				if(dbt == DataUtils.DBTypes.MySql)
				{
					string getfields = "SHOW COLUMNS FROM " + tblName;
					OdbcCommand cmd = new OdbcCommand(getfields, db.conn);
					OdbcDataReader rdr = null;
					try
					{
						rdr = cmd.ExecuteReader();
						while(rdr.Read())
						{
							string colName = rdr.GetString(0);
							string fType = rdr.GetString(1);
							// SHOW COLUMNS returns name, type, null and key ("PRI") in the first
							// four columns.
							DBField f = new DBField(colName, getAttributeType(fType), rdr.GetString(3).StartsWith("PR"));
							fields.Add(colName, f);
						}
					}
					finally
					{
						isLoading = false;
						if(rdr != null)
							rdr.Close();
					}
				}
				else if(dbt == DataUtils.DBTypes.Vertica)
				{
					// Filters by table name only, passed through escapeLiteral; every column is
					// non-primary.
					string getfields = "select column_name, data_type from information_schema.columns WHERE table_name = '" + escapeLiteral(tblName) + "'";
					OdbcCommand cmd = new OdbcCommand(getfields, db.conn);
					OdbcDataReader rdr = null;
					try
					{
						rdr = cmd.ExecuteReader();
						while(rdr.Read())
						{
							string colName = rdr.GetString(0);
							string fType = rdr.GetString(1);
							DBField f = new DBField(colName, getAttributeType(fType), false);
							fields.Add(colName, f);
						}
					}
					finally
					{
						isLoading = false;
						if(rdr != null)
							rdr.Close();
					}
				}
				else if(dbt == DataUtils.DBTypes.Postgre)
				{
					try
					{
						// Loads the whole ODBC Columns schema collection and keeps rows whose
						// table name equals tblName exactly and case-sensitively.
						DataTable table = db.conn.GetSchema("Columns");
						foreach (DataRow row in table.Rows)
						{
							// In the standard ODBC column-schema layout, positions 2, 3 and 5 hold
							// table name, column name and type name.
							string tName = row[2].ToString();
							// Same-named tables in different schemas all match, and a column name
							// seen twice makes fields.Add throw.
							if(tblName == tName)
							{
								string columnName = row[3].ToString();
								string sqlDataType = row[5].ToString();
								DBField df = new DBField(columnName, getAttributeType(sqlDataType), false);
								fields.Add(columnName, df);
							}
						}
					}
					finally
					{
						isLoading = false;
					}

				}
				else if(dbt == DataUtils.DBTypes.Oracle)
				{
					// Filters all_tab_cols by the escaped table name only; columns are added as
					// non-primary.
					string getfields = "Select column_name, data_type from all_tab_cols where table_name ='" + escapeLiteral(tblName) + "'";
					OdbcCommand cmd = new OdbcCommand(getfields, db.conn);
					OdbcDataReader rdr = null;
					try
					{
						rdr = cmd.ExecuteReader();
						while(rdr.Read())
						{
							string colName = rdr.GetString(0);
							DBField f = new DBField(colName, getAttributeType(rdr.GetString(1)), false);
							fields.Add(colName, f);
						}
					}
					finally
					{
						isLoading = false;
						if(rdr != null)
							rdr.Close();
					}
				}
				else if(dbt == DataUtils.DBTypes.TimesTen || dbt == DataUtils.DBTypes.DB2)
				{
					// Records which naming style the Columns collection used, so the index pass
					// below reads the matching column name; it is set only when the fallback names
					// succeed.
					bool withINFOSCHEMA = false;
					try
					{
						DataTable table = db.conn.GetSchema("Columns");
						for(int j=0; j<table.Rows.Count; j++) 
						{
							DataRow row = table.Rows[j];
							string tName = null;
							try
							{
								// A missing TABLENAME column makes the DataRow indexer throw,
								// which sends this row to the underscore-style names; a row
								// matching neither style is skipped silently.
								tName = row["TABLENAME"].ToString();
								if(tName == tblName)
								{
									string columnName = row["COLUMNNAME"].ToString();
									string dataType = row["TYPENAME"].ToString();
									DBField df = new DBField(columnName, getAttributeType(dataType), false);
									fields.Add(columnName, df);
								}
							}
							catch(Exception)
							{
								try
								{
									tName = row["TABLE_NAME"].ToString();
									withINFOSCHEMA = true;
									if(tName == tblName)
									{
										string columnName = row["COLUMN_NAME"].ToString();
										string dataType = row["TYPE_NAME"].ToString();
										DBField df = new DBField(columnName, getAttributeType(dataType), false);
										fields.Add(columnName, df);
									}
								}
								catch(Exception)
								{
								}
							}
						}
						// Restricts the Indexes collection by database name and table name, with
						// the first and last restrictions left null.
						DataTable itable = db.conn.GetSchema("Indexes", new string[4]{null, db.dbname, tblName, null});

						for(int i=0; i<itable.Rows.Count; i++) 
						{
							DataRow irow = itable.Rows[i];
							string columnName = irow[withINFOSCHEMA? "COLUMN_NAME": "COLUMNNAME"].ToString();
							try
							{
								string unique = irow["NONUNIQUE"].ToString();
								// Any NONUNIQUE value other than "1", such as "0", marks the
								// column primary. A missing NONUNIQUE column, or an index column
								// absent from fields, throws inside the try and is ignored.
								if(unique != "1")
								{
									DBField df = fields[columnName];
									df.IsPrimary = true;
								}
							}
							catch(Exception)
							{
							}
						}
						isLoading = false;
					}
					catch (Exception x)
					{
						// Clears the flag before rethrowing so that a later call can load again.
						isLoading = false;
						throw x;
					}
				}
				else if(dbt == DataUtils.DBTypes.SqlServer)
				{
		    		        // The escaped name is wrapped in quotes; a table named a'b is sent as
		    		        // sp_columns 'a''b'.
		    		        string getFields = "sp_columns '" + escapeLiteral(tblName) + "'";
					OdbcCommand comm = new OdbcCommand(getFields, db.conn);
					OdbcDataReader rdr = null;
					try
					{
						rdr = comm.ExecuteReader();
						bool first = true;
						int index = 0, ttpe = 0;
						while(rdr.Read())
						{
							// On the first row only, the positions of column_name and type_name
							// are found by header; a missing header leaves its index at 0, so the
							// first column is read.
							if(first)
							{
								for(int i=0; i<rdr.FieldCount; i++)
								{
									string name = rdr.GetName(i);
									if(name.Equals("column_name"))
										index = i;
									else if(name .Equals("type_name"))
										ttpe = i;
								}
								first = false;
							}
							string colName = rdr.GetString(index);
							string fType = rdr.GetString(ttpe);
							DBField f = new DBField(colName, getAttributeType(fType), false);
							fields.Add(colName, f);
						}
					}
					finally
					{
						isLoading = false;
						if(rdr != null)
							rdr.Close();
					}
				}
			}			
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted literal: a'b becomes
		/// a''b, and null becomes an empty string.
		/// </summary>
		private static string escapeLiteral(string value)
		{
			return (value ?? "").Replace("'", "''");
		}

		/// <summary>
		/// Checks run in order, exact for the float names and by substring for the rest: "bigint"
		/// gives INT, "varchar" gives Str, "timestamp" gives Datetime through "time", and anything
		/// unmatched gives Str.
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

		/// <summary>
		/// The input is lowercased and then tested by prefix in order: "INT(11)" gives INT,
		/// "decimal(10,2)" gives Float, "enum('a','b')" gives ENum, and "timestamp" falls through
		/// to Str.
		/// </summary>
		private static DataUtils.columnTypes getAttributeType(string strInput)
		{
			DataUtils.columnTypes attType = DataUtils.columnTypes.AttributeTypeStr;
			strInput = strInput.ToLower();
			if(strInput.StartsWith("float") || strInput.StartsWith("double") || strInput.StartsWith("real") || strInput.StartsWith("decimal"))
				attType = DataUtils.columnTypes.AttributeTypeFloat;
			else if(strInput.StartsWith("int") || strInput.StartsWith("bigint") || strInput.StartsWith("numeric"))
				attType = DataUtils.columnTypes.AttributeTypeINT;
			else if(strInput.StartsWith("char"))
				attType = DataUtils.columnTypes.AttributeTypeStr;
			else if(strInput.StartsWith("varchar"))
				attType = DataUtils.columnTypes.AttributeTypeStr;
			else if(strInput.StartsWith("text"))
				attType = DataUtils.columnTypes.AttributeTypeStr;
			else if(strInput.StartsWith("tinyint"))
				attType = DataUtils.columnTypes.AttributeTypeINT;
			else if(strInput.StartsWith("smallint"))
				attType = DataUtils.columnTypes.AttributeTypeINT;
			else if(strInput.StartsWith("enum"))
				attType = DataUtils.columnTypes.AttributeTypeENum;
			else if(strInput.StartsWith("date"))
			{
				// "datetime" gives AttributeTypeOther, while other "date" prefixes such as "date"
				// itself give AttributeTypeDatetime.
				if(strInput.StartsWith("datetime"))
					attType = DataUtils.columnTypes.AttributeTypeOther;
				else
					attType = DataUtils.columnTypes.AttributeTypeDatetime;
			}
			else
				attType = DataUtils.columnTypes.AttributeTypeStr;
			return attType;
		}

	}
}
