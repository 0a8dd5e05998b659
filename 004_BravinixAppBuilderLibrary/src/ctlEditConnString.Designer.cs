using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    public class ctlEditConnString : UserControl
    {
        private IContainer components;

        private UltraButton btnDSNSettings;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabPageControl ultraTabPageControl2;
        private Label label8;
        private ComboBox comboBox2;
        private Label label9;
        private Label label10;
        private Label label11;
        private UltraButton ultraButton1;
        private Label label13;
        private ComboBox cmbNativeDBType;
        private Label label12;
        private ComboBox cmbNativeDbName;
        private UltraTextEditor txtDsn;
        private UltraTextEditor txtDatabase;
        private UltraButton btnTextOdBC;
        private Label label6;
        private Label label7;
        private ComboBox cmbODBCDBType;
        private Label label1;
        private Label label2;
        private UltraTextEditor txtConnString;
        private UltraTextEditor txtPassWord;
        private UltraTextEditor txtUserName;
        private Label label3;
        private Label label4;
        private UltraButton btnEdit;
        private UltraButton butNativeTest;
        private UltraTextEditor txtNativeConnString;
        private UltraButton butNativeEdit;
        private Label label16;
        private UltraTextEditor txtNativePw;
        private UltraTextEditor txtNativeUser;
        private Label label14;
        private Label label15;
        private UltraTextEditor txtNativeServer;
        private Label label5;
        private Label label17;
        private Label lblGettingNmes;
        private UltraTabPageControl ultraTabPageControl3;
        private Button btnGetWSDL;
        private Button btnBrowseWSDL;
        private TextBox txtWebServiceUrl;
        private Label label18;
        private UltraTabPageControl ultraTabPageControl4;
        private Label label19;
        private UltraTextEditor txtNativePort;
        private Label label21;
        private Label label20;
        private bool loading;
        private bool isConnStringEdited;
        private Bravinix.DBMetadata.DBServer server;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ultraTabPageControl1 = new UltraTabPageControl();
            this.txtDsn = new UltraTextEditor();
            this.txtDatabase = new UltraTextEditor();
            this.btnTextOdBC = new UltraButton();
            this.label6 = new Label();
            this.label7 = new Label();
            this.cmbODBCDBType = new ComboBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtConnString = new UltraTextEditor();
            this.txtPassWord = new UltraTextEditor();
            this.txtUserName = new UltraTextEditor();
            this.label3 = new Label();
            this.label4 = new Label();
            this.btnEdit = new UltraButton();
            this.btnDSNSettings = new UltraButton();
            this.ultraTabPageControl2 = new UltraTabPageControl();
            this.label20 = new Label();
            this.txtNativePort = new UltraTextEditor();
            this.label21 = new Label();
            this.lblGettingNmes = new Label();
            this.label17 = new Label();
            this.txtNativeServer = new UltraTextEditor();
            this.label5 = new Label();
            this.butNativeTest = new UltraButton();
            this.txtNativeConnString = new UltraTextEditor();
            this.butNativeEdit = new UltraButton();
            this.label16 = new Label();
            this.txtNativePw = new UltraTextEditor();
            this.txtNativeUser = new UltraTextEditor();
            this.label14 = new Label();
            this.label15 = new Label();
            this.cmbNativeDbName = new ComboBox();
            this.label13 = new Label();
            this.cmbNativeDBType = new ComboBox();
            this.label12 = new Label();
            this.ultraTabPageControl3 = new UltraTabPageControl();
            this.btnGetWSDL = new Button();
            this.btnBrowseWSDL = new Button();
            this.txtWebServiceUrl = new TextBox();
            this.label18 = new Label();
            this.ultraTabPageControl4 = new UltraTabPageControl();
            this.label19 = new Label();
            this.ultraTabControl1 = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            this.label8 = new Label();
            this.comboBox2 = new ComboBox();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.ultraButton1 = new UltraButton();
            this.ultraTabPageControl1.SuspendLayout();
            ((ISupportInitialize)this.txtDsn).BeginInit();
            ((ISupportInitialize)this.txtDatabase).BeginInit();
            ((ISupportInitialize)this.txtConnString).BeginInit();
            ((ISupportInitialize)this.txtPassWord).BeginInit();
            ((ISupportInitialize)this.txtUserName).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((ISupportInitialize)this.txtNativePort).BeginInit();
            ((ISupportInitialize)this.txtNativeServer).BeginInit();
            ((ISupportInitialize)this.txtNativeConnString).BeginInit();
            ((ISupportInitialize)this.txtNativePw).BeginInit();
            ((ISupportInitialize)this.txtNativeUser).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            ((ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            base.SuspendLayout();
            this.ultraTabPageControl1.BackgroundImageLayout = ImageLayout.None;
            this.ultraTabPageControl1.BorderStyle = BorderStyle.Fixed3D;
            this.ultraTabPageControl1.Controls.Add(this.txtDsn);
            this.ultraTabPageControl1.Controls.Add(this.txtDatabase);
            this.ultraTabPageControl1.Controls.Add(this.btnTextOdBC);
            this.ultraTabPageControl1.Controls.Add(this.label6);
            this.ultraTabPageControl1.Controls.Add(this.label7);
            this.ultraTabPageControl1.Controls.Add(this.cmbODBCDBType);
            this.ultraTabPageControl1.Controls.Add(this.label1);
            this.ultraTabPageControl1.Controls.Add(this.label2);
            this.ultraTabPageControl1.Controls.Add(this.txtConnString);
            this.ultraTabPageControl1.Controls.Add(this.txtPassWord);
            this.ultraTabPageControl1.Controls.Add(this.txtUserName);
            this.ultraTabPageControl1.Controls.Add(this.label3);
            this.ultraTabPageControl1.Controls.Add(this.label4);
            this.ultraTabPageControl1.Controls.Add(this.btnEdit);
            this.ultraTabPageControl1.Controls.Add(this.btnDSNSettings);
            this.ultraTabPageControl1.Location = new Point(1, 20);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new Size(673, 429);
            this.txtDsn.AcceptsTab = true;
            this.txtDsn.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtDsn.Location = new Point(154, 24);
            this.txtDsn.Name = "txtDsn";
            this.txtDsn.Size = new Size(140, 21);
            this.txtDsn.TabIndex = 2;
            this.txtDsn.ValueChanged += new EventHandler(this.txt_DSNChanged);
            this.txtDsn.Click += new EventHandler(this.txt_DSNChanged);
            this.txtDatabase.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtDatabase.Location = new Point(154, 105);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new Size(140, 21);
            this.txtDatabase.TabIndex = 6;
            this.txtDatabase.ValueChanged += new EventHandler(this.txtDbName_ValueChanged);
            this.txtDatabase.Click += new EventHandler(this.txtDbName_ValueChanged);
            this.btnTextOdBC.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            var btnTextOdBCAppearance = new Infragistics.Win.Appearance();
            btnTextOdBCAppearance.BackColor = System.Drawing.Color.LightGray;
            btnTextOdBCAppearance.BorderColor = System.Drawing.Color.DarkGray;
            btnTextOdBCAppearance.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnTextOdBC.Appearance = btnTextOdBCAppearance;
            this.btnTextOdBC.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.btnTextOdBC.Location = new Point(607, 130);
            this.btnTextOdBC.Name = "btnTextOdBC";
            this.btnTextOdBC.Size = new Size(48, 23);
            this.btnTextOdBC.TabIndex = 9;
            this.btnTextOdBC.Text = "Test";
            this.btnTextOdBC.Click += new EventHandler(this.btnTestODBC_Click);
            this.label6.AutoSize = true;
            this.label6.Location = new Point(13, 27);
            this.label6.Name = "label6";
            this.label6.Size = new Size(30, 13);
            this.label6.TabIndex = 33;
            this.label6.Text = "DSN";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(13, 162);
            this.label7.Name = "label7";
            this.label7.Size = new Size(80, 13);
            this.label7.TabIndex = 32;
            this.label7.Text = "Database Type";
            this.cmbODBCDBType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbODBCDBType.FormattingEnabled = true;
            this.cmbODBCDBType.Location = new Point(154, 159);
            this.cmbODBCDBType.Name = "cmbODBCDBType";
            this.cmbODBCDBType.Size = new Size(154, 21);
            this.cmbODBCDBType.TabIndex = 10;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 135);
            this.label1.Name = "label1";
            this.label1.Size = new Size(110, 13);
            this.label1.TabIndex = 25;
            this.label1.Text = "ODBC Connect String";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 108);
            this.label2.Name = "label2";
            this.label2.Size = new Size(84, 13);
            this.label2.TabIndex = 30;
            this.label2.Text = "Database Name";
            this.txtConnString.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.txtConnString.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtConnString.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.txtConnString.Location = new Point(154, 132);
            this.txtConnString.Name = "txtConnString";
            this.txtConnString.Size = new Size(393, 21);
            this.txtConnString.TabIndex = 7;
            this.txtPassWord.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtPassWord.Location = new Point(154, 78);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.PasswordChar = '*';
            this.txtPassWord.Size = new Size(140, 21);
            this.txtPassWord.TabIndex = 5;
            this.txtPassWord.ValueChanged += new EventHandler(this.txtPassword_ValueChanged);
            this.txtPassWord.Click += new EventHandler(this.txtPassword_ValueChanged);
            this.txtUserName.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtUserName.Location = new Point(154, 51);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(140, 21);
            this.txtUserName.TabIndex = 3;
            this.txtUserName.ValueChanged += new EventHandler(this.txtUserName_ValueChanged);
            this.txtUserName.Click += new EventHandler(this.txtUserName_ValueChanged);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(13, 81);
            this.label3.Name = "label3";
            this.label3.Size = new Size(53, 13);
            this.label3.TabIndex = 28;
            this.label3.Text = "Password";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(13, 54);
            this.label4.Name = "label4";
            this.label4.Size = new Size(60, 13);
            this.label4.TabIndex = 29;
            this.label4.Text = "User Name";
            this.btnEdit.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            var btnEditAppearance = new Infragistics.Win.Appearance();
            btnEditAppearance.BackColor = System.Drawing.Color.LightGray;
            btnEditAppearance.BorderColor = System.Drawing.Color.DarkGray;
            btnEditAppearance.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnEdit.Appearance = btnEditAppearance;
            this.btnEdit.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.btnEdit.Location = new Point(553, 130);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(48, 23);
            this.btnEdit.TabIndex = 8;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            var btnDSNSettingsAppearance = new Infragistics.Win.Appearance();
            btnDSNSettingsAppearance.BackColor = System.Drawing.Color.LightGray;
            btnDSNSettingsAppearance.BorderColor = System.Drawing.Color.DarkGray;
            btnDSNSettingsAppearance.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnDSNSettings.Appearance = btnDSNSettingsAppearance;
            this.btnDSNSettings.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.btnDSNSettings.Location = new Point(324, 43);
            this.btnDSNSettings.Name = "btnDSNSettings";
            this.btnDSNSettings.Size = new Size(157, 23);
            this.btnDSNSettings.TabIndex = 4;
            this.btnDSNSettings.Text = "Create ODBC DataSource";
            this.btnDSNSettings.Click += new EventHandler(this.StartODBCSetup_Click);
            this.ultraTabPageControl2.BorderStyle = BorderStyle.Fixed3D;
            this.ultraTabPageControl2.Controls.Add(this.label20);
            this.ultraTabPageControl2.Controls.Add(this.txtNativePort);
            this.ultraTabPageControl2.Controls.Add(this.label21);
            this.ultraTabPageControl2.Controls.Add(this.lblGettingNmes);
            this.ultraTabPageControl2.Controls.Add(this.label17);
            this.ultraTabPageControl2.Controls.Add(this.txtNativeServer);
            this.ultraTabPageControl2.Controls.Add(this.label5);
            this.ultraTabPageControl2.Controls.Add(this.butNativeTest);
            this.ultraTabPageControl2.Controls.Add(this.txtNativeConnString);
            this.ultraTabPageControl2.Controls.Add(this.butNativeEdit);
            this.ultraTabPageControl2.Controls.Add(this.label16);
            this.ultraTabPageControl2.Controls.Add(this.txtNativePw);
            this.ultraTabPageControl2.Controls.Add(this.txtNativeUser);
            this.ultraTabPageControl2.Controls.Add(this.label14);
            this.ultraTabPageControl2.Controls.Add(this.label15);
            this.ultraTabPageControl2.Controls.Add(this.cmbNativeDbName);
            this.ultraTabPageControl2.Controls.Add(this.label13);
            this.ultraTabPageControl2.Controls.Add(this.cmbNativeDBType);
            this.ultraTabPageControl2.Controls.Add(this.label12);
            this.ultraTabPageControl2.Location = new Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new Size(673, 429);
            this.label20.AutoSize = true;
            this.label20.Location = new Point(328, 76);
            this.label20.Name = "label20";
            this.label20.Size = new Size(197, 13);
            this.label20.TabIndex = 45;
            this.label20.Text = "leave blank to use database default port";
            this.txtNativePort.AcceptsReturn = true;
            this.txtNativePort.AcceptsTab = true;
            this.txtNativePort.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtNativePort.Location = new Point(155, 73);
            this.txtNativePort.Name = "txtNativePort";
            this.txtNativePort.Size = new Size(140, 21);
            this.txtNativePort.TabIndex = 2;
            this.txtNativePort.ValueChanged += new EventHandler(this.NativeParamChanged);
            this.txtNativePort.BeforeEnterEditMode += new CancelEventHandler(this.EditMode_Checking);
            this.label21.AutoSize = true;
            this.label21.Location = new Point(14, 75);
            this.label21.Name = "label21";
            this.label21.Size = new Size(66, 13);
            this.label21.TabIndex = 44;
            this.label21.Text = "Port Number";
            this.lblGettingNmes.AutoSize = true;
            this.lblGettingNmes.ForeColor = System.Drawing.Color.Red;
            this.lblGettingNmes.Location = new Point(310, 159);
            this.lblGettingNmes.Name = "lblGettingNmes";
            this.lblGettingNmes.Size = new Size(203, 13);
            this.lblGettingNmes.TabIndex = 42;
            this.lblGettingNmes.Text = "Please wait, getting names from database";
            this.lblGettingNmes.Visible = false;
            this.label17.AutoSize = true;
            this.label17.Location = new Point(328, 46);
            this.label17.Name = "label17";
            this.label17.Size = new Size(195, 13);
            this.label17.TabIndex = 41;
            this.label17.Text = "e.g. localhost, IP address, domain name";
            this.txtNativeServer.AcceptsReturn = true;
            this.txtNativeServer.AcceptsTab = true;
            this.txtNativeServer.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtNativeServer.Location = new Point(155, 43);
            this.txtNativeServer.Name = "txtNativeServer";
            this.txtNativeServer.Size = new Size(140, 21);
            this.txtNativeServer.TabIndex = 1;
            this.txtNativeServer.ValueChanged += new EventHandler(this.NativeParamChanged);
            this.txtNativeServer.BeforeEnterEditMode += new CancelEventHandler(this.EditMode_Checking);
            this.label5.AutoSize = true;
            this.label5.Location = new Point(14, 47);
            this.label5.Name = "label5";
            this.label5.Size = new Size(69, 13);
            this.label5.TabIndex = 39;
            this.label5.Text = "Server Name";
            this.butNativeTest.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            var butNativeTestAppearance = new Infragistics.Win.Appearance();
            butNativeTestAppearance.BackColor = System.Drawing.Color.LightGray;
            butNativeTestAppearance.BorderColor = System.Drawing.Color.DarkGray;
            butNativeTestAppearance.BorderColor2 = System.Drawing.Color.DarkGray;
            this.butNativeTest.Appearance = butNativeTestAppearance;
            this.butNativeTest.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.butNativeTest.Enabled = false;
            this.butNativeTest.Location = new Point(618, 181);
            this.butNativeTest.Name = "butNativeTest";
            this.butNativeTest.Size = new Size(48, 23);
            this.butNativeTest.TabIndex = 8;
            this.butNativeTest.Text = "Test";
            this.butNativeTest.Click += new EventHandler(this.butNativeTest_Click);
            this.txtNativeConnString.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.txtNativeConnString.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtNativeConnString.ImageTransparentColor = System.Drawing.Color.LightGray;
            this.txtNativeConnString.Location = new Point(155, 183);
            this.txtNativeConnString.Name = "txtNativeConnString";
            this.txtNativeConnString.Size = new Size(406, 21);
            this.txtNativeConnString.TabIndex = 6;
            this.txtNativeConnString.ValueChanged += new EventHandler(this.txtNativeConnString_ValueChanged);
            this.butNativeEdit.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            var butNativeEditAppearance = new Infragistics.Win.Appearance();
            butNativeEditAppearance.BackColor = System.Drawing.Color.LightGray;
            butNativeEditAppearance.BorderColor = System.Drawing.Color.DarkGray;
            butNativeEditAppearance.BorderColor2 = System.Drawing.Color.DarkGray;
            this.butNativeEdit.Appearance = butNativeEditAppearance;
            this.butNativeEdit.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.butNativeEdit.Location = new Point(567, 181);
            this.butNativeEdit.Name = "butNativeEdit";
            this.butNativeEdit.Size = new Size(48, 23);
            this.butNativeEdit.TabIndex = 7;
            this.butNativeEdit.Text = "Edit";
            this.butNativeEdit.Click += new EventHandler(this.butNativeEdit_Click);
            this.label16.AutoSize = true;
            this.label16.Location = new Point(14, 159);
            this.label16.Name = "label16";
            this.label16.Size = new Size(84, 13);
            this.label16.TabIndex = 34;
            this.label16.Text = "Database Name";
            this.txtNativePw.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtNativePw.Location = new Point(155, 129);
            this.txtNativePw.Name = "txtNativePw";
            this.txtNativePw.PasswordChar = '*';
            this.txtNativePw.Size = new Size(140, 21);
            this.txtNativePw.TabIndex = 4;
            this.txtNativePw.ValueChanged += new EventHandler(this.NativeParamChanged);
            this.txtNativePw.BeforeEnterEditMode += new CancelEventHandler(this.EditMode_Checking);
            this.txtNativeUser.DisplayStyle = EmbeddableElementDisplayStyle.Standard;
            this.txtNativeUser.Location = new Point(155, 102);
            this.txtNativeUser.Name = "txtNativeUser";
            this.txtNativeUser.Size = new Size(140, 21);
            this.txtNativeUser.TabIndex = 3;
            this.txtNativeUser.ValueChanged += new EventHandler(this.NativeParamChanged);
            this.txtNativeUser.BeforeEnterEditMode += new CancelEventHandler(this.EditMode_Checking);
            this.label14.AutoSize = true;
            this.label14.Location = new Point(14, 131);
            this.label14.Name = "label14";
            this.label14.Size = new Size(53, 13);
            this.label14.TabIndex = 32;
            this.label14.Text = "Password";
            this.label15.AutoSize = true;
            this.label15.Location = new Point(14, 103);
            this.label15.Name = "label15";
            this.label15.Size = new Size(60, 13);
            this.label15.TabIndex = 33;
            this.label15.Text = "User Name";
            this.cmbNativeDbName.FormattingEnabled = true;
            this.cmbNativeDbName.Location = new Point(155, 156);
            this.cmbNativeDbName.Name = "cmbNativeDbName";
            this.cmbNativeDbName.Size = new Size(140, 21);
            this.cmbNativeDbName.TabIndex = 5;
            this.cmbNativeDbName.SelectedIndexChanged += new EventHandler(this.cmbNativeDbName_SelectedIndexChanged);
            this.cmbNativeDbName.DropDown += new EventHandler(this.cmbNativeDbName_DropDown);
            this.cmbNativeDbName.TextChanged += new EventHandler(this.cmbNativeDbName_TextChanged);
            this.label13.AutoSize = true;
            this.label13.Location = new Point(14, 187);
            this.label13.Name = "label13";
            this.label13.Size = new Size(77, 13);
            this.label13.TabIndex = 20;
            this.label13.Text = "Connect String";
            this.cmbNativeDBType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbNativeDBType.FormattingEnabled = true;
            this.cmbNativeDBType.Location = new Point(155, 16);
            this.cmbNativeDBType.Name = "cmbNativeDBType";
            this.cmbNativeDBType.Size = new Size(154, 21);
            this.cmbNativeDBType.TabIndex = 0;
            this.cmbNativeDBType.SelectedIndexChanged += new EventHandler(this.NativeParamChanged);
            this.label12.AutoSize = true;
            this.label12.Location = new Point(14, 19);
            this.label12.Name = "label12";
            this.label12.Size = new Size(80, 13);
            this.label12.TabIndex = 18;
            this.label12.Text = "Database Type";
            this.ultraTabPageControl3.BorderStyle = BorderStyle.Fixed3D;
            this.ultraTabPageControl3.Controls.Add(this.btnGetWSDL);
            this.ultraTabPageControl3.Controls.Add(this.btnBrowseWSDL);
            this.ultraTabPageControl3.Controls.Add(this.txtWebServiceUrl);
            this.ultraTabPageControl3.Controls.Add(this.label18);
            this.ultraTabPageControl3.Location = new Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new Size(673, 429);
            this.btnGetWSDL.Enabled = false;
            this.btnGetWSDL.Location = new Point(493, 68);
            this.btnGetWSDL.Name = "btnGetWSDL";
            this.btnGetWSDL.Size = new Size(75, 23);
            this.btnGetWSDL.TabIndex = 15;
            this.btnGetWSDL.Text = "Get";
            this.btnGetWSDL.UseVisualStyleBackColor = true;
            this.btnGetWSDL.Click += new EventHandler(this.btnGetWSDL_Click);
            this.btnBrowseWSDL.Location = new Point(158, 28);
            this.btnBrowseWSDL.Name = "btnBrowseWSDL";
            this.btnBrowseWSDL.Size = new Size(75, 23);
            this.btnBrowseWSDL.TabIndex = 14;
            this.btnBrowseWSDL.Text = "Browse";
            this.btnBrowseWSDL.UseVisualStyleBackColor = true;
            this.btnBrowseWSDL.Click += new EventHandler(this.btnBrowseWSDL_Click);
            this.txtWebServiceUrl.AcceptsReturn = true;
            this.txtWebServiceUrl.Location = new Point(20, 70);
            this.txtWebServiceUrl.Name = "txtWebServiceUrl";
            this.txtWebServiceUrl.Size = new Size(467, 20);
            this.txtWebServiceUrl.TabIndex = 13;
            this.txtWebServiceUrl.TextChanged += new EventHandler(this.txtWebServiceUrl_TextChanged);
            this.label18.AutoSize = true;
            this.label18.Location = new Point(17, 33);
            this.label18.Name = "label18";
            this.label18.Size = new Size(119, 13);
            this.label18.TabIndex = 12;
            this.label18.Text = "WSDL address  (URL) :";
            this.ultraTabPageControl4.Controls.Add(this.label19);
            this.ultraTabPageControl4.Location = new Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new Size(673, 429);
            this.label19.AutoSize = true;
            this.label19.Location = new Point(86, 75);
            this.label19.Name = "label19";
            this.label19.Size = new Size(497, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "Click Next to setup Tables and Fields. The Data Connector class name will be configured during publish.";
            this.ultraTabControl1.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            var ultraTabControl1Appearance = new Infragistics.Win.Appearance();
            ultraTabControl1Appearance.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.ultraTabControl1.Appearance = ultraTabControl1Appearance;
            var ultraTabControl1ClientAreaAppearance = new Infragistics.Win.Appearance();
            ultraTabControl1ClientAreaAppearance.BackColor = System.Drawing.SystemColors.Control;
            this.ultraTabControl1.ClientAreaAppearance = ultraTabControl1ClientAreaAppearance;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl1.Location = new Point(6, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            var ultraTabControl1SelectedTabAppearance = new Infragistics.Win.Appearance();
            ultraTabControl1SelectedTabAppearance.BackColor = System.Drawing.SystemColors.Control;
            this.ultraTabControl1.SelectedTabAppearance = ultraTabControl1SelectedTabAppearance;
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new Size(675, 450);
            this.ultraTabControl1.Style = UltraTabControlStyle.OutlookTechCompact;
            this.ultraTabControl1.TabButtonStyle = UIElementButtonStyle.VisualStudio2005ButtonRaisedGlassShallow;
            this.ultraTabControl1.TabIndex = 16;
            var odbcTab = new UltraTab();
            odbcTab.Key = "ODBC";
            odbcTab.TabPage = this.ultraTabPageControl1;
            odbcTab.Text = "ODBC";
            var directConnectTab = new UltraTab();
            directConnectTab.Key = "DirectConnect";
            directConnectTab.TabPage = this.ultraTabPageControl2;
            directConnectTab.Text = "Database Direct Connect";
            var webServiceTab = new UltraTab();
            webServiceTab.Key = "WebService";
            webServiceTab.TabPage = this.ultraTabPageControl3;
            webServiceTab.Text = "Web Service";
            var customDataTab = new UltraTab();
            customDataTab.Key = "CustomData";
            customDataTab.TabPage = this.ultraTabPageControl4;
            customDataTab.Text = "Custom Data";
            customDataTab.Visible = false;
            this.ultraTabControl1.Tabs.AddRange(new UltraTab[]
            {
                odbcTab,
                directConnectTab,
                webServiceTab,
                customDataTab
            });
            this.ultraTabControl1.ViewStyle = ViewStyle.VisualStudio2005;
            this.ultraTabControl1.SelectedTabChanged += new SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            this.ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new Size(673, 429);
            this.label8.AutoSize = true;
            this.label8.Location = new Point(30, 181);
            this.label8.Name = "label8";
            this.label8.Size = new Size(80, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "Database Type";
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new Point(169, 178);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(154, 21);
            this.comboBox2.TabIndex = 17;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(32, 46);
            this.label9.Name = "label9";
            this.label9.Size = new Size(84, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "Database Name";
            this.label10.AutoSize = true;
            this.label10.Location = new Point(32, 100);
            this.label10.Name = "label10";
            this.label10.Size = new Size(53, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Password";
            this.label11.AutoSize = true;
            this.label11.Location = new Point(32, 73);
            this.label11.Name = "label11";
            this.label11.Size = new Size(60, 13);
            this.label11.TabIndex = 10;
            this.label11.Text = "User Name";
            this.ultraButton1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            var ultraButton1Appearance = new Infragistics.Win.Appearance();
            ultraButton1Appearance.BackColor = System.Drawing.Color.LightGray;
            ultraButton1Appearance.BorderColor = System.Drawing.Color.DarkGray;
            ultraButton1Appearance.BorderColor2 = System.Drawing.Color.DarkGray;
            this.ultraButton1.Appearance = ultraButton1Appearance;
            this.ultraButton1.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            this.ultraButton1.Location = new Point(591, 151);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new Size(48, 23);
            this.ultraButton1.TabIndex = 7;
            this.ultraButton1.Text = "Edit";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            base.Controls.Add(this.ultraTabControl1);
            base.Name = "ctlEditConnString";
            base.Size = new Size(694, 463);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((ISupportInitialize)this.txtDsn).EndInit();
            ((ISupportInitialize)this.txtDatabase).EndInit();
            ((ISupportInitialize)this.txtConnString).EndInit();
            ((ISupportInitialize)this.txtPassWord).EndInit();
            ((ISupportInitialize)this.txtUserName).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((ISupportInitialize)this.txtNativePort).EndInit();
            ((ISupportInitialize)this.txtNativeServer).EndInit();
            ((ISupportInitialize)this.txtNativeConnString).EndInit();
            ((ISupportInitialize)this.txtNativePw).EndInit();
            ((ISupportInitialize)this.txtNativeUser).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl4.PerformLayout();
            ((ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        public string metadataURI
        {
            get
            {
                return this.txtConnString.Text;
            }
            set
            {
                this.txtConnString.Text = value;
            }
        }

        public ctlEditConnString()
        {
            InitializeComponent();
            this.loading = true;
            this.isConnStringEdited = false;
            this.toggleFields(true);
            this.toggleNativeFields(true);
            Bravinix.ProjectObjectModel.mapServerType[] 
                types = (Bravinix.ProjectObjectModel.mapServerType[])Enum.GetValues(typeof(Bravinix.ProjectObjectModel.mapServerType));
            Bravinix.ProjectObjectModel.mapServerType[] array = types;
            for (int i = 0; i < array.Length; i++)
            {
                Bravinix.ProjectObjectModel.mapServerType t = array[i];
                switch (t)
                {
                    case Bravinix.ProjectObjectModel.mapServerType.Custom:
                        continue;
                    case Bravinix.ProjectObjectModel.mapServerType.OData:
                        break;
                    default:
                        this.cmbODBCDBType.Items.Add(t);
                        break;
                }
                if (t != Bravinix.ProjectObjectModel.mapServerType.MapServer && t != Bravinix.ProjectObjectModel.mapServerType.MapServerSql && t != Bravinix.ProjectObjectModel.mapServerType.OData && t != Bravinix.ProjectObjectModel.mapServerType.WebUpload && t != Bravinix.ProjectObjectModel.mapServerType.SyncValidate)
                {
                    this.cmbNativeDBType.Items.Add(t);
                }
            }
            this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[1];
            this.loading = false;
        }

        public void showCustomDataSource(bool val)
        {
            this.ultraTabControl1.Tabs[3].Visible = true;
        }

        public event ctlEditConnString.TestedHandler Tested;

        public event ctlEditConnString.ChangedHandler Changed;

        public delegate void TestedHandler(bool val);

        public delegate void ChangedHandler(string val);

        private bool isODBCActive()
        {
            return this.ultraTabControl1.SelectedTab == this.ultraTabControl1.Tabs[0];
        }

        private bool isCustom()
        {
            return this.ultraTabControl1.SelectedTab == this.ultraTabControl1.Tabs[3];
        }

        private bool isNetDriversActive()
        {
            return this.ultraTabControl1.SelectedTab == this.ultraTabControl1.Tabs[1];
        }

        public bool isWebService()
        {
            return this.ultraTabControl1.SelectedTab == this.ultraTabControl1.Tabs[2];
        }

        private void resetserver()
        {
            if (this.server != null)
            {
                this.server.Close();
            }
            this.server = null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string ConnectionString
        {
            get
            {
                if (isWebService())
                {
                    return this.txtWebServiceUrl.Text;
                }
                if (!isODBCActive())
                {
                    return "Native:" + this.txtNativeConnString.Text;
                }
                if (isCustom())
                {
                    return "";
                }
                return "ODBC:" + this.txtConnString.Text;
            }
            set
            {
                this.resetserver();
                if (value == null)
                {
                    this.txtNativeConnString.Text = "";
                    this.txtConnString.Text = "";
                    return;
                }
                if (value.StartsWith("ODBC:", StringComparison.OrdinalIgnoreCase))
                {
                    this.txtConnString.Text = value.Substring(5);
                    this.txtNativeConnString.Text = null;
                    this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[0];
                    return;
                }
                if (value.StartsWith("Native:", StringComparison.OrdinalIgnoreCase))
                {
                    this.txtConnString.Text = "";
                    this.txtNativeConnString.Text = value.Substring(7);
                    this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[1];
                    return;
                }
                if (value.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    this.txtWebServiceUrl.Text = value;
                    this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[2];
                    return;
                }
                this.txtConnString.Text = value;
                this.txtNativeConnString.Text = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DataBaseName
        {
            get
            {
                if (isODBCActive())
                {
                    return this.txtDatabase.Text;
                }
                if (isCustom())
                {
                    return "";
                }
                return this.cmbNativeDbName.Text;
            }
            set
            {
                this.resetserver();
                this.loading = true;
                if (isODBCActive())
                {
                    this.txtDatabase.Text = value;
                }
                else
                {
                    this.cmbNativeDbName.Text = value;
                }
                this.loading = false;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UserName
        {
            get
            {
                if (isODBCActive())
                {
                    return this.txtUserName.Text;
                }
                return this.txtNativeUser.Text;
            }
            set
            {
                this.resetserver();
                this.loading = true;
                if (isODBCActive())
                {
                    this.txtUserName.Text = value;
                }
                else
                {
                    this.txtNativeUser.Text = value;
                }
                this.loading = false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string Password
        {
            get
            {
                if (isODBCActive())
                {
                    return this.txtPassWord.Text;
                }
                return this.txtNativePw.Text;
            }
            set
            {
                this.resetserver();
                this.loading = true;
                if (isODBCActive())
                {
                    this.txtPassWord.Text = value;
                }
                else
                {
                    this.txtNativePw.Text = value;
                }
                this.loading = false;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DSN
        {
            get
            {
                if (isODBCActive())
                {
                    return this.txtDsn.Text;
                }
                if (this.txtNativePort.Text != null && !this.txtNativePort.Text.Equals(""))
                {
                    return this.txtNativeServer.Text + ":" + this.txtNativePort.Text;
                }
                return this.txtNativeServer.Text;
            }
            set
            {
                this.resetserver();
                this.loading = true;
                if (isODBCActive())
                {
                    this.txtDsn.Text = value;
                }
                else
                {
                    if (value != null)
                    {
                        int colon = value.IndexOf(":");
                        if (colon != -1)
                        {
                            string[] split = value.Split(new char[] { ':' });
                            this.txtNativeServer.Text = split[0];
                            this.txtNativePort.Text = split[1];
                        }
                        else
                        {
                            this.txtNativeServer.Text = value;
                        }
                    }
                }
                this.loading = false;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Bravinix.ProjectObjectModel.mapServerType ServerType
        {
            get
            {
                if (isCustom())
                {
                    return Bravinix.ProjectObjectModel.mapServerType.Custom;
                }
                if (isWebService())
                {
                    return Bravinix.ProjectObjectModel.mapServerType.OData;
                }
                if (isODBCActive())
                {
                    return (Bravinix.ProjectObjectModel.mapServerType)this.cmbODBCDBType.SelectedItem;
                }
                if (isNetDriversActive())
                {
                    return (Bravinix.ProjectObjectModel.mapServerType)this.cmbNativeDBType.SelectedItem;
                }
                return Bravinix.ProjectObjectModel.mapServerType.Custom;
            }
            set
            {
                this.resetserver();
                this.loading = true;
                if (isWebService())
                {
                    this.ultraTabControl1.Tabs[2].Selected = true;
                }
                else
                {
                    if (isODBCActive())
                    {
                        this.cmbODBCDBType.SelectedIndex = this.cmbODBCDBType.FindString(((System.Enum)value).ToString());
                        this.ultraTabControl1.Tabs[0].Selected = true;
                    }
                    else
                    {
                        this.cmbNativeDBType.SelectedIndex = this.cmbNativeDBType.FindString(((System.Enum)value).ToString());
                        this.ultraTabControl1.Tabs[1].Selected = true;
                    }
                }
                this.loading = false;
            }
        }

        [Browsable(false)]
        public Bravinix.DBMetadata.DBDatabase dbDatabase
        {
            get
            {
                return this.server.getDataBase(this.DataBaseName);
            }
        }

        [Browsable(false)]
        public bool isConnectionStringSpecified
        {
            get
            {
                return this.isConnStringEdited;
            }
            set
            {
                this.loading = true;
                this.isConnStringEdited = value;
                this.loading = false;
            }
        }

        private bool CheckODBCConnection(string constring, out int returnedTblCount)
        {
            bool result;
            returnedTblCount = 0;
            try
            {
                this.server = new Bravinix.DBMetadata.DBServerODBC(constring);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Testing DSN: Failed to connect: " + ex.Message, "Test DSN");
                result = false;
                return result;
            }
            try
            {
                Bravinix.Utils.DataUtils.DBTypes dBType = ((Bravinix.DBMetadata.DBServerODBC)this.server).getDBType();
                if (dBType != Bravinix.Utils.DataUtils.DBTypes.Text && dBType != Bravinix.Utils.DataUtils.DBTypes.Excel && dBType != Bravinix.Utils.DataUtils.DBTypes.File && this.txtDatabase.Text == "")
                {
                    MessageBox.Show("Please enter a database name");
                    result = false;
                    return result;
                }
                if (dBType == Bravinix.Utils.DataUtils.DBTypes.Custom)
                {
                    MessageBox.Show("Testing DSN: Unsupported database type");
                    result = false;
                    return result;
                }
                int foundTbls = 0;
                switch (dBType)
                {
                    case Bravinix.Utils.DataUtils.DBTypes.Text:
                        break;
                    case Bravinix.Utils.DataUtils.DBTypes.Custom:
                        break;
                    default:
                        {
                            string[] names = this.server.getDataBase(this.txtDatabase.Text).getTableNames();
                            if (names.Length == 0)
                            {
                                MessageBox.Show("Testing DSN: No tables found: the user may not have privileges to query the database for available tables");
                                result = false;
                                return result;
                            }
                            foundTbls = names.Length;
                            break;
                        }
                }
                int v = this.cmbODBCDBType.FindString(((System.Enum)dBType).ToString());
                if (v != this.cmbODBCDBType.SelectedIndex && v != -1)
                {
                    this.cmbODBCDBType.SelectedIndex = v;
                    MessageBox.Show("Server type changed to " + this.cmbODBCDBType.Text);
                }
                returnedTblCount = foundTbls;
                result = true;
            }
            catch (Exception ex2)
            {
                MessageBox.Show("Testing DSN: Error reading the table list, the user may not have privileges to query the database for available tables" + ex2.Message);
                result = false;
            }
            finally
            {
                if (this.server != null)
                {
                    this.server.Close();
                }
            }
            return result;
        }

        private int CheckNativeConnection(string constring)
        {
            Bravinix.Utils.DataUtils.DBTypes type;
            try
            {
                type = this.getNativeDBType();
            }
            catch (Exception)
            {
                int result = 0;
                return result;
            }
            try
            {
                this.server = Bravinix.DBMetadata.DBServer.createDBServerNative(type, constring);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Testing Connection: Failed to connect: " + ex.Message, "Test DSN");
                int result = 0;
                return result;
            }
            if (this.server == null)
            {
                MessageBox.Show("Testing Connection: Failed to connect", "Test DSN");
                int result = 0;
                return result;
            }
            try
            {
                if (this.cmbNativeDbName.Text == "")
                {
                    MessageBox.Show("Please enter a database name");
                    return 0;
                }
                if (type == Bravinix.Utils.DataUtils.DBTypes.Custom)
                {
                    MessageBox.Show("Testing DSN: Unsupported database type");
                    return 0;
                }
                string[] names = this.server.getDataBase(this.cmbNativeDbName.Text).getTableNames();
                if (names.Length == 0)
                {
                    MessageBox.Show("Testing connection: No tables found: the user may not have privileges to query the database for available tables");
                    return 0;
                }
                return names.Length;
            }
            catch (Exception ex2)
            {
                MessageBox.Show("Testing Connection: Error reading the table list, the user may not have privileges to query the database for available tables. " + ex2.Message);
                return 0;
            }
            finally
            {
                if (this.server != null)
                {
                    this.server.Close();
                }
            }
        }

        private void btnTestODBC_Click(object sender, EventArgs e)
        {
            try
            {
                int returnedTblCount = 0;
                if (!this.CheckODBCConnection(this.txtConnString.Text, out returnedTblCount))
                {
                    if (this.Tested != null)
                    {
                        this.Tested(false);
                    }
                }
                else
                {
                    MessageBox.Show("Connected ok, " + returnedTblCount.ToString() + " tables found");
                    if (this.Tested != null)
                    {
                        this.Tested(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        public bool checkOk()
        {
            bool good = false;
            if (this.isCustom())
            {
                return true;
            }
            if (this.isODBCActive())
            {
                if (this.cmbODBCDBType.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select a server type");
                    bool result = false;
                    return result;
                }
                int returnedTblCount = 0;
                good = this.CheckODBCConnection(this.txtConnString.Text, out returnedTblCount);
            }
            else if (this.isNetDriversActive())
            {
                if (this.cmbNativeDBType.Text == "None")
                {
                    good = true;
                }
                else
                {
                    if (this.cmbNativeDBType.SelectedIndex == -1)
                    {
                        MessageBox.Show("Please select a server type");
                        bool result = false;
                        return result;
                    }
                    good = (this.CheckNativeConnection(this.txtNativeConnString.Text) != 0);
                }
            }
            else if (this.isWebService())
            {
                good = true;
            }
            else
            {
                good = true;
            }
            if (this.Tested != null)
            {
                this.Tested(good);
            }
            return good;
        }

        private void txtDbName_ValueChanged(object sender, EventArgs e)
        {
            this.resetserver();
            if (this.Changed != null)
            {
                this.Changed(this.cmbNativeDbName.Text);
            }
            this.updateODBC();
        }

        private void txtUserName_ValueChanged(object sender, EventArgs e)
        {
            this.resetserver();
            this.cmbNativeDbName.Items.Clear();
            if (this.Changed != null)
            {
                this.Changed(this.txtUserName.Text);
            }
            this.updateODBC();
        }

        private void txtPassword_ValueChanged(object sender, EventArgs e)
        {
            this.cmbNativeDbName.Items.Clear();
            if (this.Changed != null)
            {
                this.Changed(this.txtPassWord.Text);
            }
            this.updateODBC();
        }

        private void txt_DSNChanged(object sender, EventArgs e)
        {
            try
            {
                this.resetserver();
                if (this.Changed != null)
                {
                    this.Changed(this.txtConnString.Text);
                }
                this.updateODBC();
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        public void updateODBC()
        {
            this.txtConnString.Text = "DSN=" + this.txtDsn.Text + "; UID=" + this.txtUserName.Text + "; PWD=" + this.txtPassWord.Text + ";Database=" + this.txtDatabase.Text;
        }

        private void toggleFields(bool toggleEnable)
        {
            if (toggleEnable)
            {
                this.txtConnString.ReadOnly = true;
                return;
            }
            this.txtConnString.ReadOnly = false;
            this.txtConnString.Focus();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
        	try
        	{
               this.toggleFields(false);
        	}
        	catch (Exception ex)
        	{
        		Bravinix.Utils.ErrorHandler.handleError(ex);
        	}
        }

        private void StartODBCSetup_Click(object sender, EventArgs e)
        {
        	try
        	{
                Process process = new Process();
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.UseShellExecute = false;
                processStartInfo.FileName = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\odbcad32.exe";
                process.StartInfo = processStartInfo;
                process.Start();
        	}
        	catch (Exception ex)
        	{
        		Bravinix.Utils.ErrorHandler.handleError(ex);
        	}
        }

        private void btnTestNative_Click(object sender, EventArgs e)
        {
        	try
        	{
        		int numfound = this.CheckNativeConnection(this.txtConnString.Text);
                if (numfound == 0)
                {
                    if (this.Tested != null)
                    {
                        this.Tested(false);
                    }
                }
                else
                {
                    MessageBox.Show("Connected ok, " + numfound + " tables found");
                    if (this.Tested != null)
                    {
                        this.Tested(true);
                    }
                }
        	}
        	catch (Exception ex)
        	{
        		Bravinix.Utils.ErrorHandler.handleError(ex);
        	}
        }

        private void butNativeEdit_Click(object sender, EventArgs e)
        {
        	try
        	{
        		this.toggleNativeFields(false);
        	}
        	catch (Exception ex)
        	{
        		Bravinix.Utils.ErrorHandler.handleError(ex);
        	}
        }

        private void butNativeTest_Click(object sender, EventArgs e)
        {
        	try
        	{
        		int numfound = this.CheckNativeConnection(this.txtNativeConnString.Text);
                if (numfound == 0)
                {
                    if (this.Tested != null)
                    {
                        this.Tested(false);
                    }
                }
                else
                {
                    MessageBox.Show("Connected ok, " + numfound + " tables found");
                    if (this.Tested != null)
                    {
                        this.Tested(true);
                    }
                }
        	}
        	catch (Exception ex)
        	{
        		Bravinix.Utils.ErrorHandler.handleError(ex);
        	}
        }
        
        private void NativeParamChanged(object sender, EventArgs e)
        {
        	try
        	{
                if (!this.loading && !this.isConnStringEdited)
                {
                    Bravinix.Utils.DataUtils.DBTypes type;
                    try
                    {
                        type = this.getNativeDBType();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    this.txtNativeConnString.Text = Bravinix.DBMetadata.DBServer.getConnectString(
                        type, 
                        this.txtNativeServer.Text,
                        this.txtNativePort.Text, 
                        this.cmbNativeDbName.Text, 
                        this.txtNativeUser.Text, 
                        this.txtNativePw.Text);
                }
        	}
        	catch (Exception ex)
        	{
        		Bravinix.Utils.ErrorHandler.handleError(ex);
        	}
        }
        private void toggleNativeFields(bool toggleEnable)
        {
            try
            {
                if (toggleEnable)
                {
                    this.txtNativeConnString.ReadOnly = true;
                }
                else
                {
                    this.txtNativeConnString.ReadOnly = false;
                    this.txtNativeConnString.Focus();
                }
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        private Bravinix.Utils.DataUtils.DBTypes getNativeDBType()
        {
            if (this.cmbNativeDBType.SelectedIndex == -1)
            {
                MessageBox.Show("Please select a server type");
                throw new Exception();
            }
            Bravinix.Utils.DataUtils.DBTypes[] types = (Bravinix.Utils.DataUtils.DBTypes[])Enum.GetValues(typeof(Bravinix.Utils.DataUtils.DBTypes));
            foreach (Bravinix.Utils.DataUtils.DBTypes dBTypes in types)
            {
                if (this.cmbNativeDBType.Text.StartsWith(dBTypes.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return dBTypes;
                }
            }
            throw new Exception("unknown db type");
        }

        private void cmbNativeDbName_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.NativeParamChanged(sender, e);
        }

        private void txtNativeServer_ValueChanged(object sender, EventArgs e)
        {
            this.resetserver();
            this.cmbNativeDbName.Items.Clear();
            this.cmbNativeDbName.Text = "";
        }

        private void cmbNativeDbName_DropDown(object sender, EventArgs e)
        {
            if (Bravinix.ProjectObjectModel.mapObject.IsEmpty(this.txtNativeServer.Text))
            {
                MessageBox.Show("Please enter a server name");
                return;
            }
            if (this.cmbNativeDbName.Items.Count == 0)
            {
                this.lblGettingNmes.Visible = true;
                Application.DoEvents();
                try
                {
                    Bravinix.Utils.DataUtils.DBTypes type;
                    try
                    {
                        type = this.getNativeDBType();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    this.server = Bravinix.DBMetadata.DBServer.createDBServerNative(type, this.txtNativeServer.Text, this.txtNativePort.Text,
                        null, this.txtNativeUser.Text, this.txtNativePw.Text);
                    string[] dbnames = this.server.getDataBaseNames();
                    if (dbnames.Length > 0)
                    {
                        this.butNativeTest.Enabled = true;
                    }
                    else
                    {
                        this.butNativeTest.Enabled = false;
                    }
                    this.cmbNativeDbName.Items.Clear();
                    this.cmbNativeDbName.Items.AddRange(dbnames);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error opening the database, the message was " + ex.Message);
                }
                this.lblGettingNmes.Visible = false;
            }
        }

        private void cmbNativeDbName_TextChanged(object sender, EventArgs e)
        {
            if (this.cmbNativeDbName.Text != null && this.cmbNativeDbName.Text != "")
            {
                if (!this.butNativeTest.Enabled)
                {
                    this.butNativeTest.Enabled = true;
                }
            }
            else
            {
                this.butNativeTest.Enabled = false;
            }
            this.NativeParamChanged(sender, e);
        }

        private void btnBrowseWSDL_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "WSDL files |*.wsdl|All files|*.*";
            DialogResult dialogResult = openFileDialog1.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                this.txtWebServiceUrl.Text = openFileDialog1.FileName;
            }
            if (this.txtWebServiceUrl.Text.Length != 0)
            {
                this.btnGetWSDL_Click(this.btnBrowseWSDL, new EventArgs());
            }
        }

        private void btnGetWSDL_Click(object sender, EventArgs e)
        {
            try
            {
                this.server = new Bravinix.DBMetadata.DBServerWebService(this.txtWebServiceUrl.Text);
                Bravinix.DBMetadata.DBDatabase database = this.server.getDataBase("");
                if (database != null)
                {
                    string[] tableNames = database.getTableNames();
                    if (tableNames == null || tableNames.Length == 0)
                    {
                        MessageBox.Show("No data objects found in Web Service description");
                    }
                    else if (this.Changed != null)
                    {
                        this.Changed("xx");
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error accessing web service");
            }
        }

        private void txtWebServiceUrl_TextChanged(object sender, EventArgs e)
        {
            this.btnGetWSDL.Enabled = (this.txtWebServiceUrl.Text != "");
            if (this.Changed != null)
            {
                this.Changed(this.txtUserName.Text);
            }
        }

        private void ultraTabControl1_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            if (e.Tab.Index == 3 && this.Changed != null)
            {
                this.Changed("xx");
            }
        }

        private void txtNativeServer_TextChanged(object sender, EventArgs e)
        {
            this.NativeParamChanged(sender, e);
        }

        private void EditMode_Checking(object sender, CancelEventArgs e)
        {
            if (this.isConnStringEdited)
            {
                DialogResult result = MessageBox.Show("Overwrite your specified Connect String", "Alert", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                this.isConnStringEdited = false;
                this.NativeParamChanged(sender, e);
            }
        }

        private void txtNativeConnString_ValueChanged(object sender, EventArgs e)
        {
            if (!this.txtNativeConnString.ReadOnly && this.txtNativeConnString.Focused)
            {
                this.isConnStringEdited = true;
                return;
            }
            this.isConnStringEdited = false;
        }
    }
}
