using System;
using System.ComponentModel.Design;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Collection editor for the constraints of a list field. A new constraint belongs to the
    /// edited field from the start, so it can resolve field names while it is edited.
    /// </summary>
    public class ConstrainByTypeEditor : ArrayEditor
    {
        public ConstrainByTypeEditor(Type type)
            : base(type)
        {
        }

        protected override object CreateInstance(Type itemType)
        {
            mapConstraint constraint = new mapConstraint();
            if (Context != null && Context.Instance is IMapPropertyInterface)
            {
                mapObject field = ((IMapPropertyInterface)Context.Instance).GetMapObject();
                constraint.setParentReferences(field, field.project);
            }
            return constraint;
        }
    }
}
