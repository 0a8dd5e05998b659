/*
 * Base for one database's table metadata: subclasses list table names and build tables, while this
 * class picks the kind of table to build, loads its fields once and caches it by name. All public
 * field lookups go through getTable, so the cache is shared by the name, field-list and preload
 * calls.
 */
using System;
using System.Collections.Generic;

namespace Bravinix.DBMetadata
{
	/// <summary>
	/// One database of a server. Tables are read once and kept; a failure to read one throws
	/// DbException.
	/// </summary>
	public abstract class DBDatabase
	{
		public string dbname;
		private Dictionary<string, DBTable> tables = new Dictionary<string, DBTable>();

		public DBDatabase(string dbname)
		{
			this.dbname = dbname;
		}

		protected abstract DBTable loadTable(string strTable, string actualtblname);

		protected virtual DBTable loadSqlTable(string strTable, string sql)
		{
			throw new DbException("SQL tables are not supported here");
		}

		public abstract string[] getTableNames();

		public static DBTable.DataTableLocation[] getOnboardTableNames()
		{
			return new DBTable.DataTableLocation[] { DBTable.DataTableLocation.Calendar, DBTable.DataTableLocation.Contacts, DBTable.DataTableLocation.Messages };
		}

		public DBTable getCachedTable(string table)
		{
			DBTable t;
			lock(tables)
			{
				tables.TryGetValue(table, out t);
			}
			return t;
		}

		/// <summary>
		/// The cache key is the table name alone, so a later call with other sql, isSql or location
		/// gets the table built first.
		/// </summary>
		private DBTable getTable(string table, DBTable.DataTableLocation location, string sql, bool isSql)
		{
			DBTable t = getCachedTable(table);
			if(t == null)
			{
				try
				{
					// Device stores never reach the subclass; an SQL table needs a subclass that
					// overrides loadSqlTable.
					if(location != DBTable.DataTableLocation.ServerSide)
						t = new OnboardDataTable(table, location);
					else if(isSql)
						t = loadSqlTable(table, sql);
					else
						t = loadTable(table, table);
					t.load();
				}
				catch(DbException)
				{
					throw;
				}
				catch(Exception e)
				{
					// Other errors are wrapped so callers only need to catch DbException; the
					// message is carried over.
					throw new DbException(e.Message);
				}
				lock(tables)
				{
					tables[table] = t;
				}
			}
			return t;
		}

		public List<DBField> getTableFields(string table, string sql, bool isSql)
		{
			return new List<DBField>(getTable(table, DBTable.DataTableLocation.ServerSide, sql, isSql).fields.Values);
		}

		public string[] getTableFieldNames(string table, DBTable.DataTableLocation location, string sql, bool isSql)
		{
			return new List<string>(getTable(table, location, sql, isSql).fields.Keys).ToArray();
		}

		public void loadTableFields(string table, DBTable.DataTableLocation location, string sql, bool isSql)
		{
			getTable(table, location, sql, isSql);
		}
	}
}
