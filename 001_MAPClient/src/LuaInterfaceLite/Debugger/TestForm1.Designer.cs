namespace LuaInterfaceLite.Debugger
{
    partial class TestForm1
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
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnRefreshFiles = new System.Windows.Forms.Button();
            this.btnInitDebugging = new System.Windows.Forms.Button();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.btnUseHostSyncPcIP = new System.Windows.Forms.Button();
            this.btnStartDebugging = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tmrCheckConnection = new System.Windows.Forms.Timer();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(46, 36);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(100, 21);
            this.txtPort.TabIndex = 8;
            this.txtPort.Text = "9088";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(46, 3);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(100, 21);
            this.txtIP.TabIndex = 7;
            this.txtIP.Text = "127.0.0.1";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 13);
            this.label2.Text = "Port:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.Text = "IP:";
            // 
            // btnRefreshFiles
            // 
            this.btnRefreshFiles.Location = new System.Drawing.Point(118, 214);
            this.btnRefreshFiles.Name = "btnRefreshFiles";
            this.btnRefreshFiles.Size = new System.Drawing.Size(116, 23);
            this.btnRefreshFiles.TabIndex = 11;
            this.btnRefreshFiles.Text = "Refresh Files";
            // 
            // btnInitDebugging
            // 
            this.btnInitDebugging.Location = new System.Drawing.Point(5, 214);
            this.btnInitDebugging.Name = "btnInitDebugging";
            this.btnInitDebugging.Size = new System.Drawing.Size(98, 23);
            this.btnInitDebugging.TabIndex = 12;
            this.btnInitDebugging.Text = "Initialize";
            this.btnInitDebugging.Click += new System.EventHandler(this.btnInitDebugging_Click);
            // 
            // lstFiles
            // 
            this.lstFiles.Location = new System.Drawing.Point(3, 66);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(231, 142);
            this.lstFiles.TabIndex = 13;
            // 
            // btnUseHostSyncPcIP
            // 
            this.btnUseHostSyncPcIP.Location = new System.Drawing.Point(152, 33);
            this.btnUseHostSyncPcIP.Name = "btnUseHostSyncPcIP";
            this.btnUseHostSyncPcIP.Size = new System.Drawing.Size(82, 24);
            this.btnUseHostSyncPcIP.TabIndex = 16;
            this.btnUseHostSyncPcIP.Text = "Use Host IP";
            this.btnUseHostSyncPcIP.Click += new System.EventHandler(this.btnUseHostSyncPcIP_Click);
            // 
            // btnStartDebugging
            // 
            this.btnStartDebugging.Enabled = false;
            this.btnStartDebugging.Location = new System.Drawing.Point(118, 242);
            this.btnStartDebugging.Name = "btnStartDebugging";
            this.btnStartDebugging.Size = new System.Drawing.Size(116, 23);
            this.btnStartDebugging.TabIndex = 19;
            this.btnStartDebugging.Text = "Start Debugging";
            this.btnStartDebugging.Click += new System.EventHandler(this.btnStartDebugging_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(152, 6);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(82, 20);
            // 
            // tmrCheckConnection
            // 
            this.tmrCheckConnection.Interval = 500;
            this.tmrCheckConnection.Tick += new System.EventHandler(this.tmrCheckConnection_Tick);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.Enabled = false;
            this.btnDisconnect.Location = new System.Drawing.Point(5, 242);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(98, 23);
            this.btnDisconnect.TabIndex = 22;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnDisconnect);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnStartDebugging);
            this.Controls.Add(this.btnUseHostSyncPcIP);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnInitDebugging);
            this.Controls.Add(this.btnRefreshFiles);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form11_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form11_Closing);
            this.ResumeLayout(false);
        }
        #endregion
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnRefreshFiles;
        private System.Windows.Forms.Button btnInitDebugging;
        private System.Windows.Forms.ListBox lstFiles;
        private System.Windows.Forms.Button btnUseHostSyncPcIP;
        private System.Windows.Forms.Button btnStartDebugging;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Timer tmrCheckConnection;
        private System.Windows.Forms.Button btnDisconnect;
    }
}
