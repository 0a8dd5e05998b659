/*
 * A user control for choosing a folder: a label, a text box and a Browse button that opens a
 * folder picker and writes the chosen path into the text box. Text, LocalPath and setFolder all
 * read or write that same text box, so a path typed by hand or picked with Browse shows up in each
 * of them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.Utils;
using Microsoft.Win32;

namespace Bravinix.AppBuilder.Library
{
    public class SmsDirectoryPath : UserControl
    {
        private Infragistics.Win.Misc.UltraLabel ul_Directory;

        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;

        private IContainer components;

        public Infragistics.Win.Misc.UltraButton ub_Browser;

        public SmsDirectoryPath()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cancelling the picker leaves the current text as it is; any exception goes to
        /// ErrorHandler.handleError instead of escaping the click handler.
        /// </summary>
        private void ub_Browser_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    FolderBrowserDialog fb = new FolderBrowserDialog();
                    fb.Description = "Select a folder for the project.";
                    if (fb.ShowDialog() == DialogResult.OK)
                    {
                        this.ultraTextEditor1.Text = fb.SelectedPath;
                    }
                }
                catch (Exception ex)
                {
                    ErrorHandler.handleError(ex);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        public void setFolder(string txt) {
            this.ultraTextEditor1.Text = txt;
        }
 
        /// <summary>
        /// Overrides the control's own Text so that it reads and writes the path in the text box,
        /// not a caption.
        /// </summary>
        public override string Text
        {
            get { return ultraTextEditor1.Text; }
            set { ultraTextEditor1.Text = value; }
        }


        /// <summary>
        /// Disposes the designer container before the base control so that its components are
        /// released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The button is anchored top-right and the text box top-left-right, so when the control is
        /// widened the text box stretches and the button stays at the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ul_Directory = new Infragistics.Win.Misc.UltraLabel();
            this.ub_Browser = new Infragistics.Win.Misc.UltraButton();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            this.SuspendLayout();
            // 
            // ul_Directory
            // 
            appearance1.TextHAlignAsString = "Right";
            appearance1.TextVAlignAsString = "Middle";
            this.ul_Directory.Appearance = appearance1;
            this.ul_Directory.Location = new System.Drawing.Point(3, 3);
            this.ul_Directory.Name = "ul_Directory";
            this.ul_Directory.Size = new System.Drawing.Size(47, 19);
            this.ul_Directory.TabIndex = 1;
            this.ul_Directory.Text = "Folder:";
            // 
            // ub_Browser
            // 
            this.ub_Browser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            appearance2.FontData.BoldAsString = "True";
            this.ub_Browser.Appearance = appearance2;
            this.ub_Browser.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            this.ub_Browser.Location = new System.Drawing.Point(548, 1);
            this.ub_Browser.Name = "ub_Browser";
            this.ub_Browser.Size = new System.Drawing.Size(75, 23);
            this.ub_Browser.TabIndex = 2;
            this.ub_Browser.Text = "Browse";
            this.ub_Browser.Click += new System.EventHandler(this.ub_Browser_Click);
            // 
            // ultraTextEditor1
            // 
            this.ultraTextEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTextEditor1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ultraTextEditor1.Location = new System.Drawing.Point(56, 3);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.Size = new System.Drawing.Size(486, 21);
            this.ultraTextEditor1.TabIndex = 1;
            // 
            // SmsDirectoryPath
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.ub_Browser);
            this.Controls.Add(this.ultraTextEditor1);
            this.Controls.Add(this.ul_Directory);
            this.Name = "SmsDirectoryPath";
            this.Size = new System.Drawing.Size(668, 30);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public string LocalPath
        {
            get { return ultraTextEditor1.Text; }
            set { ultraTextEditor1.Text = value; }
        }
    }
}
