/*
 * Shows a modal login prompt that collects a username and password. The static doDialog fills in
 * its labels and fields and shows it over an owner form. It copies the edited values back through
 * its ref parameters only when the user confirms.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
	public class AskUserPasswordDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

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
            this.label1 = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblLoginInfo = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.lblErrorMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Username";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(119, 100);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(122, 20);
            this.txtUser.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(264, 173);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(66, 22);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(172, 173);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(69, 22);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(119, 135);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(122, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Password";
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsg.Location = new System.Drawing.Point(28, 9);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(315, 50);
            this.lblMsg.TabIndex = 6;
            this.lblMsg.Text = "Please enter the admin username and password for the server at localhost:8082/sfsd" +
                "fsfsf";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblLoginInfo
            // 
            this.lblLoginInfo.Location = new System.Drawing.Point(16, 235);
            this.lblLoginInfo.Name = "lblLoginInfo";
            this.lblLoginInfo.Size = new System.Drawing.Size(327, 56);
            this.lblLoginInfo.TabIndex = 8;
            this.lblLoginInfo.TabStop = true;
            this.lblLoginInfo.Value = "This server requires a login to publish a project. This can be turned off (recomme" +
                "nded only for debugging purposes) using the Admin pages - \"Project Requires Login" +
                "\" setting - click";
            // 
            // lblErrorMsg
            // 
            this.lblErrorMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErrorMsg.ForeColor = System.Drawing.Color.Red;
            this.lblErrorMsg.Location = new System.Drawing.Point(15, 63);
            this.lblErrorMsg.Name = "lblErrorMsg";
            this.lblErrorMsg.Size = new System.Drawing.Size(315, 24);
            this.lblErrorMsg.TabIndex = 9;
            this.lblErrorMsg.Text = "Error";
            this.lblErrorMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // AskUserPasswordDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(355, 305);
            this.Controls.Add(this.lblErrorMsg);
            this.Controls.Add(this.lblLoginInfo);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskUserPasswordDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Publish Server Login";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        private Label label1;
        private TextBox txtUser;
        private Button btnOk;
        private Button btnCancel;
        private TextBox txtPassword;
        private Label label2;
        private Label lblMsg;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel lblLoginInfo;
        private Label lblErrorMsg;

        public AskUserPasswordDialog()
		{
			InitializeComponent();
            this.Focus();
			return;
		}

        /// <summary>
        /// The fields start out filled from user and password. Cancelling or closing the window
        /// leaves both ref arguments as they were and returns false. Enter and Esc reach the Ok and
        /// Cancel buttons through AcceptButton and CancelButton.
        /// </summary>
        public static bool doDialog(Form owner, ref string user, ref string password, string msg, string errmsg, bool showInfo, string url)
        {
            AskUserPasswordDialog dia = new AskUserPasswordDialog();

            dia.lblLoginInfo.Visible = showInfo;
            

            if (showInfo)
            {
                // Appends a link with the text "here" that points to url at the end of the fixed
                // info text. When showInfo is false the label stays hidden and url is not used.
                dia.lblLoginInfo.Value = dia.lblLoginInfo.Value + " <a href=\"" + url+ "\">here</a>";
            }
            dia.txtPassword.Text = password;
            dia.txtUser.Text = user;
            dia.lblMsg.Text = msg;
            dia.lblErrorMsg.Text = errmsg;
            dia.txtUser.Focus();
            DialogResult dr = dia.ShowDialog(owner);

            if(dr == DialogResult.OK)
            {
                password = dia.txtPassword.Text;
                user = dia.txtUser.Text;
                return true;            
            }
            return false;
        }
	}
}
