/*
 * Exposes one MySQL schema of a DBServerMySql as a DBDatabase. It lists the server's schemas and
 * this schema's tables from INFORMATION_SCHEMA, and it hands out DBTableMySql objects for named
 * tables or for ad hoc SQL. Every query runs on the server's single shared connection, reached
 * through conn, which reopens that connection whenever it finds it closed.
 */
using System;
using MySql.Data.MySqlClient;

namespace Bravinix.DBMetadata
{
    public class DBDatabaseMySql : DBDatabase
    {
        DBServerMySql dbServer;
        /// <summary>
        /// This connection is shared with the server object and with every DBTableMySql of this
        /// database, so each reader is closed in a finally block before another command can use the
        /// connection.
        /// </summary>
        public MySqlConnection conn
        {
            get
            {
                if (this.dbServer.conn.State == System.Data.ConnectionState.Closed)
                {
                    this.dbServer.conn.Open();
                }
                return dbServer.conn;
            }
        }

        public DBDatabaseMySql(DBServerMySql srv, String nm)
            : base(nm)
        {
            this.dbServer = srv;
        }

        protected override DBTable loadTable(string strTable, string actualtblname)
        {
            return new DBTableMySql(strTable, actualtblname, this);
        }

        /// <summary>
        /// The table object keeps the SQL and reads its columns from the result of running it.
        /// </summary>
        protected override DBTable loadSqlTable(string strTable, string sql)
        {
            return new DBTableMySql(strTable, this, sql);
        }

        public string[] getDatabaseNames()
        {
            // Lists every schema on the server, not only dbname.
            String sqlStr = "Select SCHEMA_NAME AS 'Database' from INFORMATION_SCHEMA.SCHEMATA";
            MySqlCommand myCommand = new MySqlCommand(sqlStr, conn);
            MySqlDataReader myDataReader = null;
            try
            {
                myDataReader = myCommand.ExecuteReader();
                return DBTable.getResultSet(myDataReader);
            }
            finally
            {
                if (myDataReader != null)
                    myDataReader.Close();
            }
        }

        public override string[] getTableNames()
        {
            string sqlStr = "Select table_name from INFORMATION_SCHEMA.TABLES where table_schema=@schema";
            MySqlCommand myCommand = new MySqlCommand(sqlStr, conn);
            // Restricts the listing to this object's schema name, which is passed as a parameter.
            myCommand.Parameters.AddWithValue("@schema", dbname);
            MySqlDataReader myDataReader = null;
            try
            {
                myDataReader = myCommand.ExecuteReader();
                return DBTable.getResultSet(myDataReader);
            }
            finally
            {
                if (myDataReader != null)
                    myDataReader.Close();
            }
        }

        private String[] executeQuery(string sqlStr)
        {
            MySqlCommand myCommand = new MySqlCommand(sqlStr, conn);
            MySqlDataReader myDataReader = null;
            try
            {
                myDataReader = myCommand.ExecuteReader();
                return DBTable.getResultSet(myDataReader);
            }
            finally
            {
                if (myDataReader != null)
                    myDataReader.Close();
            }
        }

    }
}
