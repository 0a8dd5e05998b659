using System.Text;
using Wizard.UI;

namespace Bravinix.AppBuilder.Library
{
    partial class DataSourceWizardPage : Wizard.UI.InternalWizardPage
    {
        #region Windows-Designer generierter Code
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mithilfe des Codeeditors geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceWizardPage));
            this.ctlEditConnString1 = new Bravinix.AppBuilder.Library.ctlEditConnString();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.BackColor = System.Drawing.Color.LightGray;
            this.Banner.Subtitle = resources.GetString("Banner.Subtitle");
            this.Banner.Title = "Data Source Definition";
            // 
            // ctlEditConnString1
            // 
            this.ctlEditConnString1.AutoSize = true;
            this.ctlEditConnString1.BackColor = System.Drawing.Color.Transparent;
            this.ctlEditConnString1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditConnString1.isConnectionStringSpecified = false;
            this.ctlEditConnString1.Location = new System.Drawing.Point(0, 0);
            this.ctlEditConnString1.metadataURI = "";
            this.ctlEditConnString1.Name = "ctlEditConnString1";
            this.ctlEditConnString1.Padding = new System.Windows.Forms.Padding(0, 65, 0, 0);
            this.ctlEditConnString1.Size = new System.Drawing.Size(710, 474);
            this.ctlEditConnString1.TabIndex = 1;
            // 
            // DataSourceWizardPage
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ctlEditConnString1);
            this.Name = "DataSourceWizardPage";
            this.Size = new System.Drawing.Size(710, 474);
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.DataSourceWizardPage_WizardNext);
            this.Controls.SetChildIndex(this.ctlEditConnString1, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ctlEditConnString ctlEditConnString1;




    }
}
