/*
 * Lets a property grid edit a string property that holds a folder path, through a modal folder
 * browser. EditValue asks the provider for the Windows Forms editor service and shows the browser
 * through chooseFile only when that service is found; a cancelled browser keeps the grid's old
 * value.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Picks the BlackBerry MDS folder (the folder that holds run.bat).
    /// </summary>
    public class FilePickerTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Kept from the last EditValue call and only tested for presence; the browser is shown on
        /// its own, not through this service.
        /// </summary>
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
                string path = (string)value;
                // chooseFile returns null on Cancel, so ?? hands the grid its old value back
                // unchanged.
                return chooseFile(ref path) ?? value;
            }
            return null;
        }

        public static string chooseFile(ref string path)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.SelectedPath = path;
            folderDialog.Description = "Locate the BlackBerry MDS folder (it holds run.bat)";
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                path = folderDialog.SelectedPath;
                return path;
            }
            return null;
        }

        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
