/*
 * Holds one ODBC connection for a DBServer, opened lazily from the connect string, and derives the
 * database product from that connection's driver name. The constructor touches conn, so a server
 * that cannot be reached fails at construction. Close drops the connection, and a later conn
 * access opens a new one.
 */
using System;
using Bravinix.Utils;
using System.Data.Odbc;

namespace Bravinix.DBMetadata
{
    public class DBServerODBC : DBServer
    {
        OdbcConnection _conn;

        public OdbcConnection conn
        {
            get
            {
                if (this._conn == null)
                {
                    this._conn = new OdbcConnection();
                    this._conn.ConnectionString = connect;
                    this._conn.Open();
                }
                return _conn;
            }
        }

        public DBServerODBC(string connect)
            : base(connect)
        {
            this._conn = this.conn;
        }


        public override string getConnectString(string server, string dbname, string user, string pass)
        {
            return getConnect(server, dbname, user, pass);
        }
        
        public static string getConnect(string server, string dbname, string user, string pass)
        {
            // Builds the string by plain concatenation with no quoting. For server h, database d,
            // user u and password p it yields "server=h;uid=u;pwd=p; database = d;".
            return "server=" + server + ";uid=" + user + ";pwd=" + pass + "; database = " + dbname + ";";
        }

        public override string[] getDataBaseNames()
        {
            // No schemas are listed over ODBC; the result is always empty.
            return new string[] { };
        }

        public override DBDatabase getDataBase(string dbname)
        {
            return new DBDatabaseODBC(this, dbname);
        }

        public override void Close()
        {
            if (this._conn != null)
                this._conn.Close();
            // Nulling the field is what makes the next conn access create and open a fresh
            // connection.
            this._conn = null;
        }

        public DataUtils.DBTypes getDBType()
        {
            return getDBType(conn);
        }

        /// <summary>
        /// The checks run in order and the first match wins. Contains and StartsWith compare
        /// case-sensitively, and the last check matches only at the start of the driver name. A
        /// driver name that matches none of them gives NONDRIVER.
        /// </summary>
        public static DataUtils.DBTypes getDBType(OdbcConnection myConnection)
        {
            /* Get the DSN driver used in the connection */
            string myDriver = myConnection.Driver;

            /* Identify the database type from the DSN driver of the connection */
            if (myDriver.Contains("SQLSRV"))
            {
                /* ODBC/SQL Server connection string found */
                return DataUtils.DBTypes.mssql;
            }
            else if (myDriver.Contains("myodbc"))
            {
                /* ODBC/MySQL connection string found */
                return DataUtils.DBTypes.mysql;
            }
            else if (myDriver.Contains("odbcjt32"))
            {
                /* ODBC/Access connection string found */
                return DataUtils.DBTypes.access;
            }
            else if (myDriver.Contains("SQORA32"))
            {
                /* ODBC/Oracle connection string found */
                return DataUtils.DBTypes.oracle;
            }
            else if (myDriver.Contains("ZTODBC32.DLL"))
            {
                /* ODBC/Postgres connection string found */
                return DataUtils.DBTypes.postgres;
            }
            else if (myDriver.StartsWith("DBODBC"))
            {
                /* ODBC/Informix connection string found */
                return DataUtils.DBTypes.informix;
            }
            
            /* ODBC/NONE connection string, NONDRIVER */
            return DataUtils.DBTypes.NONDRIVER;
        }

    }
}
