/*
 * First page of the new-project wizard. It hosts an SmsProjectEdit control and enables Next
 * whenever that control reports valid input. init must hand over the project before the page
 * becomes active. When Next is pressed, the page validates the entries and writes the project name
 * and local file path into that project.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Wizard.UI;
    using Bravinix.ProjectObjectModel;
    using System.Drawing;
    using Bravinix.Utils;

    public class WelcomeNewProject : ExternalWizardPage
    {
        private System.Windows.Forms.Label titleLabel;
        private SmsProjectEdit smsProjectEdit;
        private System.ComponentModel.IContainer components;
        private mapProject proj;

        public WelcomeNewProject()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the page is activated, because SetActive and OnWizardNext both
        /// read proj.
        /// </summary>
        public void init(mapProject proj)
        {
            this.proj = proj;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.smsProjectEdit = new SmsProjectEdit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(3, 213);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(691, 28);
            this.titleLabel.TabIndex = 1;
            this.titleLabel.Text = "Welcome to the New Project Wizard";
            // 
            // smsProjectEdit
            // 
            this.smsProjectEdit.BackColor = System.Drawing.Color.Transparent;
            this.smsProjectEdit.Location = new System.Drawing.Point(71, 254);
            this.smsProjectEdit.Margin = new System.Windows.Forms.Padding(4);
            this.smsProjectEdit.Name = "smsProjectEdit";
            this.smsProjectEdit.ProjectName = "";
            this.smsProjectEdit.Size = new System.Drawing.Size(726, 286);
            this.smsProjectEdit.TabIndex = 4;
            this.smsProjectEdit.updateButtons += new SmsProjectEdit.updateButtonsHandler(this.smsProjectEdit_updateButtons);
            // 
            // WelcomeNewProject
            // 
            this.Controls.Add(this.smsProjectEdit);
            this.Controls.Add(this.titleLabel);
            this.Name = "WelcomeNewProject";
            this.Size = new System.Drawing.Size(868, 474);
            this.Load += new System.EventHandler(this.WelcomePage_Load);
            this.SetActive += new WizardSetActiveEventHandler(this.WelcomePage_SetActive);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            this.Controls.SetChildIndex(this.smsProjectEdit, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private void smsProjectEdit_updateButtons(bool ok)
        {
            SetWizardButtons(ok ? WizardButtons.Next : WizardButtons.None);
        }

        private void WelcomePage_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            // A project that already has a name, for example when returning to this page, starts
            // with Next enabled.
            if (proj.name != null)
            {
                SetWizardButtons(WizardButtons.Next);
            }
            else
            {
                SetWizardButtons(WizardButtons.None);
            }
        }

        private void WelcomePage_Load(object sender, EventArgs e)
        {
            try
            {
                // A failure here is reported through ErrorHandler and does not stop the page from
                // loading.
                smsProjectEdit.init();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        public override void OnWizardNext(WizardPageEventArgs e)
        {
            // A failed check cancels the step, so the wizard stays on this page and proj is left
            // unchanged.
            e.Cancel = !smsProjectEdit.checkOK();
            if (!e.Cancel)
            {
                proj.name = smsProjectEdit.ProjectName;
                // The extension is appended to the path the control reports. For example,
                // C:\work\demo becomes C:\work\demo.map.
                proj.localPath = smsProjectEdit.projectPath + ".map";
            }
        }
    }
}
