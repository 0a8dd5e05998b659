namespace Bravinix.AppBuilder.Library
{
    partial class MapTabsControl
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
                components.Dispose ();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container ();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl ();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl ();
            this.mapTabs = new Infragistics.Win.UltraWinTabControl.UltraTabControl ();
            this.tabContext = new System.Windows.Forms.ContextMenuStrip (this.components);
            this.deleteTabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ();
            this.addTabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
            ((System.ComponentModel.ISupportInitialize)(this.mapTabs)).BeginInit ();
            this.mapTabs.SuspendLayout ();
            this.tabContext.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Location = new System.Drawing.Point (-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size (299, 188);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Location = new System.Drawing.Point (-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size (299, 188);
            // 
            // mapTabs
            // 
            this.mapTabs.ContextMenuStrip = this.tabContext;
            this.mapTabs.Controls.Add (this.ultraTabSharedControlsPage1);
            this.mapTabs.Location = new System.Drawing.Point (0, 0);
            this.mapTabs.Name = "mapTabs";
            this.mapTabs.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mapTabs.Size = new System.Drawing.Size (303, 214);
            this.mapTabs.TabIndex = 0;
            // 
            // tabContext
            // 
            this.tabContext.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.deleteTabToolStripMenuItem,
            this.addTabToolStripMenuItem});
            this.tabContext.Name = "tabContext";
            this.tabContext.Size = new System.Drawing.Size (153, 70);
            // 
            // deleteTabToolStripMenuItem
            // 
            this.deleteTabToolStripMenuItem.Image = Pictures.remove;
            this.deleteTabToolStripMenuItem.Name = "deleteTabToolStripMenuItem";
            this.deleteTabToolStripMenuItem.Size = new System.Drawing.Size (152, 22);
            this.deleteTabToolStripMenuItem.Text = "Delete Tab";
            this.deleteTabToolStripMenuItem.Click += new System.EventHandler (this.deleteTabToolStripMenuItem_Click);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point (1, 20);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size (299, 191);
            // 
            // addTabToolStripMenuItem
            // 
            this.addTabToolStripMenuItem.Image = Pictures.addField;
            this.addTabToolStripMenuItem.Name = "addTabToolStripMenuItem";
            this.addTabToolStripMenuItem.Size = new System.Drawing.Size (152, 22);
            this.addTabToolStripMenuItem.Text = " Add Tab";
            this.addTabToolStripMenuItem.Click += new System.EventHandler (this.addTabToolStripMenuItem_Click);
            // 
            // MapTabsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add (this.mapTabs);
            this.Name = "MapTabsControl";
            this.Size = new System.Drawing.Size (303, 214);
            this.Resize += new System.EventHandler (this.MapTabsControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.mapTabs)).EndInit ();
            this.mapTabs.ResumeLayout (false);
            this.tabContext.ResumeLayout (false);
            this.ResumeLayout (false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl mapTabs;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private System.Windows.Forms.ContextMenuStrip tabContext;
        private System.Windows.Forms.ToolStripMenuItem deleteTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addTabToolStripMenuItem;
    }
}
