/*
 * Supplies the property grid drop-down for lookup table names, reading them from the metadata of
 * the application that owns the edited object.
 */
using System;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// mapLookupTable converter resolving LUT names 
    /// </summary>
    public class MapLookupTableConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
        {
            // Only an instance implementing IMapPropertyInterface leads to an application; for any
            // other instance the method returns null instead of a collection.
            if (context.Instance is IMapPropertyInterface)
            {
                mapObject env = ((IMapPropertyInterface)context.Instance).GetMapObject();
                Object[] items = env.getApplication().metadata.LookupTableNames;
                StandardValuesCollection retItem = new StandardValuesCollection(items);
                return retItem;
            }
            return null;
        }
    }
}
