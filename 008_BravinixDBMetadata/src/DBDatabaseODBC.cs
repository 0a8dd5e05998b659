/*
 * Lists and describes the contents of one named database on an ODBC server. The conn property
 * reopens the server's shared connection whenever it is found closed. loadTable and loadSqlTable
 * create DBTableODBC objects, one for a stored table and one for a SQL string, so that each table
 * can load its own columns later. The two listing methods pick their SQL by the driver kind that
 * DBServerODBC.getDBType reports, run it on that same connection, and close the reader in a
 * finally block.
 */
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBDatabase.
	/// </summary>
	public class DBDatabaseODBC : DBDatabase
	{
		private DBServerODBC dbServer;

		/// <summary>
		/// Checks only for Closed, so a connection in any other state is handed back as is; every
		/// query in this class goes through here.
		/// </summary>
		public OdbcConnection conn {
			get
			{
				if(dbServer.conn.State == ConnectionState.Closed)
					dbServer.conn.Open();
				return dbServer.conn;
			}
		}

		public DBDatabaseODBC(DBServerODBC srv, string nm) : base(nm)
		{			
			dbServer = srv;
		}
	
		protected override DBTable loadTable(string strTable, string actualtblname)
		{
			return new DBTableODBC(strTable, actualtblname, this);
		}
		protected override DBTable loadSqlTable(string strTable, string sql)
		{
			return new DBTableODBC(strTable, this, sql);
		}

		public string[] getDatabaseNames()
		{
			// MySQL gets "Show Databases"; every other driver kind, Unknown included, reads schema
			// names from INFORMATION_SCHEMA.SCHEMATA.
			string sql = DBServerODBC.getDBType(conn) == DataUtils.DBTypes.MySql?"Show Databases":"Select SCHEMA_NAME AS 'Database' from INFORMATION_SCHEMA.SCHEMATA";
			OdbcCommand cmd = new OdbcCommand(sql, conn);
			OdbcDataReader r = null;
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

		public override string[] getTableNames()
		{
			// Only rows typed 'BASE TABLE' are returned, so views are left out; MySQL alone gets
			// the upper-case schema name.
			string sql = "Select table_name from " + 
					(DBServerODBC.getDBType(conn) == DataUtils.DBTypes.MySql? "INFORMATION_SCHEMA" : "information_schema") + ".TABLES " +
					"where (table_type='BASE TABLE');"; 
			OdbcCommand cmd = new OdbcCommand(sql, conn);
			OdbcDataReader r = null;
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

		private string[] executeQuery(string sqlStr)
		{
			OdbcCommand cmd = new OdbcCommand(sqlStr, conn);
			OdbcDataReader r = null;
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
