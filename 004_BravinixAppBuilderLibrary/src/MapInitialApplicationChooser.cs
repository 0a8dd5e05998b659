/*
 * Offers the names of a project's applications as drop-down choices for a property grid, in the
 * order they appear in the project's application array.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapInitialApplicationChooser : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context.Instance is IMapPropertyInterface)
            {
                // The wrapped object must be a mapProject; the cast throws otherwise.
                mapProject p = (mapProject)((IMapPropertyInterface)context.Instance).GetMapObject();

                List<string> apps = new List<string>();
                for ( int t = 0; t<p.applications.application.Length; t++)
                {
                    apps.Add(p.applications.application[t].name);
                }

                // A project with no applications yields null rather than an empty list, as does
                // any instance that is not a map property wrapper.
                if (apps.Count == 0)
                {
                    return null;
                }

                return new TypeConverter.StandardValuesCollection(apps);
            }

            return null;
        }
    }
}
