/*
 * Supplies the drop-down list of table names for a string property in a property grid, read from
 * the map object behind the edited item. When that object belongs to a grid, the list starts with
 * an empty entry followed by the grid's table names; otherwise it holds the application metadata's
 * row object names.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapTableConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context.Instance is IMapPropertyInterface)
            {
                mapGrid grid = ((IMapPropertyInterface)context.Instance).GetMapObject().getGrid();
                List<string> names = new List<string>();
                if (grid == null)
                {
                    ((IMapPropertyInterface)context.Instance).GetMapObject().getApplication().metadata.addRowObjectNames(names);
                }
                else
                {
                    names.Add("");
                    grid.getTableNames(names);
                }
                return new StandardValuesCollection(names.ToArray());
            }
            // Any instance that is not an IMapPropertyInterface gets no list.
            return null;
        }
    }
}
