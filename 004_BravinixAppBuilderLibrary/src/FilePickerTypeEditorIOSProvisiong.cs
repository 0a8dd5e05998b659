/*
 * Lets a property grid edit a string property that holds a provisioning file path, through a modal
 * open-file dialog. When the Windows Forms editor service is present, EditValue calls chooseFile
 * with the current value; OK gives the chosen path and Cancel keeps the old value.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Picks the Apple provisioning file downloaded from the Apple developer portal.
    /// </summary>
    public class FilePickerTypeEditorIOSProvisiong : UITypeEditor
    {
        IWindowsFormsEditorService editorService;

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
            {
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            if (editorService != null)
            {
                string filename = (string)value;
                // On Cancel chooseFile gives null, which ?? turns back into the value the grid
                // passed in.
                return chooseFile(ref filename) ?? value;
            }
            return null;
        }

        public static string chooseFile(ref string filename)
        {
            OpenFileDialog nameDialog = new OpenFileDialog();
            nameDialog.InitialDirectory = filename;
            // Only files ending in .mobileprovision are listed, and CheckFileExists makes the
            // dialog refuse a typed name that does not exist.
            nameDialog.Filter = "*.mobileprovision file|*.mobileprovision";
            nameDialog.CheckFileExists = true;
            nameDialog.Title = "Choose an Apple provisioning file (e.g. iphone_dev.mobileprovision)";
            if (nameDialog.ShowDialog() == DialogResult.OK)
            {
                // The ref parameter receives the chosen path too, so a caller can read it from
                // either the argument or the return value.
                filename = nameDialog.FileName;
                return filename;
            }
            return null;
        }

        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
