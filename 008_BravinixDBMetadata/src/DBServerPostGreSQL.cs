/*
 * Holds one NpgsqlConnection per server, built from the base connect string. It is opened in the
 * constructor, and Close drops it so the next read of conn reopens it. getDataBase returns
 * DBDatabasePostGreSQL objects that share this connection. getConnect turns a host, an optional
 * port and login details into a connect string with a separate port key.
 */
using System;
using System.Data.Odbc;
using Bravinix.Utils;
using Npgsql;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBServer.
	/// </summary>
	public class DBServerPostGreSQL : DBServer
	{
		private NpgsqlConnection _conn;
		public NpgsqlConnection conn
		{
			get
			{
				if( _conn == null)
				{
					_conn = new NpgsqlConnection();
					_conn.ConnectionString = connect;
					_conn.Open();
				}
				return _conn;
			}
		}
	
		public DBServerPostGreSQL(string connect):base(connect)
		{
			_conn = conn;
		}

		public override string getConnectString(string server, string dbname, string user, string pass)
		{
			return getConnect(server, null, dbname, user, pass);
		}
	
		/// <summary>
		/// A port in "host:port" form goes into its own port key. A null dbname still emits
		/// "database=;" because null concatenates as empty. For example, ("pg:5432", null, "shop",
		/// "u", "p") gives "server=pg;port=5432;user id=u;password=p; database=shop;".
		/// </summary>
		public static string getConnect(string server, string port, string dbname, string user, string pass)
		{
			if(server.IndexOf(":") != -1)
			{
				string[] ss = server.Split(':');
				string serv = ss[0];
				string p = ss[1];
				return "server=" + serv + ";port=" + p +
					";user id=" + user +
					";password=" + pass + "; database=" + dbname + ";";
			}
			else if(port != null && !port.Equals(""))
			{
				return "server=" + server + ";port=" + port +
					";user id=" + user +
					";password=" + pass + "; database=" + dbname+";";
			}
			else
			{
				return "server=" + server +
						";user id=" + user +
						";password=" + pass + "; database=" + dbname +";";
			}
		}
		
		public override string[] getDataBaseNames()
		{
			// Lists every database in pg_database; the left join keeps databases whose owner has
			// no matching pg_user row.
			string sql = "SELECT d.datname as \"Name\"" + 
			"  FROM pg_catalog.pg_database d" + 
			" LEFT JOIN pg_catalog.pg_user u ON d.datdba = u.usesysid";
			NpgsqlCommand cmd = new NpgsqlCommand(sql, _conn);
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
		
		public override DBDatabase getDataBase(string dbname)
		{
			return new DBDatabasePostGreSQL(this, dbname);
		}

		public override void Close() {		
			if( _conn != null)
				_conn.Close();
			_conn = null;
		}
	}
}
