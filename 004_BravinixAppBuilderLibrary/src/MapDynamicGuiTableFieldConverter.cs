/*
 * Fills a property grid drop-down with the field names of the label table set on the edited
 * object's grid, sorted alphabetically. It accepts option, column, grid, field and menu item
 * property wrappers, reads labeltable from the wrapped object's grid, finds that table among the
 * application's secondary tables and asks it for its field names. A missing name or table yields a
 * single text entry stating the problem. An exception shows a message box and yields null, and any
 * other instance type also yields null.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapDynamicGuiTableFieldConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Overridable hook returning the wrapped mapField's lookuptable; the instance must be a
        /// MapFieldProperty for the cast to succeed.
        /// </summary>
        protected virtual string getTableName(ITypeDescriptorContext context)
        {
            mapField fi = (mapField)((MapFieldProperty)context.Instance).GetMapObject();

            return fi.lookuptable;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context.Instance is MapOptionProperty ||
                context.Instance is MapColumnProperty ||
                context.Instance is MapGridProperty ||
                context.Instance is MapFieldProperty ||
                context.Instance is MapMenuItemProperty)
            {
                IMapPropertyInterface o = (IMapPropertyInterface)context.Instance;

                mapObject parent = o.GetMapObject();

                string tablename = parent.getGrid().labeltable;

                if (tablename == null)
                {
                    return new TypeConverter.StandardValuesCollection(new String[] { "Table name not set" });
                }

                // This is the same call on the same instance as above, so current and parent are
                // one object; its application supplies the metadata that is searched.
                mapObject current = ((IMapPropertyInterface)context.Instance).GetMapObject();

                try
                {
                    List<string> fields = new List<string>();

                    mapTable sTable = mapMetaData.findTable(current.getApplication().metadata.secondarytables, tablename);

                    if (sTable == null)
                    {
                        return new TypeConverter.StandardValuesCollection(new String[] { "Table " + tablename + " not found" });
                    }

                    sTable.AddTableFieldNames(fields, true, false);

                    fields.Sort();

                    return new TypeConverter.StandardValuesCollection(fields);
                }
                catch (Exception ee)
                {
                    // The error is shown to the user, and the grid gets no list of values.
                    MessageBox.Show("Error getting table fields " + ee.Message);
                    return null;
                }
            }
            return null;
        }
    }
}
