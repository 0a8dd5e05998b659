/*
 * Reads database metadata through the designer's DBMetadata layer from Postgres, MySQL and an ODBC
 * driver, and compares each table's columns in a sorted "name:type" form. Every connection string
 * has {0} for the password, filled by string.Format. The last test checks the designer's error
 * path for a wrong password inside a separate domain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bravinix.DBMetadata;
using Bravinix.ProjectObjectModel;
using Xunit;

namespace Program.Tests
{
    // Reads the servers and schema that .ci/dbsetup.sh sets up on 127.0.0.1.
    public class DbMetadataTests
    {
        const string pg = "server=127.0.0.1;port=5432;user id=maptest;password={0}; database=maptest;";
        const string my = "server=127.0.0.1;user id=maptest;password={0};database=maptest;";
        /// <summary>
        /// The braces are doubled so that string.Format leaves "{MariaDB Unicode}" in the result.
        /// </summary>
        const string odbc = "Driver={{MariaDB Unicode}};Server=127.0.0.1;Database=maptest;Uid=maptest;Pwd={0};";

        static mapProject project(mapServerType type, string connect)
        {
            mapProject p = new mapProject();
            p.dbservertype = type;
            p.xsdversion = "3.2";
            p.setParentReferences();
            // The connect string is stored through encryptConnectString, the way the project keeps
            // it; getDbDatabase later reads it from seldbinfo.
            p.seldbinfo.encryptConnectString(connect);
            p.seldbinfo.ODBCDatabaseName = "maptest";
            return p;
        }

        // "name:type" as the designer converts it, "*" for a primary key column.
        static string describe(List<DBField> fields)
        {
            List<string> s = new List<string>();
            foreach (DBField f in fields)
                s.Add(f.Name + ":" + mapProject.convertDef(f.Type) + (f.IsPrimary ? "*" : ""));
            // Sorting makes the result independent of the server's column order; customers gives
            // "balance:real created:date id:integer* name:text photo:blob".
            s.Sort();
            return string.Join(" ", s.ToArray());
        }

        [Theory]
        [InlineData(mapServerType.Postgres, pg)]
        [InlineData(mapServerType.MySQL, my)]
        public void TablesFieldsKeysAndSqlTablesAsTheServerHasThem(mapServerType type, string connect)
        {
            connect = string.Format(connect, "maptest");
            // The server itself must list the maptest database before the project reads it.
            Assert.Contains("maptest", DBServer.createDBServer(type, connect).getDataBaseNames());
            DBDatabase db = project(type, connect).getDbDatabase();
            string[] tables = db.getTableNames();
            Assert.Contains("customers", tables);
            Assert.Contains("orderlines", tables);
            Assert.Equal("balance:real created:date id:integer* name:text photo:blob", describe(db.getTableFields("customers", null, false)));
            Assert.Equal("line:integer* orderid:integer* qty:integer", describe(db.getTableFields("orderlines", null, false)));
            Assert.Equal("id:integer* weight:real", describe(db.getTableFields("readings", null, false)));
            // "rich" is the SQL table case: its fields come from the select and are passed with
            // the last argument true, so they are balance and name only.
            Assert.Equal("balance:real name:text", describe(db.getTableFields("rich", "select name, balance from customers where balance > 100", true)));
        }

        [Fact]
        public void OdbcReadsTablesAndKeysThroughUnixOdbc()
        {
            DBDatabase db = project(mapServerType.ODBC, string.Format(odbc, "maptest")).getDbDatabase();
            Assert.Contains("orderlines", db.getTableNames());
            Assert.Equal("line:integer* orderid:integer* qty:integer", describe(db.getTableFields("orderlines", null, false)));
            // Only one column of customers is checked through ODBC.
            Assert.Contains("balance:real", describe(db.getTableFields("customers", null, false)));
        }

        [Fact]
        public void WrongPasswordEndsInTheDesignersError()
        {
            // The designer shows the error over Application.OpenForms[0]: a domain of its own keeps
            // windows of earlier tests out of it.
            DesignerTests.ownDomain(wrongPassword);
        }

        static void wrongPassword()
        {
            mapProject p = project(mapServerType.Postgres, string.Format(pg, "wrong"));
            using (Form main = new Form())
            {
                // The designer shows the error over its main window; close it when it appears.
                main.Show();
                Form shown = null;
                Timer t = new Timer();
                t.Interval = 100;
                t.Tick += delegate
                {
                    // Any open form other than main is taken as the designer's error; it is kept
                    // for the assertion and closed so the read can return.
                    foreach (Form f in Application.OpenForms)
                        if (f != main) { shown = f; t.Stop(); f.Close(); return; }
                };
                t.Start();
                // The first read fails with the server's own message and sets DoneDBWarning after
                // showing the error.
                DbException e = Assert.Throws<DbException>(delegate { p.getDbDatabase(); });
                Assert.Contains("password authentication failed", e.Message);
                Assert.NotNull(shown);
                Assert.True(p.DoneDBWarning);
                // Later reads fail at once until the connection is reset.
                Assert.Equal("Cannot access database", Assert.Throws<DbException>(delegate { p.getDbDatabase(); }).Message);
            }
        }
    }
}
