/*
 * Serves metadata that is pushed in rather than read: DBTablePlugin objects are filled with
 * setFields, registered with addTable on a DBDatabasePlugin, and then returned through the usual
 * DBDatabase lookups. The server reports one unnamed database and has no connection to close.
 */
using System;
using System.Collections.Generic;

namespace Bravinix.DBMetadata
{
    /// <summary>
    /// Metadata held in memory, as the server's plugin sends it (mapProject.loadDbMetaData fills
    /// it); nothing is read from a database.
    /// </summary>
    public class DBServerPlugin : DBServer
    {
        public DBServerPlugin()
            : base("")
        {
        }

        public override string getConnectString(string server, string dbname, string user, string pass)
        {
            return "";
        }

        public override string[] getDataBaseNames()
        {
            return new string[] { "" };
        }

        public override DBDatabase getDataBase(string dbname)
        {
            // Each call returns a new, empty database, so tables must be added to the instance
            // that is later queried.
            return new DBDatabasePlugin(this);
        }

        public override void Close()
        {
        }
    }

    public class DBDatabasePlugin : DBDatabase
    {
        private DBServerPlugin dbServer;
        private Dictionary<string, DBTablePlugin> pluginTables = new Dictionary<string, DBTablePlugin>();

        public DBDatabasePlugin(DBServerPlugin srv)
            : base("")
        {
            this.dbServer = srv;
        }

        public void addTable(DBTablePlugin table)
        {
            // Keyed by tblName, which is the actual table name; adding the same name again
            // replaces the table. Tables must be added before the first lookup of their name,
            // since DBDatabase caches what it finds.
            pluginTables[table.tblName] = table;
        }

        /// <summary>
        /// A table the plugin did not send has no fields.
        /// </summary>
        protected override DBTable loadTable(string strTable, string actualtblname)
        {
            DBTablePlugin t;
            if (!pluginTables.TryGetValue(actualtblname, out t))
                t = new DBTablePlugin(strTable, actualtblname, this);
            return t;
        }

        public override string[] getTableNames()
        {
            return new List<string>(pluginTables.Keys).ToArray();
        }
    }

    public class DBTablePlugin : DBTable
    {
        private DBDatabasePlugin db;

        public DBTablePlugin(string strTable, string actualtblname, DBDatabasePlugin db)
            : base(strTable, actualtblname)
        {
            this.db = db;
        }

        public void setFields(Dictionary<string, DBField> fields)
        {
            this.fields = fields;
        }

        /// <summary>
        /// Fields come only from setFields, so load does nothing.
        /// </summary>
        protected override void loadFields()
        {
        }
    }
}
