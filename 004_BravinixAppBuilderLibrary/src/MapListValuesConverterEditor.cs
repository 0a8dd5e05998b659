using System;
using System.ComponentModel.Design;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Collection editor for the fixed values (database value and shown text) of a list field. A
    /// new value belongs to the edited field from the start.
    /// </summary>
    public class MapListValuesConverterEditor : ArrayEditor
    {
        public MapListValuesConverterEditor(Type type)
            : base(type)
        {
        }

        protected override object CreateInstance(Type itemType)
        {
            mapListValue listValue = new mapListValue();
            if (Context != null && Context.Instance is IMapPropertyInterface)
            {
                mapObject field = ((IMapPropertyInterface)Context.Instance).GetMapObject();
                listValue.setParentReferences(field, field.project);
            }
            return listValue;
        }
    }
}
