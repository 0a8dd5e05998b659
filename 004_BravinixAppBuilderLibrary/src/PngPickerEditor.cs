/*
 * Property-grid editor for image properties stored as Base64 strings. EditValue opens a modal file
 * dialog through chooseIcon and uses the returned Base64 text, or keeps the old value when
 * chooseIcon returns null. chooseIcon starts from the folder saved in AppSettings and saves the
 * chosen folder back. It also enforces a 24-pixel limit on the "Icon Notification" property and
 * asks for confirmation for files over 50 KB. PaintValue decodes the stored string to draw a
 * thumbnail.
 */
using System;

using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using System.Drawing;
using System.ComponentModel;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System.Drawing.Design;

namespace Bravinix.AppBuilder.Library
{
    public class PngPickerEditor : System.Drawing.Design.UITypeEditor
    {
        private static string imageMsg = "Large images are not recommended. Consider reducing image size.  Continue?";
        private static string title = "Confirm Image Selection";

        private static string invalidNotificationIconTitle = "Invalid Icon";
        private static string invalidNotificationIcon = 
@"Notification icons can be no more than 24 pixels in width or height.";

        /// <summary>
        /// Fetched on each EditValue call and used only as a non-null check; the dialog itself is
        /// shown with OpenFileDialog.ShowDialog.
        /// </summary>
        private IWindowsFormsEditorService editorService;

        #region Overrides

        /// <summary>
        /// Indicates whether the UITypeEditor provides a form-based (modal) dialog, 
        /// drop down dialog, or no UI outside of the properties window.
        /// </summary>
        /// <param name="context">An System.ComponentModel.ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <returns>A System.Drawing.Design.UITypeEditorEditStyle value that indicates the style of editor used by EditValue</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Returns the original value when there is no editor service, or when the user cancels or
        /// rejects the image.
        /// </summary>
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            if (provider != null)
            {
                editorService = provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))
                                as System.Windows.Forms.Design.IWindowsFormsEditorService;
            }

            string result = null;
            if (editorService != null)
            {
                string val = (string)value;
                result = chooseIcon(ref val,context);
            }

            if (result != null)
            {
                return result;
            }
            return value;
        }

        public static string chooseIcon(ref string filename, ITypeDescriptorContext context)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            int pathsep = 0;
            string  path = "";

            if (AppSettings.appSettings.imagePath != "")
            {
                ofd.InitialDirectory = AppSettings.appSettings.imagePath;
                // Trims the saved path one folder at a time until an existing directory is found;
                // a path with no backslash left falls back to the appicons folder under the
                // startup path.
                while (!System.IO.Directory.Exists(ofd.InitialDirectory) )
                {
                    pathsep = ofd.InitialDirectory.LastIndexOf("\\");
                    ofd.InitialDirectory = pathsep < 0 ? System.Windows.Forms.Application.StartupPath + "\\appicons" : ofd.InitialDirectory.Substring(0, pathsep);
                    // Example: a path trimmed to four characters, such as a drive followed by one
                    // short folder name, is replaced with the appicons folder.
                    if ( ofd.InitialDirectory.Length == 4)
                    {
                        // reached top, set to path of executible.
                        ofd.InitialDirectory =  System.Windows.Forms.Application.StartupPath + "\\appicons";
                    }
                }
            }
            else
            {
                ofd.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\appicons";
            }

            ofd.Filter = "All Supported (*.jpg; *.jpeg; *.png; *.bmp)|*.jpg;*.jpeg;*.png; *.bmp|JPEG (*.jpg; *.jpeg)|*.jpg;*.jpeg|PNG (*.png)|*.png|Bitmap (*.bmp)|*.bmp";
            ofd.CheckFileExists = true;
            ofd.Title = "Choose Image";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                filename = ofd.FileName;
                pathsep = filename.LastIndexOf("\\");
                path = filename.Substring(0, pathsep);
                AppSettings.appSettings.imagePath = path;
                AppSettings.appSettings.Save();

                // The whole file is read up front; its length drives the size prompt and its bytes
                // become the returned Base64 text.
                byte[] imagedata = File.ReadAllBytes(ofd.FileName);

                // check notification bitmap dims
                if (context != null && context is GridItem)
                {
                    GridItem gi = (GridItem)context;
                    if (gi.Label.Equals("Icon Notification"))
                    {
                        Bitmap bm = new Bitmap(filename);
                        if (bm.Height > 24 || bm.Width > 24)
                        {
                            MessageBox.Show(invalidNotificationIcon, invalidNotificationIconTitle, MessageBoxButtons.OK);
                            return null;
                        }
                    }
                }

                // Files over 51,200 bytes (50 × 1024) need a Yes to be accepted; any other answer
                // returns null.
                if (imagedata.Length > 50 * 1024)
                {
                    if (System.Windows.Forms.MessageBox.Show(imageMsg, title, MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return null;
                    }
                }
                return System.Convert.ToBase64String(imagedata);
            }
            return null;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }


        /// <summary>
        /// Draws nothing for a null or empty value. Any failure to decode or load the image is
        /// swallowed, so the cell stays blank.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs e)
        {
            string val = (string)e.Value;
            try
            {
                if (val == null || val == "")
                {
                    return;
                }
                byte[] imagedata = Convert.FromBase64String(val);
                Image im = Image.FromStream(new MemoryStream(imagedata));
                if (im != null)
                {
                    e.Graphics.DrawImage(im, e.Bounds);
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
