/*
 * Lets a property grid edit a string property that holds the path of the player program, through a
 * modal open-file dialog. When the Windows Forms editor service is present, EditValue calls
 * chooseFile; OK gives the chosen path and Cancel keeps the grid's value.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Picks the VMWare Player program that runs the PlayBook simulator.
    /// </summary>
    public class FilePickerTypeEditorVMWare : UITypeEditor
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
                // A null from chooseFile (Cancel) falls back to the incoming value, so the
                // property is left as it was.
                return chooseFile(ref filename) ?? value;
            }
            return null;
        }

        public static string chooseFile(ref string filename)
        {
            OpenFileDialog nameDialog = new OpenFileDialog();
            nameDialog.InitialDirectory = filename;
            // The filter pattern is a whole file name rather than a wildcard, so only files with
            // exactly that name are listed.
            nameDialog.Filter = "vmplayer.exe file|vmplayer.exe";
            nameDialog.CheckFileExists = true;
            nameDialog.Title = "Locate the VMWare Player program (vmplayer.exe)";
            if (nameDialog.ShowDialog() == DialogResult.OK)
            {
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
