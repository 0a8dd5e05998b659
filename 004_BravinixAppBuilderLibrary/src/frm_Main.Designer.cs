namespace Bravinix.AppBuilder.Library
{
    partial class frm_Main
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Main));
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            this.ms_MainMenu = new System.Windows.Forms.MenuStrip();
            this.tsmi_File = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_FileNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openExampleProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tss_FileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_FileSaveProject = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tss_FileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_FileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Wizards = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_WizardsNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_OptionsPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.displayDeviceSkinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Simulator = new System.Windows.Forms.ToolStripMenuItem();
            this.simulatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scriptDebuggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.publishServerLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.publishServerAdminToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewBBSimulatorLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMapStudioLogFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableUdcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licensingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_MainSMSAppsBuilder = new System.Windows.Forms.ToolStrip();
            this.tsb_StartPage = new System.Windows.Forms.ToolStripButton();
            this.tsb_Project = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_MainNewProject = new System.Windows.Forms.ToolStripButton();
            this.tsb_MainSaveProject = new System.Windows.Forms.ToolStripButton();
            this.tss_MainSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_PublishButton = new System.Windows.Forms.ToolStripButton();
            this.tsb_Publish = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSimulator = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnReloadMetadata = new System.Windows.Forms.ToolStripButton();
            this.usb_MainStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.il_Navigator = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlMain = new System.Windows.Forms.Panel();
            this.ms_MainMenu.SuspendLayout();
            this.ts_MainSMSAppsBuilder.SuspendLayout();
            this.SuspendLayout();
            // 
            // ms_MainMenu
            // 
            this.ms_MainMenu.BackColor = System.Drawing.Color.Gainsboro;
            this.ms_MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_File,
            this.tsmi_Wizards,
            this.tsmi_Options,
            this.tsmi_Simulator,
            this.helpToolStripMenuItem,
            this.helpToolStripMenuItem1});
            this.ms_MainMenu.Location = new System.Drawing.Point(0, 0);
            this.ms_MainMenu.Name = "ms_MainMenu";
            this.ms_MainMenu.Padding = new System.Windows.Forms.Padding(1, 2, 0, 2);
            this.ms_MainMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ms_MainMenu.Size = new System.Drawing.Size(963, 24);
            this.ms_MainMenu.TabIndex = 0;
            this.ms_MainMenu.Text = "menuStrip1";
            // 
            // tsmi_File
            // 
            this.tsmi_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_FileNewProject,
            this.openToolStripMenuItem,
            this.openExampleProjectToolStripMenuItem,
            this.tss_FileSeparator1,
            this.tsmi_FileSaveProject,
            this.saveAsToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.tss_FileSeparator2,
            this.tsmi_FileExit});
            this.tsmi_File.Name = "tsmi_File";
            this.tsmi_File.Size = new System.Drawing.Size(37, 20);
            this.tsmi_File.Text = "&File";
            // 
            // tsmi_FileNewProject
            // 
            this.tsmi_FileNewProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmi_FileNewProject.Image")));
            this.tsmi_FileNewProject.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsmi_FileNewProject.Name = "tsmi_FileNewProject";
            this.tsmi_FileNewProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.tsmi_FileNewProject.Size = new System.Drawing.Size(193, 22);
            this.tsmi_FileNewProject.Text = "&New Project    ";
            this.tsmi_FileNewProject.Click += new System.EventHandler(this.tsmi_FileNewProject_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.openToolStripMenuItem.Text = "&Open Project";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // openExampleProjectToolStripMenuItem
            // 
            this.openExampleProjectToolStripMenuItem.Name = "openExampleProjectToolStripMenuItem";
            this.openExampleProjectToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.openExampleProjectToolStripMenuItem.Text = "Open Example Project";
            this.openExampleProjectToolStripMenuItem.Click += new System.EventHandler(this.openExampleProjectToolStripMenuItem_Click);
            // 
            // tss_FileSeparator1
            // 
            this.tss_FileSeparator1.Name = "tss_FileSeparator1";
            this.tss_FileSeparator1.Size = new System.Drawing.Size(190, 6);
            // 
            // tsmi_FileSaveProject
            // 
            this.tsmi_FileSaveProject.Enabled = false;
            this.tsmi_FileSaveProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmi_FileSaveProject.Image")));
            this.tsmi_FileSaveProject.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsmi_FileSaveProject.Name = "tsmi_FileSaveProject";
            this.tsmi_FileSaveProject.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.tsmi_FileSaveProject.Size = new System.Drawing.Size(193, 22);
            this.tsmi_FileSaveProject.Text = "&Save ";
            this.tsmi_FileSaveProject.Click += new System.EventHandler(this.tsb_MainSaveProject_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Enabled = false;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Enabled = false;
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // tss_FileSeparator2
            // 
            this.tss_FileSeparator2.Name = "tss_FileSeparator2";
            this.tss_FileSeparator2.Size = new System.Drawing.Size(190, 6);
            // 
            // tsmi_FileExit
            // 
            this.tsmi_FileExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsmi_FileExit.Name = "tsmi_FileExit";
            this.tsmi_FileExit.Size = new System.Drawing.Size(193, 22);
            this.tsmi_FileExit.Text = "&Exit";
            this.tsmi_FileExit.Click += new System.EventHandler(this.tsmi_FileExit_Click);
            // 
            // tsmi_Wizards
            // 
            this.tsmi_Wizards.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_WizardsNewProject,
            this.toolStripMenuItem1});
            this.tsmi_Wizards.Name = "tsmi_Wizards";
            this.tsmi_Wizards.Size = new System.Drawing.Size(60, 20);
            this.tsmi_Wizards.Text = "&Wizards";
            // 
            // tsmi_WizardsNewProject
            // 
            this.tsmi_WizardsNewProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmi_WizardsNewProject.Image")));
            this.tsmi_WizardsNewProject.Name = "tsmi_WizardsNewProject";
            this.tsmi_WizardsNewProject.Size = new System.Drawing.Size(177, 22);
            this.tsmi_WizardsNewProject.Text = "New Project Wizard";
            this.tsmi_WizardsNewProject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsmi_WizardsNewProject.Click += new System.EventHandler(this.tsb_MainNewProject_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Enabled = false;
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItem1.Text = "Publish Wizard";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.tsb_Publish_Click);
            // 
            // tsmi_Options
            // 
            this.tsmi_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_OptionsPreferences,
            this.displayDeviceSkinToolStripMenuItem});
            this.tsmi_Options.Name = "tsmi_Options";
            this.tsmi_Options.Size = new System.Drawing.Size(61, 20);
            this.tsmi_Options.Text = "&Options";
            // 
            // tsmi_OptionsPreferences
            // 
            this.tsmi_OptionsPreferences.Image = ((System.Drawing.Image)(resources.GetObject("tsmi_OptionsPreferences.Image")));
            this.tsmi_OptionsPreferences.Name = "tsmi_OptionsPreferences";
            this.tsmi_OptionsPreferences.Size = new System.Drawing.Size(175, 22);
            this.tsmi_OptionsPreferences.Text = "Settings";
            this.tsmi_OptionsPreferences.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsmi_OptionsPreferences.Click += new System.EventHandler(this.tsmi_OptionsPreferences_Click);
            // 
            // displayDeviceSkinToolStripMenuItem
            // 
            this.displayDeviceSkinToolStripMenuItem.Checked = true;
            this.displayDeviceSkinToolStripMenuItem.CheckOnClick = true;
            this.displayDeviceSkinToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.displayDeviceSkinToolStripMenuItem.Name = "displayDeviceSkinToolStripMenuItem";
            this.displayDeviceSkinToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.displayDeviceSkinToolStripMenuItem.Text = "Display Device Skin";
            this.displayDeviceSkinToolStripMenuItem.CheckedChanged += new System.EventHandler(this.displayDeviceSkinToolStripMenuItem_CheckedChanged);
            // 
            // tsmi_Simulator
            // 
            this.tsmi_Simulator.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.simulatorToolStripMenuItem,
            this.scriptDebuggerToolStripMenuItem});
            this.tsmi_Simulator.Name = "tsmi_Simulator";
            this.tsmi_Simulator.Size = new System.Drawing.Size(41, 20);
            this.tsmi_Simulator.Text = "Test";
            // 
            // simulatorToolStripMenuItem
            // 
            this.simulatorToolStripMenuItem.Name = "simulatorToolStripMenuItem";
            this.simulatorToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.simulatorToolStripMenuItem.Text = "Simulator";
            this.simulatorToolStripMenuItem.Click += new System.EventHandler(this.tsmi_Simulator_Click);
            // 
            // scriptDebuggerToolStripMenuItem
            // 
            this.scriptDebuggerToolStripMenuItem.Enabled = false;
            this.scriptDebuggerToolStripMenuItem.Name = "scriptDebuggerToolStripMenuItem";
            this.scriptDebuggerToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.scriptDebuggerToolStripMenuItem.Text = "Script Debugger";
            this.scriptDebuggerToolStripMenuItem.Click += new System.EventHandler(this.scriptDebuggerToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.publishServerLogsToolStripMenuItem,
            this.publishServerAdminToolStripMenuItem,
            this.viewBBSimulatorLogsToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.helpToolStripMenuItem.Text = "&Server";
            // 
            // publishServerLogsToolStripMenuItem
            // 
            this.publishServerLogsToolStripMenuItem.Enabled = false;
            this.publishServerLogsToolStripMenuItem.Name = "publishServerLogsToolStripMenuItem";
            this.publishServerLogsToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.publishServerLogsToolStripMenuItem.Text = "Server Logs";
            this.publishServerLogsToolStripMenuItem.Click += new System.EventHandler(this.publishServerLogsToolStripMenuItem_Click);
            // 
            // publishServerAdminToolStripMenuItem
            // 
            this.publishServerAdminToolStripMenuItem.Enabled = false;
            this.publishServerAdminToolStripMenuItem.Name = "publishServerAdminToolStripMenuItem";
            this.publishServerAdminToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.publishServerAdminToolStripMenuItem.Text = "Server Admin";
            this.publishServerAdminToolStripMenuItem.Click += new System.EventHandler(this.publishServerAdminToolStripMenuItem_Click);
            // 
            // viewBBSimulatorLogsToolStripMenuItem
            // 
            this.viewBBSimulatorLogsToolStripMenuItem.Name = "viewBBSimulatorLogsToolStripMenuItem";
            this.viewBBSimulatorLogsToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.viewBBSimulatorLogsToolStripMenuItem.Text = "View BB Simulator Logs";
            this.viewBBSimulatorLogsToolStripMenuItem.Click += new System.EventHandler(this.viewBBSimulatorLogsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripAboutMenu,
            this.onlineHelpToolStripMenuItem,
            this.viewMapStudioLogFilesToolStripMenuItem,
            this.enableUdcToolStripMenuItem,
            this.licensingToolStripMenuItem});
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem1.Text = "Help";
            // 
            // toolStripAboutMenu
            // 
            this.toolStripAboutMenu.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAboutMenu.Image")));
            this.toolStripAboutMenu.Name = "toolStripAboutMenu";
            this.toolStripAboutMenu.Size = new System.Drawing.Size(262, 22);
            this.toolStripAboutMenu.Text = "About";
            this.toolStripAboutMenu.Click += new System.EventHandler(this.toolStripAboutMenu_Click);
            // 
            // onlineHelpToolStripMenuItem
            // 
            this.onlineHelpToolStripMenuItem.Name = "onlineHelpToolStripMenuItem";
            this.onlineHelpToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.onlineHelpToolStripMenuItem.Click += new System.EventHandler(this.onlineHelpToolStripMenuItem_Click);
            // 
            // viewMapStudioLogFilesToolStripMenuItem
            // 
            this.viewMapStudioLogFilesToolStripMenuItem.Name = "viewMapStudioLogFilesToolStripMenuItem";
            this.viewMapStudioLogFilesToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.viewMapStudioLogFilesToolStripMenuItem.Text = "View DragonRAD Designer Log Files";
            this.viewMapStudioLogFilesToolStripMenuItem.Click += new System.EventHandler(this.viewMapStudioLogFilesToolStripMenuItem_Click);
            // 
            // enableUdcToolStripMenuItem
            // 
            this.enableUdcToolStripMenuItem.Checked = true;
            this.enableUdcToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableUdcToolStripMenuItem.Name = "enableUdcToolStripMenuItem";
            this.enableUdcToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.enableUdcToolStripMenuItem.Text = "Enable Usage Data Collector";
            this.enableUdcToolStripMenuItem.Click += new System.EventHandler(this.enableUdcToolStripMenuItem_Click);
            // 
            // licensingToolStripMenuItem
            // 
            this.licensingToolStripMenuItem.Name = "licensingToolStripMenuItem";
            this.licensingToolStripMenuItem.Size = new System.Drawing.Size(262, 22);
            this.licensingToolStripMenuItem.Text = "Licensing";
            this.licensingToolStripMenuItem.Click += new System.EventHandler(this.licensingToolStripMenuItem_Click);
            // 
            // ts_MainSMSAppsBuilder
            // 
            this.ts_MainSMSAppsBuilder.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ts_MainSMSAppsBuilder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_StartPage,
            this.tsb_Project,
            this.toolStripSeparator1,
            this.tsb_MainNewProject,
            this.tsb_MainSaveProject,
            this.tss_MainSeparator2,
            this.tsb_PublishButton,
            this.tsb_Publish,
            this.toolStripSeparator2,
            this.toolStripLabel1,
            this.toolStripComboBox1,
            this.toolStripSimulator,
            this.toolStripBtnReloadMetadata});
            this.ts_MainSMSAppsBuilder.Location = new System.Drawing.Point(0, 24);
            this.ts_MainSMSAppsBuilder.Name = "ts_MainSMSAppsBuilder";
            this.ts_MainSMSAppsBuilder.Padding = new System.Windows.Forms.Padding(3);
            this.ts_MainSMSAppsBuilder.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.ts_MainSMSAppsBuilder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ts_MainSMSAppsBuilder.Size = new System.Drawing.Size(963, 31);
            this.ts_MainSMSAppsBuilder.TabIndex = 1;
            this.ts_MainSMSAppsBuilder.Text = "toolStrip1";
            // 
            // tsb_StartPage
            // 
            this.tsb_StartPage.Checked = true;
            this.tsb_StartPage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsb_StartPage.Image = ((System.Drawing.Image)(resources.GetObject("tsb_StartPage.Image")));
            this.tsb_StartPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_StartPage.Name = "tsb_StartPage";
            this.tsb_StartPage.Size = new System.Drawing.Size(80, 22);
            this.tsb_StartPage.Text = "Start Page";
            this.tsb_StartPage.Click += new System.EventHandler(this.tsb_StartPage_Click);
            // 
            // tsb_Project
            // 
            this.tsb_Project.Enabled = false;
            this.tsb_Project.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Project.Image")));
            this.tsb_Project.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Project.Name = "tsb_Project";
            this.tsb_Project.Size = new System.Drawing.Size(64, 22);
            this.tsb_Project.Text = "Project";
            this.tsb_Project.Click += new System.EventHandler(this.tsb_Project_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_MainNewProject
            // 
            this.tsb_MainNewProject.Font = new System.Drawing.Font("Tahoma", 8F);
            this.tsb_MainNewProject.Image = ((System.Drawing.Image)(resources.GetObject("tsb_MainNewProject.Image")));
            this.tsb_MainNewProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_MainNewProject.Name = "tsb_MainNewProject";
            this.tsb_MainNewProject.Padding = new System.Windows.Forms.Padding(1);
            this.tsb_MainNewProject.Size = new System.Drawing.Size(87, 22);
            this.tsb_MainNewProject.Text = "New Project";
            this.tsb_MainNewProject.ToolTipText = "New Project Wizard";
            this.tsb_MainNewProject.Click += new System.EventHandler(this.tsb_MainNewProject_Click);
            // 
            // tsb_MainSaveProject
            // 
            this.tsb_MainSaveProject.Enabled = false;
            this.tsb_MainSaveProject.Image = ((System.Drawing.Image)(resources.GetObject("tsb_MainSaveProject.Image")));
            this.tsb_MainSaveProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_MainSaveProject.Name = "tsb_MainSaveProject";
            this.tsb_MainSaveProject.Padding = new System.Windows.Forms.Padding(1);
            this.tsb_MainSaveProject.Size = new System.Drawing.Size(53, 22);
            this.tsb_MainSaveProject.Text = "Save";
            this.tsb_MainSaveProject.ToolTipText = "Save Project";
            this.tsb_MainSaveProject.Click += new System.EventHandler(this.tsb_MainSaveProject_Click);
            // 
            // tss_MainSeparator2
            // 
            this.tss_MainSeparator2.Name = "tss_MainSeparator2";
            this.tss_MainSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_PublishButton
            // 
            this.tsb_PublishButton.Enabled = false;
            this.tsb_PublishButton.Image = ((System.Drawing.Image)(resources.GetObject("tsb_PublishButton.Image")));
            this.tsb_PublishButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_PublishButton.Name = "tsb_PublishButton";
            this.tsb_PublishButton.Size = new System.Drawing.Size(66, 22);
            this.tsb_PublishButton.Text = "Publish";
            this.tsb_PublishButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsb_PublishButton.Click += new System.EventHandler(this.tsb_Publish_Click);
            // 
            // tsb_Publish
            // 
            this.tsb_Publish.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsb_Publish.Enabled = false;
            this.tsb_Publish.Items.AddRange(new object[] {
            "Publish",
            "Quick Publish"});
            this.tsb_Publish.Name = "tsb_Publish";
            this.tsb_Publish.Size = new System.Drawing.Size(120, 25);
            this.tsb_Publish.Text = "Quick Publish";
            this.tsb_Publish.ToolTipText = "Publish to Production Server";
            this.tsb_Publish.SelectedIndexChanged += new System.EventHandler(this.tsb_Publish_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(42, 22);
            this.toolStripLabel1.Text = "Device";
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(160, 25);
            this.toolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
            // 
            // toolStripSimulator
            // 
            this.toolStripSimulator.Enabled = false;
            this.toolStripSimulator.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSimulator.Image")));
            this.toolStripSimulator.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSimulator.Name = "toolStripSimulator";
            this.toolStripSimulator.Size = new System.Drawing.Size(78, 22);
            this.toolStripSimulator.Text = "Simulator";
            this.toolStripSimulator.Click += new System.EventHandler(this.tsmi_Simulator_Click);
            // 
            // toolStripBtnReloadMetadata
            // 
            this.toolStripBtnReloadMetadata.Enabled = false;
            this.toolStripBtnReloadMetadata.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripBtnReloadMetadata.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnReloadMetadata.Name = "toolStripBtnReloadMetadata";
            this.toolStripBtnReloadMetadata.Size = new System.Drawing.Size(118, 22);
            this.toolStripBtnReloadMetadata.Text = "Reload Db Metadata";
            this.toolStripBtnReloadMetadata.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripBtnReloadMetadata.Click += new System.EventHandler(this.toolStripBtnReloadMetadata_Click);
            // 
            // usb_MainStatusBar
            // 
            this.usb_MainStatusBar.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.usb_MainStatusBar.Location = new System.Drawing.Point(0, 723);
            this.usb_MainStatusBar.Name = "usb_MainStatusBar";
            this.usb_MainStatusBar.Padding = new Infragistics.Win.UltraWinStatusBar.UIElementMargins(4, 2, 0, 4);
            ultraStatusPanel1.Width = 600;
            ultraStatusPanel2.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress;
            this.usb_MainStatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2});
            this.usb_MainStatusBar.Size = new System.Drawing.Size(963, 23);
            this.usb_MainStatusBar.TabIndex = 3;
            this.usb_MainStatusBar.Text = "ultraStatusBar1";
            // 
            // il_Navigator
            // 
            this.il_Navigator.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_Navigator.ImageStream")));
            this.il_Navigator.TransparentColor = System.Drawing.Color.Transparent;
            this.il_Navigator.Images.SetKeyName(0, "filenav_nav.gif");
            this.il_Navigator.Images.SetKeyName(1, "");
            this.il_Navigator.Images.SetKeyName(2, "");
            this.il_Navigator.Images.SetKeyName(3, "");
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 55);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(2);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(963, 668);
            this.pnlMain.TabIndex = 4;
            this.pnlMain.VisibleChanged += new System.EventHandler(this.pnlMain_VisibleChanged);
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
            // 
            // frm_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(963, 746);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.ts_MainSMSAppsBuilder);
            this.Controls.Add(this.ms_MainMenu);
            this.Controls.Add(this.usb_MainStatusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.ms_MainMenu;
            this.MinimumSize = new System.Drawing.Size(960, 732);
            this.Name = "frm_Main";
            this.Text = "DragonRAD Designer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frm_MainSMSAppBuilder_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_MainSMSAppBuilder_FormClosing);
            this.ms_MainMenu.ResumeLayout(false);
            this.ms_MainMenu.PerformLayout();
            this.ts_MainSMSAppsBuilder.ResumeLayout(false);
            this.ts_MainSMSAppsBuilder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip ms_MainMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmi_File;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Wizards;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Options;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Simulator;
        private System.Windows.Forms.ToolStripMenuItem tsmi_FileNewProject;
        private System.Windows.Forms.ToolStripSeparator tss_FileSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmi_FileSaveProject;
        private System.Windows.Forms.ToolStripSeparator tss_FileSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmi_FileExit;
        private System.Windows.Forms.ToolStripMenuItem tsmi_WizardsNewProject;
        private System.Windows.Forms.ToolStripMenuItem tsmi_OptionsPreferences;
        private System.Windows.Forms.ToolStrip ts_MainSMSAppsBuilder;
        private System.Windows.Forms.ToolStripButton tsb_MainNewProject;
        private System.Windows.Forms.ToolStripButton tsb_MainSaveProject;
        private System.Windows.Forms.ToolStripSeparator tss_MainSeparator2;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar usb_MainStatusBar;
        private System.Windows.Forms.ImageList il_Navigator;
        private System.Windows.Forms.ToolStripButton tsb_PublishButton;
        private System.Windows.Forms.ToolStripComboBox tsb_Publish;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripButton tsb_StartPage;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsb_Project;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayDeviceSkinToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem publishServerLogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem publishServerAdminToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripAboutMenu;
        private System.Windows.Forms.ToolStripMenuItem onlineHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMapStudioLogFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewBBSimulatorLogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripSimulator;
        private System.Windows.Forms.ToolStripMenuItem simulatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scriptDebuggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripBtnReloadMetadata;
        private System.Windows.Forms.ToolStripMenuItem licensingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openExampleProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableUdcToolStripMenuItem;
    }
}
