/*
 * Holds one OracleConnection per server, built from the base connect string. It is opened in the
 * constructor, and Close drops it so the next read of conn reopens it. getDataBase wraps the
 * server in DBDatabaseOracle objects that share this connection. getDataBaseNames returns rows
 * from user_tablespaces. getConnect builds a connect string from the host, an optional port, the
 * data source, the user and the password.
 */
using System;
using System.Data.OracleClient;

using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBServer.
	/// </summary>
	public class DBServerOracle : DBServer
	{
		private OracleConnection _conn;
		public OracleConnection conn
		{
			get
			{
				if( _conn == null)
				{
					_conn = new OracleConnection();
					_conn.ConnectionString = connect;
					_conn.Open();
				}
				return _conn;
			}
		}
	
		public DBServerOracle(string connect):base(connect)
		{
			_conn = conn;
		}

		public override string getConnectString(string server, string dbname, string user, string pass)
		{
			// No separate port is passed here, so a port can only come from a host:port value in
			// server.
			return getConnect(server, null, dbname, user, pass);
		}
	
		/// <summary>
		/// A colon in server takes priority over the port argument, and only the first two
		/// colon-separated parts are kept. An empty port counts as none. A null dbname leaves out
		/// the data source clause. For example, ("db1:1521", null, "svc", "u", "p") gives
		/// "server=db1:1521;user id=u;password=p; data source = svc;".
		/// </summary>
		public static string getConnect(string server, string port, string dbname, string user, string pass)
		{
			if(server.IndexOf(":") != -1)
			{
				string[] ss = server.Split(':');
				string serv = ss[0];
				string p = ss[1];
				return "server=" + serv + ":" + p +
					";user id=" + user +
					";password=" + pass + (dbname==null? "":"; data source = " + dbname )
										+";";
			}
			else if(port != null && !port.Equals(""))
			{
				return "server=" + server + ":" + port +
					";user id=" + user +
					";password=" + pass + (dbname==null? "":"; data source = " + dbname )
										+";";
			}
			else
			{
				return "server=" + server +
						";user id=" + user +
						";password=" + pass + (dbname==null? "":"; data source = " + dbname )
						+";";
			}

		}
		public override string[] getDataBaseNames()
		{
			string sql = " select * from user_tablespaces";
			OracleCommand cmd = new OracleCommand(sql, _conn);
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

		public override DBDatabase getDataBase(string dbname)
		{
			return new DBDatabaseOracle(this, dbname);
		}

		public override void Close() {		
			if( _conn != null)
				_conn.Close();
			_conn = null;
		}
	}
}
