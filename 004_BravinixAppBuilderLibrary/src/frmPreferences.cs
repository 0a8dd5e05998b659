/*
 * Edits the shared AppSettings.appSettings object through a property grid that shows an
 * AppSettingsProperties wrapper built around it. The settings are saved whenever the window
 * closes, whichever way it closes.
 */
using System.Windows.Forms;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// The designer's settings (the SDK and simulator paths of AppSettingsProperties) in a property
    /// grid; closing the window saves them to studio.config.
    /// </summary>
    public class frmPreferences : Form
    {
        private System.ComponentModel.IContainer components;
        PropertyGrid pgSettings;
        Button btnOk;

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
            this.pgSettings = new PropertyGrid();
            this.btnOk = new Button();
            this.SuspendLayout();

            this.pgSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pgSettings.Location = new System.Drawing.Point(8, 8);
            this.pgSettings.Name = "pgSettings";
            this.pgSettings.Size = new System.Drawing.Size(476, 380);
            this.pgSettings.TabIndex = 0;

            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(409, 396);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";

            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 427);
            this.Controls.Add(this.pgSettings);
            this.Controls.Add(this.btnOk);
            this.MinimizeBox = false;
            this.Name = "frmPreferences";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Settings";

            this.ResumeLayout(false);
        }

        #endregion

        public frmPreferences()
        {
            InitializeComponent();
            this.Icon = WhiteLabel.icon;
            // The grid shows the wrapper, not the settings object itself; the wrapper is built
            // from the same shared instance that OnFormClosed saves.
            pgSettings.SelectedObject = new AppSettingsProperties(AppSettings.appSettings);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // OK only sets DialogResult, so saving here covers the OK button, the title-bar close
            // and Escape alike.
            AppSettings.appSettings.Save();
            base.OnFormClosed(e);
        }
    }
}
