/*
 * A modal property-grid editor for a project property: it opens the language manager dialog for
 * the project behind the edited item and hands back null instead of a new value.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Bravinix.Config;

namespace Bravinix.AppBuilder.Library
{
    public class LanguageListEditor : System.Drawing.Design.UITypeEditor
    {
        /// <summary>
        /// Cached from the provider on each EditValue call; if a later call passes a null provider,
        /// the service from the earlier call stays in use.
        /// </summary>
        private System.Windows.Forms.Design.IWindowsFormsEditorService editorService;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
            {
                editorService = provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))
                    as System.Windows.Forms.Design.IWindowsFormsEditorService;
            }

            // The edited instance must be a MapProjectProperty whose map object is a mapProject;
            // the cast throws otherwise.
            mapProject proj = (mapProject)((MapProjectProperty)(context.Instance)).GetMapObject();

            if (editorService != null)
            {
                // The dialog runs only when the host supplied an editor service, and it works
                // directly on proj.
                MapLanguageManagerDialog.doDialog(proj);
            }

            return null;
        }


        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
