/*
 * Gives a field property a drop-down of the ids of other text-edit fields on the same option.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapListFieldConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context.Instance is IMapPropertyInterface)
            {
                mapField f = (mapField)((MapFieldProperty)context.Instance).GetMapObject();
                mapOption o = f.getOption();
                // This collects fields from every tab of the option, so a field on another tab can
                // be picked.
                mapField[] allfields = o.tabs.Fields;
                List<string> result = new List<string>();
                foreach (mapField item in allfields)
                {
                    // The field being edited is skipped by reference, so it never lists itself;
                    // every other field type is left out.
                    if (item != f && item.type == mapFieldType.text_edit)
                        result.Add(item.id);
                }
                return new TypeConverter.StandardValuesCollection(result.ToArray());
            }
            return null;
        }
        
    }
}
