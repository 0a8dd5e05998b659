/*
 * Property-grid editor that lets the user pick a .p12 certificate file in a modal open-file
 * dialog. EditValue looks up the editor service, then passes the current value to chooseFile.
 * chooseFile shows the dialog and overwrites its ref argument only on OK. EditValue returns that
 * argument, so the old value survives a cancel.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System;
using System.Windows.Forms.Design;
using Bravinix.ProjectObjectModel;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    public class FilePickerTypeEditorIOSCer : UITypeEditor
    {
        #region Attributes
        /// <summary>
        /// The service is kept between calls: if a later call has a null provider, the service
        /// found earlier is still used.
        /// </summary>
        private IWindowsFormsEditorService editorService;
        #endregion

        #region Public Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {

            return UITypeEditorEditStyle.Modal;

        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            if (provider != null)
            {
                // Find IWindowsFormsEditorService
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            if (editorService != null)
            {
                // A non-string value throws InvalidCastException here. A null value passes through
                // to the dialog.
                string filename = (string)value;

                // filename keeps the old value when the dialog is cancelled.
                chooseFile(ref filename);
                return filename;

            }
            // Without an editor service, the edit yields null.
            return null;
        }

        #endregion

        public static string chooseFile(ref string filename)
        {
            OpenFileDialog open_file_dialog = new OpenFileDialog();
            open_file_dialog.InitialDirectory = filename;
            open_file_dialog.Filter = "*.p12 file|*.p12";
            open_file_dialog.CheckFileExists = true;
            open_file_dialog.Title = "Choose a Certificate file (e.g. iphone_dev.p12)";

            if (open_file_dialog.ShowDialog() == DialogResult.OK)
            {
                filename = open_file_dialog.FileName;

                return filename;
            }
            return null;
        }

        #region PaintValueSupported

        /// <summary>
        /// No preview is painted beside the value in the grid.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
        #endregion

        #region Constructors

        #endregion

    }
}
