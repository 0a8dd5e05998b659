/*
 * Maps a project-model object to the property-grid wrapper for its type, using a chain of type
 * tests in which the first match wins. Unmatched types, and mapColors, yield null. A mapFields
 * collection gets no wrapper of its own but is shown through its parent: the option for a header
 * parent, or the tab or field itself.
 */
using Bravinix.ProjectObjectModel;
using System.Drawing.Design;

namespace Bravinix.AppBuilder.Library
{
    public class MapPropertyFactory
    {
        public static IMapPropertyInterface CreateProperty(object
            mapObject)
        {
            
            IMapPropertyInterface mp = null;
            if (mapObject is mapHeader)
            {
                mapHeader h = (mapHeader)mapObject;
                mp = new MapHeaderProperty(h);
            }
            else if (mapObject is mapField)
            {
                mapField f = (mapField)mapObject;
                mp = new MapFieldProperty(f);
            }
            else if (mapObject is mapColors)
            {
            }
            else if (mapObject is mapTab)
            {
                mp = new MapTabProperty((mapTab)mapObject);
            }
            else if (mapObject is mapOption)
            {
                mp = new MapOptionProperty((mapOption)mapObject);
            }
            else if (mapObject is mapApplication)
            {
                mp = new MapApplicationProperty((mapApplication)mapObject);
            }
            else if (mapObject is mapGrid)
            {
                mp = new MapGridProperty((mapGrid)mapObject);
            }
            else if (mapObject is mapFields)
            {
                mapFields mf = (mapFields)mapObject;
                // A header parent is represented by the option from getParentOption rather than by
                // the header; parents of other types leave mp null.
                if (mf.mParent is mapHeader)
                    mp = new MapOptionProperty(mf.getParentOption());
                else if (mf.mParent is mapTab)
                    mp = new MapTabProperty((mapTab)mf.mParent);
                else if (mf.mParent is mapField)
                    mp = new MapFieldProperty((mapField)mf.mParent);
            }

            return mp;
        }
    }
}
