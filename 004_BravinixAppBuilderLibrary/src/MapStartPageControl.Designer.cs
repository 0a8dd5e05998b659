namespace Bravinix.AppBuilder.Library
{
    partial class MapStartPageControl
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapStartPageControl));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.splitStartPage = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ulvExampleProjects = new Infragistics.Win.UltraWinListView.UltraListView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.label1 = new System.Windows.Forms.Label();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.RecentMapProjects = new Infragistics.Win.UltraWinListView.UltraListView();
            this.NewMapProject = new Infragistics.Win.Misc.UltraLabel();
            this.OpenMapProject = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitStartPage.Panel1.SuspendLayout();
            this.splitStartPage.Panel2.SuspendLayout();
            this.splitStartPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ulvExampleProjects)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RecentMapProjects)).BeginInit();
            this.SuspendLayout();
            // 
            // splitStartPage
            // 
            this.splitStartPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitStartPage.Location = new System.Drawing.Point(3, 3);
            this.splitStartPage.Name = "splitStartPage";
            this.splitStartPage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitStartPage.Panel1
            // 
            this.splitStartPage.Panel1.Controls.Add(this.panel1);
            this.splitStartPage.Panel1.Padding = new System.Windows.Forms.Padding(3);
            // 
            // splitStartPage.Panel2
            // 
            this.splitStartPage.Panel2.Controls.Add(this.ultraGroupBox3);
            this.splitStartPage.Panel2.Controls.Add(this.ultraGroupBox2);
            this.splitStartPage.Panel2.Controls.Add(this.panel2);
            this.splitStartPage.Panel2.Controls.Add(this.label1);
            this.splitStartPage.Panel2.Controls.Add(this.ultraGroupBox1);
            this.splitStartPage.Size = new System.Drawing.Size(493, 584);
            this.splitStartPage.SplitterDistance = 168;
            this.splitStartPage.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(487, 162);
            this.panel1.TabIndex = 0;
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox3.Location = new System.Drawing.Point(9, 3);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(248, 61);
            this.ultraGroupBox3.TabIndex = 6;
            // 
            // ultraLabel1
            // 
            appearance1.FontData.SizeInPoints = 8F;
            appearance1.ForeColor = System.Drawing.Color.Blue;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraLabel1.Location = new System.Drawing.Point(79, 32);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(72, 14);
            this.ultraLabel1.TabIndex = 3;
            this.ultraLabel1.Text = "New Project...";
            this.ultraLabel1.Click += new System.EventHandler(this.NewMapProject_Click);
            // 
            // ultraLabel2
            // 
            appearance2.FontData.SizeInPoints = 8F;
            appearance2.ForeColor = System.Drawing.Color.Blue;
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance2;
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraLabel2.Location = new System.Drawing.Point(79, 11);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Existing Project...";
            this.ultraLabel2.Click += new System.EventHandler(this.OpenMapProject_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(35, 32);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(43, 18);
            this.ultraLabel3.TabIndex = 1;
            this.ultraLabel3.Text = "Create:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(35, 11);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(43, 18);
            this.ultraLabel4.TabIndex = 0;
            this.ultraLabel4.Text = "Open:";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ultraGroupBox2.Controls.Add(this.ulvExampleProjects);
            this.ultraGroupBox2.Location = new System.Drawing.Point(3, 301);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(248, 108);
            this.ultraGroupBox2.TabIndex = 5;
            this.ultraGroupBox2.Text = "Example Projects";
            // 
            // ulvExampleProjects
            // 
            this.ulvExampleProjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            appearance3.BorderColor = System.Drawing.Color.DarkGray;
            this.ulvExampleProjects.Appearance = appearance3;
            this.ulvExampleProjects.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            this.ulvExampleProjects.ItemSettings.Appearance = appearance4;
            this.ulvExampleProjects.ItemSettings.HotTracking = true;
            appearance5.ForeColor = System.Drawing.Color.Blue;
            this.ulvExampleProjects.ItemSettings.HotTrackingAppearance = appearance5;
            this.ulvExampleProjects.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.ulvExampleProjects.Location = new System.Drawing.Point(8, 21);
            this.ulvExampleProjects.Margin = new System.Windows.Forms.Padding(5);
            this.ulvExampleProjects.Name = "ulvExampleProjects";
            this.ulvExampleProjects.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.UltraFlat;
            this.ulvExampleProjects.Size = new System.Drawing.Size(232, 79);
            this.ulvExampleProjects.TabIndex = 4;
            this.ulvExampleProjects.Text = "ultraListView1";
            this.toolTip1.SetToolTip(this.ulvExampleProjects, "Recent Projects");
            this.ulvExampleProjects.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.ulvExampleProjects.ViewSettingsList.MultiColumn = false;
            this.ulvExampleProjects.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.ulvExampleProjects_ItemSelectionChanged);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.webBrowser1);
            this.panel2.Location = new System.Drawing.Point(266, 28);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(224, 381);
            this.panel2.TabIndex = 4;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(222, 379);
            this.webBrowser1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(263, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "DragonRAD News Feed";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.RecentMapProjects);
            this.ultraGroupBox1.Controls.Add(this.NewMapProject);
            this.ultraGroupBox1.Controls.Add(this.OpenMapProject);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel9);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox1.Location = new System.Drawing.Point(9, 70);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(248, 225);
            this.ultraGroupBox1.TabIndex = 1;
            this.ultraGroupBox1.Text = "Recent Projects";
            // 
            // RecentMapProjects
            // 
            this.RecentMapProjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            appearance6.BorderColor = System.Drawing.Color.DarkGray;
            this.RecentMapProjects.Appearance = appearance6;
            this.RecentMapProjects.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
            this.RecentMapProjects.ItemSettings.Appearance = appearance7;
            this.RecentMapProjects.ItemSettings.HotTracking = true;
            appearance8.ForeColor = System.Drawing.Color.Blue;
            this.RecentMapProjects.ItemSettings.HotTrackingAppearance = appearance8;
            this.RecentMapProjects.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.RecentMapProjects.Location = new System.Drawing.Point(8, 21);
            this.RecentMapProjects.Margin = new System.Windows.Forms.Padding(5);
            this.RecentMapProjects.Name = "RecentMapProjects";
            this.RecentMapProjects.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.UltraFlat;
            this.RecentMapProjects.Size = new System.Drawing.Size(232, 196);
            this.RecentMapProjects.TabIndex = 4;
            this.RecentMapProjects.Text = "ultraListView1";
            this.toolTip1.SetToolTip(this.RecentMapProjects, "Recent Projects");
            this.RecentMapProjects.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.RecentMapProjects.ViewSettingsList.MultiColumn = false;
            this.RecentMapProjects.Leave += new System.EventHandler(this.RecentMapProjects_MouseLeave);
            this.RecentMapProjects.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RecentMapProjects_MouseMove);
            this.RecentMapProjects.Click += new System.EventHandler(this.RecentMapProjects_Click);
            // 
            // NewMapProject
            // 
            appearance9.FontData.SizeInPoints = 8F;
            appearance9.ForeColor = System.Drawing.Color.Blue;
            appearance9.TextHAlignAsString = "Left";
            appearance9.TextVAlignAsString = "Middle";
            this.NewMapProject.Appearance = appearance9;
            this.NewMapProject.AutoSize = true;
            this.NewMapProject.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NewMapProject.Location = new System.Drawing.Point(50, 268);
            this.NewMapProject.Name = "NewMapProject";
            this.NewMapProject.Size = new System.Drawing.Size(72, 14);
            this.NewMapProject.TabIndex = 3;
            this.NewMapProject.Text = "New Project...";
            this.NewMapProject.Click += new System.EventHandler(this.NewMapProject_Click);
            // 
            // OpenMapProject
            // 
            appearance10.FontData.SizeInPoints = 8F;
            appearance10.ForeColor = System.Drawing.Color.Blue;
            appearance10.TextHAlignAsString = "Left";
            appearance10.TextVAlignAsString = "Middle";
            this.OpenMapProject.Appearance = appearance10;
            this.OpenMapProject.AutoSize = true;
            this.OpenMapProject.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OpenMapProject.Location = new System.Drawing.Point(50, 247);
            this.OpenMapProject.Name = "OpenMapProject";
            this.OpenMapProject.Size = new System.Drawing.Size(89, 14);
            this.OpenMapProject.TabIndex = 2;
            this.OpenMapProject.Text = "Existing Project...";
            this.OpenMapProject.Click += new System.EventHandler(this.OpenMapProject_Click);
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Location = new System.Drawing.Point(6, 269);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(43, 18);
            this.ultraLabel9.TabIndex = 1;
            this.ultraLabel9.Text = "Create:";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(6, 248);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(43, 18);
            this.ultraLabel8.TabIndex = 0;
            this.ultraLabel8.Text = "Open:";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 50;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 1000;
            // 
            // MapStartPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitStartPage);
            this.Name = "MapStartPageControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(499, 590);
            this.splitStartPage.Panel1.ResumeLayout(false);
            this.splitStartPage.Panel2.ResumeLayout(false);
            this.splitStartPage.Panel2.PerformLayout();
            this.splitStartPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ulvExampleProjects)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RecentMapProjects)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.SplitContainer splitStartPage;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        public Infragistics.Win.Misc.UltraLabel NewMapProject;
        public Infragistics.Win.UltraWinListView.UltraListView RecentMapProjects;
        public Infragistics.Win.Misc.UltraLabel OpenMapProject;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        public Infragistics.Win.UltraWinListView.UltraListView ulvExampleProjects;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        public Infragistics.Win.Misc.UltraLabel ultraLabel1;
        public Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
    }
}
