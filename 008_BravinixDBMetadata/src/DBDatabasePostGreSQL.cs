/*
 * Describes one database on a PostgreSQL server through Npgsql and reuses the server's single
 * connection, reopening it when it is closed. Tables are created lazily as DBTablePostGreSQL
 * objects, either from a stored table name or from a SQL string. getDatabaseNames returns schema
 * names from INFORMATION_SCHEMA.SCHEMATA rather than catalog databases. getTableNames keeps only
 * base tables.
 */
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using Npgsql;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBDatabase.
	/// </summary>
	public class DBDatabasePostGreSQL : DBDatabase
	{
		private DBServerPostGreSQL dbServer;

		public NpgsqlConnection conn {
			get
			{
				if(dbServer.conn.State == ConnectionState.Closed)
					dbServer.conn.Open();
				return dbServer.conn;
			}
		}

		public DBDatabasePostGreSQL(DBServerPostGreSQL srv, string nm) : base(nm)
		{			
			dbServer = srv;
		}
	
		protected override DBTable loadTable(string strTable, string actualtblname)
		{
			return new DBTablePostGreSQL(strTable, actualtblname, this);
		}
		protected override DBTable loadSqlTable(string strTable, string sql)
		{
			return new DBTablePostGreSQL(strTable, this, sql);
		}

		public string[] getDatabaseNames()
		{					
			// The alias is in double quotes because PostgreSQL quotes identifiers that way; single
			// quotes would make it a string literal.
			string sql = "Select SCHEMA_NAME AS \"Database\" from INFORMATION_SCHEMA.SCHEMATA";
			NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
			NpgsqlDataReader r = null;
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
			string sql = "Select table_name from INFORMATION_SCHEMA.TABLES where (table_type='BASE TABLE');"; 
			NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
			NpgsqlDataReader r = null;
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
			NpgsqlCommand cmd = new NpgsqlCommand(sqlStr, conn);
			NpgsqlDataReader r = null;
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
