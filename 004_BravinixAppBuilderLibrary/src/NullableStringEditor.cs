/*
 * A property-grid editor that shows NullableTextEditorCtl as a drop-down under the value and
 * returns the control's Value once the drop-down closes. The editor service is kept in a field so
 * that the control's TextChanged event, raised by its Ok, can close the drop-down.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Drop-down editor for a string that may be null: NullableTextEditorCtl edits the text or
    /// ticks Empty, and its Ok closes the drop-down.
    /// </summary>
    public class NullableStringEditor : UITypeEditor
    {
        /// <summary>
        /// Set by EditValue and used by popup_TextChanged.
        /// </summary>
        private IWindowsFormsEditorService editorService;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            if (provider != null)
            {
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }
            if (editorService != null)
            {
                NullableTextEditorCtl popup = new NullableTextEditorCtl();
                popup.Value = (string)value;
                popup.TextChanged += new NullableTextEditorCtl.TextChangedEventHandler(popup_TextChanged);

                // DropDownControl returns only after the drop-down closes, so Value is read after
                // the user is done.
                editorService.DropDownControl(popup);

                value = popup.Value;
            }
            // Without an editor service, the value comes back unchanged.
            return value;
        }

        void popup_TextChanged(object sender, string e)
        {
            editorService.CloseDropDown();
        }

        public override Boolean GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // No preview box is painted beside the value.
            return false;
        }
    }
}
