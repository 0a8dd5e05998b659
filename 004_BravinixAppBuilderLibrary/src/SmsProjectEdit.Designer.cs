namespace Bravinix.AppBuilder.Library
{
    partial class SmsProjectEdit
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

            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            this.ugb_ProjectEdit = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblInfo = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.iconPic = new System.Windows.Forms.PictureBox();
            this.btnIcon = new Infragistics.Win.Misc.UltraButton();
            this.label3 = new System.Windows.Forms.Label();
            this.txtIconUrl = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.smsDP_ProjectEditDirectoryPath = new Bravinix.AppBuilder.Library.SmsDirectoryPath();
            this.ute_ProjectEditProjectName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ul_ProjectEditProjectName = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ugb_ProjectEdit)).BeginInit();
            this.ugb_ProjectEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIconUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ute_ProjectEditProjectName)).BeginInit();
            this.SuspendLayout();
            // 
            // ugb_ProjectEdit
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.ugb_ProjectEdit.Appearance = appearance1;
            this.ugb_ProjectEdit.Controls.Add(this.lblInfo);
            this.ugb_ProjectEdit.Controls.Add(this.ultraLabel2);
            this.ugb_ProjectEdit.Controls.Add(this.iconPic);
            this.ugb_ProjectEdit.Controls.Add(this.btnIcon);
            this.ugb_ProjectEdit.Controls.Add(this.label3);
            this.ugb_ProjectEdit.Controls.Add(this.txtIconUrl);
            this.ugb_ProjectEdit.Controls.Add(this.ultraLabel1);
            this.ugb_ProjectEdit.Controls.Add(this.smsDP_ProjectEditDirectoryPath);
            this.ugb_ProjectEdit.Controls.Add(this.ute_ProjectEditProjectName);
            this.ugb_ProjectEdit.Controls.Add(this.ul_ProjectEditProjectName);
            this.ugb_ProjectEdit.Location = new System.Drawing.Point(0, 0);
            this.ugb_ProjectEdit.Name = "ugb_ProjectEdit";
            this.ugb_ProjectEdit.Size = new System.Drawing.Size(705, 249);
            this.ugb_ProjectEdit.TabIndex = 5;
            this.ugb_ProjectEdit.Text = "Project Settings";
            // 
            // lblInfo
            // 
            this.lblInfo.AllowDrop = true;
            appearance40.ForeColor = System.Drawing.Color.Red;
            this.lblInfo.Appearance = appearance40;
            this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(362, 27);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(264, 22);
            this.lblInfo.TabIndex = 24;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel2.Location = new System.Drawing.Point(92, 90);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(482, 42);
            this.ultraLabel2.TabIndex = 23;
            this.ultraLabel2.Text = "This icon will appear on the device desktop and will replace the default icon (Bl" +
                "ackBerry only) Size 28x28 recommended";
            // 
            // iconPic
            // 
            this.iconPic.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.iconPic.Location = new System.Drawing.Point(603, 61);
            this.iconPic.Name = "iconPic";
            this.iconPic.Size = new System.Drawing.Size(32, 32);
            this.iconPic.TabIndex = 22;
            this.iconPic.TabStop = false;
            // 
            // btnIcon
            // 
            this.btnIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIcon.Location = new System.Drawing.Point(508, 61);
            this.btnIcon.Name = "btnIcon";
            this.btnIcon.Size = new System.Drawing.Size(66, 23);
            this.btnIcon.TabIndex = 18;
            this.btnIcon.Text = "Choose";
            this.btnIcon.Click += new System.EventHandler(this.btnIcon_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(69, 66);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Icon";
            // 
            // txtIconUrl
            // 
            this.txtIconUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIconUrl.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtIconUrl.Location = new System.Drawing.Point(102, 63);
            this.txtIconUrl.Name = "txtIconUrl";
            this.txtIconUrl.Size = new System.Drawing.Size(398, 21);
            this.txtIconUrl.TabIndex = 16;
            this.txtIconUrl.Click += new System.EventHandler(this.txtIconUrl_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(18, 149);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(115, 14);
            this.ultraLabel1.TabIndex = 3;
            this.ultraLabel1.Text = "Save the project here:";
            // 
            // smsDP_ProjectEditDirectoryPath
            // 
            this.smsDP_ProjectEditDirectoryPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.smsDP_ProjectEditDirectoryPath.BackColor = System.Drawing.Color.Transparent;
            this.smsDP_ProjectEditDirectoryPath.LocalPath = "";
            this.smsDP_ProjectEditDirectoryPath.Location = new System.Drawing.Point(18, 170);
            this.smsDP_ProjectEditDirectoryPath.Margin = new System.Windows.Forms.Padding(4);
            this.smsDP_ProjectEditDirectoryPath.Name = "smsDP_ProjectEditDirectoryPath";
            this.smsDP_ProjectEditDirectoryPath.Size = new System.Drawing.Size(668, 31);
            this.smsDP_ProjectEditDirectoryPath.TabIndex = 2;
            this.smsDP_ProjectEditDirectoryPath.Load += new System.EventHandler(this.smsDP_ProjectEditDirectoryPath_Load);
            // 
            // ute_ProjectEditProjectName
            // 
            this.ute_ProjectEditProjectName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ute_ProjectEditProjectName.Location = new System.Drawing.Point(228, 28);
            this.ute_ProjectEditProjectName.Name = "ute_ProjectEditProjectName";
            this.ute_ProjectEditProjectName.Size = new System.Drawing.Size(118, 21);
            this.ute_ProjectEditProjectName.TabIndex = 1;
            this.ute_ProjectEditProjectName.TextChanged += new System.EventHandler(this.ute_ProjectEditProjectName_TextChanged);
            // 
            // ul_ProjectEditProjectName
            // 
            this.ul_ProjectEditProjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ul_ProjectEditProjectName.Location = new System.Drawing.Point(79, 31);
            this.ul_ProjectEditProjectName.Name = "ul_ProjectEditProjectName";
            this.ul_ProjectEditProjectName.Size = new System.Drawing.Size(153, 20);
            this.ul_ProjectEditProjectName.TabIndex = 0;
            this.ul_ProjectEditProjectName.Text = "Please enter a project name:";
            // 
            // SmsProjectEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ugb_ProjectEdit);
            this.Name = "SmsProjectEdit";
            this.Size = new System.Drawing.Size(710, 258);
            ((System.ComponentModel.ISupportInitialize)(this.ugb_ProjectEdit)).EndInit();
            this.ugb_ProjectEdit.ResumeLayout(false);
            this.ugb_ProjectEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIconUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ute_ProjectEditProjectName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox ugb_ProjectEdit;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ute_ProjectEditProjectName;
        private Infragistics.Win.Misc.UltraLabel ul_ProjectEditProjectName;
        private SmsDirectoryPath smsDP_ProjectEditDirectoryPath;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnIcon;
        private System.Windows.Forms.Label label3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtIconUrl;
        private System.Windows.Forms.PictureBox iconPic;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel lblInfo;
    }
}
