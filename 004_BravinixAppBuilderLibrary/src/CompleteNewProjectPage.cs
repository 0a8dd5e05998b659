/*
 * Shows the last page of a new-project wizard: a centered success message and, each time the page
 * becomes active, the Finish button. The load and finish handlers have empty bodies, so once the
 * page is built, activation is the only step that does any work.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;
using System.Drawing;
using System.Data.OleDb;

namespace Bravinix.AppBuilder.Library
{
    public class CompleteNewProjectPage : ExternalWizardPage
    {
        private Label label1;
        private System.ComponentModel.IContainer components = null;

        public CompleteNewProjectPage()
            : base()
        {
            InitializeComponent();
            this.SetActive += new WizardSetActiveEventHandler(CompletePage_SetActive);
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
            this.SuspendLayout();
            
            
            //
            // label1
            //
            this.label1.AutoEllipsis = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 267);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(704, 127);
            this.label1.TabIndex = 0;
            this.label1.Text = "Your project has been successfully created!";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // CompleteNewProjectPage
            //
            this.Controls.Add(this.label1);
            this.Name = "CompleteNewProjectPage";
            this.Size = new System.Drawing.Size(710, 474);
            this.Load += new System.EventHandler(this.CompletePage_Load);
            this.WizardFinish += new Wizard.UI.WizardFinishEventHandler(CompleteNewProjectPage_WizardFinish);
            this.SetActive += new Wizard.UI.WizardSetActiveEventHandler(this.CompletePage_SetActive);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);

        }

        private void CompleteNewProjectPage_WizardFinish(object sender, WizardFinishEventArgs e)
        {

        }

        /// <summary>
        /// Runs on every activation of the page, because it is subscribed in both the constructor
        /// and InitializeComponent, so the wizard offers Finish whenever the user arrives here.
        /// </summary>
        private void CompletePage_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            this.SetWizardButtons(WizardButtons.Finish);
        }




        #endregion

        private void CompletePage_Load(object sender, EventArgs e)
        {

        }
    }
}
