/*
 * Opens a modal dialog for editing a property whose value is a string array of resource strings.
 * The dialog gets the current array and the project that owns the edited map object, and the value
 * it reports replaces the original.
 */
using Bravinix.ProjectObjectModel;
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Bravinix.AppBuilder.Library
{
    public class ResourceStringEditor : UITypeEditor
    {
        /// <summary>
        /// Kept between calls: a call without a provider reuses the service found by an earlier
        /// call.
        /// </summary>
        private IWindowsFormsEditorService editorService;

        public override UITypeEditorEditStyle
           GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
       
        public override Object EditValue(
           ITypeDescriptorContext context, IServiceProvider provider,
           Object value)
        {
            // When no editor service can be found, the value is returned unchanged and no dialog
            // is shown.
            if (provider != null)
            {
                editorService =
                   provider.GetService(
                   typeof(IWindowsFormsEditorService))
                   as IWindowsFormsEditorService;
            }
            if (editorService != null)
            {
                ResourceStringEditorDialog popup = new ResourceStringEditorDialog(); 
                // context.Instance must implement IMapPropertyInterface and the incoming value
                // must be a string array, or these casts throw.
                popup.init((string [])value, ((IMapPropertyInterface)context.Instance).GetMapObject().project); 

                editorService.ShowDialog(popup);

                // The dialog's Value is taken whatever way the dialog was closed, so what counts
                // as a cancel is decided inside ResourceStringEditorDialog.
                value = popup.Value;
            }

           
            return value;
        }
        // This event handler runs, when text was changed.
        void popup_TextChanged(object sender, string e)
        {
            // Let's close drop down window!
            editorService.CloseDropDown();
        }
        public override Boolean GetPaintValueSupported(
           ITypeDescriptorContext context)
        {
            return false;
        }

        public UITypeEditorEditStyle GetEditStyle()
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
