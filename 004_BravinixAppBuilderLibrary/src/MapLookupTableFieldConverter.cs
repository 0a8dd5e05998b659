/*
 * Fills a property grid drop-down with the field names of a field's lookup table, sorted
 * alphabetically. Only MapFieldProperty instances are accepted, and any other instance throws. The
 * table name comes from the virtual getTableName, which by default reads the field's lookuptable,
 * and the table is looked up among the application's secondary tables. A missing name or table
 * yields a single text entry. An exception is logged, shown together with the project's selected
 * database connection string, and yields null.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public class MapLookupTableFieldConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Overridable so that a derived converter can list the fields of a table named by another
        /// property.
        /// </summary>
        protected virtual string getTableName(ITypeDescriptorContext context)
        {
            mapField fi = (mapField)((MapFieldProperty)context.Instance).GetMapObject();

            return fi.lookuptable;          
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Unlike the other converters, this throws instead of returning null for an unexpected
            // instance type.
            if (!( context.Instance is MapFieldProperty))
            {
                throw new Exception("wrong property type");
            }

            string tablename = getTableName(context);

            if (tablename == null)
            {
                return new TypeConverter.StandardValuesCollection(new String[] { "Table name not set" });
            }

            mapObject o = ((IMapPropertyInterface)context.Instance).GetMapObject();

            try
            {
                List<string> fields = new List<string>();

                mapTable sTable = mapMetaData.findTable(o.getApplication().metadata.secondarytables, tablename);

                if (sTable == null)
                {
                    return new TypeConverter.StandardValuesCollection(new String[] { "Lookup table " + tablename + " not found" });
                }

                sTable.AddTableFieldNames(fields, true, false);

                fields.Sort();

                return new TypeConverter.StandardValuesCollection(fields);
            }
            catch(Exception ee)
            {
                // Logged at debug level with the full exception text before the user sees the
                // message.
                ErrorHandler.Debug("odbc conn fail " + ee.Message + " " + ee.ToString());
                MessageBox.Show("Cannot connect to database, with string '" + o.project.seldbinfo.decryptedConnectString() + "' " + ee.Message);
                return null;
            }
        }
    }
}
