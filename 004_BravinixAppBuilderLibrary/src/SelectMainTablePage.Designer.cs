namespace Bravinix.AppBuilder.Library
{
    partial class SelectMainTablePage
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
            this.selectTablesControl1 = new SelectTablesControl();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.BackColor = System.Drawing.Color.LightGray;
            this.Banner.Subtitle = "Step 3, Select a table (other tables can be added later)";
            this.Banner.Title = "Select Database and Main Table";
            // 
            // selectTablesControl1
            // 
            this.selectTablesControl1.BackColor = System.Drawing.SystemColors.Window;
            this.selectTablesControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectTablesControl1.Location = new System.Drawing.Point(0, 0);
            this.selectTablesControl1.Name = "selectTablesControl1";
            this.selectTablesControl1.Padding = new System.Windows.Forms.Padding(0, 65, 0, 0);
            this.selectTablesControl1.Size = new System.Drawing.Size(710, 450);
            this.selectTablesControl1.TabIndex = 1;
            this.selectTablesControl1.Load += new System.EventHandler(this.selectTablesControl1_Load);
            // 
            // SelectMainTablePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.selectTablesControl1);
            this.Name = "SelectMainTablePage";
            this.Controls.SetChildIndex(this.selectTablesControl1, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.ResumeLayout(false);

        }

        private SelectTablesControl selectTablesControl1;
    }
}
