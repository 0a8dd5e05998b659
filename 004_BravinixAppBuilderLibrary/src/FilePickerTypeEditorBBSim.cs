/*
 * Property-grid editor for a simulator path. It asks the user for a .bat file, then scans that
 * file for the first line that starts with "fledge.exe". The value it returns is the .bat file's
 * directory joined to that whole line. If the user cancels the dialog, or no editor service is
 * available, the current value comes back unchanged.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using System.IO;
    using Bravinix.ProjectObjectModel;


    
    public class FilePickerTypeEditorBBSim : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Indicates that this editor can display a Form-based interface.
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // Uses the IServiceProvider to get the IWindowsFormsEditorService.
            if (provider != null)
            {
                // The service is kept in a field, so a later call with a null provider reuses the
                // one found earlier.
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            // Starts as the old value (or "" when there is none), so every path that does not
            // replace it returns what was there before.
            string fpath = (value == null) ? "" : value.ToString();
            if (editorService != null)
            {
                string file = (string)value;
                // On OK, both file and myfile hold the chosen path. On cancel, file keeps the old
                // value and myfile is null.
                string myfile = chooseFile(ref file);

                if (myfile != null)
                {
                    string[] lines = File.ReadAllLines(file);
                    for (int i = 0; lines != null && i < lines.Length; i++)
                    {
                        // Only the first matching line is used. The prefix check is case-sensitive
                        // and skips lines with leading spaces.
                        if (lines[i].StartsWith("fledge.exe"))
                        {
                            FileInfo f2 = new FileInfo(myfile);
                            // The line is appended whole, arguments included. For example,
                            // choosing C:\sim\8800.bat with the line "fledge.exe /x" yields
                            // "C:\sim\fledge.exe /x".
                            fpath = f2.Directory + @"\" + lines[i];
                            break;
                        }
                    }
                    // This only fires when no line matched and the old value was also empty.
                    // Otherwise an unmatched file silently keeps the old value.
                    if (fpath == "")
                    {
                        MessageBox.Show("Path to simulator not found: please select the simulator .bat file, e.g 8800.bat");
                    }
                }
            }
            return fpath;
        }

        /// <summary>
        /// The ref argument serves as the dialog's starting folder. It is overwritten only when the
        /// user confirms a file that exists. On confirm the chosen path is returned; on cancel the
        /// result is null.
        /// </summary>
        public static string chooseFile(ref string filename)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.InitialDirectory = filename;

            openFileDialog1.Filter = "*.bat file|*.bat";
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.Title = "Choose a Simulator file (e.g. 8800.bat)";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                filename = openFileDialog1.FileName;
                return filename;
            }
            else
            {
                return null;
            }
        }

        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            // No preview thumbnail is painted beside the value.
            return false;
        }
    }
}
