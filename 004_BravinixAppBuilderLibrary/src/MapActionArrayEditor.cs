namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using Bravinix.ProjectObjectModel;

    /// <summary>
    /// Property-grid editor for mapAction arrays: the actions are edited in ActionArrayEditDialog,
    /// under the map object that owns the property.
    /// </summary>
    public class MapActionArrayEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// OK returns the dialog's list; Cancel returns the value the grid passed in.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (editorService != null)
            {
                mapObject parent = ((IMapPropertyInterface)context.Instance).GetMapObject();
                ActionArrayEditDialog dlg = new ActionArrayEditDialog();
                dlg.init((mapAction[])value, parent, context.PropertyDescriptor.DisplayName);
                if (editorService.ShowDialog(dlg) == DialogResult.OK)
                    return dlg.getActions();
            }
            return value;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
