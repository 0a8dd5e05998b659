namespace Bravinix.AppBuilder.Library
{
    partial class SynchRulesControl
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchRulesControl));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlRecordDeleted = new System.Windows.Forms.Panel();
            this.lblDeleted1 = new System.Windows.Forms.Label();
            this.txtDeleteRecord = new Bravinix.CodeTextBox.CodeTextBox();
            this.lblDeleted2 = new System.Windows.Forms.Label();
            this.pnlNotDetailFields = new System.Windows.Forms.Panel();
            this.btnSpecialFields = new Infragistics.Win.Misc.UltraButton();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.btnEditInsert = new Infragistics.Win.Misc.UltraButton();
            this.txtInsertSql = new Bravinix.CodeTextBox.CodeTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnEditUpdate = new Infragistics.Win.Misc.UltraButton();
            this.txtUpdateSql = new Bravinix.CodeTextBox.CodeTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnRemoved = new Infragistics.Win.Misc.UltraButton();
            this.btnRecieved = new Infragistics.Win.Misc.UltraButton();
            this.btnEditRemove = new Infragistics.Win.Misc.UltraButton();
            this.btnEditSelect = new Infragistics.Win.Misc.UltraButton();
            this.txtSelectSql = new Bravinix.CodeTextBox.CodeTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lblRemoved3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblRemove2 = new System.Windows.Forms.Label();
            this.lblRemove1 = new System.Windows.Forms.Label();
            this.txtRemovedSql = new Bravinix.CodeTextBox.CodeTextBox();
            this.lblRemoved1 = new System.Windows.Forms.Label();
            this.txtExportedSql = new Bravinix.CodeTextBox.CodeTextBox();
            this.lblRemoved2 = new System.Windows.Forms.Label();
            this.txtRemove = new Bravinix.CodeTextBox.CodeTextBox();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkDeleteAfter = new System.Windows.Forms.CheckBox();
            this.pnlConditions = new System.Windows.Forms.Panel();
            this.pnlNewCondition = new System.Windows.Forms.Panel();
            this.btnNewCondition = new Infragistics.Win.Misc.UltraButton();
            this.lblOr = new System.Windows.Forms.Label();
            this.lblSynchIf = new System.Windows.Forms.Label();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkUpdate = new System.Windows.Forms.CheckBox();
            this.chkNew = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnEditNewRecordScript = new System.Windows.Forms.Button();
            this.txtNewRecordScript = new System.Windows.Forms.TextBox();
            this.pnlBackgroundSynch = new System.Windows.Forms.Panel();
            this.chkNotification = new System.Windows.Forms.CheckBox();
            this.lblRepeatSecs = new System.Windows.Forms.Label();
            this.txtRepeatSecs = new System.Windows.Forms.TextBox();
            this.pnlNotification = new System.Windows.Forms.Panel();
            this.chkNotificationAuto = new System.Windows.Forms.CheckBox();
            this.chkNotificationClearOnForeground = new System.Windows.Forms.CheckBox();
            this.txtNotificationMessage = new ResourceEditControl();
            this.label18 = new System.Windows.Forms.Label();
            this.txtNotificationTitle = new ResourceEditControl();
            this.label17 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.pnl_fgsynch = new System.Windows.Forms.Panel();
            this.chkFgVibrate = new System.Windows.Forms.CheckBox();
            this.chkFgAlertSound = new System.Windows.Forms.CheckBox();
            this.chkFgPopup = new System.Windows.Forms.CheckBox();
            this.pnl_bgsynch = new System.Windows.Forms.Panel();
            this.chkVibrate = new System.Windows.Forms.CheckBox();
            this.chkAlertSound = new System.Windows.Forms.CheckBox();
            this.chkPopup = new System.Windows.Forms.CheckBox();
            this.lblPopupText = new System.Windows.Forms.Label();
            this.txtPopupString = new System.Windows.Forms.TextBox();
            this.chkRemoveBeforeDownload = new System.Windows.Forms.CheckBox();
            this.txtNewRecordsSql = new Bravinix.CodeTextBox.CodeTextBox();
            this.lblNewRecordsSql = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkRunOnCradle = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.rdoServerPolling = new System.Windows.Forms.RadioButton();
            this.chkBgSynch = new System.Windows.Forms.CheckBox();
            this.rdoDevicePolling = new System.Windows.Forms.RadioButton();
            this.pnlPolling = new System.Windows.Forms.Panel();
            this.txtSynchTime = new System.Windows.Forms.TextBox();
            this.lblPolling = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.chkFgSynch = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rdoNoPoll = new System.Windows.Forms.RadioButton();
            this.btnSynchwiz = new Infragistics.Win.Misc.UltraButton();
            this.utsc_NavigatorPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.dataSynchType = new System.Windows.Forms.ComboBox();
            this.txtSynchPriority = new System.Windows.Forms.TextBox();
            this.btnAddRule = new Infragistics.Win.Misc.UltraButton();
            this.tabsType = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.chkIncludeTable = new System.Windows.Forms.CheckBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.utsc_NavigatorTab = new Infragistics.Win.UltraWinTabControl.UltraTabStripControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.ultraFlowLayoutManager1 = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.ultraTabPageControl4.SuspendLayout();
            this.pnlRecordDeleted.SuspendLayout();
            this.pnlNotDetailFields.SuspendLayout();
            this.ultraTabPageControl5.SuspendLayout();
            this.pnlConditions.SuspendLayout();
            this.pnlNewCondition.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.pnlBackgroundSynch.SuspendLayout();
            this.pnlNotification.SuspendLayout();
            this.pnl_fgsynch.SuspendLayout();
            this.pnl_bgsynch.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.pnlPolling.SuspendLayout();
            this.utsc_NavigatorPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabsType)).BeginInit();
            this.tabsType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utsc_NavigatorTab)).BeginInit();
            this.utsc_NavigatorTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.AutoScroll = true;
            this.ultraTabPageControl4.Controls.Add(this.pnlRecordDeleted);
            this.ultraTabPageControl4.Controls.Add(this.pnlNotDetailFields);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(854, 854);
            // 
            // pnlRecordDeleted
            // 
            this.pnlRecordDeleted.BackColor = System.Drawing.Color.Transparent;
            this.pnlRecordDeleted.Controls.Add(this.lblDeleted1);
            this.pnlRecordDeleted.Controls.Add(this.txtDeleteRecord);
            this.pnlRecordDeleted.Controls.Add(this.lblDeleted2);
            this.pnlRecordDeleted.Location = new System.Drawing.Point(8, 622);
            this.pnlRecordDeleted.Name = "pnlRecordDeleted";
            this.pnlRecordDeleted.Size = new System.Drawing.Size(838, 92);
            this.pnlRecordDeleted.TabIndex = 119;
            // 
            // lblDeleted1
            // 
            this.lblDeleted1.AutoSize = true;
            this.lblDeleted1.BackColor = System.Drawing.Color.Transparent;
            this.lblDeleted1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeleted1.Location = new System.Drawing.Point(3, 9);
            this.lblDeleted1.Name = "lblDeleted1";
            this.lblDeleted1.Size = new System.Drawing.Size(254, 13);
            this.lblDeleted1.TabIndex = 113;
            this.lblDeleted1.Text = "Delete SQL: Record deleted by device user";
            this.toolTip1.SetToolTip(this.lblDeleted1, "Sql to change the status of records that have been removed from the device as a result of the 'Select records to remove' sql");
            // 
            // txtDeleteRecord
            // 
            this.txtDeleteRecord.AcceptsTab = true;
            this.txtDeleteRecord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDeleteRecord.AutoWordSelection = true;
            this.txtDeleteRecord.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDeleteRecord.CodeColor_Comment = System.Drawing.Color.Green;
            this.txtDeleteRecord.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.txtDeleteRecord.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.txtDeleteRecord.CodeColor_PlainText = System.Drawing.Color.Maroon;
            this.txtDeleteRecord.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.txtDeleteRecord.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("txtDeleteRecord.CodeImage_Class")));
            this.txtDeleteRecord.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("txtDeleteRecord.CodeImage_Event")));
            this.txtDeleteRecord.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("txtDeleteRecord.CodeImage_Interface")));
            this.txtDeleteRecord.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("txtDeleteRecord.CodeImage_Method")));
            this.txtDeleteRecord.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("txtDeleteRecord.CodeImage_Namespace")));
            this.txtDeleteRecord.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("txtDeleteRecord.CodeImage_Property")));
            this.txtDeleteRecord.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("txtDeleteRecord.CodeWords_Comments")));
            this.txtDeleteRecord.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("txtDeleteRecord.CodeWords_Functions")));
            this.txtDeleteRecord.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("txtDeleteRecord.CodeWords_Keywords")));
            this.txtDeleteRecord.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("txtDeleteRecord.CodeWords_ScopeOperators")));
            this.txtDeleteRecord.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("txtDeleteRecord.CodeWords_Types")));
            this.txtDeleteRecord.DetectUrls = false;
            this.txtDeleteRecord.Font = new System.Drawing.Font("Courier New", 8F);
            this.txtDeleteRecord.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.txtDeleteRecord.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.txtDeleteRecord.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.txtDeleteRecord.IntellisenseTree.Name = "";
            this.txtDeleteRecord.IntellisenseTree.TabIndex = 0;
            this.txtDeleteRecord.Location = new System.Drawing.Point(1, 25);
            this.txtDeleteRecord.Name = "txtDeleteRecord";
            this.txtDeleteRecord.Size = new System.Drawing.Size(830, 54);
            this.txtDeleteRecord.StringSeparator = "'";
            this.txtDeleteRecord.TabIndex = 116;
            this.txtDeleteRecord.Text = "";
            this.txtDeleteRecord.TextChanged += new System.EventHandler(this.txtDeleteRecord_TextChanged);
            // 
            // lblDeleted2
            // 
            this.lblDeleted2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDeleted2.AutoSize = true;
            this.lblDeleted2.BackColor = System.Drawing.Color.Transparent;
            this.lblDeleted2.Location = new System.Drawing.Point(286, 9);
            this.lblDeleted2.Name = "lblDeleted2";
            this.lblDeleted2.Size = new System.Drawing.Size(336, 13);
            this.lblDeleted2.TabIndex = 117;
            this.lblDeleted2.Text = "Sql to run on each record that have been removed by the device user";
            this.lblDeleted2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblDeleted2, "for example UPDATE table SET table.status='EXPORTED'");
            // 
            // pnlNotDetailFields
            // 
            this.pnlNotDetailFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlNotDetailFields.AutoScroll = true;
            this.pnlNotDetailFields.BackColor = System.Drawing.Color.White;
            this.pnlNotDetailFields.Controls.Add(this.btnSpecialFields);
            this.pnlNotDetailFields.Controls.Add(this.label16);
            this.pnlNotDetailFields.Controls.Add(this.label15);
            this.pnlNotDetailFields.Controls.Add(this.btnEditInsert);
            this.pnlNotDetailFields.Controls.Add(this.txtInsertSql);
            this.pnlNotDetailFields.Controls.Add(this.label5);
            this.pnlNotDetailFields.Controls.Add(this.btnEditUpdate);
            this.pnlNotDetailFields.Controls.Add(this.txtUpdateSql);
            this.pnlNotDetailFields.Controls.Add(this.label3);
            this.pnlNotDetailFields.Controls.Add(this.btnRemoved);
            this.pnlNotDetailFields.Controls.Add(this.btnRecieved);
            this.pnlNotDetailFields.Controls.Add(this.btnEditRemove);
            this.pnlNotDetailFields.Controls.Add(this.btnEditSelect);
            this.pnlNotDetailFields.Controls.Add(this.txtSelectSql);
            this.pnlNotDetailFields.Controls.Add(this.label10);
            this.pnlNotDetailFields.Controls.Add(this.label12);
            this.pnlNotDetailFields.Controls.Add(this.lblRemoved3);
            this.pnlNotDetailFields.Controls.Add(this.label11);
            this.pnlNotDetailFields.Controls.Add(this.label1);
            this.pnlNotDetailFields.Controls.Add(this.lblRemove2);
            this.pnlNotDetailFields.Controls.Add(this.lblRemove1);
            this.pnlNotDetailFields.Controls.Add(this.txtRemovedSql);
            this.pnlNotDetailFields.Controls.Add(this.lblRemoved1);
            this.pnlNotDetailFields.Controls.Add(this.txtExportedSql);
            this.pnlNotDetailFields.Controls.Add(this.lblRemoved2);
            this.pnlNotDetailFields.Controls.Add(this.txtRemove);
            this.pnlNotDetailFields.Location = new System.Drawing.Point(8, 3);
            this.pnlNotDetailFields.Name = "pnlNotDetailFields";
            this.pnlNotDetailFields.Size = new System.Drawing.Size(846, 613);
            this.pnlNotDetailFields.TabIndex = 118;
            // 
            // btnSpecialFields
            // 
            this.btnSpecialFields.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.LightGray;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnSpecialFields.Appearance = appearance1;
            this.btnSpecialFields.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnSpecialFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSpecialFields.Location = new System.Drawing.Point(740, 4);
            this.btnSpecialFields.Margin = new System.Windows.Forms.Padding(0);
            this.btnSpecialFields.Name = "btnSpecialFields";
            this.btnSpecialFields.ShowFocusRect = false;
            this.btnSpecialFields.ShowOutline = false;
            this.btnSpecialFields.Size = new System.Drawing.Size(89, 23);
            this.btnSpecialFields.TabIndex = 129;
            this.btnSpecialFields.Text = "Special Fields";
            this.toolTip1.SetToolTip(this.btnSpecialFields, ":PIN: for the device pin number,\r\n :USER: for the username\r\n:PASS: for the user password\r\n:tablename.fieldname: for device table/field data");
            this.btnSpecialFields.Click += new System.EventHandler(this.btnSpecialFields_Click);
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.Location = new System.Drawing.Point(131, 94);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(585, 23);
            this.label16.TabIndex = 130;
            this.label16.Text = "Sql to update records sent from the device. Use <%TABLEUPDATE%> for the update SQL in the Data Definitions page";
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.Location = new System.Drawing.Point(131, 178);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(657, 23);
            this.label15.TabIndex = 131;
            this.label15.Text = "Sql to insert new records sent from the device. Use <%TABLEINSERT%> for the insert SQL in the Data Definitions page";
            // 
            // btnEditInsert
            // 
            this.btnEditInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnEditInsert.Appearance = appearance2;
            this.btnEditInsert.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnEditInsert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditInsert.Location = new System.Drawing.Point(810, 261);
            this.btnEditInsert.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditInsert.Name = "btnEditInsert";
            this.btnEditInsert.ShowFocusRect = false;
            this.btnEditInsert.ShowOutline = false;
            this.btnEditInsert.Size = new System.Drawing.Size(22, 23);
            this.btnEditInsert.TabIndex = 126;
            this.btnEditInsert.Text = "...";
            this.btnEditInsert.Click += new System.EventHandler(this.btnEditInsert_Click);
            // 
            // txtInsertSql
            // 
            this.txtInsertSql.AcceptsTab = true;
            this.txtInsertSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInsertSql.AutoWordSelection = true;
            this.txtInsertSql.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtInsertSql.CodeColor_Comment = System.Drawing.Color.Green;
            this.txtInsertSql.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.txtInsertSql.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.txtInsertSql.CodeColor_PlainText = System.Drawing.Color.Maroon;
            this.txtInsertSql.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.txtInsertSql.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("txtInsertSql.CodeImage_Class")));
            this.txtInsertSql.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("txtInsertSql.CodeImage_Event")));
            this.txtInsertSql.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("txtInsertSql.CodeImage_Interface")));
            this.txtInsertSql.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("txtInsertSql.CodeImage_Method")));
            this.txtInsertSql.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("txtInsertSql.CodeImage_Namespace")));
            this.txtInsertSql.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("txtInsertSql.CodeImage_Property")));
            this.txtInsertSql.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("txtInsertSql.CodeWords_Comments")));
            this.txtInsertSql.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("txtInsertSql.CodeWords_Functions")));
            this.txtInsertSql.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("txtInsertSql.CodeWords_Keywords")));
            this.txtInsertSql.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("txtInsertSql.CodeWords_ScopeOperators")));
            this.txtInsertSql.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("txtInsertSql.CodeWords_Types")));
            this.txtInsertSql.DetectUrls = false;
            this.txtInsertSql.Font = new System.Drawing.Font("Courier New", 8F);
            this.txtInsertSql.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.txtInsertSql.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.txtInsertSql.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.txtInsertSql.IntellisenseTree.Name = "";
            this.txtInsertSql.IntellisenseTree.TabIndex = 0;
            this.txtInsertSql.Location = new System.Drawing.Point(3, 204);
            this.txtInsertSql.Name = "txtInsertSql";
            this.txtInsertSql.Size = new System.Drawing.Size(830, 54);
            this.txtInsertSql.StringSeparator = "'";
            this.txtInsertSql.TabIndex = 125;
            this.txtInsertSql.Text = "";
            this.txtInsertSql.TextChanged += new System.EventHandler(this.txtInsertSql_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(1, 182);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 13);
            this.label5.TabIndex = 124;
            this.label5.Text = "Insert SQL";
            this.toolTip1.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // btnEditUpdate
            // 
            this.btnEditUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.BackColor = System.Drawing.Color.LightGray;
            appearance3.BorderColor = System.Drawing.Color.DarkGray;
            appearance3.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnEditUpdate.Appearance = appearance3;
            this.btnEditUpdate.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnEditUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditUpdate.Location = new System.Drawing.Point(809, 178);
            this.btnEditUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditUpdate.Name = "btnEditUpdate";
            this.btnEditUpdate.ShowFocusRect = false;
            this.btnEditUpdate.ShowOutline = false;
            this.btnEditUpdate.Size = new System.Drawing.Size(22, 23);
            this.btnEditUpdate.TabIndex = 123;
            this.btnEditUpdate.Text = "...";
            this.btnEditUpdate.Click += new System.EventHandler(this.btnEditUpdate_Click);
            // 
            // txtUpdateSql
            // 
            this.txtUpdateSql.AcceptsTab = true;
            this.txtUpdateSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUpdateSql.AutoWordSelection = true;
            this.txtUpdateSql.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUpdateSql.CodeColor_Comment = System.Drawing.Color.Green;
            this.txtUpdateSql.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.txtUpdateSql.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.txtUpdateSql.CodeColor_PlainText = System.Drawing.Color.Maroon;
            this.txtUpdateSql.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.txtUpdateSql.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("txtUpdateSql.CodeImage_Class")));
            this.txtUpdateSql.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("txtUpdateSql.CodeImage_Event")));
            this.txtUpdateSql.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("txtUpdateSql.CodeImage_Interface")));
            this.txtUpdateSql.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("txtUpdateSql.CodeImage_Method")));
            this.txtUpdateSql.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("txtUpdateSql.CodeImage_Namespace")));
            this.txtUpdateSql.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("txtUpdateSql.CodeImage_Property")));
            this.txtUpdateSql.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("txtUpdateSql.CodeWords_Comments")));
            this.txtUpdateSql.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("txtUpdateSql.CodeWords_Functions")));
            this.txtUpdateSql.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("txtUpdateSql.CodeWords_Keywords")));
            this.txtUpdateSql.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("txtUpdateSql.CodeWords_ScopeOperators")));
            this.txtUpdateSql.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("txtUpdateSql.CodeWords_Types")));
            this.txtUpdateSql.DetectUrls = false;
            this.txtUpdateSql.Font = new System.Drawing.Font("Courier New", 8F);
            this.txtUpdateSql.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.txtUpdateSql.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.txtUpdateSql.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.txtUpdateSql.IntellisenseTree.Name = "";
            this.txtUpdateSql.IntellisenseTree.TabIndex = 0;
            this.txtUpdateSql.Location = new System.Drawing.Point(3, 121);
            this.txtUpdateSql.Name = "txtUpdateSql";
            this.txtUpdateSql.Size = new System.Drawing.Size(830, 54);
            this.txtUpdateSql.StringSeparator = "'";
            this.txtUpdateSql.TabIndex = 122;
            this.txtUpdateSql.Text = "";
            this.txtUpdateSql.TextChanged += new System.EventHandler(this.txtUpdateSql_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(1, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 121;
            this.label3.Text = "Update SQL:";
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // btnRemoved
            // 
            this.btnRemoved.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.BackColor = System.Drawing.Color.LightGray;
            appearance4.BorderColor = System.Drawing.Color.DarkGray;
            appearance4.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnRemoved.Appearance = appearance4;
            this.btnRemoved.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnRemoved.Location = new System.Drawing.Point(810, 540);
            this.btnRemoved.Margin = new System.Windows.Forms.Padding(0);
            this.btnRemoved.Name = "btnRemoved";
            this.btnRemoved.ShowFocusRect = false;
            this.btnRemoved.ShowOutline = false;
            this.btnRemoved.Size = new System.Drawing.Size(22, 23);
            this.btnRemoved.TabIndex = 120;
            this.btnRemoved.Text = "...";
            this.btnRemoved.Click += new System.EventHandler(this.btnRemoved_Click);
            // 
            // btnRecieved
            // 
            this.btnRecieved.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.BackColor = System.Drawing.Color.LightGray;
            appearance5.BorderColor = System.Drawing.Color.DarkGray;
            appearance5.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnRecieved.Appearance = appearance5;
            this.btnRecieved.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnRecieved.Location = new System.Drawing.Point(810, 445);
            this.btnRecieved.Margin = new System.Windows.Forms.Padding(0);
            this.btnRecieved.Name = "btnRecieved";
            this.btnRecieved.ShowFocusRect = false;
            this.btnRecieved.ShowOutline = false;
            this.btnRecieved.Size = new System.Drawing.Size(22, 23);
            this.btnRecieved.TabIndex = 119;
            this.btnRecieved.Text = "...";
            this.btnRecieved.Click += new System.EventHandler(this.btnRecieved_Click);
            // 
            // btnEditRemove
            // 
            this.btnEditRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance6.BackColor = System.Drawing.Color.LightGray;
            appearance6.BorderColor = System.Drawing.Color.DarkGray;
            appearance6.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnEditRemove.Appearance = appearance6;
            this.btnEditRemove.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnEditRemove.Location = new System.Drawing.Point(810, 353);
            this.btnEditRemove.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditRemove.Name = "btnEditRemove";
            this.btnEditRemove.ShowFocusRect = false;
            this.btnEditRemove.ShowOutline = false;
            this.btnEditRemove.Size = new System.Drawing.Size(22, 23);
            this.btnEditRemove.TabIndex = 118;
            this.btnEditRemove.Text = "...";
            this.btnEditRemove.Click += new System.EventHandler(this.btnEditRemove_Click);
            // 
            // btnEditSelect
            // 
            this.btnEditSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance7.BackColor = System.Drawing.Color.LightGray;
            appearance7.BorderColor = System.Drawing.Color.DarkGray;
            appearance7.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnEditSelect.Appearance = appearance7;
            this.btnEditSelect.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnEditSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditSelect.Location = new System.Drawing.Point(807, 94);
            this.btnEditSelect.Margin = new System.Windows.Forms.Padding(0);
            this.btnEditSelect.Name = "btnEditSelect";
            this.btnEditSelect.ShowFocusRect = false;
            this.btnEditSelect.ShowOutline = false;
            this.btnEditSelect.Size = new System.Drawing.Size(22, 23);
            this.btnEditSelect.TabIndex = 117;
            this.btnEditSelect.Text = "...";
            this.btnEditSelect.Click += new System.EventHandler(this.btnEditSelect_Click);
            // 
            // txtSelectSql
            // 
            this.txtSelectSql.AcceptsTab = true;
            this.txtSelectSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSelectSql.AutoWordSelection = true;
            this.txtSelectSql.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSelectSql.CodeColor_Comment = System.Drawing.Color.Green;
            this.txtSelectSql.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.txtSelectSql.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.txtSelectSql.CodeColor_PlainText = System.Drawing.Color.Maroon;
            this.txtSelectSql.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.txtSelectSql.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("txtSelectSql.CodeImage_Class")));
            this.txtSelectSql.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("txtSelectSql.CodeImage_Event")));
            this.txtSelectSql.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("txtSelectSql.CodeImage_Interface")));
            this.txtSelectSql.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("txtSelectSql.CodeImage_Method")));
            this.txtSelectSql.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("txtSelectSql.CodeImage_Namespace")));
            this.txtSelectSql.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("txtSelectSql.CodeImage_Property")));
            this.txtSelectSql.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("txtSelectSql.CodeWords_Comments")));
            this.txtSelectSql.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("txtSelectSql.CodeWords_Functions")));
            this.txtSelectSql.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("txtSelectSql.CodeWords_Keywords")));
            this.txtSelectSql.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("txtSelectSql.CodeWords_ScopeOperators")));
            this.txtSelectSql.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("txtSelectSql.CodeWords_Types")));
            this.txtSelectSql.DetectUrls = false;
            this.txtSelectSql.Font = new System.Drawing.Font("Courier New", 8F);
            this.txtSelectSql.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.txtSelectSql.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.txtSelectSql.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.txtSelectSql.IntellisenseTree.Name = "";
            this.txtSelectSql.IntellisenseTree.TabIndex = 0;
            this.txtSelectSql.Location = new System.Drawing.Point(3, 37);
            this.txtSelectSql.Name = "txtSelectSql";
            this.txtSelectSql.Size = new System.Drawing.Size(830, 54);
            this.txtSelectSql.StringSeparator = "'";
            this.txtSelectSql.TabIndex = 107;
            this.txtSelectSql.Text = "";
            this.txtSelectSql.TextChanged += new System.EventHandler(this.txtSenderSql_TextChanged);
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(131, 7);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(606, 27);
            this.label10.TabIndex = 62;
            this.label10.Text = "Sql to select the new or changed records to send to the device. Use <%TABLESELECT%> for the select SQL in the Data Definitions page";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(3, 372);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(184, 13);
            this.label12.TabIndex = 58;
            this.label12.Text = "Update SQL: Records received";
            this.toolTip1.SetToolTip(this.label12, "Sql to change the status of records that have been received by the device");
            // 
            // lblRemoved3
            // 
            this.lblRemoved3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemoved3.AutoSize = true;
            this.lblRemoved3.BackColor = System.Drawing.Color.Transparent;
            this.lblRemoved3.Location = new System.Drawing.Point(3, 545);
            this.lblRemoved3.Name = "lblRemoved3";
            this.lblRemoved3.Size = new System.Drawing.Size(415, 13);
            this.lblRemoved3.TabIndex = 115;
            this.lblRemoved3.Text = "For a list of the Primary keys of all the records removed from the device, use :KEYLIST:";
            this.lblRemoved3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(205, 372);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(572, 13);
            this.label11.TabIndex = 62;
            this.label11.Text = "Sql to run on records that have been sent to the device, and successfully received";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.label11, "for example UPDATE table SET table.status='EXPORTED'");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(1, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 63;
            this.label1.Text = "Select SQL";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // lblRemove2
            // 
            this.lblRemove2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemove2.BackColor = System.Drawing.Color.Transparent;
            this.lblRemove2.Location = new System.Drawing.Point(214, 280);
            this.lblRemove2.Name = "lblRemove2";
            this.lblRemove2.Size = new System.Drawing.Size(574, 13);
            this.lblRemove2.TabIndex = 112;
            this.lblRemove2.Text = "Sql to return a list of  the primary key values of records to remove from the device";
            // 
            // lblRemove1
            // 
            this.lblRemove1.AutoSize = true;
            this.lblRemove1.BackColor = System.Drawing.Color.Transparent;
            this.lblRemove1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRemove1.Location = new System.Drawing.Point(3, 280);
            this.lblRemove1.Name = "lblRemove1";
            this.lblRemove1.Size = new System.Drawing.Size(190, 13);
            this.lblRemove1.TabIndex = 98;
            this.lblRemove1.Text = "Select SQL:  Records to remove";
            this.toolTip1.SetToolTip(this.lblRemove1, "Sql to return the primary keys of all records that belong on the device. Records on the device that are not on this list will be removed. Leave blank if removal is not required");
            // 
            // txtRemovedSql
            // 
            this.txtRemovedSql.AcceptsTab = true;
            this.txtRemovedSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRemovedSql.AutoWordSelection = true;
            this.txtRemovedSql.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRemovedSql.CodeColor_Comment = System.Drawing.Color.Green;
            this.txtRemovedSql.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.txtRemovedSql.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.txtRemovedSql.CodeColor_PlainText = System.Drawing.Color.Maroon;
            this.txtRemovedSql.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.txtRemovedSql.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("txtRemovedSql.CodeImage_Class")));
            this.txtRemovedSql.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("txtRemovedSql.CodeImage_Event")));
            this.txtRemovedSql.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("txtRemovedSql.CodeImage_Interface")));
            this.txtRemovedSql.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("txtRemovedSql.CodeImage_Method")));
            this.txtRemovedSql.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("txtRemovedSql.CodeImage_Namespace")));
            this.txtRemovedSql.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("txtRemovedSql.CodeImage_Property")));
            this.txtRemovedSql.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemovedSql.CodeWords_Comments")));
            this.txtRemovedSql.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemovedSql.CodeWords_Functions")));
            this.txtRemovedSql.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemovedSql.CodeWords_Keywords")));
            this.txtRemovedSql.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemovedSql.CodeWords_ScopeOperators")));
            this.txtRemovedSql.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemovedSql.CodeWords_Types")));
            this.txtRemovedSql.DetectUrls = false;
            this.txtRemovedSql.Font = new System.Drawing.Font("Courier New", 8F);
            this.txtRemovedSql.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.txtRemovedSql.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.txtRemovedSql.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.txtRemovedSql.IntellisenseTree.Name = "";
            this.txtRemovedSql.IntellisenseTree.TabIndex = 0;
            this.txtRemovedSql.Location = new System.Drawing.Point(2, 483);
            this.txtRemovedSql.Name = "txtRemovedSql";
            this.txtRemovedSql.Size = new System.Drawing.Size(827, 54);
            this.txtRemovedSql.StringSeparator = "'";
            this.txtRemovedSql.TabIndex = 110;
            this.txtRemovedSql.Text = "";
            this.txtRemovedSql.TextChanged += new System.EventHandler(this.txtRecordsRemovedSql_TextChanged);
            // 
            // lblRemoved1
            // 
            this.lblRemoved1.AutoSize = true;
            this.lblRemoved1.BackColor = System.Drawing.Color.Transparent;
            this.lblRemoved1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRemoved1.Location = new System.Drawing.Point(5, 467);
            this.lblRemoved1.Name = "lblRemoved1";
            this.lblRemoved1.Size = new System.Drawing.Size(183, 13);
            this.lblRemoved1.TabIndex = 99;
            this.lblRemoved1.Text = "Update SQL: Records removed";
            this.toolTip1.SetToolTip(this.lblRemoved1, "Sql to change the status of records that have been removed from the device as a result of the 'Select records to remove' sql");
            // 
            // txtExportedSql
            // 
            this.txtExportedSql.AcceptsTab = true;
            this.txtExportedSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExportedSql.AutoWordSelection = true;
            this.txtExportedSql.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtExportedSql.CodeColor_Comment = System.Drawing.Color.Green;
            this.txtExportedSql.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.txtExportedSql.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.txtExportedSql.CodeColor_PlainText = System.Drawing.Color.Maroon;
            this.txtExportedSql.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.txtExportedSql.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("txtExportedSql.CodeImage_Class")));
            this.txtExportedSql.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("txtExportedSql.CodeImage_Event")));
            this.txtExportedSql.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("txtExportedSql.CodeImage_Interface")));
            this.txtExportedSql.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("txtExportedSql.CodeImage_Method")));
            this.txtExportedSql.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("txtExportedSql.CodeImage_Namespace")));
            this.txtExportedSql.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("txtExportedSql.CodeImage_Property")));
            this.txtExportedSql.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("txtExportedSql.CodeWords_Comments")));
            this.txtExportedSql.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("txtExportedSql.CodeWords_Functions")));
            this.txtExportedSql.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("txtExportedSql.CodeWords_Keywords")));
            this.txtExportedSql.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("txtExportedSql.CodeWords_ScopeOperators")));
            this.txtExportedSql.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("txtExportedSql.CodeWords_Types")));
            this.txtExportedSql.DetectUrls = false;
            this.txtExportedSql.Font = new System.Drawing.Font("Courier New", 8F);
            this.txtExportedSql.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.txtExportedSql.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.txtExportedSql.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.txtExportedSql.IntellisenseTree.Name = "";
            this.txtExportedSql.IntellisenseTree.TabIndex = 0;
            this.txtExportedSql.Location = new System.Drawing.Point(2, 388);
            this.txtExportedSql.Name = "txtExportedSql";
            this.txtExportedSql.Size = new System.Drawing.Size(830, 54);
            this.txtExportedSql.StringSeparator = "'";
            this.txtExportedSql.TabIndex = 109;
            this.txtExportedSql.Text = "";
            this.txtExportedSql.TextChanged += new System.EventHandler(this.txtExportedSql_TextChanged);
            // 
            // lblRemoved2
            // 
            this.lblRemoved2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemoved2.AutoSize = true;
            this.lblRemoved2.BackColor = System.Drawing.Color.Transparent;
            this.lblRemoved2.Location = new System.Drawing.Point(205, 467);
            this.lblRemoved2.Name = "lblRemoved2";
            this.lblRemoved2.Size = new System.Drawing.Size(572, 13);
            this.lblRemoved2.TabIndex = 101;
            this.lblRemoved2.Text = "Sql to run on records after they have been removed from the device as the result of a 'Records to remove' sql statement.";
            this.lblRemoved2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblRemoved2, "for example UPDATE table SET table.status='EXPORTED'");
            // 
            // txtRemove
            // 
            this.txtRemove.AcceptsTab = true;
            this.txtRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRemove.AutoWordSelection = true;
            this.txtRemove.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRemove.CodeColor_Comment = System.Drawing.Color.Green;
            this.txtRemove.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.txtRemove.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.txtRemove.CodeColor_PlainText = System.Drawing.Color.Maroon;
            this.txtRemove.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.txtRemove.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("txtRemove.CodeImage_Class")));
            this.txtRemove.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("txtRemove.CodeImage_Event")));
            this.txtRemove.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("txtRemove.CodeImage_Interface")));
            this.txtRemove.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("txtRemove.CodeImage_Method")));
            this.txtRemove.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("txtRemove.CodeImage_Namespace")));
            this.txtRemove.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("txtRemove.CodeImage_Property")));
            this.txtRemove.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemove.CodeWords_Comments")));
            this.txtRemove.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemove.CodeWords_Functions")));
            this.txtRemove.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemove.CodeWords_Keywords")));
            this.txtRemove.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemove.CodeWords_ScopeOperators")));
            this.txtRemove.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("txtRemove.CodeWords_Types")));
            this.txtRemove.DetectUrls = false;
            this.txtRemove.Font = new System.Drawing.Font("Courier New", 8F);
            this.txtRemove.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.txtRemove.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.txtRemove.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.txtRemove.IntellisenseTree.Name = "";
            this.txtRemove.IntellisenseTree.TabIndex = 0;
            this.txtRemove.Location = new System.Drawing.Point(2, 296);
            this.txtRemove.Name = "txtRemove";
            this.txtRemove.Size = new System.Drawing.Size(830, 54);
            this.txtRemove.StringSeparator = "'";
            this.txtRemove.TabIndex = 108;
            this.txtRemove.Text = "";
            this.txtRemove.TextChanged += new System.EventHandler(this.txtRemoveRecords_TextChanged);
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.chkDeleteAfter);
            this.ultraTabPageControl5.Controls.Add(this.pnlConditions);
            this.ultraTabPageControl5.Controls.Add(this.lblSynchIf);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(854, 854);
            // 
            // chkDeleteAfter
            // 
            this.chkDeleteAfter.AutoSize = true;
            this.chkDeleteAfter.BackColor = System.Drawing.Color.Transparent;
            this.chkDeleteAfter.Location = new System.Drawing.Point(356, 17);
            this.chkDeleteAfter.Name = "chkDeleteAfter";
            this.chkDeleteAfter.Size = new System.Drawing.Size(281, 17);
            this.chkDeleteAfter.TabIndex = 73;
            this.chkDeleteAfter.Text = "Automatically remove records from device after upload";
            this.toolTip1.SetToolTip(this.chkDeleteAfter, "If checked, records will be removed from the mobile device after the server has been updated");
            this.chkDeleteAfter.UseVisualStyleBackColor = false;
            this.chkDeleteAfter.CheckedChanged += new System.EventHandler(this.chkDeleteAfter_CheckedChanged);
            // 
            // pnlConditions
            // 
            this.pnlConditions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlConditions.AutoScroll = true;
            this.pnlConditions.BackColor = System.Drawing.Color.Transparent;
            this.pnlConditions.Controls.Add(this.pnlNewCondition);
            this.pnlConditions.Location = new System.Drawing.Point(5, 40);
            this.pnlConditions.Name = "pnlConditions";
            this.pnlConditions.Size = new System.Drawing.Size(839, 421);
            this.pnlConditions.TabIndex = 83;
            // 
            // pnlNewCondition
            // 
            this.pnlNewCondition.Controls.Add(this.btnNewCondition);
            this.pnlNewCondition.Controls.Add(this.lblOr);
            this.pnlNewCondition.Location = new System.Drawing.Point(5, 5);
            this.pnlNewCondition.Name = "pnlNewCondition";
            this.pnlNewCondition.Size = new System.Drawing.Size(212, 30);
            this.pnlNewCondition.TabIndex = 84;
            // 
            // btnNewCondition
            // 
            this.btnNewCondition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance8.BackColor = System.Drawing.Color.LightGray;
            appearance8.BorderColor = System.Drawing.Color.DarkGray;
            appearance8.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnNewCondition.Appearance = appearance8;
            this.btnNewCondition.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnNewCondition.Location = new System.Drawing.Point(121, 3);
            this.btnNewCondition.Name = "btnNewCondition";
            this.btnNewCondition.Size = new System.Drawing.Size(88, 23);
            this.btnNewCondition.TabIndex = 81;
            this.btnNewCondition.Text = "Add Condition";
            this.btnNewCondition.Click += new System.EventHandler(this.btnNewCondition_Click);
            // 
            // lblOr
            // 
            this.lblOr.Location = new System.Drawing.Point(9, 8);
            this.lblOr.Name = "lblOr";
            this.lblOr.Size = new System.Drawing.Size(95, 15);
            this.lblOr.TabIndex = 76;
            this.lblOr.Text = "Or ...";
            // 
            // lblSynchIf
            // 
            this.lblSynchIf.AutoSize = true;
            this.lblSynchIf.BackColor = System.Drawing.Color.Transparent;
            this.lblSynchIf.Location = new System.Drawing.Point(7, 24);
            this.lblSynchIf.Name = "lblSynchIf";
            this.lblSynchIf.Size = new System.Drawing.Size(140, 13);
            this.lblSynchIf.TabIndex = 82;
            this.lblSynchIf.Text = "Select a record for upload if:";
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.AutoScroll = true;
            this.ultraTabPageControl1.Controls.Add(this.chkUpdate);
            this.ultraTabPageControl1.Controls.Add(this.chkNew);
            this.ultraTabPageControl1.Controls.Add(this.label7);
            this.ultraTabPageControl1.Controls.Add(this.btnEditNewRecordScript);
            this.ultraTabPageControl1.Controls.Add(this.txtNewRecordScript);
            this.ultraTabPageControl1.Controls.Add(this.pnlBackgroundSynch);
            this.ultraTabPageControl1.Controls.Add(this.chkRemoveBeforeDownload);
            this.ultraTabPageControl1.Controls.Add(this.txtNewRecordsSql);
            this.ultraTabPageControl1.Controls.Add(this.lblNewRecordsSql);
            this.ultraTabPageControl1.Controls.Add(this.label6);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(854, 854);
            this.toolTip1.SetToolTip(this.ultraTabPageControl1, "If checked, notifications will apply only if new records are received.");
            // 
            // chkUpdate
            // 
            this.chkUpdate.AutoSize = true;
            this.chkUpdate.BackColor = System.Drawing.Color.Transparent;
            this.chkUpdate.Checked = true;
            this.chkUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUpdate.Location = new System.Drawing.Point(211, 10);
            this.chkUpdate.Name = "chkUpdate";
            this.chkUpdate.Size = new System.Drawing.Size(66, 17);
            this.chkUpdate.TabIndex = 129;
            this.chkUpdate.Text = "Updates";
            this.toolTip1.SetToolTip(this.chkUpdate, "If checked, notifications will apply when updated records are received.");
            this.chkUpdate.UseVisualStyleBackColor = false;
            this.chkUpdate.CheckedChanged += new System.EventHandler(this.chkUpdate_CheckedChanged);
            // 
            // chkNew
            // 
            this.chkNew.AutoSize = true;
            this.chkNew.BackColor = System.Drawing.Color.Transparent;
            this.chkNew.Checked = true;
            this.chkNew.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNew.Location = new System.Drawing.Point(157, 10);
            this.chkNew.Name = "chkNew";
            this.chkNew.Size = new System.Drawing.Size(48, 17);
            this.chkNew.TabIndex = 128;
            this.chkNew.Text = "New";
            this.toolTip1.SetToolTip(this.chkNew, "If checked, notifications will apply when new records are received.");
            this.chkNew.UseVisualStyleBackColor = false;
            this.chkNew.CheckedChanged += new System.EventHandler(this.chkNew_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(31, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(109, 13);
            this.label7.TabIndex = 115;
            this.label7.Text = "Alerts for Records";
            // 
            // btnEditNewRecordScript
            // 
            this.btnEditNewRecordScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditNewRecordScript.Location = new System.Drawing.Point(775, 294);
            this.btnEditNewRecordScript.Name = "btnEditNewRecordScript";
            this.btnEditNewRecordScript.Size = new System.Drawing.Size(56, 31);
            this.btnEditNewRecordScript.TabIndex = 124;
            this.btnEditNewRecordScript.Text = "Edit";
            this.btnEditNewRecordScript.UseVisualStyleBackColor = true;
            this.btnEditNewRecordScript.Click += new System.EventHandler(this.btnEditNewRecordScript_Click);
            // 
            // txtNewRecordScript
            // 
            this.txtNewRecordScript.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNewRecordScript.Enabled = false;
            this.txtNewRecordScript.Location = new System.Drawing.Point(28, 294);
            this.txtNewRecordScript.Multiline = true;
            this.txtNewRecordScript.Name = "txtNewRecordScript";
            this.txtNewRecordScript.Size = new System.Drawing.Size(741, 54);
            this.txtNewRecordScript.TabIndex = 123;
            // 
            // pnlBackgroundSynch
            // 
            this.pnlBackgroundSynch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBackgroundSynch.BackColor = System.Drawing.Color.Transparent;
            this.pnlBackgroundSynch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBackgroundSynch.Controls.Add(this.chkNotification);
            this.pnlBackgroundSynch.Controls.Add(this.lblRepeatSecs);
            this.pnlBackgroundSynch.Controls.Add(this.txtRepeatSecs);
            this.pnlBackgroundSynch.Controls.Add(this.pnlNotification);
            this.pnlBackgroundSynch.Controls.Add(this.label13);
            this.pnlBackgroundSynch.Controls.Add(this.label14);
            this.pnlBackgroundSynch.Controls.Add(this.pnl_fgsynch);
            this.pnlBackgroundSynch.Controls.Add(this.pnl_bgsynch);
            this.pnlBackgroundSynch.Controls.Add(this.lblPopupText);
            this.pnlBackgroundSynch.Controls.Add(this.txtPopupString);
            this.pnlBackgroundSynch.Location = new System.Drawing.Point(31, 41);
            this.pnlBackgroundSynch.Name = "pnlBackgroundSynch";
            this.pnlBackgroundSynch.Size = new System.Drawing.Size(800, 184);
            this.pnlBackgroundSynch.TabIndex = 93;
            // 
            // chkNotification
            // 
            this.chkNotification.AutoSize = true;
            this.chkNotification.Location = new System.Drawing.Point(89, 53);
            this.chkNotification.Name = "chkNotification";
            this.chkNotification.Size = new System.Drawing.Size(128, 17);
            this.chkNotification.TabIndex = 119;
            this.chkNotification.Text = "Notification Indication";
            this.toolTip1.SetToolTip(this.chkNotification, "If checked and the application is in the background, a notification will be added when records are received.");
            this.chkNotification.UseVisualStyleBackColor = true;
            this.chkNotification.CheckedChanged += new System.EventHandler(this.Notification_CheckedChanged);
            // 
            // lblRepeatSecs
            // 
            this.lblRepeatSecs.AutoSize = true;
            this.lblRepeatSecs.Location = new System.Drawing.Point(286, 20);
            this.lblRepeatSecs.Name = "lblRepeatSecs";
            this.lblRepeatSecs.Size = new System.Drawing.Size(73, 13);
            this.lblRepeatSecs.TabIndex = 118;
            this.lblRepeatSecs.Text = "Repeat (secs)";
            this.toolTip1.SetToolTip(this.lblRepeatSecs, "Repeats the ring or vibrate function while the dialog box is showing at the specified interval");
            // 
            // txtRepeatSecs
            // 
            this.txtRepeatSecs.Location = new System.Drawing.Point(362, 17);
            this.txtRepeatSecs.Name = "txtRepeatSecs";
            this.txtRepeatSecs.Size = new System.Drawing.Size(38, 20);
            this.txtRepeatSecs.TabIndex = 117;
            this.toolTip1.SetToolTip(this.txtRepeatSecs, "Repeat interval for ring and/or vibrate alerts. Corresponding popup must be enabled, and is used to end the repeat cycle.");
            this.txtRepeatSecs.TextChanged += new System.EventHandler(this.txtRepeatSecs_TextChanged);
            // 
            // pnlNotification
            // 
            this.pnlNotification.BackColor = System.Drawing.Color.Transparent;
            this.pnlNotification.Controls.Add(this.chkNotificationAuto);
            this.pnlNotification.Controls.Add(this.chkNotificationClearOnForeground);
            this.pnlNotification.Controls.Add(this.txtNotificationMessage);
            this.pnlNotification.Controls.Add(this.label18);
            this.pnlNotification.Controls.Add(this.txtNotificationTitle);
            this.pnlNotification.Controls.Add(this.label17);
            this.pnlNotification.Location = new System.Drawing.Point(103, 76);
            this.pnlNotification.Name = "pnlNotification";
            this.pnlNotification.Size = new System.Drawing.Size(329, 99);
            this.pnlNotification.TabIndex = 127;
            // 
            // chkNotificationAuto
            // 
            this.chkNotificationAuto.AutoSize = true;
            this.chkNotificationAuto.Checked = true;
            this.chkNotificationAuto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNotificationAuto.Location = new System.Drawing.Point(7, 78);
            this.chkNotificationAuto.Name = "chkNotificationAuto";
            this.chkNotificationAuto.Size = new System.Drawing.Size(151, 17);
            this.chkNotificationAuto.TabIndex = 124;
            this.chkNotificationAuto.Text = "Auto Generate Notification";
            this.toolTip1.SetToolTip(this.chkNotificationAuto, "If checked the notification will fire automatically when triggered.");
            this.chkNotificationAuto.UseVisualStyleBackColor = true;
            this.chkNotificationAuto.CheckedChanged += new System.EventHandler(this.chkNotificationAuto_CheckedChanged);
            // 
            // chkNotificationClearOnForeground
            // 
            this.chkNotificationClearOnForeground.AutoSize = true;
            this.chkNotificationClearOnForeground.Checked = true;
            this.chkNotificationClearOnForeground.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNotificationClearOnForeground.Location = new System.Drawing.Point(7, 55);
            this.chkNotificationClearOnForeground.Name = "chkNotificationClearOnForeground";
            this.chkNotificationClearOnForeground.Size = new System.Drawing.Size(131, 17);
            this.chkNotificationClearOnForeground.TabIndex = 120;
            this.chkNotificationClearOnForeground.Text = "Auto Clear Notification";
            this.toolTip1.SetToolTip(this.chkNotificationClearOnForeground, "If checked, the notification will automatically be cleared when the application moves to the foreground.");
            this.chkNotificationClearOnForeground.UseVisualStyleBackColor = true;
            this.chkNotificationClearOnForeground.CheckedChanged += new System.EventHandler(this.chkNotificationClearOnForeground_CheckedChanged);
            // 
            // txtNotificationMessage
            // 
            this.txtNotificationMessage.BackColor = System.Drawing.SystemColors.Control;
            this.txtNotificationMessage.Location = new System.Drawing.Point(57, 29);
            this.txtNotificationMessage.Multiline = false;
            this.txtNotificationMessage.Name = "txtNotificationMessage";
            this.txtNotificationMessage.Size = new System.Drawing.Size(269, 22);
            this.txtNotificationMessage.TabIndex = 3;
            this.txtNotificationMessage.TextChanged += new System.EventHandler(this.notificationMessage_TextChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(4, 29);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 13);
            this.label18.TabIndex = 2;
            this.label18.Text = "Message:";
            // 
            // txtNotificationTitle
            // 
            this.txtNotificationTitle.BackColor = System.Drawing.SystemColors.Control;
            this.txtNotificationTitle.Location = new System.Drawing.Point(57, 3);
            this.txtNotificationTitle.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.txtNotificationTitle.Multiline = false;
            this.txtNotificationTitle.Name = "txtNotificationTitle";
            this.txtNotificationTitle.Size = new System.Drawing.Size(269, 22);
            this.txtNotificationTitle.TabIndex = 1;
            this.txtNotificationTitle.TextChanged += new System.EventHandler(this.notificationTitle_TextChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(4, 3);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(30, 13);
            this.label17.TabIndex = 0;
            this.label17.Text = "Title:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(4, 32);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 13);
            this.label13.TabIndex = 116;
            this.label13.Text = "Background";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(4, 5);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(61, 13);
            this.label14.TabIndex = 115;
            this.label14.Text = "Foreground";
            // 
            // pnl_fgsynch
            // 
            this.pnl_fgsynch.Controls.Add(this.chkFgVibrate);
            this.pnl_fgsynch.Controls.Add(this.chkFgAlertSound);
            this.pnl_fgsynch.Controls.Add(this.chkFgPopup);
            this.pnl_fgsynch.Location = new System.Drawing.Point(86, 3);
            this.pnl_fgsynch.Name = "pnl_fgsynch";
            this.pnl_fgsynch.Size = new System.Drawing.Size(191, 19);
            this.pnl_fgsynch.TabIndex = 90;
            // 
            // chkFgVibrate
            // 
            this.chkFgVibrate.AutoSize = true;
            this.chkFgVibrate.Location = new System.Drawing.Point(57, 1);
            this.chkFgVibrate.Name = "chkFgVibrate";
            this.chkFgVibrate.Size = new System.Drawing.Size(59, 17);
            this.chkFgVibrate.TabIndex = 86;
            this.chkFgVibrate.Text = "Vibrate";
            this.toolTip1.SetToolTip(this.chkFgVibrate, "If checked and the application is in the foreground, the phone will vibrate when records are received.");
            this.chkFgVibrate.UseVisualStyleBackColor = true;
            this.chkFgVibrate.CheckedChanged += new System.EventHandler(this.chkFgVibrate_CheckedChanged);
            // 
            // chkFgAlertSound
            // 
            this.chkFgAlertSound.AutoSize = true;
            this.chkFgAlertSound.Location = new System.Drawing.Point(3, 1);
            this.chkFgAlertSound.Name = "chkFgAlertSound";
            this.chkFgAlertSound.Size = new System.Drawing.Size(48, 17);
            this.chkFgAlertSound.TabIndex = 85;
            this.chkFgAlertSound.Text = "Ring";
            this.toolTip1.SetToolTip(this.chkFgAlertSound, "If checked and the application is in the foreground, the phone will ring when records are received.");
            this.chkFgAlertSound.UseVisualStyleBackColor = true;
            this.chkFgAlertSound.CheckedChanged += new System.EventHandler(this.chkFgAlertSound_CheckedChanged);
            // 
            // chkFgPopup
            // 
            this.chkFgPopup.AutoSize = true;
            this.chkFgPopup.Location = new System.Drawing.Point(122, 1);
            this.chkFgPopup.Name = "chkFgPopup";
            this.chkFgPopup.Size = new System.Drawing.Size(57, 17);
            this.chkFgPopup.TabIndex = 87;
            this.chkFgPopup.Text = "Popup";
            this.toolTip1.SetToolTip(this.chkFgPopup, "If checked and the application is in the foreground, a message will pop up when records are received.");
            this.chkFgPopup.UseVisualStyleBackColor = true;
            this.chkFgPopup.CheckedChanged += new System.EventHandler(this.chkFgPopup_CheckedChanged);
            // 
            // pnl_bgsynch
            // 
            this.pnl_bgsynch.Controls.Add(this.chkVibrate);
            this.pnl_bgsynch.Controls.Add(this.chkAlertSound);
            this.pnl_bgsynch.Controls.Add(this.chkPopup);
            this.pnl_bgsynch.Location = new System.Drawing.Point(86, 28);
            this.pnl_bgsynch.Name = "pnl_bgsynch";
            this.pnl_bgsynch.Size = new System.Drawing.Size(191, 19);
            this.pnl_bgsynch.TabIndex = 89;
            // 
            // chkVibrate
            // 
            this.chkVibrate.AutoSize = true;
            this.chkVibrate.Location = new System.Drawing.Point(57, 2);
            this.chkVibrate.Name = "chkVibrate";
            this.chkVibrate.Size = new System.Drawing.Size(59, 17);
            this.chkVibrate.TabIndex = 86;
            this.chkVibrate.Text = "Vibrate";
            this.toolTip1.SetToolTip(this.chkVibrate, "If checked and the application is in the background, the phone will vibrate when records are received.");
            this.chkVibrate.UseVisualStyleBackColor = true;
            this.chkVibrate.CheckedChanged += new System.EventHandler(this.chkVibrate_CheckedChanged);
            // 
            // chkAlertSound
            // 
            this.chkAlertSound.AutoSize = true;
            this.chkAlertSound.Location = new System.Drawing.Point(3, 3);
            this.chkAlertSound.Name = "chkAlertSound";
            this.chkAlertSound.Size = new System.Drawing.Size(48, 17);
            this.chkAlertSound.TabIndex = 85;
            this.chkAlertSound.Text = "Ring";
            this.toolTip1.SetToolTip(this.chkAlertSound, "If checked and the application is in the background, the phone will ring when records are received.");
            this.chkAlertSound.UseVisualStyleBackColor = true;
            this.chkAlertSound.CheckedChanged += new System.EventHandler(this.chkAlertSound_CheckedChanged);
            // 
            // chkPopup
            // 
            this.chkPopup.AutoSize = true;
            this.chkPopup.Location = new System.Drawing.Point(122, 2);
            this.chkPopup.Name = "chkPopup";
            this.chkPopup.Size = new System.Drawing.Size(57, 17);
            this.chkPopup.TabIndex = 87;
            this.chkPopup.Text = "Popup";
            this.toolTip1.SetToolTip(this.chkPopup, "If checked and the application is in the background, a message will pop up when records are received.");
            this.chkPopup.UseVisualStyleBackColor = true;
            this.chkPopup.CheckedChanged += new System.EventHandler(this.chkPopup_CheckedChanged);
            // 
            // lblPopupText
            // 
            this.lblPopupText.AutoSize = true;
            this.lblPopupText.BackColor = System.Drawing.Color.Transparent;
            this.lblPopupText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPopupText.Location = new System.Drawing.Point(456, 5);
            this.lblPopupText.Name = "lblPopupText";
            this.lblPopupText.Size = new System.Drawing.Size(293, 13);
            this.lblPopupText.TabIndex = 126;
            this.lblPopupText.Text = "Popup Message (Use :#: for the number of received records)";
            // 
            // txtPopupString
            // 
            this.txtPopupString.Location = new System.Drawing.Point(470, 21);
            this.txtPopupString.Multiline = true;
            this.txtPopupString.Name = "txtPopupString";
            this.txtPopupString.Size = new System.Drawing.Size(264, 52);
            this.txtPopupString.TabIndex = 125;
            this.txtPopupString.TextChanged += new System.EventHandler(this.txtPopupString_TextChanged);
            // 
            // chkRemoveBeforeDownload
            // 
            this.chkRemoveBeforeDownload.BackColor = System.Drawing.Color.Transparent;
            this.chkRemoveBeforeDownload.Location = new System.Drawing.Point(31, 242);
            this.chkRemoveBeforeDownload.Name = "chkRemoveBeforeDownload";
            this.chkRemoveBeforeDownload.Size = new System.Drawing.Size(430, 21);
            this.chkRemoveBeforeDownload.TabIndex = 104;
            this.chkRemoveBeforeDownload.Text = "Always remove records on device before download. (Such as: find screen)";
            this.chkRemoveBeforeDownload.UseVisualStyleBackColor = false;
            this.chkRemoveBeforeDownload.CheckedChanged += new System.EventHandler(this.chkRemoveBeforeDownload_CheckedChanged);
            // 
            // txtNewRecordsSql
            // 
            this.txtNewRecordsSql.AcceptsTab = true;
            this.txtNewRecordsSql.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNewRecordsSql.AutoWordSelection = true;
            this.txtNewRecordsSql.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNewRecordsSql.CodeColor_Comment = System.Drawing.Color.Green;
            this.txtNewRecordsSql.CodeColor_Function = System.Drawing.Color.CornflowerBlue;
            this.txtNewRecordsSql.CodeColor_Keyword = System.Drawing.Color.Blue;
            this.txtNewRecordsSql.CodeColor_PlainText = System.Drawing.Color.Maroon;
            this.txtNewRecordsSql.CodeColor_Type = System.Drawing.Color.CornflowerBlue;
            this.txtNewRecordsSql.CodeImage_Class = ((System.Drawing.Image)(resources.GetObject("txtNewRecordsSql.CodeImage_Class")));
            this.txtNewRecordsSql.CodeImage_Event = ((System.Drawing.Image)(resources.GetObject("txtNewRecordsSql.CodeImage_Event")));
            this.txtNewRecordsSql.CodeImage_Interface = ((System.Drawing.Image)(resources.GetObject("txtNewRecordsSql.CodeImage_Interface")));
            this.txtNewRecordsSql.CodeImage_Method = ((System.Drawing.Image)(resources.GetObject("txtNewRecordsSql.CodeImage_Method")));
            this.txtNewRecordsSql.CodeImage_Namespace = ((System.Drawing.Image)(resources.GetObject("txtNewRecordsSql.CodeImage_Namespace")));
            this.txtNewRecordsSql.CodeImage_Property = ((System.Drawing.Image)(resources.GetObject("txtNewRecordsSql.CodeImage_Property")));
            this.txtNewRecordsSql.CodeWords_Comments = ((System.Collections.Generic.List<string>)(resources.GetObject("txtNewRecordsSql.CodeWords_Comments")));
            this.txtNewRecordsSql.CodeWords_Functions = ((System.Collections.Generic.List<string>)(resources.GetObject("txtNewRecordsSql.CodeWords_Functions")));
            this.txtNewRecordsSql.CodeWords_Keywords = ((System.Collections.Generic.List<string>)(resources.GetObject("txtNewRecordsSql.CodeWords_Keywords")));
            this.txtNewRecordsSql.CodeWords_ScopeOperators = ((System.Collections.Generic.List<string>)(resources.GetObject("txtNewRecordsSql.CodeWords_ScopeOperators")));
            this.txtNewRecordsSql.CodeWords_Types = ((System.Collections.Generic.List<string>)(resources.GetObject("txtNewRecordsSql.CodeWords_Types")));
            this.txtNewRecordsSql.DetectUrls = false;
            this.txtNewRecordsSql.Font = new System.Drawing.Font("Courier New", 8F);
            this.txtNewRecordsSql.IntellisenseKey = System.Windows.Forms.Keys.Space;
            this.txtNewRecordsSql.IntellisenseTree.LineColor = System.Drawing.Color.Empty;
            this.txtNewRecordsSql.IntellisenseTree.Location = new System.Drawing.Point(0, 0);
            this.txtNewRecordsSql.IntellisenseTree.Name = "";
            this.txtNewRecordsSql.IntellisenseTree.TabIndex = 0;
            this.txtNewRecordsSql.Location = new System.Drawing.Point(28, 383);
            this.txtNewRecordsSql.Name = "txtNewRecordsSql";
            this.txtNewRecordsSql.Size = new System.Drawing.Size(830, 70);
            this.txtNewRecordsSql.StringSeparator = "'";
            this.txtNewRecordsSql.TabIndex = 110;
            this.txtNewRecordsSql.Text = "";
            this.txtNewRecordsSql.Visible = false;
            this.txtNewRecordsSql.TextChanged += new System.EventHandler(this.txtNewRecordsSql_TextChanged);
            // 
            // lblNewRecordsSql
            // 
            this.lblNewRecordsSql.AutoSize = true;
            this.lblNewRecordsSql.BackColor = System.Drawing.Color.Transparent;
            this.lblNewRecordsSql.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewRecordsSql.Location = new System.Drawing.Point(25, 367);
            this.lblNewRecordsSql.Name = "lblNewRecordsSql";
            this.lblNewRecordsSql.Size = new System.Drawing.Size(282, 13);
            this.lblNewRecordsSql.TabIndex = 109;
            this.lblNewRecordsSql.Text = "Select SQL:Devices with new records for device";
            this.toolTip1.SetToolTip(this.lblNewRecordsSql, resources.GetString("lblNewRecordsSql.ToolTip"));
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(28, 278);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(165, 13);
            this.label6.TabIndex = 122;
            this.label6.Text = "Synch Rule Complete Script";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.chkRunOnCradle);
            this.ultraTabPageControl2.Controls.Add(this.label9);
            this.ultraTabPageControl2.Controls.Add(this.rdoServerPolling);
            this.ultraTabPageControl2.Controls.Add(this.chkBgSynch);
            this.ultraTabPageControl2.Controls.Add(this.rdoDevicePolling);
            this.ultraTabPageControl2.Controls.Add(this.pnlPolling);
            this.ultraTabPageControl2.Controls.Add(this.chkFgSynch);
            this.ultraTabPageControl2.Controls.Add(this.label2);
            this.ultraTabPageControl2.Controls.Add(this.rdoNoPoll);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(854, 854);
            // 
            // chkRunOnCradle
            // 
            this.chkRunOnCradle.AutoSize = true;
            this.chkRunOnCradle.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.chkRunOnCradle.Location = new System.Drawing.Point(109, 85);
            this.chkRunOnCradle.Name = "chkRunOnCradle";
            this.chkRunOnCradle.Size = new System.Drawing.Size(178, 17);
            this.chkRunOnCradle.TabIndex = 115;
            this.chkRunOnCradle.Text = "Run rule when device is cradled";
            this.chkRunOnCradle.UseVisualStyleBackColor = false;
            this.chkRunOnCradle.CheckedChanged += new System.EventHandler(this.chkRunOnCradle_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(485, 18);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(250, 13);
            this.label9.TabIndex = 114;
            this.label9.Text = "These settings apply to all tables with this rule name";
            // 
            // rdoServerPolling
            // 
            this.rdoServerPolling.AutoSize = true;
            this.rdoServerPolling.BackColor = System.Drawing.Color.Transparent;
            this.rdoServerPolling.Location = new System.Drawing.Point(40, 154);
            this.rdoServerPolling.Name = "rdoServerPolling";
            this.rdoServerPolling.Size = new System.Drawing.Size(194, 17);
            this.rdoServerPolling.TabIndex = 3;
            this.rdoServerPolling.TabStop = true;
            this.rdoServerPolling.Text = "Server Polls for Updates (with Push)";
            this.rdoServerPolling.UseVisualStyleBackColor = false;
            this.rdoServerPolling.Visible = false;
            this.rdoServerPolling.CheckedChanged += new System.EventHandler(this.rdoDeviceServerPolling_CheckedChanged);
            // 
            // chkBgSynch
            // 
            this.chkBgSynch.AutoSize = true;
            this.chkBgSynch.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.chkBgSynch.Location = new System.Drawing.Point(109, 61);
            this.chkBgSynch.Name = "chkBgSynch";
            this.chkBgSynch.Size = new System.Drawing.Size(214, 17);
            this.chkBgSynch.TabIndex = 92;
            this.chkBgSynch.Text = "Run this rule while app is in background";
            this.chkBgSynch.UseVisualStyleBackColor = false;
            this.chkBgSynch.CheckedChanged += new System.EventHandler(this.chkBgSynch_CheckedChanged);
            // 
            // rdoDevicePolling
            // 
            this.rdoDevicePolling.AutoSize = true;
            this.rdoDevicePolling.BackColor = System.Drawing.Color.Transparent;
            this.rdoDevicePolling.Location = new System.Drawing.Point(40, 130);
            this.rdoDevicePolling.Name = "rdoDevicePolling";
            this.rdoDevicePolling.Size = new System.Drawing.Size(93, 17);
            this.rdoDevicePolling.TabIndex = 2;
            this.rdoDevicePolling.TabStop = true;
            this.rdoDevicePolling.Text = "Device Polling";
            this.rdoDevicePolling.UseVisualStyleBackColor = false;
            this.rdoDevicePolling.CheckedChanged += new System.EventHandler(this.rdoDeviceServerPolling_CheckedChanged);
            // 
            // pnlPolling
            // 
            this.pnlPolling.BackColor = System.Drawing.Color.Transparent;
            this.pnlPolling.Controls.Add(this.txtSynchTime);
            this.pnlPolling.Controls.Add(this.lblPolling);
            this.pnlPolling.Controls.Add(this.label8);
            this.pnlPolling.Location = new System.Drawing.Point(256, 124);
            this.pnlPolling.Name = "pnlPolling";
            this.pnlPolling.Size = new System.Drawing.Size(200, 26);
            this.pnlPolling.TabIndex = 113;
            // 
            // txtSynchTime
            // 
            this.txtSynchTime.Location = new System.Drawing.Point(86, 3);
            this.txtSynchTime.Name = "txtSynchTime";
            this.txtSynchTime.Size = new System.Drawing.Size(42, 20);
            this.txtSynchTime.TabIndex = 86;
            this.txtSynchTime.TextChanged += new System.EventHandler(this.txtSynchTime_TextChanged);
            // 
            // lblPolling
            // 
            this.lblPolling.AutoSize = true;
            this.lblPolling.Location = new System.Drawing.Point(10, 6);
            this.lblPolling.Name = "lblPolling";
            this.lblPolling.Size = new System.Drawing.Size(70, 13);
            this.lblPolling.TabIndex = 85;
            this.lblPolling.Text = "Polling period";
            this.toolTip1.SetToolTip(this.lblPolling, "Time period between automatic synch requests when the mobile application is running in the background");
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(134, 6);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 13);
            this.label8.TabIndex = 87;
            this.label8.Text = "seconds";
            // 
            // chkFgSynch
            // 
            this.chkFgSynch.AutoSize = true;
            this.chkFgSynch.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.chkFgSynch.Location = new System.Drawing.Point(109, 38);
            this.chkFgSynch.Name = "chkFgSynch";
            this.chkFgSynch.Size = new System.Drawing.Size(208, 17);
            this.chkFgSynch.TabIndex = 91;
            this.chkFgSynch.Text = "Run this rule while app is in foreground";
            this.chkFgSynch.UseVisualStyleBackColor = false;
            this.chkFgSynch.CheckedChanged += new System.EventHandler(this.chkBgSynch_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(97, 180);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(373, 13);
            this.label2.TabIndex = 112;
            this.label2.Text = "( Updates using Actions or Script, and/or direct Server notifications with Push)";
            // 
            // rdoNoPoll
            // 
            this.rdoNoPoll.AutoSize = true;
            this.rdoNoPoll.BackColor = System.Drawing.Color.Transparent;
            this.rdoNoPoll.Location = new System.Drawing.Point(40, 178);
            this.rdoNoPoll.Name = "rdoNoPoll";
            this.rdoNoPoll.Size = new System.Drawing.Size(51, 17);
            this.rdoNoPoll.TabIndex = 111;
            this.rdoNoPoll.TabStop = true;
            this.rdoNoPoll.Text = "None";
            this.rdoNoPoll.UseVisualStyleBackColor = false;
            this.rdoNoPoll.CheckedChanged += new System.EventHandler(this.rdoDeviceServerPolling_CheckedChanged);
            // 
            // btnSynchwiz
            // 
            this.btnSynchwiz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance9.BackColor = System.Drawing.Color.LightGray;
            appearance9.BorderColor = System.Drawing.Color.DarkGray;
            appearance9.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnSynchwiz.Appearance = appearance9;
            this.btnSynchwiz.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnSynchwiz.Location = new System.Drawing.Point(708, 9);
            this.btnSynchwiz.Name = "btnSynchwiz";
            this.btnSynchwiz.Size = new System.Drawing.Size(62, 23);
            this.btnSynchwiz.TabIndex = 96;
            this.btnSynchwiz.Text = "Wizard";
            this.btnSynchwiz.Click += new System.EventHandler(this.btnSynchwiz_Click);
            // 
            // utsc_NavigatorPage
            // 
            this.utsc_NavigatorPage.Controls.Add(this.dataSynchType);
            this.utsc_NavigatorPage.Controls.Add(this.txtSynchPriority);
            this.utsc_NavigatorPage.Controls.Add(this.btnAddRule);
            this.utsc_NavigatorPage.Controls.Add(this.btnSynchwiz);
            this.utsc_NavigatorPage.Controls.Add(this.tabsType);
            this.utsc_NavigatorPage.Controls.Add(this.btnDelete);
            this.utsc_NavigatorPage.Controls.Add(this.chkIncludeTable);
            this.utsc_NavigatorPage.Controls.Add(this.txtName);
            this.utsc_NavigatorPage.Controls.Add(this.label4);
            this.utsc_NavigatorPage.Location = new System.Drawing.Point(1, 20);
            this.utsc_NavigatorPage.Name = "utsc_NavigatorPage";
            this.utsc_NavigatorPage.Size = new System.Drawing.Size(871, 921);
            // 
            // dataSynchType
            // 
            this.dataSynchType.FormattingEnabled = true;
            this.dataSynchType.Location = new System.Drawing.Point(571, 9);
            this.dataSynchType.Name = "dataSynchType";
            this.dataSynchType.Size = new System.Drawing.Size(121, 21);
            this.dataSynchType.TabIndex = 99;
            this.dataSynchType.SelectedIndexChanged += new System.EventHandler(this.dataSynchType_SelectedIndexChanged);
            // 
            // txtSynchPriority
            // 
            this.txtSynchPriority.Location = new System.Drawing.Point(502, 10);
            this.txtSynchPriority.Name = "txtSynchPriority";
            this.txtSynchPriority.Size = new System.Drawing.Size(38, 20);
            this.txtSynchPriority.TabIndex = 98;
            this.txtSynchPriority.TextChanged += new System.EventHandler(this.txtSynchPriority_TextChanged);
            // 
            // btnAddRule
            // 
            this.btnAddRule.Appearance = appearance9;
            this.btnAddRule.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnAddRule.Location = new System.Drawing.Point(211, 9);
            this.btnAddRule.Name = "btnAddRule";
            this.btnAddRule.Size = new System.Drawing.Size(62, 23);
            this.btnAddRule.TabIndex = 97;
            this.btnAddRule.Text = "Add Rule";
            this.btnAddRule.Visible = false;
            this.btnAddRule.Click += new System.EventHandler(this.btnAddRule_Click);
            // 
            // tabsType
            // 
            this.tabsType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabsType.Controls.Add(this.ultraTabSharedControlsPage2);
            this.tabsType.Controls.Add(this.ultraTabPageControl4);
            this.tabsType.Controls.Add(this.ultraTabPageControl5);
            this.tabsType.Controls.Add(this.ultraTabPageControl1);
            this.tabsType.Controls.Add(this.ultraTabPageControl2);
            this.tabsType.Location = new System.Drawing.Point(10, 38);
            this.tabsType.Name = "tabsType";
            this.tabsType.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.tabsType.Size = new System.Drawing.Size(858, 880);
            this.tabsType.TabIndex = 94;
            ultraTab1.Key = "Download";
            ultraTab1.TabPage = this.ultraTabPageControl4;
            ultraTab1.Text = "Sql Definitions";
            ultraTab2.Key = "Upload";
            ultraTab2.TabPage = this.ultraTabPageControl5;
            ultraTab2.Text = "Upload Conditions";
            ultraTab3.Key = "Alerts";
            ultraTab3.TabPage = this.ultraTabPageControl1;
            ultraTab3.Text = "Notification";
            ultraTab4.TabPage = this.ultraTabPageControl2;
            ultraTab4.Text = "Scheduling";
            this.tabsType.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(854, 854);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance10.BackColor = System.Drawing.Color.LightGray;
            appearance10.BorderColor = System.Drawing.Color.DarkGray;
            appearance10.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnDelete.Appearance = appearance10;
            this.btnDelete.ButtonStyle = (Infragistics.Win.UIElementButtonStyle)17;
            this.btnDelete.Location = new System.Drawing.Point(776, 9);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(79, 23);
            this.btnDelete.TabIndex = 70;
            this.btnDelete.Text = "Delete Rule";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // chkIncludeTable
            // 
            this.chkIncludeTable.AutoSize = true;
            this.chkIncludeTable.Location = new System.Drawing.Point(304, 13);
            this.chkIncludeTable.Name = "chkIncludeTable";
            this.chkIncludeTable.Size = new System.Drawing.Size(192, 17);
            this.chkIncludeTable.TabIndex = 92;
            this.chkIncludeTable.Text = "Include this table in this rule, priority";
            this.toolTip1.SetToolTip(this.chkIncludeTable, "Tables in a synch rule are executed in order of lower priority,i.e priority 0 first");
            this.chkIncludeTable.UseVisualStyleBackColor = true;
            this.chkIncludeTable.CheckedChanged += new System.EventHandler(this.chkIncludeTable_CheckedChanged);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(84, 11);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(109, 20);
            this.txtName.TabIndex = 69;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            this.txtName.Validating += new System.ComponentModel.CancelEventHandler(this.txtName_Validating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 68;
            this.label4.Text = "Rule Name";
            // 
            // utsc_NavigatorTab
            // 
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.Control;
            this.utsc_NavigatorTab.Appearance = appearance11;
            this.utsc_NavigatorTab.Controls.Add(this.utsc_NavigatorPage);
            this.utsc_NavigatorTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.utsc_NavigatorTab.Location = new System.Drawing.Point(0, 0);
            this.utsc_NavigatorTab.MaxVisibleTabRows = 2;
            this.utsc_NavigatorTab.Name = "utsc_NavigatorTab";
            this.utsc_NavigatorTab.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.dataSynchType,
            this.txtSynchPriority,
            this.btnAddRule,
            this.btnSynchwiz,
            this.tabsType,
            this.btnDelete,
            this.chkIncludeTable,
            this.txtName,
            this.label4});
            this.utsc_NavigatorTab.SharedControlsPage = this.utsc_NavigatorPage;
            this.utsc_NavigatorTab.Size = new System.Drawing.Size(873, 942);
            this.utsc_NavigatorTab.TabIndex = 66;
            this.utsc_NavigatorTab.TabsPerRow = 2;
            this.utsc_NavigatorTab.ViewStyle = (Infragistics.Win.UltraWinTabControl.ViewStyle)4;
            this.utsc_NavigatorTab.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.utsc_NavigatorTab_SelectedTabChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ultraFlowLayoutManager1
            // 
            this.ultraFlowLayoutManager1.Alignment = (Infragistics.Win.Layout.FlowLayoutAlignment)0;
            this.ultraFlowLayoutManager1.ContainerControl = this.pnlConditions;
            this.ultraFlowLayoutManager1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.ultraFlowLayoutManager1.WrapItems = false;
            // 
            // SynchRulesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.utsc_NavigatorTab);
            this.Name = "SynchRulesControl";
            this.Size = new System.Drawing.Size(873, 942);
            this.ultraTabPageControl4.ResumeLayout(false);
            this.pnlRecordDeleted.ResumeLayout(false);
            this.pnlRecordDeleted.PerformLayout();
            this.pnlNotDetailFields.ResumeLayout(false);
            this.pnlNotDetailFields.PerformLayout();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.ultraTabPageControl5.PerformLayout();
            this.pnlConditions.ResumeLayout(false);
            this.pnlNewCondition.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.pnlBackgroundSynch.ResumeLayout(false);
            this.pnlBackgroundSynch.PerformLayout();
            this.pnlNotification.ResumeLayout(false);
            this.pnlNotification.PerformLayout();
            this.pnl_fgsynch.ResumeLayout(false);
            this.pnl_fgsynch.PerformLayout();
            this.pnl_bgsynch.ResumeLayout(false);
            this.pnl_bgsynch.PerformLayout();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            this.pnlPolling.ResumeLayout(false);
            this.pnlPolling.PerformLayout();
            this.utsc_NavigatorPage.ResumeLayout(false);
            this.utsc_NavigatorPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabsType)).EndInit();
            this.tabsType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utsc_NavigatorTab)).EndInit();
            this.utsc_NavigatorTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).EndInit();
            this.ResumeLayout(false);

        }

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage utsc_NavigatorPage;
        private Infragistics.Win.Misc.UltraButton btnDelete;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label label4;
        private Infragistics.Win.UltraWinTabControl.UltraTabStripControl utsc_NavigatorTab;
        private System.Windows.Forms.CheckBox chkDeleteAfter;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label lblOr;
        private Infragistics.Win.Misc.UltraButton btnNewCondition;
        private System.Windows.Forms.Label lblSynchIf;
        private System.Windows.Forms.Panel pnlConditions;
        private Infragistics.Win.Misc.UltraFlowLayoutManager ultraFlowLayoutManager1;
        private System.Windows.Forms.Panel pnlNewCondition;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox chkIncludeTable;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabsType;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.Misc.UltraButton btnSynchwiz;
        private System.Windows.Forms.Label lblRemove1;
        private System.Windows.Forms.Label lblRemoved2;
        private System.Windows.Forms.Label lblRemoved1;
        private Bravinix.CodeTextBox.CodeTextBox txtExportedSql;
        private Bravinix.CodeTextBox.CodeTextBox txtRemove;
        private Bravinix.CodeTextBox.CodeTextBox txtSelectSql;
        private Bravinix.CodeTextBox.CodeTextBox txtRemovedSql;
        private System.Windows.Forms.Label lblRemove2;
        private Bravinix.CodeTextBox.CodeTextBox txtDeleteRecord;
        private System.Windows.Forms.Label lblRemoved3;
        private System.Windows.Forms.Label lblDeleted1;
        private System.Windows.Forms.Label lblDeleted2;
        private System.Windows.Forms.Panel pnlNotDetailFields;
        private System.Windows.Forms.CheckBox chkBgSynch;
        private System.Windows.Forms.CheckBox chkFgSynch;
        private Infragistics.Win.Misc.UltraButton btnAddRule;
        private System.Windows.Forms.RadioButton rdoDevicePolling;
        private System.Windows.Forms.RadioButton rdoServerPolling;
        private System.Windows.Forms.TextBox txtSynchTime;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblPolling;
        private System.Windows.Forms.RadioButton rdoNoPoll;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pnlPolling;
        private System.Windows.Forms.TextBox txtSynchPriority;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chkRunOnCradle;
        private System.Windows.Forms.Panel pnlRecordDeleted;
        private Infragistics.Win.Misc.UltraButton btnEditSelect;
        private Infragistics.Win.Misc.UltraButton btnRemoved;
        private Infragistics.Win.Misc.UltraButton btnRecieved;
        private Infragistics.Win.Misc.UltraButton btnEditRemove;
        private Infragistics.Win.Misc.UltraButton btnEditInsert;
        private Bravinix.CodeTextBox.CodeTextBox txtInsertSql;
        private System.Windows.Forms.Label label5;
        private Infragistics.Win.Misc.UltraButton btnEditUpdate;
        private Bravinix.CodeTextBox.CodeTextBox txtUpdateSql;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private Infragistics.Win.Misc.UltraButton btnSpecialFields;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private System.Windows.Forms.CheckBox chkUpdate;
        private System.Windows.Forms.CheckBox chkNew;
        private System.Windows.Forms.Label lblPopupText;
        private System.Windows.Forms.TextBox txtPopupString;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnEditNewRecordScript;
        private System.Windows.Forms.TextBox txtNewRecordScript;
        private System.Windows.Forms.Panel pnlBackgroundSynch;
        private System.Windows.Forms.CheckBox chkNotification;
        private System.Windows.Forms.Label lblRepeatSecs;
        private System.Windows.Forms.TextBox txtRepeatSecs;
        private System.Windows.Forms.Panel pnlNotification;
        private System.Windows.Forms.CheckBox chkNotificationAuto;
        private System.Windows.Forms.CheckBox chkNotificationClearOnForeground;
        private ResourceEditControl txtNotificationMessage;
        private System.Windows.Forms.Label label18;
        private ResourceEditControl txtNotificationTitle;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel pnl_fgsynch;
        private System.Windows.Forms.CheckBox chkFgVibrate;
        private System.Windows.Forms.CheckBox chkFgAlertSound;
        private System.Windows.Forms.CheckBox chkFgPopup;
        private System.Windows.Forms.Panel pnl_bgsynch;
        private System.Windows.Forms.CheckBox chkVibrate;
        private System.Windows.Forms.CheckBox chkAlertSound;
        private System.Windows.Forms.CheckBox chkPopup;
        private System.Windows.Forms.CheckBox chkRemoveBeforeDownload;
        private Bravinix.CodeTextBox.CodeTextBox txtNewRecordsSql;
        private System.Windows.Forms.Label lblNewRecordsSql;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox dataSynchType;
    }
}
