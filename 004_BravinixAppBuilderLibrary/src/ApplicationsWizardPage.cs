/*
 * Names an application in a wizard. init must supply the project and the application before the
 * page is activated, because both the SetActive handler and OnWizardNext read them. On activation
 * the text box gets the application's current name or a numbered default. Next trims the entry and
 * lets the wizard go on only when it is non-empty and no other application has it, then stores it
 * in app.name.
 */
namespace Bravinix.AppBuilder.Library
{
    using System.Windows.Forms;
    using Wizard.UI;
    using Bravinix.ProjectObjectModel;

    /// <summary>
    /// Wizard page that names the new application. The name identifies the application in the
    /// project (and in "App: name::form" screen links), so it must be unique.
    /// </summary>
    public class ApplicationsWizardPage : InternalWizardPage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAppName;
        private mapProject project;
        private mapApplication app;

        public ApplicationsWizardPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Until this runs, project and app are null and the page cannot be activated.
        /// </summary>
        public void init(mapProject project, mapApplication app)
        {
            this.project = project;
            this.app = app;
        }

        private void ApplicationsWizardPage_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            // A new application is offered the next free number, e.g. "App2" beside one other.
            int count = 1;
            // The list is null when the project has no applications; count then stays 1, giving
            // "App1".
            if (project.applications.application != null)
            {
                foreach (mapApplication other in project.applications.application)
                {
                    // The application being named may already be in the list, and skipping it
                    // keeps it from counting itself.
                    if (other != app)
                        count++;
                }
            }
            // A name that is already set is kept, so going back to this page does not replace it
            // with a default.
            txtAppName.Text = app.name != null ? app.name : "App" + count;
            SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
        }

        public override void OnWizardNext(WizardPageEventArgs e)
        {
            string name = txtAppName.Text.Trim();
            // The comparison below is exact and case-sensitive, so "app1" does not clash with
            // "App1".
            e.Cancel = name == "";
            if (project.applications.application != null)
            {
                foreach (mapApplication other in project.applications.application)
                {
                    if (other != app && other.name == name)
                        e.Cancel = true;
                }
            }
            if (e.Cancel)
            {
                MessageBox.Show("Please enter a name that no other application in the project has");
                return;
            }
            // The name is written only after every check has passed, and the base then moves on
            // with Cancel still false.
            app.name = name;
            base.OnWizardNext(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtAppName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.Subtitle = "Enter the name of the application";
            this.Banner.Title = "Application";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(40, 100);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Application Name";
            // 
            // txtAppName
            // 
            this.txtAppName.Location = new System.Drawing.Point(156, 97);
            this.txtAppName.Name = "txtAppName";
            this.txtAppName.Size = new System.Drawing.Size(260, 20);
            this.txtAppName.TabIndex = 2;
            // 
            // ApplicationsWizardPage
            // 
            this.Controls.Add(this.txtAppName);
            this.Controls.Add(this.label1);
            this.Name = "ApplicationsWizardPage";
            this.Size = new System.Drawing.Size(710, 474);
            this.SetActive += new WizardSetActiveEventHandler(this.ApplicationsWizardPage_SetActive);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
