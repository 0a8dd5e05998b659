/*
 * Supplies a property-grid editor that opens a file dialog limited to android.bat and stores the
 * folder holding the chosen file. EditValue looks up the grid's editor service and calls
 * chooseFile with the current value as the starting directory. It then trims the file name from
 * the result before handing it back.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Bravinix.AppBuilder.Library
{
    public class FilePickerTypeEditorAndroid : UITypeEditor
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
                string set_value = chooseFile(ref filename);

                if(set_value != null)
                {
                    // Cuts everything from the last backslash onward, so a chosen
                    // C:\sdk\tools\android.bat becomes C:\sdk\tools. The property therefore holds
                    // a directory, which the next edit uses as the dialog's initial directory.
                    if (set_value.EndsWith(".bat"))
                        set_value = set_value.Substring(0, set_value.LastIndexOf("\\"));
                    return set_value;
                }
            }
            // Returns the old value when there is no editor service or the user cancels, so the
            // grid keeps it.
            return value;
        }

        /// <summary>
        /// Returns the chosen full path and also writes it into filename. On cancel it returns null
        /// and leaves filename untouched. CheckFileExists stops the dialog from accepting a name
        /// that does not exist.
        /// </summary>
        public static string chooseFile(ref string filename)
        {
            OpenFileDialog nameDialog;
            nameDialog = new OpenFileDialog();
            nameDialog.InitialDirectory = filename;
            nameDialog.Filter = "android.bat file|android.bat";
            nameDialog.CheckFileExists = true;
            nameDialog.Title = "Locate the android.bat file (in Android SDK Tools folder";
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
