using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Base of every control on the design surface (option, screen, tabs, panels, grids, charts and
    /// fields). Each shows one model object; the edit panel sizes it through layout, refreshes it
    /// through Init, ParentColorsChanged and PropertyValueChanged, and selects it through
    /// setSelected. The defaults do nothing.
    /// </summary>
    public class MapControl : UserControl
    {
        public MapControl()
        {
        }

        /// <summary>
        /// Reads the model object's settings into the control.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// Sizes the control and its children for the given space.
        /// </summary>
        public virtual void layout(int width, int height)
        {
        }

        public virtual void setSelected(bool sel)
        {
        }

        public virtual mapObject GetMapObject()
        {
            return null;
        }

        public virtual mapObject GetMapObjectParent()
        {
            return null;
        }

        /// <summary>
        /// The colours of the object above changed; controls that take their colours from it
        /// redraw.
        /// </summary>
        public virtual void ParentColorsChanged(mapGuiObject guiMapObject)
        {
        }

        /// <summary>
        /// A property of the control's object was edited in the property grid.
        /// </summary>
        public virtual void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
        }

        public virtual void addNewField(mapField newItem)
        {
        }
    }
}
