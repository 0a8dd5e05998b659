/*
 * A fixed-size, centered status window whose caption carries the product name and whose left panel
 * shows the main-screen image; the rest of its 494-pixel width is left free for other code to
 * fill.
 */
namespace Launch
{
    /// <summary>
    /// Status window of a quick publish. PublishMethods adds its status and URL labels to the
    /// right of panel1 (which holds the product image), shows the window while it publishes and
    /// closes it when done.
    /// </summary>
    public class QuickPublish : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Panel panel1;

        public QuickPublish()
        {
            InitializeComponent();
            this.Text = Bravinix.Utils.WhiteLabel.productName + " - Quick Publish";
            // Zoom layout keeps the image's proportions inside the 170 by 140 panel, whatever size
            // the image is.
            panel1.BackgroundImage = Bravinix.Utils.WhiteLabel.mainScreenImage;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(170, 140);
            this.panel1.TabIndex = 0;
            // 
            // QuickPublish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 140);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickPublish";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
