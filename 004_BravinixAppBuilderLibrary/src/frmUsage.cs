/*
 * Consent dialog and usage uploader in one class. The caller opens it with the current consent,
 * shows it, and reads agree afterwards: Agree and Disagree set the flag and close the window.
 * UpdateUsage does not need the window to be shown. It gathers the logged "Usage:" lines from all
 * the log files and posts them in one request with the product name and file version. It neither
 * changes lastUDCTime nor throws.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Asks whether usage data may be collected (agree), and sends it: the "Usage:" lines of the
    /// designer's logs since the last sending, posted to the address of the
    /// usageDataCollectorUrl setting.
    /// </summary>
    public class frmUsage : Form
    {
        private System.ComponentModel.IContainer components;
        Label lblNote;
        Button btnAgree;
        Button btnDisagree;

        /// <summary>
        /// The answer; closing the window without one keeps the setting it was opened with.
        /// </summary>
        public bool agree;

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
            this.lblNote = new Label();
            this.btnAgree = new Button();
            this.btnDisagree = new Button();
            this.SuspendLayout();

            this.lblNote.Location = new System.Drawing.Point(12, 12);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(396, 110);
            this.lblNote.Text = "       In order to continue to improve our products and services, we would like to collect usage information " +
                "of the application: which jobs are used, not your projects or data. " +
                "If you agree, the logs will be sent automatically at intervals of no less than 7 days.";

            this.btnAgree.Location = new System.Drawing.Point(252, 130);
            this.btnAgree.Name = "btnAgree";
            this.btnAgree.Size = new System.Drawing.Size(75, 23);
            this.btnAgree.Text = "Agree";
            this.btnAgree.Click += new EventHandler(btnAgree_Click);

            this.btnDisagree.Location = new System.Drawing.Point(333, 130);
            this.btnDisagree.Name = "btnDisagree";
            this.btnDisagree.Size = new System.Drawing.Size(75, 23);
            this.btnDisagree.Text = "Disagree";
            this.btnDisagree.Click += new EventHandler(btnDisagree_Click);

            this.AcceptButton = this.btnAgree;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 165);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.btnAgree);
            this.Controls.Add(this.btnDisagree);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUsage";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Usage Data Collector";

            this.ResumeLayout(false);
        }

        #endregion

        public frmUsage(bool enabled)
        {
            InitializeComponent();
            this.Icon = WhiteLabel.icon;
            // Starts from the caller's current setting, so an answer is needed only to change it.
            agree = enabled;
        }

        /// <summary>
        /// Replaces the whole notice text.
        /// </summary>
        public void setTxtNote(string note)
        {
            lblNote.Text = note;
        }

        /// <summary>
        /// Posts the usage lines logged since lastUDCTime (log lines begin with their date); a
        /// failure is logged and the lines are sent with the next ones.
        /// </summary>
        public void UpdateUsage()
        {
            try
            {
                StringBuilder usage = new StringBuilder();
                // Matches log.txt and every other file in the log folder whose name begins with
                // it.
                foreach (string log in Directory.GetFiles(ErrorHandler.getLogPath(), "log.txt*"))
                {
                    // FileShare.ReadWrite lets the file be read while the logger still holds it
                    // open for writing.
                    using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (StreamReader reader = new StreamReader(fs))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // An ordinal compare of the whole line against the stored time, which
                            // keeps lines that sort at or after it. Because each line begins with
                            // its date, this follows time order only while that date format has a
                            // fixed width.
                            if (line.Contains("Usage:") && string.CompareOrdinal(line, AppSettings.appSettings.lastUDCTime) >= 0)
                                usage.Append(line + "\n");
                        }
                    }
                }

                PostSubmitter pso = new PostSubmitter();
                pso.Url = AppSettings.appSettings.usageDataCollectorUrl;
                pso.PostItems.Add("product", WhiteLabel.productName);
                pso.PostItems.Add("ver", frmAbout.AppVersion.FileVersion);
                pso.PostItems.Add("usage", usage.ToString());
                pso.Type = PostSubmitter.PostTypeEnum.Post;
                // The URL and the three fields are set first, then a single request sends them,
                // including an empty usage text when no line matched.
                pso.Post();
            }
            catch (Exception ex)
            {
                // Covers reading the logs and posting alike; either failure is only logged.
                Logger.log("UpdateUsage", ex);
            }
        }

        void btnAgree_Click(object sender, EventArgs e)
        {
            agree = true;
            // The flag is set before Close, so the caller sees the answer as soon as ShowDialog
            // returns.
            Close();
        }

        void btnDisagree_Click(object sender, EventArgs e)
        {
            agree = false;
            Close();
        }
    }
}
