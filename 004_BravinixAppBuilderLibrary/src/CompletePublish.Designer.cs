namespace Bravinix.AppBuilder.Library {
    partial class CompletePublish {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.txtUrl = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.txtStatus = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.iosLogo = new System.Windows.Forms.PictureBox();
            this.btnIOSSetup = new System.Windows.Forms.Button();
            this.btnCreateIPAFile = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.bbLogo = new System.Windows.Forms.PictureBox();
            this.btnSetupPlayBook = new System.Windows.Forms.Button();
            this.btnPublishPlaybook = new System.Windows.Forms.Button();
            this.btnLaunchPlaybook = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.androidLogo = new System.Windows.Forms.PictureBox();
            this.btnAndroidSetup = new System.Windows.Forms.Button();
            this.btnLaunchDroidSim = new System.Windows.Forms.Button();
            this.btnLaunchAvdMgr = new System.Windows.Forms.Button();
            this.bbLogo2 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnSetupMDS = new System.Windows.Forms.Button();
            this.btnStartMDS = new System.Windows.Forms.Button();
            this.btnLaunchBBSim = new System.Windows.Forms.Button();
            this.btnBlackberrySetup = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.wmLogo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDevMgr = new System.Windows.Forms.Button();
            this.cmbWMDevices = new System.Windows.Forms.ComboBox();
            this.btnLaunchWMSim = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iosLogo)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bbLogo)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.androidLogo)).BeginInit();
            this.bbLogo2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wmLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.radioButton5);
            this.groupBox1.Controls.Add(this.radioButton4);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtUrl);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtStatus);
            this.groupBox1.Controls.Add(this.groupBox6);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.bbLogo2);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(20, 225);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(676, 224);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.radioButton5.Location = new System.Drawing.Point(34, 188);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(70, 17);
            this.radioButton5.TabIndex = 28;
            this.radioButton5.Text = "AppleIOS";
            this.radioButton5.UseVisualStyleBackColor = false;
            this.radioButton5.Click += new System.EventHandler(this.radioButton5_Click);
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.radioButton4.Location = new System.Drawing.Point(34, 171);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(70, 17);
            this.radioButton4.TabIndex = 27;
            this.radioButton4.Text = "PlayBook";
            this.radioButton4.UseVisualStyleBackColor = false;
            this.radioButton4.Click += new System.EventHandler(this.radioButton4_Click);
            // 
            // label4
            // 
            this.label4.AutoEllipsis = true;
            this.label4.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(31, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(137, 28);
            this.label4.TabIndex = 26;
            this.label4.Text = "Publish To: ";
            // 
            // txtUrl
            // 
            this.txtUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtUrl.Appearance = appearance1;
            this.txtUrl.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtUrl.Location = new System.Drawing.Point(167, 10);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(473, 21);
            this.txtUrl.TabIndex = 25;
            this.txtUrl.TabStop = true;
            this.txtUrl.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.ParsedFormattedText;
            this.txtUrl.Value = "txtUrl";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(31, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 18);
            this.label3.TabIndex = 24;
            this.label3.Text = "Platform:";
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.radioButton3.Location = new System.Drawing.Point(34, 153);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(103, 17);
            this.radioButton3.TabIndex = 23;
            this.radioButton3.Text = "Windows Mobile";
            this.radioButton3.UseVisualStyleBackColor = false;
            this.radioButton3.Click += new System.EventHandler(this.radioButton3_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.radioButton2.Location = new System.Drawing.Point(34, 135);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(61, 17);
            this.radioButton2.TabIndex = 22;
            this.radioButton2.Text = "Android";
            this.radioButton2.UseVisualStyleBackColor = false;
            this.radioButton2.Click += new System.EventHandler(this.radioButton2_Click);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.radioButton1.Location = new System.Drawing.Point(34, 117);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(76, 17);
            this.radioButton1.TabIndex = 21;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "BlackBerry";
            this.radioButton1.UseVisualStyleBackColor = false;
            this.radioButton1.Click += new System.EventHandler(this.radioButton1_Click);
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(31, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 28);
            this.label2.TabIndex = 13;
            this.label2.Text = "Publish Status: ";
            // 
            // txtStatus
            // 
            this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.txtStatus.Appearance = appearance2;
            this.txtStatus.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtStatus.Location = new System.Drawing.Point(167, 46);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(473, 44);
            this.txtStatus.TabIndex = 9;
            this.txtStatus.TabStop = true;
            this.txtStatus.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.ParsedFormattedText;
            this.txtStatus.Value = new Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue("txtStatus");
            // 
            // groupBox6
            // 
            this.groupBox6.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.groupBox6.Controls.Add(this.iosLogo);
            this.groupBox6.Controls.Add(this.btnIOSSetup);
            this.groupBox6.Controls.Add(this.btnCreateIPAFile);
            this.groupBox6.Location = new System.Drawing.Point(322, 96);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(318, 109);
            this.groupBox6.TabIndex = 30;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "AppleIOS";
            this.groupBox6.Visible = false;
            // 
            // iosLogo
            // 
            this.iosLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.iosLogo.Image = global::Bravinix.AppBuilder.Library.Properties.Resources.AppleLogo;
            this.iosLogo.Location = new System.Drawing.Point(115, 12);
            this.iosLogo.Name = "iosLogo";
            this.iosLogo.Size = new System.Drawing.Size(100, 39);
            this.iosLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.iosLogo.TabIndex = 26;
            this.iosLogo.TabStop = false;
            this.iosLogo.Visible = false;
            // 
            // btnIOSSetup
            // 
            this.btnIOSSetup.Location = new System.Drawing.Point(107, 80);
            this.btnIOSSetup.Name = "btnIOSSetup";
            this.btnIOSSetup.Size = new System.Drawing.Size(116, 23);
            this.btnIOSSetup.TabIndex = 25;
            this.btnIOSSetup.Text = "iOS Setup";
            this.btnIOSSetup.UseVisualStyleBackColor = true;
            this.btnIOSSetup.Click += new System.EventHandler(this.btnIOSSetup_Click);
            // 
            // btnCreateIPAFile
            // 
            this.btnCreateIPAFile.Location = new System.Drawing.Point(107, 57);
            this.btnCreateIPAFile.Name = "btnCreateIPAFile";
            this.btnCreateIPAFile.Size = new System.Drawing.Size(116, 23);
            this.btnCreateIPAFile.TabIndex = 24;
            this.btnCreateIPAFile.Text = "Create IPA File";
            this.btnCreateIPAFile.UseVisualStyleBackColor = true;
            this.btnCreateIPAFile.Click += new System.EventHandler(this.btnCreateIPAFile_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.groupBox5.Controls.Add(this.bbLogo);
            this.groupBox5.Controls.Add(this.btnSetupPlayBook);
            this.groupBox5.Controls.Add(this.btnPublishPlaybook);
            this.groupBox5.Controls.Add(this.btnLaunchPlaybook);
            this.groupBox5.Location = new System.Drawing.Point(322, 96);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(318, 109);
            this.groupBox5.TabIndex = 29;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "PlayBook";
            this.groupBox5.Visible = false;
            // 
            // bbLogo
            // 
            this.bbLogo.Image = global::Bravinix.AppBuilder.Library.Properties.Resources.blackberrylogo;
            this.bbLogo.Location = new System.Drawing.Point(11, 12);
            this.bbLogo.Name = "bbLogo";
            this.bbLogo.Size = new System.Drawing.Size(296, 39);
            this.bbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bbLogo.TabIndex = 25;
            this.bbLogo.TabStop = false;
            this.bbLogo.Visible = false;
            // 
            // btnSetupPlayBook
            // 
            this.btnSetupPlayBook.Location = new System.Drawing.Point(52, 53);
            this.btnSetupPlayBook.Name = "btnSetupPlayBook";
            this.btnSetupPlayBook.Size = new System.Drawing.Size(98, 23);
            this.btnSetupPlayBook.TabIndex = 24;
            this.btnSetupPlayBook.Text = "Setup Playbook";
            this.btnSetupPlayBook.UseVisualStyleBackColor = true;
            this.btnSetupPlayBook.Click += new System.EventHandler(this.btnSetupPlayBook_Click);
            // 
            // btnPublishPlaybook
            // 
            this.btnPublishPlaybook.Location = new System.Drawing.Point(107, 80);
            this.btnPublishPlaybook.Name = "btnPublishPlaybook";
            this.btnPublishPlaybook.Size = new System.Drawing.Size(98, 23);
            this.btnPublishPlaybook.TabIndex = 23;
            this.btnPublishPlaybook.Text = "Install Runtime";
            this.btnPublishPlaybook.UseVisualStyleBackColor = true;
            this.btnPublishPlaybook.Click += new System.EventHandler(this.btnPublishPlaybook_Click);
            // 
            // btnLaunchPlaybook
            // 
            this.btnLaunchPlaybook.Location = new System.Drawing.Point(164, 52);
            this.btnLaunchPlaybook.Name = "btnLaunchPlaybook";
            this.btnLaunchPlaybook.Size = new System.Drawing.Size(98, 23);
            this.btnLaunchPlaybook.TabIndex = 21;
            this.btnLaunchPlaybook.Text = "Launch Simulator";
            this.btnLaunchPlaybook.UseVisualStyleBackColor = true;
            this.btnLaunchPlaybook.Click += new System.EventHandler(this.btnLaunchPlaybook_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.groupBox4.Controls.Add(this.androidLogo);
            this.groupBox4.Controls.Add(this.btnAndroidSetup);
            this.groupBox4.Controls.Add(this.btnLaunchDroidSim);
            this.groupBox4.Controls.Add(this.btnLaunchAvdMgr);
            this.groupBox4.Location = new System.Drawing.Point(322, 96);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(318, 109);
            this.groupBox4.TabIndex = 20;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Android";
            this.groupBox4.Visible = false;
            // 
            // androidLogo
            // 
            this.androidLogo.Image = global::Bravinix.AppBuilder.Library.Properties.Resources.androidLogo;
            this.androidLogo.Location = new System.Drawing.Point(55, 12);
            this.androidLogo.Name = "androidLogo";
            this.androidLogo.Size = new System.Drawing.Size(202, 55);
            this.androidLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.androidLogo.TabIndex = 24;
            this.androidLogo.TabStop = false;
            this.androidLogo.Visible = false;
            // 
            // btnAndroidSetup
            // 
            this.btnAndroidSetup.Location = new System.Drawing.Point(159, 68);
            this.btnAndroidSetup.Name = "btnAndroidSetup";
            this.btnAndroidSetup.Size = new System.Drawing.Size(98, 23);
            this.btnAndroidSetup.TabIndex = 23;
            this.btnAndroidSetup.Text = "Setup Android";
            this.btnAndroidSetup.UseVisualStyleBackColor = true;
            this.btnAndroidSetup.Click += new System.EventHandler(this.btnAndroidSetup_Click);
            // 
            // btnLaunchDroidSim
            // 
            this.btnLaunchDroidSim.Location = new System.Drawing.Point(159, 68);
            this.btnLaunchDroidSim.Name = "btnLaunchDroidSim";
            this.btnLaunchDroidSim.Size = new System.Drawing.Size(98, 23);
            this.btnLaunchDroidSim.TabIndex = 20;
            this.btnLaunchDroidSim.Text = "Install Client";
            this.btnLaunchDroidSim.UseVisualStyleBackColor = true;
            this.btnLaunchDroidSim.Click += new System.EventHandler(this.btnLaunchDroidSim_Click);
            // 
            // btnLaunchAvdMgr
            // 
            this.btnLaunchAvdMgr.Location = new System.Drawing.Point(55, 68);
            this.btnLaunchAvdMgr.Name = "btnLaunchAvdMgr";
            this.btnLaunchAvdMgr.Size = new System.Drawing.Size(98, 23);
            this.btnLaunchAvdMgr.TabIndex = 21;
            this.btnLaunchAvdMgr.Text = "Device Manager";
            this.btnLaunchAvdMgr.UseVisualStyleBackColor = true;
            this.btnLaunchAvdMgr.Click += new System.EventHandler(this.btnLaunchAvdMgr_Click);
            // 
            // bbLogo2
            // 
            this.bbLogo2.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.bbLogo2.Controls.Add(this.pictureBox1);
            this.bbLogo2.Controls.Add(this.btnSetupMDS);
            this.bbLogo2.Controls.Add(this.btnStartMDS);
            this.bbLogo2.Controls.Add(this.btnLaunchBBSim);
            this.bbLogo2.Controls.Add(this.btnBlackberrySetup);
            this.bbLogo2.Location = new System.Drawing.Point(322, 96);
            this.bbLogo2.Name = "bbLogo2";
            this.bbLogo2.Size = new System.Drawing.Size(318, 109);
            this.bbLogo2.TabIndex = 19;
            this.bbLogo2.TabStop = false;
            this.bbLogo2.Text = "Blackberry";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Bravinix.AppBuilder.Library.Properties.Resources.blackberrylogo;
            this.pictureBox1.Location = new System.Drawing.Point(55, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(202, 55);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 25;
            this.pictureBox1.TabStop = false;
            // 
            // btnSetupMDS
            // 
            this.btnSetupMDS.Location = new System.Drawing.Point(55, 68);
            this.btnSetupMDS.Name = "btnSetupMDS";
            this.btnSetupMDS.Size = new System.Drawing.Size(98, 23);
            this.btnSetupMDS.TabIndex = 24;
            this.btnSetupMDS.Text = "Setup MDS";
            this.btnSetupMDS.UseVisualStyleBackColor = true;
            this.btnSetupMDS.Click += new System.EventHandler(this.btnSetupMDS_Click);
            // 
            // btnStartMDS
            // 
            this.btnStartMDS.Location = new System.Drawing.Point(55, 68);
            this.btnStartMDS.Name = "btnStartMDS";
            this.btnStartMDS.Size = new System.Drawing.Size(90, 23);
            this.btnStartMDS.TabIndex = 18;
            this.btnStartMDS.Text = "MDS";
            this.btnStartMDS.UseVisualStyleBackColor = true;
            this.btnStartMDS.Click += new System.EventHandler(this.btnStartMDS_Click);
            // 
            // btnLaunchBBSim
            // 
            this.btnLaunchBBSim.Location = new System.Drawing.Point(159, 68);
            this.btnLaunchBBSim.Name = "btnLaunchBBSim";
            this.btnLaunchBBSim.Size = new System.Drawing.Size(98, 23);
            this.btnLaunchBBSim.TabIndex = 17;
            this.btnLaunchBBSim.Text = "Start Emulator";
            this.btnLaunchBBSim.UseVisualStyleBackColor = true;
            this.btnLaunchBBSim.Click += new System.EventHandler(this.btnLaunchBBSim_Click);
            // 
            // btnBlackberrySetup
            // 
            this.btnBlackberrySetup.Location = new System.Drawing.Point(159, 68);
            this.btnBlackberrySetup.Name = "btnBlackberrySetup";
            this.btnBlackberrySetup.Size = new System.Drawing.Size(98, 23);
            this.btnBlackberrySetup.TabIndex = 22;
            this.btnBlackberrySetup.Text = "Setup Blackberry";
            this.btnBlackberrySetup.UseVisualStyleBackColor = true;
            this.btnBlackberrySetup.Click += new System.EventHandler(this.btnBlackberrySetup_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.groupBox2.Controls.Add(this.wmLogo);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btnDevMgr);
            this.groupBox2.Controls.Add(this.cmbWMDevices);
            this.groupBox2.Controls.Add(this.btnLaunchWMSim);
            this.groupBox2.Location = new System.Drawing.Point(322, 96);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(318, 109);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Windows Mobile";
            this.groupBox2.Visible = false;
            // 
            // wmLogo
            // 
            this.wmLogo.Image = global::Bravinix.AppBuilder.Library.Properties.Resources.WMLogo;
            this.wmLogo.Location = new System.Drawing.Point(135, 12);
            this.wmLogo.Name = "wmLogo";
            this.wmLogo.Size = new System.Drawing.Size(167, 28);
            this.wmLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.wmLogo.TabIndex = 17;
            this.wmLogo.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Choose Device";
            // 
            // btnDevMgr
            // 
            this.btnDevMgr.Location = new System.Drawing.Point(92, 73);
            this.btnDevMgr.Name = "btnDevMgr";
            this.btnDevMgr.Size = new System.Drawing.Size(105, 23);
            this.btnDevMgr.TabIndex = 15;
            this.btnDevMgr.Text = "Device Manager";
            this.btnDevMgr.UseVisualStyleBackColor = true;
            this.btnDevMgr.Click += new System.EventHandler(this.btnDevMgr_Click);
            // 
            // cmbWMDevices
            // 
            this.cmbWMDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWMDevices.FormattingEnabled = true;
            this.cmbWMDevices.Location = new System.Drawing.Point(17, 46);
            this.cmbWMDevices.Name = "cmbWMDevices";
            this.cmbWMDevices.Size = new System.Drawing.Size(285, 21);
            this.cmbWMDevices.TabIndex = 14;
            // 
            // btnLaunchWMSim
            // 
            this.btnLaunchWMSim.Location = new System.Drawing.Point(203, 73);
            this.btnLaunchWMSim.Name = "btnLaunchWMSim";
            this.btnLaunchWMSim.Size = new System.Drawing.Size(99, 23);
            this.btnLaunchWMSim.TabIndex = 12;
            this.btnLaunchWMSim.Text = "Start Emulator";
            this.btnLaunchWMSim.UseVisualStyleBackColor = true;
            this.btnLaunchWMSim.Click += new System.EventHandler(this.btn_LaunchWMSim_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.panel1.Location = new System.Drawing.Point(2, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(671, 214);
            this.panel1.TabIndex = 31;
            // 
            // CompletePublish
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox1);
            this.Name = "CompletePublish";
            this.Size = new System.Drawing.Size(710, 452);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.CompletePublish_WizardBack);
            this.QueryCancel += new System.ComponentModel.CancelEventHandler(this.CompletePublish_QueryCancel);
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.CompletePublish_WizardNext);
            this.SetActive += new Wizard.UI.WizardSetActiveEventHandler(this.CompletePublish_SetActive);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iosLogo)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bbLogo)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.androidLogo)).EndInit();
            this.bbLogo2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wmLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnLaunchWMSim;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbWMDevices;
        private System.Windows.Forms.Button btnLaunchBBSim;
        private System.Windows.Forms.Button btnStartMDS;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnDevMgr;
        private System.Windows.Forms.GroupBox bbLogo2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnLaunchDroidSim;
        private System.Windows.Forms.Button btnLaunchAvdMgr;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnBlackberrySetup;
        private System.Windows.Forms.Button btnAndroidSetup;
        private System.Windows.Forms.Button btnSetupMDS;
        private System.Windows.Forms.Label label4;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel txtUrl;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel txtStatus;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnPublishPlaybook;
        private System.Windows.Forms.Button btnLaunchPlaybook;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Button btnSetupPlayBook;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btnCreateIPAFile;
        private System.Windows.Forms.Button btnIOSSetup;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox iosLogo;
        private System.Windows.Forms.PictureBox bbLogo;
        private System.Windows.Forms.PictureBox androidLogo;
        private System.Windows.Forms.PictureBox wmLogo;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
