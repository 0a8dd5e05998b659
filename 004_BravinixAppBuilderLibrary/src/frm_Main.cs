/*
 * Main designer window: it holds the open project, swaps the start page and the project navigator
 * inside pnlMain, and routes every menu and toolbar command to load, create, save, publish or
 * simulate that project. Assigning the Project property is the single point that wires the
 * dirty-state handler, updates the title and enables or disables the project-only commands. Shared
 * state lives in m_project (mirrored into projectNavigator.Project), the static theMainForm and
 * AppSettings.appSettings. Calls must run in order: the public constructor builds the navigator
 * and fills the device combo, then Load checks the license, builds the start page and only then
 * opens any file passed on the command line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Reflection;
using System.IO;

using Bravinix.ProjectObjectModel;
using Bravinix.AppBuilder.Library;
using System.Runtime.InteropServices;
using Bravinix.Utils;

using System.Drawing.Drawing2D;
using Bravinix.DBMetadata;
using Bravinix.Config;
using System.Diagnostics;

namespace Bravinix.AppBuilder.Library
{
    public partial class frm_Main : Form
    {
        /// <summary>
        /// Backing field for Project; assign through the property so the dirty handler and command
        /// states stay in step with it.
        /// </summary>
        private mapProject m_project = null;
        /// <summary>
        /// Set by both constructors, so it refers to the most recently constructed form; the static
        /// UsageDataCollector and the licensing and usage handlers reach the menu through it.
        /// </summary>
        public static frm_Main theMainForm;

        /// <summary>
        /// Created in Load after the license check, not in the constructor, so every method that
        /// calls addRecent or removeRecent needs Load to have run first.
        /// </summary>
        MapStartPageControl startPage;
        /// <summary>
        /// Created in the public constructor but added to pnlMain only by showEditor; the Project
        /// setter keeps its Project equal to m_project.
        /// </summary>
        ProjectNavigator projectNavigator;
        /// <summary>
        /// Holds the last wizard shown by NewMapProject; it is replaced each time a new project is
        /// started.
        /// </summary>
        public NewProjectWizard frm_ProjectWizard;

        /// <summary>
        /// First command-line argument, opened at the end of Load once startPage exists; null when
        /// no arguments were given.
        /// </summary>
        private string startFile;

        /// <summary>
        /// Last wizard opened through the Publish choice of tsb_Publish_Click.
        /// </summary>
        public PublishWizard PublishWizard;

        /// <summary>
        /// Builds the toolbar caption as name plus file in brackets, for example name "Orders" and
        /// localFile "orders.map" give "Orders (orders.map)". Both references point to the same
        /// project once the setter has run.
        /// </summary>
        private void setProjectTabText()
        {
            tsb_Project.Text = projectNavigator.Project.name + " (" + Project.localFile + ")";
        }

        public mapProject Project
        {
            get
            {
                return m_project;
            }
            set
            {
                // Unhook the outgoing project first, so that a closed project can no longer
                // rewrite the title or the Save buttons.
                if (m_project != null)
                {
                    m_project.DirtyChanged -= new mapProject.DirtyChangedHandler(Project_DirtyChanged);
                }

                m_project = value;
                // Must come before Project_DirtyChanged below, which reads the name from
                // projectNavigator.Project rather than from m_project.
                projectNavigator.Project = m_project;

                bool projectValid = (m_project != null);

                // Set caption and track changes..
                if (m_project != null)
                {
                    m_project.DirtyChanged += new mapProject.DirtyChangedHandler(Project_DirtyChanged);
                    // Then a false dirty call sets the title without the star and disables Save
                    // and the toolbar Save button.
                    m_project.setParentReferences();
                    Project_DirtyChanged(false);
                }
                else
                {
                    // With no project the caption falls back to the bare product name.
                    this.Text = WhiteLabel.productName;
                }

                // Every project-only command below follows projectValid, so closing (value null)
                // turns them all off and opening turns them on.
                toolStripBtnReloadMetadata.Enabled = projectValid;


                //save
                saveAsToolStripMenuItem.Enabled = projectValid;

                //close
                closeToolStripMenuItem.Enabled = projectValid;

                //save disabled
                tsmi_FileSaveProject.Enabled = !projectValid;
                // For a non-null project this repeats the disabled state that
                // Project_DirtyChanged(false) just set; for null both Save entries end up enabled,
                // and clicking them then reports that no valid project is open.
                tsb_MainSaveProject.Enabled = !projectValid;


                //project
                tsb_Project.Enabled = projectValid;
                // Checking Project and unchecking Start Page mirrors which view is meant to show;
                // the panel content itself is swapped elsewhere, by showEditor or by the
                // start-page handlers.
                tsb_Project.Checked = projectValid;

                //start page
                tsb_StartPage.Checked = !projectValid;

                //publish wizard
                tsb_Publish.Enabled = projectValid;
                // Both publish entry points, the combo box and the button, are routed to
                // tsb_Publish_Click.
                tsb_PublishButton.Enabled = projectValid;

                //buildarchive
                toolStripMenuItem1.Enabled = projectValid;


                //debugger
                scriptDebuggerToolStripMenuItem.Enabled = projectValid;
                // The server log and admin links build their URL from the open project's deploy
                // settings, so they only make sense with a project.
                publishServerLogsToolStripMenuItem.Enabled = projectValid;
                publishServerAdminToolStripMenuItem.Enabled = projectValid;

                toolStripSimulator.Enabled = projectValid;
            }
        }
        
        /// <summary>
        /// Forwards to the navigator only when it exists; the private constructor never creates
        /// one.
        /// </summary>
        public void NewLoadProjectIntoForm(mapProject project)
        {
            // Passes the form's m_project to the navigator.
            if (projectNavigator != null)
            {
                projectNavigator.NewLoadProjectIntoForm(m_project);
            }
        }

        /// <summary>
        /// Sets only theMainForm and the designer controls; projectNavigator, the device combo
        /// items and startFile stay unset.
        /// </summary>
        private frm_Main()
        {
            theMainForm = this;
            InitializeComponent();
        }

        public frm_Main(string[] args)
        {
            theMainForm = this;
            // Only the first argument is used; any further ones are ignored.
            if(args!=null && args.Length>0)
            {
                startFile = args[0];
            }
            
            InitializeComponent();

            //setup ProjectNavigator
            projectNavigator = new ProjectNavigator();
            // The navigator is sized to fill the panel now, but it is not added to pnlMain until
            // showEditor runs.
            projectNavigator.Visible = true;
            projectNavigator.Dock = DockStyle.Fill;

            // Start out with neither view treated as the project view; the designer already checks
            // Start Page.
            tsb_Project.Checked = false;

            // can't use 800x600 because device skins are 416x693
            resolutionCheck();

            // append device skins to dropdown list
            foreach (string skin in AppSettingsProperties.deviceTypeNames)
            {
                // Items are added in the order of deviceTypeNames, and
                // toolStripComboBox1_SelectedIndexChanged casts the selected index straight to the
                // deviceTypes enum, so the two lists must keep the same order.
                toolStripComboBox1.Items.Add(skin);
            }
            // select last used device skin from app settings
            try
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which applies and stores the
                // skin only when the navigator already has an edit panel. A stored id outside the
                // list throws and falls through to the catch below.
                toolStripComboBox1.SelectedIndex = AppSettings.appSettings.deviceSkinId;
            }
            catch (Exception)
            {
                // Fall back to the first skin when the stored id cannot be selected.
                toolStripComboBox1.SelectedIndex = 0;
            }

            //register events to track keyboard use
            KeyPress += new KeyPressEventHandler(frm_MainSMSAppBuilder_KeyPress);
            // Both keyboard handlers are empty, so these registrations leave key handling
            // unchanged.
            KeyDown += new KeyEventHandler(frm_MainSMSAppBuilder_KeyDown);

            //full friendly name for online help
            onlineHelpToolStripMenuItem.Text = Bravinix.Utils.WhiteLabel.productName + " Online";
        }
        
        /// <summary>
        /// Looks up a manifest resource named assemblyName + "." + fileName, for example assembly
        /// "Foo" and file "a.png" give "Foo.a.png". Any failure, including a failed assembly load
        /// or a missing resource, returns null instead of throwing.
        /// </summary>
        static public Stream GetEmbeddedFile(string assemblyName, string fileName)
        {
            try
            {
                Assembly assembly = Assembly.Load(assemblyName);
                Stream resourceFile = assembly.GetManifestResourceStream(assemblyName + "." + fileName);
                if (resourceFile == null)
                {
                    // Thrown only to reach the catch below, which turns it into a null return.
                    throw new Exception ("Could not locate embedded resource '" + fileName + "' in assembly '" + assemblyName + "'");
                }
                return resourceFile;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Attached in the constructor; it does nothing with the key.
        /// </summary>
        private void frm_MainSMSAppBuilder_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void frm_MainSMSAppBuilder_KeyPress(object sender, KeyPressEventArgs e)
        {
        }
        
        /// <summary>
        /// Puts the navigator in pnlMain in place of the start page. Removing a control the panel
        /// does not hold is a no-op, so this can be called from either view.
        /// </summary>
        internal void showEditor()
        {
            // Leaves the toolbar check marks alone; callers such as tsb_Project_Click set them.
            pnlMain.Controls.Remove(startPage);
            pnlMain.Controls.Add(projectNavigator);
            pnlMain.PerformLayout();
        }

        private void tsb_MainNewProject_Click(object sender, EventArgs e)
        {
            NewMapProject_Click(sender, e);
        }

        /// <summary>
        /// Opens a project file and makes it the current project, returning true only after it has
        /// been loaded and shown. A missing file, an unsaved-changes prompt that is cancelled or
        /// whose save fails, a null load or a license refusal each return false and leave the
        /// current project as it was.
        /// </summary>
        public bool OpenMapProjectFile(string path)
        {
            bool fileExists = File.Exists(path);
            // Built before the existence test, but the result is never read.
            FileInfo fi = new FileInfo(path);

            if (!fileExists)
            {
                MessageBox.Show("This project cannot be found:\r\n" + path);

                // A missing file is also dropped from the last-opened setting and from the recent
                // list, so it is not offered again.
                if (path == AppSettings.appSettings.lastProjectOpen)
                {
                    AppSettings.appSettings.lastProjectOpen = "";
                }

                startPage.removeRecent(path);

                return false;
            }
            
            try
            {
                // Asks about saving the current project before replacing it; Cancel or a failed
                // save keeps the current project open.
                if (!checkProjectUnsaved())
                {
                    return false;
                }

                bool isCompressed = false;
                // isCompressed is passed by ref, but the value it comes back with is not used in
                // this method.
                mapProject project = mapProject.loadFromFile(path, ref isCompressed);
                if (project == null)
                {
                    MessageBox.Show("Unable to load Project from '" + path + "'!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                // check license expiration
                string errorMessage = "";
                // Checks the license stored in the project against the current activation;
                // errorMessage receives the reason for a refusal.
                if (!LicenseActivation.curLicense.checkOkToOpen(project.license, ref errorMessage))
                {
                    MessageBox.Show("Warning: " + errorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                // Assigning the property here is what enables the project commands and hooks
                // DirtyChanged.
                Project = project;
            }
            catch(System.InvalidOperationException e)
            {
                // Only InvalidOperationException is handled here; any other exception from loading
                // goes to the caller.
                bool selected = false;
                if (e.InnerException != null)
                {
                    if (e.InnerException.Message.Contains("was not expected"))
                         selected = true;
                }
                // The inner exception's message is appended directly after the outer one, with no
                // separator.
                string exceptionMsg = "Error loading document: "+ e.Message;
                if(e.InnerException!=null)
                    exceptionMsg += e.InnerException.Message;

                MessageBox.Show ("Error loading document: "+ exceptionMsg);

                return false;
            }
            
            // reset dirty after load
            m_project.dirty = false;


            // Lines after the try run only on success, because every failure branch above returns
            // false.
            AppSettings.appSettings.lastProjectOpen = path;

            // The tab caption, the recent list and the last-opened setting are all updated with
            // the path that was actually loaded.
            setProjectTabText();
            
            //usability feature sync with mru list
            startPage.addRecent(path);
            startPage.saveRecentProjects();

            //load the project's navigator
            try
            {
                // A navigator failure is reported but does not stop the open: the editor is still
                // shown and true is still returned.
                projectNavigator.NewLoadProjectIntoForm(this.Project);
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to load Project from '" + path + "'", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            showEditor();

            // display metadata
            IMapTreeNodeInterface myMapProject = new MapProjectTreeNode(this.Project);
            // The tree node is built here so that handleMouseDown can select it at the end.
            Infragistics.Win.UltraWinTree.UltraTreeNode headerNode = myMapProject.GetTreeNode();

            // The wait icon stays on the Reload button until metadata_CompletedMainThread clears
            // it; the button itself is already enabled by the Project setter.
            toolStripBtnReloadMetadata.Image = Pictures.wait16trans;
            // updateStatus and metadata_Completed are the two callbacks; both marshal to the
            // form's own thread with Invoke.
            Project.loadDbMetaData(new mapProject.ProgressUpdater(updateStatus), new mapProject.MetaDataCompleted(metadata_Completed));

            //expand active project
            projectNavigator.updateNode(false);

            // this will make sure the metadata node is the active selected node in the sidebar
            projectNavigator.handleMouseDown(headerNode);

            return true;
        }
        
        /// <summary>
        /// Progress callback for loadDbMetaData. Invoke runs the update on the thread that owns the
        /// form and blocks until it finishes, so the status bar is touched from that thread
        /// whichever thread calls this.
        /// </summary>
        private void updateStatus(string x)
        {
            mapProject.ProgressUpdater dlgt = new mapProject.ProgressUpdater(updateStatusMainThread);
            Invoke(dlgt, new object[] { x });
        }

        private void updateStatusMainThread(string x)
        {
            // Panels[0] is the first status panel, the one set 600 pixels wide in
            // InitializeComponent.
            usb_MainStatusBar.Panels[0].Text = x;
        }

        /// <summary>
        /// Completion callback for loadDbMetaData, marshalled to the form thread in the same way as
        /// updateStatus.
        /// </summary>
        private void metadata_Completed()
        {
            mapProject.MetaDataCompleted dlgt = new mapProject.MetaDataCompleted(metadata_CompletedMainThread);
            Invoke(dlgt, new object[] { });
        }

        private void metadata_CompletedMainThread()
        {
            // Clears the wait icon set before the load and enables the button again, which the
            // reload handler disabled.
            toolStripBtnReloadMetadata.Image = null;
            toolStripBtnReloadMetadata.Enabled = true;
        }

        /// <summary>
        /// Saves the current project in place; the Save menu item and the toolbar Save button both
        /// land here, and tsb_Publish_Click calls it before publishing.
        /// </summary>
        private void tsb_MainSaveProject_Click(object sender, EventArgs e)
        {
            try
            {
                if (ProjectIsValid())
                {
                    try
                    {
                        // get existing edit panel
                        MapEditPanel epanel = projectNavigator.getExistingMapEditPanel();
                        if (epanel != null)
                        {
                            // The edit panel's layout is suspended during the save and laid out
                            // again afterwards.
                            epanel.SuspendLayoutFlag = true;
                        }
                        if (!projectNavigator.Project.save(false))
                        {
                            // When save(false) reports failure, the Save As dialog is offered
                            // instead.
                            saveAsToolStripMenuItem_Click(null, null);
                        }
                        if (epanel != null)
                        {
                            epanel.SuspendLayoutFlag = false;
                            epanel.layout();
                        }
                        // The path is added to the recent list even when the user cancelled that
                        // Save As.
                        startPage.addRecent(projectNavigator.Project.localPath);
                    }
                    catch (Exception ex)
                    {
                        // Save errors are shown in a message box; the outer catch handles only
                        // errors outside this block.
                        MessageBox.Show("Unable to save DragonRAD Project" + Environment.NewLine + Environment.NewLine + ex.Message, "Save Project", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("No valid project is open", "Save Project", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// True whenever the navigator holds any project.
        /// </summary>
        private bool ProjectIsValid()
        {
            bool isValid = false;

            if (projectNavigator.Project != null)
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Handles the Publish button, the Publish Wizard menu item and the combo box's
        /// SelectedIndexChanged, so choosing a combo entry starts a publish at once.
        /// </summary>
        private void tsb_Publish_Click(object sender, EventArgs e)
        {
            try
            {
                // An expired license runs the activation check and stops; nothing is saved or
                // published.
                if (LicenseActivation.isExpired())
                {//check to see if license is expired
                    LicenseActivation.checkActivation();
                    return;
                }
                
                //check to see that the project is an loaded
                if (projectNavigator.Project != null)
                {
                    //ensure that the project is saved
                    tsb_MainSaveProject_Click(null, null);
                    // With no combo entry selected, the project is saved but nothing is published.
                    if (this.tsb_Publish.SelectedItem != null)
                    {
                        // The chosen index is stored in the settings.
                        AppSettings.appSettings.publishPos = this.tsb_Publish.SelectedIndex;
                        // The choice is matched on the item text, so the strings here must match
                        // the items added to tsb_Publish in InitializeComponent.
                        if (this.tsb_Publish.SelectedItem.Equals("Publish"))
                        {
                            this.PublishWizard = new PublishWizard(projectNavigator.Project);
                            this.PublishWizard.ShowDialog();
                        }
                        else if (this.tsb_Publish.SelectedItem.Equals("Quick Publish"))
                        {
                            // Quick Publish skips the wizard and publishes straight to the
                            // project's selectedDeploy.
                            PublishMethods publishMethods = new PublishMethods(null, null, m_project, m_project.selectedDeploy, 
                                true, this.ParentForm, null);
                            publishMethods.CompletePublish(null, null);
                        }
                    }

                }
                else
                {
                    MessageBox.Show("No project is open");
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        /// <summary>
        /// Get the short name of a given file path
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        private String GetAppName(String fullPath)
        {
            // Returns "none" for a null path, otherwise the folder after the last "Applications"
            // segment.
            String appName = "none";
            int indexPos = -1;
            int indexPos2 = -1;
            int finalLength = -1;

            if (fullPath != null)
            {
                indexPos = fullPath.LastIndexOf("Applications");
                // Searches for the next backslash starting one character into the name. For
                // "D:\Applications\Demo\x.map", indexPos is 3, the name starts at 16, the
                // backslash is found at 20, finalLength is 20 - 16 = 4, and "Demo" is returned.
                indexPos2 = fullPath.IndexOf("\\", indexPos + "Applications\\".Length + 1);

                if (indexPos2 > indexPos + "Applications\\".Length + 1)
                {
                    finalLength = indexPos2 - (indexPos + "Applications\\".Length + 0);
                    appName = fullPath.Substring(indexPos + "Applications".Length + 1, finalLength);
                }
                else
                {
                    // With no later backslash, everything after "Applications\" is returned.
                    appName = fullPath.Substring(indexPos + "Applications".Length + 1);
                }
            }

            return appName;
        }

        /// <summary>
        /// Shows an Open dialog and hands the chosen file to OpenMapProjectFile; a cancelled dialog
        /// does nothing.
        /// </summary>
        public void OpenMapProject_Click()
        {
            try
            {
                OpenFileDialog open = new OpenFileDialog();

                try
                {
                    if (AppSettings.appSettings.lastProjectOpen != "")
                    {
                        // Starts in the folder that holds the last opened project; DirectoryInfo
                        // accepts the file path here, and Parent yields that file's folder.
                        open.InitialDirectory = new DirectoryInfo(AppSettings.appSettings.lastProjectOpen).Parent.FullName;
                    }
                    else
                    {
                        // With no last project, it starts in the default project folder.
                        open.InitialDirectory = AppSettings.getDefaultProjectPath();
                    }
                }
                catch (Exception)
                { }

                // A failed folder lookup is ignored above, so the dialog then opens in its default
                // folder.
                open.Title = "Open Project";
                open.Filter = "Project files (*.map, *.xml)|*.map;*.xml|All files|*.*";
                open.FileName = "";
                open.CheckFileExists = true;

                if (open.ShowDialog() == DialogResult.OK)
                {
                    OpenMapProjectFile(open.FileName);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Same flow as OpenMapProject_Click, but rooted at the examples folder.
        /// </summary>
        private void openExampleProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog open = new OpenFileDialog();

                try
                {
                    open.InitialDirectory = AppSettings.getDefaultExamplesPath();
                }
                catch (Exception)
                { }

                // If the examples path lookup threw, InitialDirectory keeps its empty default,
                // Directory.Exists returns false, and the not-installed message appears.
                if (!Directory.Exists(open.InitialDirectory))
                {
                    MessageBox.Show("Examples are not installed");
                    return;
                }

                open.Title = "Open Example Project";
                open.Filter = "Project files (*.map)|*.map;|All files|*.*";
                open.FileName = "";
                open.CheckFileExists = true;

                if (open.ShowDialog() == DialogResult.OK)
                {
                    OpenMapProjectFile(open.FileName);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Handler for the project's DirtyChanged event and called directly by the Project setter.
        /// With name "Orders" and dirty true the title becomes the product name, " - Orders", then
        /// " *".
        /// </summary>
        void Project_DirtyChanged(bool dirty)
        {
            this.Text = WhiteLabel.productName + " - " + projectNavigator.Project.name + (dirty ? " *" : "");
			// Save is available only while there are unsaved changes.
			tsmi_FileSaveProject.Enabled = dirty;
			tsb_MainSaveProject.Enabled = dirty;
        }

        /// <summary>
        /// Event-shaped wrapper so that the toolbar button and the menu items can all share
        /// NewMapProject.
        /// </summary>
        internal void NewMapProject_Click(object sender, EventArgs e)
        {
            NewMapProject();
        }
        
        /// <summary>
        /// Creates an empty project, lets the wizard fill it in, and on OK makes it current, saves
        /// it once and shows the editor. Cancelling the wizard or the unsaved-changes prompt leaves
        /// the current project untouched.
        /// </summary>
        internal void NewMapProject()
        {
            try
            {
                if (!checkProjectUnsaved())
                {
                    return;
                }

                mapProject newMapProject = new mapProject();
                // New projects are stamped with schema version "3.2".
                newMapProject.xsdversion = "3.2";
                
                this.frm_ProjectWizard = new NewProjectWizard(newMapProject);
                if (this.frm_ProjectWizard.ShowDialog() == DialogResult.OK)
                {
                    // The project is made current before its localPath is read; that path is
                    // expected to come from the wizard.
                    Project = newMapProject;

                    AppSettings.appSettings.lastProjectOpen = Project.localPath;

                    //usability feature sync with mru list
                    startPage.addRecent(Project.localPath);
                    startPage.saveRecentProjects();

                    projectNavigator.NewLoadProjectIntoForm(Project);
                    // Written to disk right after the wizard, before the editor is shown.
                    projectNavigator.Project.save(false);
                    showEditor();

                    //set dirty so that it asks to save if wants to close
                    Project.dirty = true;

                }

            }
            catch (Exception ex)
            {
                // Any failure in creating, loading or saving the new project is passed to
                // ErrorHandler.
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// This function checks to see if the project has unsaved changes and
        /// prompts user to save data
        /// </summary>
        /// <returns></returns>
        private bool checkProjectUnsaved()
        {
            // Returns true when no project is open, when it is not dirty, when the user answers
            // No, or when Yes is answered and the save succeeds. It returns false on Cancel or on
            // a failed save, and callers treat false as stop.
            if (Project != null)
            {
                if (Project.dirty)
                {
                    DialogResult result = MessageBox.Show("Your project has unsaved changes, do you want to save them?", WhiteLabel.productName, MessageBoxButtons.YesNoCancel);
                    // Answering No keeps the dirty flag set, so the next call asks again.
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (!Project.save(false))
                        {
                            return false;
                        }
                    }
                    else if (result == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Opens the settings dialog modally.
        /// </summary>
        private void tsmi_OptionsPreferences_Click(object sender, EventArgs e)
        {
            try
            {
                frmPreferences preferences = new frmPreferences();
                preferences.ShowDialog(); 
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Switches the panel back to the start page without closing the project, so
        /// tsb_Project_Click can return to it.
        /// </summary>
        private void tsb_StartPage_Click(object sender, EventArgs e)
        {
            try
            {
                pnlMain.Controls.Remove(projectNavigator);

                pnlMain.Controls.Add(startPage);

                // Unlike showEditor, the start-page switch sets the toolbar check marks itself.
                tsb_Project.Checked = false;
                tsb_StartPage.Checked = true;
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Routes File &gt; New Project to the same path as the wizard button.
        /// </summary>
        private void tsmi_FileNewProject_Click(object sender, EventArgs e)
        {
            try
            {
                NewMapProject_Click(sender, e);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenMapProject_Click();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Shows the navigator again with the project that is still open.
        /// </summary>
        private void tsb_Project_Click(object sender, EventArgs e)
        {
            try
            {
                showEditor();

                tsb_Project.Checked = true;
                tsb_StartPage.Checked = false;
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Close raises FormClosing, which may cancel the close.
        /// </summary>
        private void tsmi_FileExit_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// The window stays open when the unsaved-changes prompt is cancelled or its save fails.
        /// </summary>
        private void frm_MainSMSAppBuilder_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;

            if (!checkProjectUnsaved())
            {
                e.Cancel = true;
            }
        }

        private void pnlMain_VisibleChanged(object sender, EventArgs e)
        {
            // The result is ignored here, so even Cancel does not stop the visibility change; only
            // the save prompt takes effect.
            checkProjectUnsaved();
        }

        /// <summary>
        /// Closes the current project after the unsaved-changes prompt and returns to the start
        /// page.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (!checkProjectUnsaved())
                {
                    return;
                }

                // Assigning null through the setter detaches DirtyChanged, resets the title and
                // disables every project-only command.
                Project = null;

                // The navigator is cleared and removed; startPage takes its place in the panel.
                projectNavigator.clear();

                pnlMain.Controls.Remove(projectNavigator);
                pnlMain.Controls.Add(startPage);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Prompts for a new file, sets it as the project's localPath, then saves there.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (ProjectIsValid())
                {
                    try
                    {
                        SaveFileDialog dialog = new SaveFileDialog();

                        dialog.InitialDirectory = Project.projectPath;
                        dialog.FileName = Project.name;
                        // The third, encrypted filter is offered only to non-free licenses.
                        if (!LicenseActivation.curLicense.isFreeLicense())
                        {
                            dialog.Filter = "Project file (*.map)|*.map|XML File (*.xml)|*.xml|Encrypted Project file (*.map)|*.map";
                        }
                        else
                        {
                            dialog.Filter = "Project file (*.map)|*.map|XML File (*.xml)|*.xml";
                        }

                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // localPath is changed before saving, so the save writes to the chosen
                            // file.
                            projectNavigator.Project.localPath = dialog.FileName;
                            // FilterIndex counts from 1, so 3 is the encrypted entry; that entry
                            // exists only when the third filter was added.
                            if (dialog.FilterIndex == 3)
                            {
                                projectNavigator.Project.save(true);
                            }
                            else
                            {
                                projectNavigator.Project.save(false);
                            }
                            

                            setProjectTabText();

                            startPage.addRecent(projectNavigator.Project.localPath);

                            // The title is rewritten without the star.
                            Text = Bravinix.Utils.WhiteLabel.productName + " - " + projectNavigator.Project.name;

                            AppSettings.appSettings.lastProjectOpen = Project.projectPath;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Unable to save "+ Bravinix.Utils.WhiteLabel.productName + " Project" + Environment.NewLine + Environment.NewLine + ex.Message, "Save Project", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("No project is open");
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        
        /// <summary>
        /// Stores the skin setting on each toggle. Checking it calls resolutionCheck, which on a
        /// narrow screen unchecks the item again; that unchecking raises this handler once more and
        /// its else branch saves false before the message appears.
        /// </summary>
        private void displayDeviceSkinToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (displayDeviceSkinToolStripMenuItem.Checked)
                {
                    // The setting is written before the resolution test, and resolutionCheck
                    // overrides it when the screen is too narrow.
                    AppSettings.appSettings.showDeviceImage = true;

                    // can't use 800x600 because device skins are 416x693
                    if (!resolutionCheck())
                    {
                        MessageBox.Show("Device Skin cannot be enabled with resolution of 800x600 or less");
                    }
                }
                else
                {
                    AppSettings.appSettings.showDeviceImage = false;
                }
                // Saved on every toggle.
                AppSettings.appSettings.Save();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
            
        }

        /// <summary>
        /// Returns false when the primary screen is 800 pixels wide or less: 800 fails, 1024
        /// passes. On failure it turns the skin off in both the settings and the menu; either way
        /// the settings are saved.
        /// </summary>
        private bool resolutionCheck()
        {
            if (Screen.PrimaryScreen.Bounds.Width <= 800)
            {
                AppSettings.appSettings.showDeviceImage = false;
                // Setting Checked raises displayDeviceSkinToolStripMenuItem_CheckedChanged,
                // including when this runs from the constructor.
                displayDeviceSkinToolStripMenuItem.Checked = false;
                AppSettings.appSettings.Save();
                return false;
            }
            AppSettings.appSettings.Save();
            return true;

        }

        /// <summary>
        /// Runs once at startup: handles a version change, checks the license, then builds the
        /// start page, runs the usage collector and opens the command-line file.
        /// </summary>
        private void frm_MainSMSAppBuilder_Load(object sender, EventArgs e)
        {
            // The file version of the entry assembly is compared with the version stored at the
            // last start.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            String version = fvi.FileVersion;
            String installedVer = AppSettings.appSettings.installedVer;
            // On a version change, activation is deleted except for registered emails that end
            // with the one domain tested below; all branches record the new version.
            if (!version.Equals(installedVer))
            {
                String email = LicenseActivation.getRegisteredEmail();
                if (email != null)
                {
                    if (email.EndsWith("@vendor.example") == false) {
                        LicenseActivation.deleteActivation();
                        AppSettings.appSettings.installedVer = version;
                        AppSettings.appSettings.Save();
                    }
                    else
                    {
                        // This branch does not call Save; the value is persisted by a later Save
                        // in this method when one runs.
                        AppSettings.appSettings.installedVer = version;
                    }
                }
                else
                {
                    LicenseActivation.deleteActivation();
                    AppSettings.appSettings.installedVer = version;
                    AppSettings.appSettings.Save();
                }
            }


            // check license activation and exit if it has expired
            if (!LicenseActivation.checkActivation(AppSettings.appSettings.getLicenseExpired()))
            {
                // When the activation check fails, the expired flag is recorded if the active
                // license reports expiry, then the application exits before the start page is
                // built.
                if (LicenseActivation.getActiveLicense() != null)
                {
                    if (LicenseActivation.getActiveLicense().Expired)
                    {
                        AppSettings.appSettings.setLicenseExpired(true);
                        AppSettings.appSettings.Save();
                    }
                }
                // The return stops the rest of Load from running after Exit is requested.
                Application.Exit();
                return;
            }
            else
            {
                // A successful check clears any expired flag left from an earlier run.
                AppSettings.appSettings.setLicenseExpired(false);
                AppSettings.appSettings.Save();
            }

            //initialize startpage
            startPage = new MapStartPageControl();
            startPage.Dock = DockStyle.Fill;
            // The start page gets a reference back to this form.
            startPage.mainApp = this;
            pnlMain.Controls.Add(startPage);
            // Runs after the license check, because it reads curLicense.
            UsageDataCollector();

            // Opened last, because OpenMapProjectFile calls startPage.addRecent, and startPage
            // exists only from this point.
            if (startFile != null)
            {
                this.OpenMapProjectFile(startFile);
            }
        }

        /// <summary>
        /// Decides whether to prompt for and send usage data, based on the days since lastUDCTime.
        /// Free licenses hide the menu toggle and use a shorter prompt delay; other licenses act
        /// only after 7 days. The menu check and text are refreshed at the end.
        /// </summary>
        private static void UsageDataCollector()
        {
            try
            {
                frmUsage usage = new frmUsage(AppSettings.appSettings.usageDataCollectorEnable);
                // The stored time has only year, month and day, so the elapsed time is counted
                // from midnight of that day. An unparsable value throws and goes to ErrorHandler,
                // skipping the menu refresh.
                DateTime lastUDC = Convert.ToDateTime(AppSettings.appSettings.lastUDCTime);
                DateTime now = DateTime.Now;
                // Measured once, before any dialog, so a prompt and a send within one call use the
                // same elapsed time.
                TimeSpan duration = now - lastUDC;
                int days = 7;
                //turn off enable UDC for FreeLicense
                if (LicenseActivation.curLicense.isFreeLicense())
                {
                    theMainForm.enableUdcToolStripMenuItem.Visible = false;
                    // The prompt delay for a free license is 1 day, or 7 on the first run.
                    // Example: first run, collector off, 8 days elapsed: 8 > 7 prompts; if the
                    // user agrees, 8 > 7 also sends at once.
                    int firstUsageDays = 1;

                    //this is the first time DAC running, 
                    //we can send the data as usual, but popup the message 7 after installation
                    //it's for the first timer

                    if (AppSettings.appSettings.firstTimeUDC)
                    {
                        firstUsageDays = days;
                    }
                    //always get the user to decide 
                    if (!AppSettings.appSettings.usageDataCollectorEnable && duration.TotalDays > firstUsageDays)
                    {
                        usage.setTxtNote("       In order to continue to improve our products and services, we would like to collect useage information of the DragonRAD application." +
                                                   " This was part of the agreement for the free DragonRAD license so please allow that information to be sent. "+
                                                   "Thank you for your assistance and support. " +
                                                   "If you agree, the logs will be sent automatically at intervals of no less than 7 days.");
                        // The dialog's agree value replaces the setting, and the timer restarts
                        // from today.
                        usage.ShowDialog();
                        AppSettings.appSettings.usageDataCollectorEnable = usage.agree;
                        AppSettings.appSettings.lastUDCTime = System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    // Sending happens only with the collector enabled and more than 7 days
                    // elapsed; it then clears the first-run flag and restarts the timer.
                    if (AppSettings.appSettings.usageDataCollectorEnable && duration.TotalDays > days)
                    {
                        usage.UpdateUsage();
                        if (AppSettings.appSettings.firstTimeUDC)
                            AppSettings.appSettings.firstTimeUDC = false;
                        AppSettings.appSettings.lastUDCTime = System.DateTime.Now.ToString("yyyy-MM-dd");
                    }
                    // Saved on every free-license start, even when nothing changed.
                    AppSettings.appSettings.Save();
                }
                else if (duration.TotalDays > days)
                {
                    // For other licenses nothing happens until more than 7 days pass; then a
                    // disabled collector is offered the dialog.
                    if (!AppSettings.appSettings.usageDataCollectorEnable)
                    {
                        usage.ShowDialog();
                        AppSettings.appSettings.usageDataCollectorEnable = usage.agree;
                    }
                    if (AppSettings.appSettings.usageDataCollectorEnable)
                    {
                        // Once enabled, the data is sent in the same call and the first-run flag
                        // is cleared.
                        usage.UpdateUsage();
                        if (AppSettings.appSettings.firstTimeUDC)
                            AppSettings.appSettings.firstTimeUDC = false;
                    }

                    // The timer restarts after the 7 days whatever the user chose.
                    AppSettings.appSettings.lastUDCTime = System.DateTime.Now.ToString("yyyy-MM-dd");
                    AppSettings.appSettings.Save();
                }

                // The check mark and text follow the final setting, and are kept the same way as
                // in enableUdcToolStripMenuItem_Click.
                if (AppSettings.appSettings.usageDataCollectorEnable)
                {
                    theMainForm.enableUdcToolStripMenuItem.Checked = true;
                    theMainForm.enableUdcToolStripMenuItem.Text = "Usaged Data Collector Enabled";
                }
                else
                {
                    theMainForm.enableUdcToolStripMenuItem.Checked = false;
                    theMainForm.enableUdcToolStripMenuItem.Text = "Usaged Data Collector Disabled";
                }

            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        /// <summary>
        /// Opens the product's newsfeed address with the shell.
        /// </summary>
        private void onlineHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Misc.RunShellExecuteOpen(WhiteLabel.newsfeed);
        }

        /// <summary>
        /// The URL is the selected deploy's data server address plus a fixed path; if the project
        /// or its deploy is null, the resulting exception shows the message instead.
        /// </summary>
        private void publishServerLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Misc.RunShellExecuteOpen(m_project.selectedDeploy.dataserverurl + "/Admin?req=recentlogs");
            }
            catch (Exception)
            {
               MessageBox.Show("Server Url not set in deploy settings");
            }
        }

        /// <summary>
        /// Same as the server log link, with the login page path.
        /// </summary>
        private void publishServerAdminToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Misc.RunShellExecuteOpen(m_project.selectedDeploy.dataserverurl + "/login.jsp");
            }
            catch (Exception)
            {
                MessageBox.Show("Server url not set in deploy settings");
            }
            
        }

        /// <summary>
        /// Applies the chosen skin to the open edit panel and stores its index; with no edit panel
        /// the choice is neither applied nor saved.
        /// </summary>
        private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            MapEditPanel currTab = projectNavigator.getExistingMapEditPanel();
            if (currTab != null)
            {
                // The combo index is cast directly to deviceTypes, so item order must match the
                // enum.
                currTab.SetDeviceSkin((AppSettingsProperties.deviceTypes)toolStripComboBox1.SelectedIndex);
                AppSettings.appSettings.deviceSkinId = toolStripComboBox1.SelectedIndex;
                AppSettings.appSettings.Save();
            }
        }

        /// <summary>
        /// Opens the folder reported by ErrorHandler.getLogPath.
        /// </summary>
        private void viewMapStudioLogFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Misc.RunShellExecuteOpenDir(ErrorHandler.getLogPath());
        }

        /// <summary>
        /// Opens maplog.txt under the simulator's SD card path, or shows a message when that file
        /// is absent or cannot be opened.
        /// </summary>
        private void viewBBSimulatorLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (File.Exists(SimulatorTest.simsdcardpath + "\\maplog.txt"))
            {
                try
                {
                    Misc.RunShellExecuteOpenDir(SimulatorTest.simsdcardpath + "\\maplog.txt");
                }
                catch (Exception)
                {
                    MessageBox.Show("No logs available");
                }
            }
            else
                MessageBox.Show("No logs available");
            

        }

        /// <summary>
        /// Shows the About dialog modally.
        /// </summary>
        private void toolStripAboutMenu_Click(object sender, EventArgs e)
        {
            try
            {
                frmAbout about = new frmAbout();
                about.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Shared by the Test menu's Simulator entry and the toolbar Simulator button.
        /// </summary>
        private void tsmi_Simulator_Click(object sender, EventArgs e)
        {
            try
            {
                if (projectNavigator.Project != null)
                {
                    // ensure that the project is saved if prompted
                    checkProjectUnsaved();

                    // The unsaved-changes prompt above does not gate this: the simulator wizard
                    // opens whatever was chosen.
                    SimWizard wizrd = new SimWizard(projectNavigator.Project);
                    wizrd.ShowDialog();
                }
                else
                {
                    MessageBox.Show("No project is open");
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Returns with no project; otherwise it collects the project's scripts into a list and
        /// opens the script editor for the project.
        /// </summary>
        private void scriptDebuggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Project == null)
                return;

            List<mapScript> listOfScripts = new List<mapScript>();
            ((mapObject)Project).getScripts(listOfScripts);
            ScriptEditorMdiContainer.showme(this.Project, false);
        }

        /// <summary>
        /// Drops the project's database connection and cached table metadata, reconnects and starts
        /// the metadata load again; metadata_CompletedMainThread re-enables the button when the
        /// load finishes.
        /// </summary>
        public void toolStripBtnReloadMetadata_Click(object sender, EventArgs e)
        {
            try
            {
                if (Project == null)
                    return;

                Project.resetDbDatabase();

                // for each application, need to clear metadata field specifications in each table metadata object, because
                // they are holding metadata from previous database connection
                foreach (mapApplication app in Project.applications.application)
                {
                    // Both the secondary tables and the row objects of every application are
                    // cleared, because they hold field details from the earlier connection.
                    clearTableFields(app.metadata.secondarytables);
                    clearTableFields(app.metadata.rowobjects);
                }

                // The button stays disabled until the completion callback, or the catch below,
                // enables it.
                toolStripBtnReloadMetadata.Enabled = false;
                Project.getDbDatabase();
                
                toolStripBtnReloadMetadata.Image = Pictures.wait16trans;
                Project.loadDbMetaData(new mapProject.ProgressUpdater(updateStatus), new mapProject.MetaDataCompleted(metadata_Completed));
            }
            catch (Exception exc)
            {
                // Any failure is shown and the button is enabled again so the user can retry.
                MessageBox.Show(exc.Message);
                toolStripBtnReloadMetadata.Enabled = true;
            }
        }

        /// <summary>
        /// Resets every table in the array and then, recursively, its detail and joined tables, to
        /// any depth; null arrays are skipped.
        /// </summary>
        private void clearTableFields(mapTable[] tbls)
        {
            if (tbls != null)
            {
                foreach (mapTable table in tbls)
                {
                    table.reset();
                    if (table.detailtables != null)
                        clearTableFields(table.detailtables);
                    if (table.joinedtables != null)
                        clearTableFields(table.joinedtables);
                }
            }
        }

        /// <summary>
        /// Runs activation again, then shows the usage collector toggle only for licenses that are
        /// not free.
        /// </summary>
        private void licensingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LicenseActivation.resetActivation();
            // A null current license leaves the toggle as it was.
            if (LicenseActivation.curLicense != null)
            {
                if (LicenseActivation.curLicense.isFreeLicense())
                {
                    theMainForm.enableUdcToolStripMenuItem.Visible = false;
                }
                else
                {
                    theMainForm.enableUdcToolStripMenuItem.Visible = true;
                }
            }

        }

        /// <summary>
        /// Opens the usage dialog preset to the current setting, stores the answer and refreshes
        /// the menu check and text.
        /// </summary>
        private void enableUdcToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmUsage usage = new frmUsage(AppSettings.appSettings.usageDataCollectorEnable);
            usage.ShowDialog();
            AppSettings.appSettings.usageDataCollectorEnable = usage.agree;
            AppSettings.appSettings.Save();
            if (AppSettings.appSettings.usageDataCollectorEnable)
            {
                theMainForm.enableUdcToolStripMenuItem.Checked = true;
                theMainForm.enableUdcToolStripMenuItem.Text = "Usaged Data Collector Enabled";
            }
            else
            {
                theMainForm.enableUdcToolStripMenuItem.Checked = false;
                theMainForm.enableUdcToolStripMenuItem.Text = "Usaged Data Collector Disabled";
            }
        }

        private void pnlMain_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
