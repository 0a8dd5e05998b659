/*
 * Login dialog that collects a username and password; callers read the public accepted and
 * cancelled flags and the getters once it closes. accept validates the input and asks before a
 * username change when the project already holds app data. It then either closes as accepted or,
 * when a server check is requested, starts an UpdatePasswordThread and leaves the dialog open.
 */
using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
	public class PasswordPopupScreen : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtUsername;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblStatus;
		public bool accepted;
		private bool checkServer;
		public bool cancelled;
		public bool threadRunning;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
        /// <summary>
        /// With ControlBox off there is no title-bar close box, which leaves Ok and Cancel to close
        /// the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(22, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 20);
            this.label1.Text = "Username";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(22, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 20);
            this.label2.Text = "Password";
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(99, 25);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(97, 21);
            this.txtUsername.TabIndex = 3;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(99, 63);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(97, 21);
            this.txtPassword.TabIndex = 4;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(134, 120);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(62, 30);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(48, 120);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(62, 30);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(48, 173);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(148, 20);
            // 
            // LoginScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "PasswordPopupScreen";
            this.Text = "Login";
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Starts empty so the username-change check in accept still works when the project has no
		/// username.
		/// </summary>
		private string origUserName = "";
		
		public PasswordPopupScreen()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The password prompt of a synch whose login was refused.
		/// </summary>
		public PasswordPopupScreen(MapApp mapAppContext, bool checkServer, bool reLogin, bool allowCancel, string titlestr)
			: this(checkServer, titlestr)
		{
		}

		public PasswordPopupScreen(bool checkServer, string titlestr)
		{
			InitializeComponent();
			this.checkServer = checkServer;
			if (MapApp.project != null && MapApp.project.getUserName() != null)
			{
				origUserName = MapApp.project.getUserName();
			}
			txtUsername.Text = origUserName; 
			// A null title falls back to the project name plus " Login"; without a project, the
			// title stays null.
			if (titlestr == null && MapApp.project != null && MapApp.project.getMapProject() != null)
				this.Text = MapApp.project.getMapProject().name + " Login";
			else
				this.Text = titlestr;
			// The status line is shown only when a server check will run.
			lblStatus.Visible = checkServer;
		}

		public void setThreadFinished()
		{
			threadRunning = false;
		}
		
		public void setStatus(string text)
		{
			lblStatus.Text = text;
		}

		public void accept()
		{
			// While threadRunning is set, which setThreadFinished clears, a second submit only
			// shows a wait message.
			if (threadRunning)
			{
				MessageBox.Show("Please wait, a server login is already in progress");
				return;
			}
			
			string userName = txtUsername.Text;
			string password = txtPassword.Text;
			// Rejects the input only when both fields are empty; one filled field is enough to
			// continue.
			if (userName.Length < 1 && password.Length < 1)
			{
				MessageBox.Show("Please enter username and password");
				return;
			}
			if (userName != origUserName && MapApp.project.hasAnyAppData())
			{
				DialogResult result = MessageBox.Show(
					"Changing the username will remove all the data for the previous user, is this ok", 
					"",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.None,
					MessageBoxDefaultButton.Button1);
							
				if (result != DialogResult.OK)
					return;
			}
			
			if (checkServer)
			{
				UpdatePasswordThread thread = new UpdatePasswordThread(this, userName, password);
				thread.start();
				return;
			}
			accepted = true;
			Close();
		}

		public string getUserName()
		{
			return txtUsername.Text;
		}

		public string getEncryptedPassword()
		{
			// MapApp.project must be set; the encryption itself is done by the project.
			string encPassword = MapApp.project.encryptPw(txtPassword.Text);
			return encPassword;
		}
		
		public string getPassword()
		{
			return txtPassword.Text;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			accept();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			cancelled = true;
			Close();
		}
	}
}
