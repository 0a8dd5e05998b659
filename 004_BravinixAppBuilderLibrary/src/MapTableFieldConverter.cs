/*
 * Offers the sorted field names of one table as a property grid drop-down. The table name comes
 * from the overridable getTableName; the table is then looked up in the application's metadata,
 * and its names are gathered by AddTableFieldNames. When the name is null or empty, or the table
 * is unknown, a single message string is returned as the only choice instead.
 */
using System;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// mapTableField specific converter. Defines string presentation 
    /// standard values are the sorted field names of the table
    /// found in the application metadata
    /// </summary>
    public class MapTableFieldConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

        /// <summary>
        /// may be redefined by subclasses
        /// </summary>
        protected virtual string getTableName(ITypeDescriptorContext context)
        {
            // The cast is unchecked; GetStandardValues calls this only after confirming the
            // instance implements IMapPropertyInterface. Subclasses override it to point at
            // another table.
            mapObject env = ((IMapPropertyInterface)context.Instance).GetMapObject();
            return env.getTableName();
        }
        public override TypeConverter.StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
        {
            if (context.Instance is IMapPropertyInterface)
            {
                mapObject env = ((IMapPropertyInterface)context.Instance).GetMapObject();
                String tableName = getTableName(context);

                // Null and empty are told apart. A null name yields "Table not found in metadata",
                // "" yields "table name not set", and a name such as "orders" that findTable
                // cannot resolve yields "table orders not found".
                if (tableName == null)
                {
                    return new StandardValuesCollection(new String[] {
                        "Table not found in metadata"
                    });
                }

                if (tableName == "")
                {
                    return new StandardValuesCollection(new String[] {
                        "table name not set"
                    });
                }

                List<String> dll = new List<String>();

                mapTable tbl2 = env.getApplication().metadata.findTable(tableName);


                if (tbl2 == null)
                {
                    return new StandardValuesCollection(new String[] {
                        "table " + tableName + " not found"}); ;
                }
                // The names are added to the list in place. Sorting afterwards makes the drop-down
                // alphabetical whatever order the table keeps its fields in.
                tbl2.AddTableFieldNames(dll, true, false);

                dll.Sort();

                return new StandardValuesCollection(dll);
            }
            // Instances not implementing IMapPropertyInterface get null rather than a collection.
            return null;
        }
    }
}
