namespace Bravinix.AppBuilder.Library
{
    partial class MapFieldButtonControl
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
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // mapLabel
            // 
            this.mapLabel.Size = new System.Drawing.Size(100, 20);
            // 
            // ultraButton1
            // 
            this.ultraButton1.Location = new System.Drawing.Point(330, 0);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(75, 23);
            this.ultraButton1.TabIndex = 8;
            this.ultraButton1.Text = "button1";
            this.ultraButton1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ultraButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            // 
            // MapFieldButtonControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ultraButton1);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.Name = "MapFieldButtonControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(418, 23);
            this.Controls.SetChildIndex(this.mapLabel, 0);
            this.Controls.SetChildIndex(this.ultraButton1, 0);
            this.ResumeLayout(false);

        }

        private Infragistics.Win.Misc.UltraButton ultraButton1;
    }
}
