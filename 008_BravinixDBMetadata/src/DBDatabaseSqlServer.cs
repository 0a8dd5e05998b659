/*
 * Reads SQL Server table names and builds SQL Server tables for one database, using the connection
 * owned by its DBServerSqlServer.
 */
using System.Data;
using System.Data.SqlClient;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// A SQL Server database reached through the server's shared connection; its tables switch
	/// to it with USE.
	/// </summary>
	public class DBDatabaseSqlServer : DBDatabase
	{
		private DBServerSqlServer dbServer;

		public SqlConnection conn {
			get
			{
				// Reopens the shared connection only when it is Closed; other states pass through
				// as they are.
				if(dbServer.conn.State == ConnectionState.Closed)
					dbServer.conn.Open();
				return dbServer.conn;
			}
		}

		public DBDatabaseSqlServer(DBServerSqlServer srv, string nm) : base(nm)
		{
			dbServer = srv;
		}

		protected override DBTable loadTable(string strTable, string actualtblname)
		{
			return new DBTableSqlServer(strTable, actualtblname, this);
		}
		protected override DBTable loadSqlTable(string strTable, string sql)
		{
			return new DBTableSqlServer(strTable, this, sql);
		}

		public override string[] getTableNames()
		{
			string sql = "Select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_TYPE = 'BASE TABLE' and TABLE_CATALOG = @catalogName";
			// USE leaves the shared connection on this database after the call; the catalog filter
			// is passed as a parameter, with null sent as empty.
			SqlCommand cmd = new SqlCommand("USE " + dbname + ";" + sql, conn);
			cmd.Parameters.AddWithValue("@catalogName", dbname ?? "");
			SqlDataReader r = null;
			try
			{
				r = cmd.ExecuteReader();
				return DBTable.getResultSet(r);
			}
			finally
			{
				if(r != null)
					r.Close();
			}
		}
	}
}
