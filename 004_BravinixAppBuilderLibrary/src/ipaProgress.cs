/*
 * A progress window that runs IPA generation on a BackgroundWorker and appends its text output to
 * a multiline textbox. The constructor shows the form and starts the worker at once; DoWork passes
 * the form to SimulatorTest.createIPAFile, which can report through reportProgress from the worker
 * thread. The first click on the button stops the process, halts the marquee and relabels the
 * button Close. A later click, once the worker is idle or already cancelling, disposes the form.
 * Updates from other threads reach the controls through Invoke and the private callback delegates.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class ipaProgress : Form
    {
        private BackgroundWorker backgroundWorker1;
        private System.ComponentModel.IContainer components;
        private Button button1;
        private ProgressBar progressBar1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Its error state decides in DoWork whether generation starts.
        /// </summary>
        private CompletePublish publish;
        private PictureBox pictureBox1;
        private TextBox textbox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ipaProgress));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.button1 = new System.Windows.Forms.Button();
            this.textbox1 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // button1
            // 
            this.button1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.button1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.button1.Image = global::Bravinix.AppBuilder.Library.Properties.Resources.removeall;
            this.button1.ImageAlign = ContentAlignment.MiddleLeft;
            this.button1.Location = new System.Drawing.Point(34, 269);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(121, 23);
            this.button1.TabIndex = 4;
            this.button1.TabStop = false;
            this.button1.Text = "Cancel";
            this.button1.UseCompatibleTextRendering = true;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textbox1
            // 
            this.textbox1.AcceptsReturn = true;
            this.textbox1.AcceptsTab = true;
            this.textbox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textbox1.Location = new System.Drawing.Point(0, 0);
            this.textbox1.Multiline = true;
            this.textbox1.Name = "textbox1";
            this.textbox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textbox1.Size = new System.Drawing.Size(379, 304);
            this.textbox1.TabIndex = 5;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(21, 240);
            this.progressBar1.Maximum = 50;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(146, 23);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 6;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.button1);
            this.splitContainer1.Panel1.Controls.Add(this.progressBar1);
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.textbox1);
            this.splitContainer1.Size = new System.Drawing.Size(571, 304);
            this.splitContainer1.SplitterDistance = 188;
            this.splitContainer1.TabIndex = 7;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Image = global::Bravinix.AppBuilder.Library.Properties.Resources.reddragon;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(188, 304);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // ipaProgress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new Size(0x23b, 0x130);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(0x1c7, 0xee);
            this.Name = "ipaProgress";
            this.Text = "DragonRAD IPA Generator";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        public ipaProgress(CompletePublish publish)
        {
            // publish is assigned before the worker starts because DoWork reads it.
            this.publish = publish;
            this.InitializeComponent();

            this.Visible = true;
            backgroundWorker1.RunWorkerAsync();
        }

        private void stopProcess()
        {
            SimulatorTest.stopProcess();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!backgroundWorker1.CancellationPending)
            {
                // Generation runs when no error is recorded, or when checkError returns true.
                if ((this.publish.error == null) || this.publish.checkError())
                {
                    reportProgress("Starting IPA Generation...");
                    SimulatorTest.createIPAFile(this);
                }
            }
            else
            {
                backgroundWorker1.CancelAsync();
            }
        }

        public void reportProgress(string progress)
        {
            // Removes the console pause prompt from each report and appends CRLF so every report
            // lands on its own line.
            progress = progress.Replace("Press any key to continue . . . ", "");
            progress += "\r\n";
            // When called off the UI thread, the append is marshalled with Invoke; any exception
            // from Invoke is caught and that report is dropped.
            if (this.textbox1.InvokeRequired)
            {
                try
                {
                    SetTextCallback d = new SetTextCallback(SetText);
                    this.Invoke(d, new object[] { progress });
                }
                catch
                {
                }
            }
            else
            {
                this.textbox1.Text = textbox1.Text + progress;
            }
        }

        /// <summary>
        /// Follows the same flow as cancelWorker, with exit wording in the messages.
        /// </summary>
        public void exitWorker()
        {
            // While the worker is running and not yet cancelling, this requests cancellation,
            // stops the process, hides the marquee and switches the button to Close; in every
            // other case the form is disposed, on the UI thread.
            if (backgroundWorker1.IsBusy && !backgroundWorker1.CancellationPending)
            {
                reportProgress("Exiting IPA generation...");
                backgroundWorker1.CancelAsync();
                stopProcess();
                stopProgressAndHide();
                reportProgress("IPA generation exited.");
                if (this.progressBar1.InvokeRequired)
                {
                    SetButtonCallback d = new SetButtonCallback(buttonClose);
                    this.Invoke(d);
                }
                else
                {
                    stopProcess();
                    stopProgressAndHide();
                    this.button1.Text = "Close";
                }
            }
            else
            {
                if (this.InvokeRequired)
                {
                    SetButtonCallback d = new SetButtonCallback(close);
                    this.Invoke(d);
                }
                else
                {
                    base.Dispose();
                }
            }
        }

        /// <summary>
        /// Called by the button; see the branches described for exitWorker.
        /// </summary>
        public void cancelWorker()
        {
            if (backgroundWorker1.IsBusy && !backgroundWorker1.CancellationPending)
            {
                reportProgress("Cancelling IPA generation...");
                backgroundWorker1.CancelAsync();
                stopProcess();
                stopProgressAndHide();
                reportProgress("IPA generation cancelled.");
                if (this.progressBar1.InvokeRequired)
                {
                    SetButtonCallback d = new SetButtonCallback(buttonClose);
                    this.Invoke(d);
                }
                else
                {
                    stopProcess();
                    stopProgressAndHide();
                    this.button1.Text = "Close";
                }

            }
            else
            {
                if (this.InvokeRequired)
                {
                    SetButtonCallback d = new SetButtonCallback(close);
                    this.Invoke(d);
                }
                else
                {
                    base.Dispose();
                }
            }
        }

        private void buttonClose()
        {
            this.button1.Text = "Close";
        }

        private void close()
        {
            base.Dispose();
        }

        private void stopProgressAndHide()
        {
            if (this.progressBar1.InvokeRequired)
            {
                SetProgressCallback d = new SetProgressCallback(progressStop);
                this.Invoke(d);
            }
            else
            {
                progressStop();
            }
        }

        private void progressStop()
        {
            // Speed 0 stops the marquee animation before the bar is hidden.
            this.progressBar1.MarqueeAnimationSpeed = 0;
            this.progressBar1.Hide();
        }

        private void SetText(string text)
        {
            this.textbox1.Text = textbox1.Text + text;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs whether the worker finished normally or was cancelled, so the marquee is hidden
            // in both cases.
            stopProgressAndHide();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            cancelWorker();
        }

        private delegate void SetButtonCallback();

        private delegate void SetProgressCallback();

        private delegate void SetTextCallback(string text);
    }
}
