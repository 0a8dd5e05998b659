using System.Drawing;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    partial class MapFieldPanelControl 
    {
        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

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
            this.SuspendLayout();
            // 
            // mapFieldPanelControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;

            this.Name = "MapFieldPanelControl";
            this.Size = new System.Drawing.Size(321, 35);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
