using System.ComponentModel;
using System.Windows.Forms;



namespace Bravinix.AppBuilder.Library
{
    partial class MapFieldVideoControl
    {


        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        private Label mapVideo;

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
            mapVideo = new Label();
            SuspendLayout();
            // 
            // mapVideo
            // 
            this.mapVideo.Location = new System.Drawing.Point(8, 46);
            this.mapVideo.Name = "mapVideo";
            this.mapVideo.Size = new System.Drawing.Size(200, 100);
            this.mapVideo.TabIndex = 6;
            this.mapVideo.Text = "Video";
            this.mapVideo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.mapVideo.BorderStyle = BorderStyle.FixedSingle;

            // 
            // MapFieldVideoControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mapVideo);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MapFieldVieoControl";
            this.Size = new System.Drawing.Size(428, 220);
            this.Controls.SetChildIndex(this.mapVideo, 0);
            this.Controls.SetChildIndex(this.mapVideo, 0);
            ResumeLayout(false);
        }

        #endregion

    }
}
