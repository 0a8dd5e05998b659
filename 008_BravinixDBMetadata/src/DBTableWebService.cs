/*
 * Treats one type of the compiled web service proxy as a table and its public properties as
 * fields. The constructor finds the exported type whose simple name equals the table name, and
 * loadFields then maps each property's CLR type to a column type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Bravinix.Utils;

namespace Bravinix.DBMetadata
{
    public class DBTableWebService : DBTable
    {
        private DBDatabaseWebService db;
        private Type tableType;

        protected override void loadFields()
        {
            fields = new Dictionary<string, DBField>();
            // No proxy type has this name, so the table has no fields.
            if(tableType==null)
                return;
            tableType.GetMembers();
            tableType.GetProperties();
            foreach (PropertyInfo property in tableType.GetProperties())
            {
                DataUtils.columnTypes type;
                Type pType = property.PropertyType;
                // Boolean is treated as Int alongside the integer types, and every type not listed
                // below, string included, falls through to String.
                if (pType == typeof(Int16) || pType == typeof(Int32) || pType == typeof(Int64) || pType == typeof(Boolean))
                {
                    type = DataUtils.columnTypes.Int;
                }
                else if (pType == typeof(DateTime))
                {
                    type = DataUtils.columnTypes.DateTime;
                }
                else if (pType == typeof(Single) || pType == typeof(Double))
                {
                    type = DataUtils.columnTypes.Decimal;
                }
                else if (pType == typeof(Byte[]))
                {
                    type = DataUtils.columnTypes.Blob;
                }
                else
                {
                    type = DataUtils.columnTypes.String;
                }
                // Proxy properties carry no key information, so no field is marked as an index.
                this.fields.Add(property.Name, new DBField(property.Name, type, false));
            }
        }

        public DBTableWebService(string strTable, string actualtblname, DBDatabaseWebService db)
            : base(strTable, actualtblname)
        {
            this.db = db;

            Type[] types = db.getAssembly().GetExportedTypes();
            foreach (Type t in types)
            {
                // If several exported types share the name, the last one found is kept.
                if (t.Name == this.tblName)
                    tableType = t;
            }
        }
    }
}
