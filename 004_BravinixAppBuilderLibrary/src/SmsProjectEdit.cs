/*
 * A user control that gathers a new project's name, the folder to save it in and an optional icon,
 * and tells its host whether the entry can be accepted. When the folder picker loads, it is filled
 * from the last opened project or from a default path. Each edit of the name raises updateButtons
 * with false when the name is empty or a matching .map file already exists in the folder, and with
 * true otherwise. checkOK is the final gate before accepting: it checks the folder, then the
 * name's characters, then duplicates, and shows a message box for the first check that fails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public partial class SmsProjectEdit : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Hidden from the designer and its serialization; both accessors pass straight through to
        /// the picker's LocalPath, so this control keeps no copy of its own.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string LocalDirectory
        {
            get
            {
                return smsDP_ProjectEditDirectoryPath.LocalPath;
            }
            set
            {
                smsDP_ProjectEditDirectoryPath.LocalPath = value;
            }
        }

        public string ProjectName
        {
            get { return ute_ProjectEditProjectName.Text; }
            set { ute_ProjectEditProjectName.Text = value; }
        }

        public delegate void updateButtonsHandler(bool ok);
        /// <summary>
        /// Backing delegate for updateButtons; each handler added through the event runs when this
        /// file calls t with true (the name may be accepted) or false.
        /// </summary>
        private updateButtonsHandler t;
        public event updateButtonsHandler updateButtons
        {
            // Synchronized locks on this instance while adding or removing, so concurrent
            // subscriptions cannot overwrite each other's delegate combination.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                t += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                t -= value;
            }
        }
        public SmsProjectEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses the parent of the last opened project, e.g. C:\Work\Proj1 gives C:\Work, and
        /// otherwise the default project path; errors such as a root path with no Parent are passed
        /// to ErrorHandler.
        /// </summary>
        private void smsDP_ProjectEditDirectoryPath_Load(object sender, EventArgs e)
        {
            try
            {
                string dir;
                if (AppSettings.appSettings.lastProjectOpen!="")
                {
                    DirectoryInfo temp = new DirectoryInfo(AppSettings.appSettings.lastProjectOpen);
                    dir= temp.Parent.FullName;
                }
                else
                {
                    dir = AppSettings.getDefaultProjectPath();
                }
                smsDP_ProjectEditDirectoryPath.setFolder(dir);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Adds a separator only when one is missing, so "C:\Work" and "C:\Work\" both give
        /// C:\Work\Demo for the name Demo; no .map extension is added.
        /// </summary>
        public string projectPath
        {
            get  {
                string temp = smsDP_ProjectEditDirectoryPath.Text;
                if(!temp.EndsWith(@"\"))
                    temp +=@"\";
                return temp  + ute_ProjectEditProjectName.Text;
            }
        }

        private void ute_ProjectEditProjectName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so that a duplicate message from an earlier name does not stay on
                // screen once the name has changed.
                lblInfo.Text = "";

                if (ute_ProjectEditProjectName.Text == "")
                {
                    t(false);
                    return;
                }
                String temp = smsDP_ProjectEditDirectoryPath.Text;
                if (!temp.EndsWith(@"\"))
                    temp += @"\";
                DirectoryInfo folder = new DirectoryInfo(temp);

                // checkDuplicateProjectname raises updateButtons and sets the red message itself,
                // so returning here leaves the host's buttons disabled.
                if (!checkDuplicateProjectname())
                    return;

                t(true);
            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Rejects names containing any listed character, so "My.App" and "a/b" fail. It then
        /// builds a FileInfo from the full path, whose constructor throws on malformed paths;
        /// whether the file exists is not checked here.
        /// </summary>
        bool checkProjectNameValid()
        {
            if (ute_ProjectEditProjectName.Text.Contains(@"\") ||
                ute_ProjectEditProjectName.Text.Contains(@"/") ||
                ute_ProjectEditProjectName.Text.Contains(@".") ||
                ute_ProjectEditProjectName.Text.Contains(@",") ||
                ute_ProjectEditProjectName.Text.Contains(@"[") ||
                ute_ProjectEditProjectName.Text.Contains(@"]") ||
                ute_ProjectEditProjectName.Text.Contains(@"`") ||
                ute_ProjectEditProjectName.Text.Contains(@"~") ||
                ute_ProjectEditProjectName.Text.Contains(@":") ||
                ute_ProjectEditProjectName.Text.Contains(@";") ||
                ute_ProjectEditProjectName.Text.Contains(@"{") ||
                ute_ProjectEditProjectName.Text.Contains(@"}") ||
                ute_ProjectEditProjectName.Text.Contains(@"<") ||
                ute_ProjectEditProjectName.Text.Contains(@">") ||
                ute_ProjectEditProjectName.Text.Contains(@"?") ||
                ute_ProjectEditProjectName.Text.Contains(@"|") ||
                ute_ProjectEditProjectName.Text.Contains(@"=") ||
                ute_ProjectEditProjectName.Text.Contains(@"+") ||
                ute_ProjectEditProjectName.Text.Contains(@"(") ||
                ute_ProjectEditProjectName.Text.Contains(@")"))
                return false;
            String temp = smsDP_ProjectEditDirectoryPath.Text;
            if (!temp.EndsWith(@"\"))
                temp += @"\";
            String projPath = temp + ute_ProjectEditProjectName.Text;
            try
            {
                FileInfo fi = new FileInfo(projPath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Looks for &lt;folder&gt;\&lt;name&gt;.map, e.g. C:\Work\Demo.map. It raises
        /// updateButtons on every call with the result, so calling it from checkOK also updates
        /// subscribers.
        /// </summary>
        bool checkDuplicateProjectname()
        {
            String temp = smsDP_ProjectEditDirectoryPath.Text;
            if (!temp.EndsWith(@"\"))
                temp += @"\";
            DirectoryInfo folder = new DirectoryInfo(temp);
            if (File.Exists(temp + ute_ProjectEditProjectName.Text + ".map"))
            {
                t(false);
                lblInfo.Text = "The file " + ute_ProjectEditProjectName.Text + ".map already exists";
                return false;
            }
            t(true);
            return true;
        }
        /// <summary>
        /// Returns true only when all three checks pass. The folder check runs before the name
        /// checks, so a directory the user agrees to create stays in place even if the name is then
        /// rejected.
        /// </summary>
        public bool checkOK()
        {
            string d = smsDP_ProjectEditDirectoryPath.Text;
            DirectoryInfo folder = new DirectoryInfo(d);
            if(!Directory.Exists(folder.FullName))
            {
                DialogResult res = MessageBox.Show("This folder does not exist, do you want to create it?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (res == DialogResult.Yes)
                {
                    try
                    {
                        Directory.CreateDirectory(d);
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show("Unable to create directory " + exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else
                    return false;
            }
            if (!checkProjectNameValid())
            {
                MessageBox.Show("Project name is invalid!", "", MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return false;
            }
            if (!checkDuplicateProjectname())
            {
                MessageBox.Show("This project already exists", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        public void init()
        {
            // Puts the caret in the name box so the user can type a name right away.
            ute_ProjectEditProjectName.Focus();
        }

        private void txtIconUrl_Click(object sender, EventArgs e)
        {
            try
            {
                // Selects all only while the text is empty; any text already entered keeps its
                // caret position.
                if (txtIconUrl.Text == "")
                    txtIconUrl.SelectAll();
            }
            catch (Exception exc)
            {
                ErrorHandler.handleError(exc);
            }
        }

        /// <summary>
        /// Holds the string returned by PngPickerEditor.chooseIcon and is overwritten on every
        /// Choose click, including when no file is picked.
        /// </summary>
        private String base64Icon;
        private void btnIcon_Click(object sender, EventArgs e)
        {
            try
            {
                String path = null;
                // path starts as null and is set through ref, so the box and the preview are only
                // updated when the chooser returns a path.
                base64Icon = PngPickerEditor.chooseIcon(ref path, null);
                if (path != null)
                {
                    txtIconUrl.Text = path;
                    // CenterImage shows the picture at its natural size in the 32x32 box, so
                    // images larger than that are cropped at the edges; errors loading the file go
                    // to ErrorHandler.
                    iconPic.SizeMode = PictureBoxSizeMode.CenterImage;
                    iconPic.Image = Image.FromFile(path);
                }
            }
            catch (Exception exc)
            {
                ErrorHandler.handleError(exc);
            }
        }
    }
}
