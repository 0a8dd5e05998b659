namespace Bravinix.AppBuilder.Library
{
    partial class DataBaseSettingsPage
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataBaseSettingsPage));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.lblJavaClass = new Infragistics.Win.Misc.UltraLabel();
            this.btnTestConnection = new Infragistics.Win.Misc.UltraButton();
            this.txtJavaClass = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.grpPanel = new System.Windows.Forms.GroupBox();
            this.lblImportWarning = new System.Windows.Forms.Label();
            this.chkUseExistingDBSettings = new System.Windows.Forms.CheckBox();
            this.grpDbSettings = new System.Windows.Forms.Panel();
            this.lblUrlError = new System.Windows.Forms.Label();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.txtUser = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDbName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDbMacName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDbJdbcUrl = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblDBName = new Infragistics.Win.Misc.UltraLabel();
            this.lblDbUrl = new Infragistics.Win.Misc.UltraLabel();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtClassName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblClassName = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtJavaClass)).BeginInit();
            this.grpPanel.SuspendLayout();
            this.grpDbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbMacName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbJdbcUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClassName)).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.BackColor = System.Drawing.Color.LightGray;
            this.Banner.Subtitle = " ";
            this.Banner.Title = "Publish Database Settings";
            // 
            // lblJavaClass
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.lblJavaClass.Appearance = appearance1;
            this.lblJavaClass.AutoSize = true;
            this.lblJavaClass.Location = new System.Drawing.Point(47, 286);
            this.lblJavaClass.Name = "lblJavaClass";
            this.lblJavaClass.Size = new System.Drawing.Size(157, 14);
            this.lblJavaClass.TabIndex = 35;
            this.lblJavaClass.Text = "Custom Data Connector Class";
            // 
            // btnTestConnection
            // 
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnTestConnection.Appearance = appearance2;
            this.btnTestConnection.ButtonStyle = ((Infragistics.Win.UIElementButtonStyle)(17));
            this.btnTestConnection.Location = new System.Drawing.Point(560, 421);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(105, 23);
            this.btnTestConnection.TabIndex = 33;
            this.btnTestConnection.Text = "Test Connection";
            this.toolTip1.SetToolTip(this.btnTestConnection, "This will check that Designer can connect to the MapDataServer, and that the MapDataServer can connect to the database using these settings");
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // txtJavaClass
            // 
            this.txtJavaClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJavaClass.DisplayStyle = ((Infragistics.Win.EmbeddableElementDisplayStyle)(6));
            this.txtJavaClass.Location = new System.Drawing.Point(210, 283);
            this.txtJavaClass.Name = "txtJavaClass";
            this.txtJavaClass.Size = new System.Drawing.Size(252, 21);
            this.txtJavaClass.TabIndex = 36;
            this.txtJavaClass.TextChanged += new System.EventHandler(this.textUpdate);
            // 
            // grpPanel
            // 
            this.grpPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPanel.Controls.Add(this.lblImportWarning);
            this.grpPanel.Controls.Add(this.chkUseExistingDBSettings);
            this.grpPanel.Controls.Add(this.grpDbSettings);
            this.grpPanel.Location = new System.Drawing.Point(13, 70);
            this.grpPanel.Name = "grpPanel";
            this.grpPanel.Size = new System.Drawing.Size(684, 207);
            this.grpPanel.TabIndex = 32;
            this.grpPanel.TabStop = false;
            this.grpPanel.Text = "Database";
            // 
            // lblImportWarning
            // 
            this.lblImportWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblImportWarning.ForeColor = System.Drawing.Color.Maroon;
            this.lblImportWarning.Location = new System.Drawing.Point(274, 11);
            this.lblImportWarning.Name = "lblImportWarning";
            this.lblImportWarning.Size = new System.Drawing.Size(388, 28);
            this.lblImportWarning.TabIndex = 37;
            // 
            // chkUseExistingDBSettings
            // 
            this.chkUseExistingDBSettings.AutoSize = true;
            this.chkUseExistingDBSettings.Location = new System.Drawing.Point(16, 19);
            this.chkUseExistingDBSettings.Name = "chkUseExistingDBSettings";
            this.chkUseExistingDBSettings.Size = new System.Drawing.Size(222, 17);
            this.chkUseExistingDBSettings.TabIndex = 34;
            this.chkUseExistingDBSettings.Text = "Keep existing database settings on server";
            this.chkUseExistingDBSettings.UseVisualStyleBackColor = true;
            this.chkUseExistingDBSettings.CheckedChanged += new System.EventHandler(this.chkUseExistingDBSettings_CheckedChanged);
            // 
            // grpDbSettings
            // 
            this.grpDbSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDbSettings.Controls.Add(this.txtClassName);
            this.grpDbSettings.Controls.Add(this.lblClassName);
            this.grpDbSettings.Controls.Add(this.lblUrlError);
            this.grpDbSettings.Controls.Add(this.ultraLabel5);
            this.grpDbSettings.Controls.Add(this.txtUser);
            this.grpDbSettings.Controls.Add(this.txtDbName);
            this.grpDbSettings.Controls.Add(this.txtDbMacName);
            this.grpDbSettings.Controls.Add(this.txtDbJdbcUrl);
            this.grpDbSettings.Controls.Add(this.ultraLabel1);
            this.grpDbSettings.Controls.Add(this.lblDBName);
            this.grpDbSettings.Controls.Add(this.lblDbUrl);
            this.grpDbSettings.Controls.Add(this.txtPassword);
            this.grpDbSettings.Controls.Add(this.ultraButton1);
            this.grpDbSettings.Controls.Add(this.ultraLabel6);
            this.grpDbSettings.Controls.Add(this.ultraLabel3);
            this.grpDbSettings.Location = new System.Drawing.Point(16, 42);
            this.grpDbSettings.Name = "grpDbSettings";
            this.grpDbSettings.Size = new System.Drawing.Size(672, 159);
            this.grpDbSettings.TabIndex = 37;
            // 
            // lblUrlError
            // 
            this.lblUrlError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUrlError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUrlError.ForeColor = System.Drawing.Color.Maroon;
            this.lblUrlError.Location = new System.Drawing.Point(10, 155);
            this.lblUrlError.Name = "lblUrlError";
            this.lblUrlError.Size = new System.Drawing.Size(651, 26);
            this.lblUrlError.TabIndex = 37;
            // 
            // ultraLabel5
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabel5.Appearance = appearance3;
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(295, 38);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(170, 14);
            this.ultraLabel5.TabIndex = 24;
            this.ultraLabel5.Text = "(relative to the DragonRAD Host)";
            // 
            // txtUser
            // 
            this.txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUser.DisplayStyle = ((Infragistics.Win.EmbeddableElementDisplayStyle)(6));
            this.txtUser.Location = new System.Drawing.Point(135, 62);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(143, 21);
            this.txtUser.TabIndex = 11;
            this.txtUser.TextChanged += new System.EventHandler(this.textUpdate);
            // 
            // txtDbName
            // 
            this.txtDbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDbName.DisplayStyle = ((Infragistics.Win.EmbeddableElementDisplayStyle)(6));
            this.txtDbName.Location = new System.Drawing.Point(135, 8);
            this.txtDbName.Name = "txtDbName";
            this.txtDbName.Size = new System.Drawing.Size(143, 21);
            this.txtDbName.TabIndex = 14;
            this.txtDbName.TextChanged += new System.EventHandler(this.textUpdate);
            // 
            // txtDbMacName
            // 
            this.txtDbMacName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDbMacName.DisplayStyle = ((Infragistics.Win.EmbeddableElementDisplayStyle)(6));
            this.txtDbMacName.Location = new System.Drawing.Point(135, 35);
            this.txtDbMacName.Name = "txtDbMacName";
            this.txtDbMacName.Size = new System.Drawing.Size(143, 21);
            this.txtDbMacName.TabIndex = 13;
            this.toolTip1.SetToolTip(this.txtDbMacName, resources.GetString("txtDbMacName.ToolTip"));
            this.txtDbMacName.TextChanged += new System.EventHandler(this.serverUpdate);
            // 
            // txtDbJdbcUrl
            // 
            this.txtDbJdbcUrl.Location = new System.Drawing.Point(135, 94);
            this.txtDbJdbcUrl.Name = "txtDbJdbcUrl";
            this.txtDbJdbcUrl.Size = new System.Drawing.Size(467, 21);
            this.txtDbJdbcUrl.TabIndex = 15;
            // 
            // ultraLabel1
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance4;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(10, 67);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(56, 14);
            this.ultraLabel1.TabIndex = 8;
            this.ultraLabel1.Text = "Username";
            // 
            // lblDBName
            // 
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Middle";
            this.lblDBName.Appearance = appearance5;
            this.lblDBName.AutoSize = true;
            this.lblDBName.Location = new System.Drawing.Point(10, 8);
            this.lblDBName.Name = "lblDBName";
            this.lblDBName.Size = new System.Drawing.Size(86, 14);
            this.lblDBName.TabIndex = 21;
            this.lblDBName.Text = "Database Name";
            // 
            // lblDbUrl
            // 
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Middle";
            this.lblDbUrl.Appearance = appearance6;
            this.lblDbUrl.AutoSize = true;
            this.lblDbUrl.Location = new System.Drawing.Point(10, 94);
            this.lblDbUrl.Name = "lblDbUrl";
            this.lblDbUrl.Size = new System.Drawing.Size(103, 14);
            this.lblDbUrl.TabIndex = 9;
            this.lblDbUrl.Text = "JDBC Database Url";
            this.toolTip1.SetToolTip(this.lblDbUrl, "This field is normally autogenerated but can be overridden if required");
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword.DisplayStyle = ((Infragistics.Win.EmbeddableElementDisplayStyle)(6));
            this.txtPassword.Location = new System.Drawing.Point(410, 62);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(143, 21);
            this.txtPassword.TabIndex = 12;
            this.txtPassword.TextChanged += new System.EventHandler(this.textUpdate);
            // 
            // ultraButton1
            // 
            appearance7.BackColor = System.Drawing.Color.LightGray;
            appearance7.BorderColor = System.Drawing.Color.DarkGray;
            appearance7.BorderColor2 = System.Drawing.Color.DarkGray;
            this.ultraButton1.Appearance = appearance7;
            this.ultraButton1.ButtonStyle = ((Infragistics.Win.UIElementButtonStyle)(17));
            this.ultraButton1.Location = new System.Drawing.Point(608, 92);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(48, 23);
            this.ultraButton1.TabIndex = 16;
            this.ultraButton1.Text = "Edit";
            this.toolTip1.SetToolTip(this.ultraButton1, "This field is normally autogenerated but can be overridden if required");
            this.ultraButton1.Click += new System.EventHandler(this.editUrl_Click);
            // 
            // ultraLabel6
            // 
            appearance8.TextHAlignAsString = "Left";
            appearance8.TextVAlignAsString = "Middle";
            this.ultraLabel6.Appearance = appearance8;
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(10, 38);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(122, 14);
            this.ultraLabel6.TabIndex = 23;
            this.ultraLabel6.Text = "Db Machine Name:Port";
            // 
            // ultraLabel3
            // 
            appearance9.TextHAlignAsString = "Left";
            appearance9.TextVAlignAsString = "Middle";
            this.ultraLabel3.Appearance = appearance9;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(335, 65);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(54, 14);
            this.ultraLabel3.TabIndex = 10;
            this.ultraLabel3.Text = "Password";
            // 
            // txtClassName
            // 
            this.txtClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtClassName.DisplayStyle = ((Infragistics.Win.EmbeddableElementDisplayStyle)(6));
            this.txtClassName.Location = new System.Drawing.Point(134, 135);
            this.txtClassName.Name = "txtClassName";
            this.txtClassName.Size = new System.Drawing.Size(331, 21);
            this.txtClassName.TabIndex = 39;
            // 
            // lblClassName
            // 
            appearance10.TextHAlignAsString = "Left";
            appearance10.TextVAlignAsString = "Middle";
            this.lblClassName.Appearance = appearance10;
            this.lblClassName.Location = new System.Drawing.Point(13, 131);
            this.lblClassName.Name = "lblClassName";
            this.lblClassName.Size = new System.Drawing.Size(100, 31);
            this.lblClassName.TabIndex = 38;
            this.lblClassName.Text = "JDBC Driver Class (leave blank)";
            // 
            // DataBaseSettingsPage
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.grpPanel);
            this.Controls.Add(this.txtJavaClass);
            this.Controls.Add(this.lblJavaClass);
            this.Name = "DataBaseSettingsPage";
            this.Size = new System.Drawing.Size(710, 474);
            this.Controls.SetChildIndex(this.lblJavaClass, 0);
            this.Controls.SetChildIndex(this.txtJavaClass, 0);
            this.Controls.SetChildIndex(this.grpPanel, 0);
            this.Controls.SetChildIndex(this.btnTestConnection, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            ((System.ComponentModel.ISupportInitialize)(this.txtJavaClass)).EndInit();
            this.grpPanel.ResumeLayout(false);
            this.grpPanel.PerformLayout();
            this.grpDbSettings.ResumeLayout(false);
            this.grpDbSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbMacName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbJdbcUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClassName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel lblDbUrl;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtUser;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPassword;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDbJdbcUrl;
        private Infragistics.Win.Misc.UltraLabel lblDBName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDbName;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDbMacName;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private System.Windows.Forms.GroupBox grpPanel;
        private System.Windows.Forms.ToolTip toolTip1;
        private Infragistics.Win.Misc.UltraButton btnTestConnection;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private System.Windows.Forms.CheckBox chkUseExistingDBSettings;
        private Infragistics.Win.Misc.UltraLabel lblJavaClass;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtJavaClass;
        private System.Windows.Forms.Panel grpDbSettings;
        private System.Windows.Forms.Label lblImportWarning;
        private System.Windows.Forms.Label lblUrlError;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtClassName;
        private Infragistics.Win.Misc.UltraLabel lblClassName;
    }
}
