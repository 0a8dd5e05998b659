/*
 * Supplies the property grid with a drop-down of the application's secondary table names.
 */
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    public class MapGpsTableChooser : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// The instance's map object is cast to mapApplication. An empty table list shows a message
        /// and returns null, and non-map instances also get null.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context.Instance is IMapPropertyInterface)
            {
                mapObject parent = ((IMapPropertyInterface)context.Instance).GetMapObject();
                List<string> lst = new List<string>();
                foreach (mapTable tbl in ((mapApplication)parent).metadata.secondarytables)
                {
                    lst.Add(tbl.name);
                }
                if (lst.Count == 0)
                {
                    MessageBox.Show("No forms available");
                    return null;
                }
                return new StandardValuesCollection(lst);
            }
            return null;
        }

    }
}
