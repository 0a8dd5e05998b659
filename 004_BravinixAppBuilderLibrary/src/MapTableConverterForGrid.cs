using System.Collections.Generic;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Drop-down of the tables a grid may show: the main secondary tables for a screen grid, the
    /// detail tables of the parent grids' tables for a detail grid.
    /// </summary>
    public class MapTableConverterForGrid : StringConverter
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
                if (grid == null)
                    return null;
                List<string> names = new List<string>();
                grid.getTableNamesForGrid(names);
                return new StandardValuesCollection(names.ToArray());
            }
            return null;
        }
    }
}
