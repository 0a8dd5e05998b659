using System;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// A connection to a database server. The subclasses open it in their constructor, so a
	/// connection failure throws there.
	/// </summary>
	public abstract class DBServer
	{
		protected string connect;

		public string Connect
		{
			get { return connect; }
		}

		public DBServer(string connect)
		{
			this.connect = connect;
		}

		public abstract string getConnectString(string server, string dbname, string user, string pass);
		public abstract string[] getDataBaseNames();
		public abstract DBDatabase getDataBase(string dbname);
		public abstract void Close();

		/// <summary>
		/// The server for a project's server type and connect string; null for a type no reader
		/// serves. The connect string is as the designer's connection editor keeps it: "ODBC:"
		/// goes to the ODBC reader, a web-service URL to the web-service reader, "Native:" to the
		/// type's own reader.
		/// </summary>
		public static DBServer createDBServer(mapServerType type, string connectString)
		{
			if(connectString.StartsWith("ODBC:", StringComparison.OrdinalIgnoreCase))
				return new DBServerODBC(connectString.Substring(5));
			if(connectString.StartsWith("http", StringComparison.OrdinalIgnoreCase))
				return new DBServerWebService(connectString);
			if(connectString.StartsWith("Native:", StringComparison.OrdinalIgnoreCase))
				connectString = connectString.Substring(7);
			switch(type)
			{
				case mapServerType.SqlServer:
				case mapServerType.SqlServer2005:
					return new DBServerSqlServer(connectString);
				case mapServerType.MySQL:
				case mapServerType.MySql:
				case mapServerType.mysql:
					return new DBServerMySql(connectString);
				case mapServerType.Oracle:
					return new DBServerOracle(connectString);
				case mapServerType.Postgres:
					return new DBServerPostGreSQL(connectString);
				case mapServerType.ODBC:
					return new DBServerODBC(connectString);
				case mapServerType.WebService:
					return new DBServerWebService(connectString);
			}
			return null;
		}

		public static DBServer createDBServerNative(DataUtils.DBTypes type, string connectString)
		{
			switch(type)
			{
				case DataUtils.DBTypes.SqlServer:
					return new DBServerSqlServer(connectString);
				case DataUtils.DBTypes.MySql:
					return new DBServerMySql(connectString);
				case DataUtils.DBTypes.Oracle:
					return new DBServerOracle(connectString);
				case DataUtils.DBTypes.Postgre:
					return new DBServerPostGreSQL(connectString);
			}
			return null;
		}

		public static DBServer createDBServerNative(DataUtils.DBTypes type, string server, string port, string dbname, string user, string pass)
		{
			return createDBServerNative(type, getConnectString(type, server, port, dbname, user, pass));
		}

		/// <summary>
		/// The connect string of the native reader for type; SQL Server takes the port in the
		/// server name ("host,port").
		/// </summary>
		public static string getConnectString(DataUtils.DBTypes type, string server, string port, string dbname, string user, string pass)
		{
			switch(type)
			{
				case DataUtils.DBTypes.SqlServer:
					return DBServerSqlServer.getConnect(Misc.IsEmpty(port) ? server : server + "," + port, dbname, user, pass);
				case DataUtils.DBTypes.MySql:
					return DBServerMySql.getConnect(server, port, dbname, user, pass);
				case DataUtils.DBTypes.Oracle:
					return DBServerOracle.getConnect(server, port, dbname, user, pass);
				case DataUtils.DBTypes.Postgre:
					return DBServerPostGreSQL.getConnect(server, port, dbname, user, pass);
			}
			return "";
		}
	}
}
