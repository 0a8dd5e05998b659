/*
 * Shows a fixed About dialog with the white-label product name and icon, the running assembly's
 * file version and the company name. The constructor builds the controls first and only then fills
 * their texts. AppVersion is static, so it is read once, when the class is first used, and
 * frmUsage reads it as well as this form.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Product name and version; AppVersion is the designer's file version, which a publish
    /// compares with the server's.
    /// </summary>
    public class frmAbout : Form
    {
        private System.ComponentModel.IContainer components;
        Label lblProduct;
        Label lblVersion;
        Button btnOk;

        /// <summary>
        /// Read from the assembly file's version resource on disk, so FileVersion is the file
        /// version, not the assembly version.
        /// </summary>
        public static FileVersionInfo AppVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblVersion = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();

            this.lblProduct.AutoSize = true;
            this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblProduct.Location = new System.Drawing.Point(16, 16);
            this.lblProduct.Name = "lblProduct";

            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(18, 48);
            this.lblVersion.Name = "lblVersion";

            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(245, 80);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Text = "OK";

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 115);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public frmAbout()
        {
            InitializeComponent();
            this.Icon = WhiteLabel.icon;
            this.Text = "About " + WhiteLabel.productName;
            lblProduct.Text = WhiteLabel.productName;
            lblVersion.Text = "Version " + AppVersion.FileVersion + "    " + WhiteLabel.companyName;
        }
    }
}
