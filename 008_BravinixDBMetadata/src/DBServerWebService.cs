using System;

namespace Bravinix.DBMetadata
{
    /// <summary>
    /// A web service: the connect string is the WSDL address. It has one database, read when
    /// getDataBase is called.
    /// </summary>
    public class DBServerWebService : DBServer
    {
        public DBServerWebService(string wsdlUrl)
            : base(wsdlUrl)
        {
        }

        public override string getConnectString(string server, string dbname, string user, string pass)
        {
            return server;
        }

        public override string[] getDataBaseNames()
        {
            return new string[] { "" };
        }

        public override DBDatabase getDataBase(string dbname)
        {
            return new DBDatabaseWebService(this);
        }

        public override void Close()
        {
        }
    }
}
