/*
 * Offers the application's synch policy names as a dropdown list for a string property edited in a
 * property grid.
 */
using System.ComponentModel;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapSynchListConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true; 
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The names come from the metadata of the application that owns the edited map object;
            // other instances get null, meaning no list.
            if (context.Instance is IMapPropertyInterface)
            {
                mapObject o = ((IMapPropertyInterface)context.Instance).GetMapObject();
                return new TypeConverter.StandardValuesCollection(o.getApplication().metadata.getSynchPolicyNames());
            }
            return null; 
        }
    }
}
