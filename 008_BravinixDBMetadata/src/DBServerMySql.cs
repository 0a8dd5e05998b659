/*
 * Connects to MySQL, lists its schemas and hands out database objects that share this server; the
 * conn property opens the connection on first use, and Close drops it so the next use opens a new
 * one.
 */
using System;
using MySql.Data.MySqlClient;

namespace Bravinix.DBMetadata
{
    /// <summary>
    /// A MySQL server; lazily opened on first access, Close() resets it so a later access
    /// reconnects.
    /// </summary>
    public class DBServerMySql : DBServer
    {
        private MySqlConnection _conn;
        public MySqlConnection conn
        {
            get
            {
                if (_conn == null)
                {
                    _conn = new MySqlConnection();
                    _conn.ConnectionString = connect;
                    _conn.Open();
                }
                return _conn;
            }
        }

        public DBServerMySql(string connect)
            : base(connect)
        {
            // Reading conn here opens the connection at once, so a bad connect string throws from
            // the constructor.
            _conn = conn;
        }

        public override string getConnectString(string server, string dbname, string user, string pass)
        {
            // The instance form never sets a port.
            return getConnect(server, null, dbname, user, pass);
        }

        public static string getConnect(string server, string port, string dbname, string user, string pass)
        {
            // Port is left out when null or empty, and database when dbname is null: ("h", "3306",
            // "db", "u", "p") gives "server=h;port=3306;user id=u;password=p;database=db;".
            return "server=" + server + (port != null && !port.Equals("") ? ";port=" + port : "") +
                ";user id=" + user + ";password=" + pass + (dbname == null ? "" : ";database=" + dbname) + ";";
        }

        public override string[] getDataBaseNames()
        {
            MySqlCommand myCommand = new MySqlCommand("Select SCHEMA_NAME AS 'Database' from INFORMATION_SCHEMA.SCHEMATA", conn);
            MySqlDataReader myDataReader = null;
            try
            {
                myDataReader = myCommand.ExecuteReader();
                return DBTable.getResultSet(myDataReader);
            }
            finally
            {
                // The reader is closed even when reading fails, leaving the connection open for
                // later commands.
                if (myDataReader != null)
                    myDataReader.Close();
            }
        }

        public override DBDatabase getDataBase(string dbname)
        {
            return new DBDatabaseMySql(this, dbname);
        }

        public override void Close()
        {
            if (_conn != null)
                _conn.Close();
            _conn = null;
        }
    }
}
