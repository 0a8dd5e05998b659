namespace Bravinix.AppBuilder.Library
{
    partial class MapFieldMapControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mapLabelPic = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // mapLabel
            // 
            this.mapLabel.Location = new System.Drawing.Point(3, 8);
            this.mapLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.mapLabel.Size = new System.Drawing.Size(419, 31);
            // 
            // mapLabelPic
            // 
            this.mapLabelPic.Location = new System.Drawing.Point(8, 46);
            this.mapLabelPic.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mapLabelPic.Name = "mapLabelPic";
            this.mapLabelPic.Size = new System.Drawing.Size(412, 165);
            this.mapLabelPic.TabIndex = 6;
            this.mapLabelPic.Text = "image";
            // 
            // MapFieldMapControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mapLabelPic);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MapFieldImageControl";
            this.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Size = new System.Drawing.Size(428, 220);
            this.Controls.SetChildIndex(this.mapLabel, 0);
            this.Controls.SetChildIndex(this.mapLabelPic, 0);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox mapLabelPic;
    }
}
