using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapFieldTextBoxControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.mapTextEditor = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();
            // 
            // mapLabel
            // 
            this.mapLabel.Location = new System.Drawing.Point(1, 0);
            this.mapLabel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.mapLabel.Size = new System.Drawing.Size(314, 19);
            // 
            // mapTextEditor
            // 
            this.mapTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.Red;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.mapTextEditor.Appearance = appearance1;
            this.mapTextEditor.Location = new System.Drawing.Point(169, 0);
            this.mapTextEditor.Name = "mapTextEditor";
            this.mapTextEditor.Size = new System.Drawing.Size(146, 19);
            this.mapTextEditor.TabIndex = 3;
            this.mapTextEditor.Text = "<sample text>";
            // 
            // MapFieldTextBoxControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mapTextEditor);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.Name = "MapFieldTextBoxControl";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.Size = new System.Drawing.Size(321, 23);
            this.Controls.SetChildIndex(this.mapLabel, 0);
            this.Controls.SetChildIndex(this.mapTextEditor, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel mapTextEditor;
    }
}
