/*
 * Lists and describes tables for an Oracle server. Its conn property reopens the server's shared
 * OracleConnection when it is closed. loadTable passes DBTableOracle only the display name and
 * drops actualtblname. getTableNames reads user_tables, which lists the tables owned by the
 * connected user, whatever name this database object was given.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBDatabase.
	/// </summary>
	public class DBDatabaseOracle : DBDatabase
	{
		private DBServerOracle dbServer;

		public OracleConnection conn {
			get
			{
				if(dbServer.conn.State == ConnectionState.Closed)
					dbServer.conn.Open();
				return dbServer.conn;
			}
		}

		public DBDatabaseOracle(DBServerOracle srv, string nm) : base(nm)
		{			
			dbServer = srv;
		}
	
		protected override DBTable loadTable(string strTable, string actualtblname)
		{
			return new DBTableOracle(strTable, this);
		}
		protected override DBTable loadSqlTable(string strTable, string sql)
		{
			return new DBTableOracle(strTable, this, sql);
		}

		public override string[] getTableNames()
		{
			string sql = "select table_name from user_tables";
			OracleCommand cmd = new OracleCommand(sql, conn);
			OracleDataReader r = null;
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
