/*
 * Builds the page sequence of a wizard for creating a project, adding an application, or adding a
 * secondary grid, with the constructor choosing which. The first two constructors seed the model
 * with one secondary table carrying two sync policies, "Get All" and "Get New", before they create
 * the pages. This way the pages' init calls receive objects that already exist. Each page is
 * initialised with the model objects it edits and then added in display order, ending with the
 * completion page.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public class NewProjectWizard : WizardSheet
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Replaces any applications already on the project with a single new application that has
        /// empty metadata, then runs through the welcome, database, tables, fields, application and
        /// options pages.
        /// </summary>
        public NewProjectWizard(mapProject wizProject)
        {
            InitializeComponent();

            mapApplication app = new mapApplication();
            app.metadata = new mapMetaData();
            wizProject.applications = new mapApplications();
            wizProject.applications.application = new mapApplication[] { app };
            // Parent references are set on the project before the table exists, so the table is
            // linked to the metadata separately below, once its policies are in place.
            wizProject.setParentReferences();
            mapTable tab = new mapTable();
            app.metadata.secondarytables = new mapTable[] { tab };
            // The first policy, "Get All", gets a where clause whose sendrecords is the literal
            // text "<%TABLESELECT%>" and is marked deleteall; the second, "Get New", is marked
            // deleteAfter.
            tab.synchPolicies = new mapSynchPolicy[] { new mapSynchPolicy(), new mapSynchPolicy() };
            tab.synchPolicies[0].name = "Get All";
            tab.synchPolicies[0].whereclause = new mapWhereclause();
            tab.synchPolicies[0].whereclause.sendrecords = "<%TABLESELECT%>";
            tab.synchPolicies[1].name = "Get New";
            tab.synchPolicies[0].deleteall = true;
            tab.synchPolicies[1].deleteAfter = true;
            tab.setParentReferences(app.metadata);

            SynchRuleWizardData data = new SynchRuleWizardData();
            data.policyall = tab.synchPolicies[0];
            data.policy = tab.synchPolicies[1];
            data.addPolicyWhenComplete = false;
            data.forNewProj = true;
            data.project = wizProject;

            WelcomeNewProject p1 = new WelcomeNewProject();
            DataSourceWizardPage p2 = new DataSourceWizardPage();
            SelectMainTablePage p3 = new SelectMainTablePage();
            SelectTableFieldsPage p4 = new SelectTableFieldsPage();
            ApplicationsWizardPage p5 = new ApplicationsWizardPage();

            AppOptionWizardPage p7 = new AppOptionWizardPage(false);

            p1.init(wizProject);
            p2.init(wizProject);
            p3.init(app);
            p4.init(app.metadata);
            p5.init(wizProject, app);
            p7.init(wizProject, app, tab, false);

            this.AddPage(p1, "Welcome");
            this.AddPage(p2, "Database");
            this.AddPage(p3, "Tables");
            this.AddPage(p4, "Fields");
            this.AddPage(p5, "Application");
            this.AddPage(p7, "Options");
            this.AddPage(new CompleteNewProjectPage(), "Complete");

            this.Text = "New Project Wizard";
        }

        /// <summary>
        /// Adds to an existing application: its metadata secondary tables are replaced by one new
        /// table with the same two policies, and the welcome and database pages are left out, so
        /// app.metadata and app.project must already be set.
        /// </summary>
        public NewProjectWizard(mapApplication app)
        {
            mapTable tab = new mapTable();
            app.metadata.secondarytables = new mapTable[] { tab };
            tab.synchPolicies = new mapSynchPolicy[] { new mapSynchPolicy(), new mapSynchPolicy() };
            tab.synchPolicies[0].name = "Get All";
            tab.synchPolicies[1].name = "Get New";
            tab.synchPolicies[0].whereclause = new mapWhereclause();
            tab.synchPolicies[0].whereclause.sendrecords = "<%TABLESELECT%>";
            tab.synchPolicies[0].deleteall = true;
            tab.synchPolicies[1].deleteAfter = true;
            tab.setParentReferences(app.metadata);

            SynchRuleWizardData data = new SynchRuleWizardData();
            data.policyall = tab.synchPolicies[0];
            data.policy = tab.synchPolicies[1];
            data.addPolicyWhenComplete = true;
            data.forNewProj = true;
            data.project = app.project;

            SelectMainTablePage p3 = new SelectMainTablePage();
            SelectTableFieldsPage p4 = new SelectTableFieldsPage();
            ApplicationsWizardPage p5 = new ApplicationsWizardPage();

            AppOptionWizardPage p7 = new AppOptionWizardPage(false);

            p3.init(app);
            p4.init(app.metadata);
            p5.init(app.project, app);
            p7.init(app.project, app, tab, false);

            this.AddPage(p3, "MainTable");
            this.AddPage(p4, "Table Fields");
            this.AddPage(p5, "Application");
            this.AddPage(p7, "Options");
            this.AddPage(new CompleteNewProjectPage(), "Complete");

            this.Text = "Add New Application Wizard";
        }

        /// <summary>
        /// Shows only the options and completion pages, passing no table and the forSecondaryGrid
        /// flag to the options page.
        /// </summary>
        public NewProjectWizard(mapApplication app, bool forSecondaryGrid)
        {
            AppOptionWizardPage p7 = new AppOptionWizardPage(false);
            p7.init(app.project, app, null, forSecondaryGrid);

            this.AddPage(p7, "Options");
            this.AddPage(new CompleteNewProjectPage(), "Complete");
            this.Text = "Add Secondary Grid Wizard";
        }

        /// <summary>
        /// Disposes the designer container, if one was created, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NewProjectWizard
            // 
            this.AcceptButton = this.nextButton;
            this.ClientSize = new System.Drawing.Size(384, 149);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NewProjectWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = WhiteLabel.productName + " - New Project Wizard";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
