/*
 * Holds one SqlConnection per server, built from the base connect string and opened in the
 * constructor. Close drops the connection, and the next read of conn reopens it. getDataBase hands
 * out DBDatabaseSqlServer objects. getConnect builds a connect string in one of two forms,
 * depending on whether the server name contains a backslash and whether a user is given. When no
 * user is given, Windows authentication is used.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bravinix.Utils;
using System.Windows.Forms;


namespace Bravinix.DBMetadata
{
	/// <summary>
	/// Summary description for DBServer.
	/// </summary>
	public class DBServerSqlServer : DBServer
	{
		private SqlConnection _conn;
		public SqlConnection conn
		{
			get
			{
				if( _conn == null)
				{
					_conn = new SqlConnection();
					_conn.ConnectionString = connect;
					_conn.Open();
				}
				return _conn;
			}
		}
	
		public DBServerSqlServer(string connect):base(connect)
		{
			_conn = conn;
		}

		public override string getConnectString(string server, string dbname, string user, string pass)
		{
			return getConnect(server, dbname, user, pass);
		}
	
		/// <summary>
		/// Examples: ("host\inst", "db", "", "") gives "server=host\inst;Integrated
		/// Security=true;Initial Catalog=db;". ("host", "db", "", "") gives
		/// "Server=host;Trusted_Connection=true;Database=db;". A non-empty user always adds User ID
		/// and Password with Integrated Security=false.
		/// </summary>
		public static string getConnect(string server, string dbname, string user, string pass)
		{
			string ans;
			if(server.IndexOf("\\") != -1)
			{
				ans = "server=" + server;				
				if(user == null || user.Length == 0)
					ans += ";Integrated Security=true;";
				else
				{
					ans += ";Integrated Security=false;";
					ans += "User ID=" + user +";Password=" + pass + ";";
				}
				if(dbname != null && dbname.Length > 0)
					ans += "Initial Catalog=" + dbname + ";";
			}
			else
			{
				if(user == null || user.Length == 0)
				{
					ans = "Server=" + server + ";Trusted_Connection=true;";
					if(dbname != null && dbname.Length > 0)
						ans += "Database=" + dbname + ";";
				}
				else
				{
					ans = "Server=" + server + ";Integrated Security=false;User ID=" + user +";Password=" + pass + ";";
					if(dbname != null && dbname.Length > 0)
						ans += "Initial Catalog=" + dbname + ";";
				}
			}
			return ans;
		}
	
		public override string[] getDataBaseNames()
		{
			// dbid values 1 to 4 are the system databases, so only user databases are listed; the
			// connection is closed if open and then reopened before the query runs.
			string sql = "Select * From master.dbo.sysdatabases where NOT dbid<5";
			if(conn.State == ConnectionState.Open)
				conn.Close();
			if(conn.State != ConnectionState.Open)
				conn.Open();
			SqlCommand cmd = new SqlCommand(sql, conn);
			SqlDataReader r = null;
			try
			{
				r = cmd.ExecuteReader();
				return DBTable.getResultSet(r);
			}
			catch(Exception x)
			{
				throw x;
			}
			finally
			{
				if(r != null)
					r.Close();
			}
		}

		public override DBDatabase getDataBase(string dbname)
		{
			return new DBDatabaseSqlServer(this, dbname);
		}

		public override void Close() {		
			if( _conn != null)
				_conn.Close();
			_conn = null;
		}
	}
}
