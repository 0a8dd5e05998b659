using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// The columns of one table, or of the result of a query (isSqlTable, sqlStr).
	/// </summary>
	public abstract class DBTable
	{
		/// <summary>
		/// Where a table lives: on the server, or one of the device's own stores. ServerSide and
		/// server have the names of mapTableLocation's (converted by name); onServer is the same.
		/// </summary>
		public enum DataTableLocation { ServerSide, Calendar, Contacts, Messages, onServer = ServerSide, server = ServerSide }

		public string tblName;
		protected internal Dictionary<string, DBField> fields = new Dictionary<string, DBField>();
		protected List<string> fieldnames = new List<string>();
		protected List<string> indexColNames = new List<string>();
		protected bool isSqlTable = false;
		protected string sqlStr;

		public DBTable(string strTable)
		{
			tblName = strTable;
		}

		public DBTable(string strTable, string actualtblname)
		{
			tblName = actualtblname;
		}

		protected abstract void loadFields();

		internal void load()
		{
			loadFields();
		}

		public virtual DataTableLocation getDataTableLocation()
		{
			return DataTableLocation.ServerSide;
		}

		/// <summary>
		/// The first column of every row.
		/// </summary>
		public static string[] getResultSet(DbDataReader r)
		{
			List<string> ans = new List<string>();
			while(r.Read())
				ans.Add(r.GetValue(0).ToString());
			return ans.ToArray();
		}
	}
}
