using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Bravinix.AppBuilder.Library
{
    partial class MapFieldCheckBoxControl
    {
        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        private CheckBox mapCheckBox;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mapCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mapCheckBox
            // 
            this.mapCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.mapCheckBox.Location = new System.Drawing.Point(1, 0);
            this.mapCheckBox.Text = "CheckBoxField"; 
            this.mapCheckBox.Checked = false;
            this.mapCheckBox.Size = new System.Drawing.Size(320, 19);
            // 
            // MapFieldCheckBoxControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mapCheckBox);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.Name = "MapFieldTextBoxControl";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.Size = new System.Drawing.Size(321, 23);
             this.Controls.SetChildIndex(this.mapCheckBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
