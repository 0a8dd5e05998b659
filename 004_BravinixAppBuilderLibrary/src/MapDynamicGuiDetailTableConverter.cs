/*
 * Supplies the property grid's drop-down list of detail table names for the table named as the
 * label table on a field's grid. It reads that name from the field's grid, finds the table among
 * the application's secondary tables, and returns the table's detail table names sorted
 * alphabetically. A missing name yields a single placeholder entry. A table that cannot be found
 * shows a message box and yields null. Any exception while collecting the names also yields null,
 * as does any instance that is not a map property wrapper.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapDynamicGuiDetailTableConverter : StringConverter    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            TypeConverter.StandardValuesCollection coll;

            if (context.Instance is IMapPropertyInterface)
            {               
                // The instance must be a MapFieldProperty wrapping a mapField, or one of these
                // casts throws; only the interface is checked above.
                mapField fi = (mapField)((MapFieldProperty)context.Instance).GetMapObject();

                string tablename = fi.getGrid().labeltable;

                if (tablename == null)
                {
                    return new TypeConverter.StandardValuesCollection(new String[] { "Table name not set" });
                }

                mapTable lookupTable = mapMetaData.findTable(fi.getApplication().metadata.secondarytables, tablename);

                if (lookupTable == null)
                {
                    MessageBox.Show("Table " + tablename + " not found. Please check the Gui table property in the parent form");
                    
                    return null;
                }

                List<string> tables = new List<string>();

                try
                {
                    lookupTable.getDetailTableNames(tables);
                    tables.Sort();

                    coll = new TypeConverter.StandardValuesCollection(tables);
                }
                catch (Exception)
                {
                    coll = null;
                }
            }
            else
            {
                return null;
            }

            return coll;
        }
    }
}
