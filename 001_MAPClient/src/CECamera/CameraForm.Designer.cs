namespace CECamera
{
    partial class CameraForm
    {
        private CameraCapture value;

        private void InitializeComponent()
        {
            this.value = new CECamera.CameraCapture();
            this.SuspendLayout();
            // 
            // value
            // 
            this.value.Location = new System.Drawing.Point(0, 0);
            this.value.Name = "value";
            this.value.Size = new System.Drawing.Size(240, 294);
            // 
            // CameraForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.value);
            this.Name = "CameraForm";
            this.Text = "Camera";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The picture is taken, so the dialog ends and the caller reads CameraCapture.FileName.
        /// </summary>
        private void onImageCaptured(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
