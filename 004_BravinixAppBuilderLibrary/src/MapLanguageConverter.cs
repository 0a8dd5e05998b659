/*
 * Offers the project's language descriptions as the fixed choices for a property. The edited
 * object's map object must be a mapProject, or the cast throws.
 */
using System.ComponentModel;

using Bravinix.Config;
using Bravinix.ProjectObjectModel;


namespace Bravinix.AppBuilder.Library
{
    public class MapLanguageConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// The list comes straight from mapProject.getLanguageDescs, in that order.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context.Instance is IMapPropertyInterface)
            {
                mapProject prj = (mapProject)((IMapPropertyInterface)context.Instance).GetMapObject();
                string[] lngs = prj.getLanguageDescs();
                return new TypeConverter.StandardValuesCollection(lngs);
            }
            else
                return null;
        }

   }
}
