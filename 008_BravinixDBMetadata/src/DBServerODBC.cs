/*
 * Holds one ODBC connection per server, built from the connect string held by the base class. The
 * constructor reads conn, so the connection is opened during construction, and a server that
 * cannot be reached makes construction throw. Close closes the connection and drops it, and the
 * next read of conn opens a new one. DBDatabaseODBC objects share this connection. getDBType
 * classifies it by driver name, and the database and table classes use that result to choose their
 * SQL.
 */
using System;
using System.Data.Odbc;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBServer.
	/// </summary>
	public class DBServerODBC : DBServer
	{
		private OdbcConnection _conn;
		public OdbcConnection conn
		{
			get
			{
				if( _conn == null)
				{
					_conn = new OdbcConnection();
					_conn.ConnectionString = connect;
					_conn.Open();
				}
				return _conn;
			}
		}
	
		public DBServerODBC(string connect):base(connect)
		{
			_conn = conn;
		}

		public override string getConnectString(string server, string dbname, string user, string pass)
		{
			return getConnect(server, dbname, user, pass);
		}
	
		/// <summary>
		/// Values are inserted without quoting or escaping. For example, ("h", "d", "u", "p") gives
		/// "server=h;database=d;user=u;password=p;".
		/// </summary>
		public static string getConnect(string server, string dbname, string user, string pass)
		{
			return "server=" + server +
				";database=" + dbname +
				";user=" + user +
				";password=" + pass +";";
		}
		
		public override string[] getDataBaseNames()
		{
			string sql;
			sql = "Show Databases";
			OdbcCommand cmd = new OdbcCommand(sql, _conn);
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

		public override DBDatabase getDataBase(string dbname)
		{
			return new DBDatabaseODBC(this, dbname);
		}

		public override void Close() {		
			if( _conn != null)
				_conn.Close();
			_conn = null;
		}

		public DataUtils.DBTypes getDBType()
		{
			return getDBType(conn);
		}

		/// <summary>
		/// Compares the Driver property, exactly and case-sensitively, against a fixed list of
		/// driver names; any other driver gives Unknown.
		/// </summary>
		public static DataUtils.DBTypes getDBType(OdbcConnection conn)
		{
			string type = conn.Driver;
			if(type.Equals("Microsoft ODBC for Oracle"))
				return DataUtils.DBTypes.Oracle;
			 if(type.Equals("mysqlodbc5.dll") || type.Equals("libmaodbc.so"))
				return DataUtils.DBTypes.MySql;
			  if(type.Equals("PostgreSql") || type.Equals("psqlodbcw.so"))
				return DataUtils.DBTypes.Postgre;
			  if(type.Equals("sqlsrvr32.dll"))
				return DataUtils.DBTypes.SqlServer;
			  if(type.Equals("timesten2251tdhpxms21.dll"))
				return DataUtils.DBTypes.TimesTen;

			return DataUtils.DBTypes.Unknown;
		}
	}
}
