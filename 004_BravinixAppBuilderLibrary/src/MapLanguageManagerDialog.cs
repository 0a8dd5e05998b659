/*
 * A modal dialog that edits the set of languages configured in a project. doDialog keeps the
 * project's current language array and calls init, which fills the list of configured languages
 * and the combo of languages not yet added, then shows the form. Add and Delete change the project
 * at once. Cancel puts the kept array reference back, and OK calls cleanupLanguageResources.
 * Import and Export hand a chosen text file to the project, opening the file dialog in the parent
 * folder of the last opened project or in the default project path.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapLanguageManagerDialog : Form
    {
        /// <summary>
        /// Set only by init; every handler reads or changes this project, so init must run before
        /// the form is shown.
        /// </summary>
        mapProject project;

        public MapLanguageManagerDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the combo first and then the list; both read project, so it is assigned first. As
        /// written this always returns true.
        /// </summary>
        bool init(mapProject proj)
        {
            project = proj;

            reloadLangSelector();
            reloadList();

            return true;
        }

        /// <summary>
        /// Lists a langdef for each project language id that FindLangById resolves; ids with no
        /// definition are left out. Delete is disabled because clearing the items drops any
        /// selection.
        /// </summary>
        void reloadList()
        {
            lstLangs.Items.Clear();

            mapProject.langdef ld;

            foreach (string name in project.getLanguageIds())
            {
                ld = mapProject.FindLangById(name);

                if (ld != null)
                {
                    lstLangs.Items.Add(ld);
                }
            }

            btnDeleteSelected.Enabled = false;
        }

        /// <summary>
        /// Restores the language array held before the dialog opened, except that an empty array is
        /// stored as null: an old list of length 0 leaves languages null.
        /// </summary>
        static void reverseLanguangeList(mapProject project, mapLanguageResource[] oldList)
        {
            project.languages = null;

            if (oldList != null && oldList.Length > 0)
            {
                project.languages = oldList;
            }
        }
        public static void doDialog(mapProject project)
        {
            MapLanguageManagerDialog dlg = new MapLanguageManagerDialog();

            // This stays null when the project had no languages, so a Cancel then sets languages
            // back to null.
            mapLanguageResource[] oldLanglist = null;

            if (project.languages != null)
            {
                oldLanglist = project.languages;
            }

            if (!dlg.init(project))
            {
                return;
            }

            DialogResult result = dlg.ShowDialog();

            // Cancel arrives from the Cancel button or from Escape, since the designer makes
            // btnCancel the form's CancelButton.
            if (result == DialogResult.Cancel)
            {
                reverseLanguangeList(project, oldLanglist);
                return;   
            }

            if (result == DialogResult.OK)
            {
                // OK is the only path that calls cleanupLanguageResources; any other result, such
                // as Abort, returns without restoring or cleaning up.
                project.cleanupLanguageResources();
            }

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }


        /// <summary>
        /// Adds the chosen language to the project and removes it from the combo so it cannot be
        /// added twice. Clearing the selection raises SelectedIndexChanged, which disables the Add
        /// button again until another choice is made.
        /// </summary>
        private void btnAddAnother_Click(object sender, EventArgs e)
        {
            if (cmbAvailableLangs.SelectedIndex == -1)
            {
                return;
            }

            string lang = ((mapProject.langdef)cmbAvailableLangs.SelectedItem).id;

            cmbAvailableLangs.Items.RemoveAt(cmbAvailableLangs.SelectedIndex);

            project.AddLanguage(lang);

            cmbAvailableLangs.SelectedIndex = -1;

            reloadList();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            try
            {
                // Starts in the folder above the last opened project; a null or invalid path
                // throws and is ignored, leaving the dialog's default folder.
                if (AppSettings.appSettings.lastProjectOpen != "")
                    saveFileDialog1.InitialDirectory = new DirectoryInfo(AppSettings.appSettings.lastProjectOpen).Parent.FullName;
                else
                    saveFileDialog1.InitialDirectory = AppSettings.getDefaultProjectPath();
            }
            catch (Exception) { }

            saveFileDialog1.Title = "Export Language";
            saveFileDialog1.Filter = "Text files (*.txt)|;*.txt";
            saveFileDialog1.FileName = "";
            // Turned off so that a new file name can be given for the export.
            saveFileDialog1.CheckFileExists = false;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // A failed export is reported in a message box, and the dialog stays open.
                    project.exportLanguageFile(saveFileDialog1.FileName);
                }
                catch (Exception ee)
                {
                    MessageBox.Show("Error processing file " + saveFileDialog1.FileName + " :\nError was " + ee.Message);
                }
            }
        }


        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            // Refused whenever only one language is listed, whatever is selected, or when every
            // listed language is selected, so the project keeps at least one.
            if (lstLangs.Items.Count == 1 || lstLangs.SelectedItems.Count >= lstLangs.Items.Count)
            {
                MessageBox.Show("There  must be at leat one language defined");
                return;
            }

            // The Delete button is enabled only with a selection, but with none the lists are
            // still reloaded.
            if (lstLangs.SelectedItems.Count > 0)
            {
                DialogResult dr = MessageBox.Show("Are you sure you want to delete these language files?", "", MessageBoxButtons.OKCancel);

                if (dr == DialogResult.Cancel)
                {
                    return;
                }

                // Removal goes to the project only; lstLangs is rebuilt afterwards, so its
                // SelectedItems are not altered while the loop runs.
                foreach (mapProject.langdef ld in lstLangs.SelectedItems)
                {   
                    project.removeLanguage(ld.id);
                }
            }

            reloadList();
            // Languages just removed become available again in the combo.
            reloadLangSelector();
        }

        /// <summary>
        /// Puts into the combo every known langdef whose id is not among the project's language
        /// ids. For example, with known en, fr and de and a project holding en, the combo gets de
        /// and fr, shown sorted because Sorted is set.
        /// </summary>
        void reloadLangSelector()
        {
            cmbAvailableLangs.Items.Clear();

            bool found;

            foreach (mapProject.langdef ld in mapProject.getLangDefs())
            {
                found = false;

                foreach (string lang in project.getLanguageIds())
                {
                    if (ld.id == lang)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    cmbAvailableLangs.Items.Add(ld);
                }
            }
        }
        private void btnImport_Click(object sender, EventArgs e)
        {            
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            try
            {
                if (AppSettings.appSettings.lastProjectOpen != "")
                    openFileDialog1.InitialDirectory = new DirectoryInfo(AppSettings.appSettings.lastProjectOpen).Parent.FullName;
                else
                    openFileDialog1.InitialDirectory = AppSettings.getDefaultProjectPath();
            }
            catch (Exception) { }

            openFileDialog1.Title = "Import Language File";
            openFileDialog1.Filter = "Text files (*.txt)|;*.txt";
            openFileDialog1.FileName = "";
            // Import needs an existing file, unlike export.
            openFileDialog1.CheckFileExists = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    project.importLanguageFile(openFileDialog1.FileName);
                }
                catch (Exception ee)
                {
                    MessageBox.Show("Error processing file " + openFileDialog1.FileName + " :\nError was " + ee.Message);
                }
            }
        }

        private void cmbAvailableLangs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Add is possible only while a language is chosen.
            btnAddAnother.Enabled = (cmbAvailableLangs.SelectedIndex != -1);
        }

        /// <summary>
        /// Delete is disabled when any selected item is "en". Otherwise it is enabled for any
        /// selection.
        /// </summary>
        private void lstLangs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ld starts as the first selected item, or null when nothing is selected, and is
            // replaced by any selected item with id "en". For example, selecting fr and en gives
            // en and disables Delete.
            mapProject.langdef ld = ((mapProject.langdef)lstLangs.SelectedItem);

            foreach (mapProject.langdef sel in lstLangs.SelectedItems)
            {
                if (sel.id == "en")
                {
                    ld = sel;
                }
            }

            if (ld != null && ld.id == "en")
            {
                btnDeleteSelected.Enabled = false;
                return;
            }

            btnDeleteSelected.Enabled = lstLangs.SelectedItems.Count > 0;
        }
    }
}
