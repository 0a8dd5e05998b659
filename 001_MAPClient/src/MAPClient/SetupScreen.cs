/*
 * Setup form listing the configured server URL, the HTTP user and password, and the project's
 * applications. It reads all of this from the MapApp context passed to its constructor. It
 * rebuilds its panels through refresh whenever the server dialog is confirmed or the project is
 * reloaded. The Start button sets a flag and closes the form; any other attempt to close it is
 * cancelled, and MapApp.exit(0) is called instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Threading;


namespace MAPClient
{
	public class SetupScreen : Form
	{
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;

		private Label label3;
		private Label label5;
		private Label label6;
		private Label label2;
		private Label label7;
		private Button btnSetupServer;
		private Button btnLoadApps;
		private Button btnClearData;
		private ListBox lstApps;
		private Button btnStart;
		private System.Windows.Forms.Timer tmrStart;
		private Panel pnlApps;
		private Label lblData;
		private Label lblUserPass;
		private Panel pnlData;
		private Panel pnlSetup;
		private Label label1;
		private Label label33;		
		private Panel pnlLoading;
		private TextBox lblServer;
		MapApp mapAppContext;
		/// <summary>
		/// Set only by the Start button; SetupScreen_Closing reads it to tell a Start apart from
		/// any other close.
		/// </summary>
		bool startAcceptd = false;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btnSetupServer = new System.Windows.Forms.Button();
			this.btnLoadApps = new System.Windows.Forms.Button();
			this.btnClearData = new System.Windows.Forms.Button();
			this.lstApps = new System.Windows.Forms.ListBox();
			this.btnStart = new System.Windows.Forms.Button();
			this.tmrStart = new System.Windows.Forms.Timer();
			this.pnlApps = new System.Windows.Forms.Panel();
			this.lblData = new System.Windows.Forms.Label();
			this.lblUserPass = new System.Windows.Forms.Label();
			this.pnlData = new System.Windows.Forms.Panel();
			this.pnlSetup = new System.Windows.Forms.Panel();
			this.lblServer = new System.Windows.Forms.TextBox();
			this.pnlLoading = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.pnlApps.SuspendLayout();
			this.pnlData.SuspendLayout();
			this.pnlSetup.SuspendLayout();
			this.pnlLoading.SuspendLayout();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(3, 5);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(82, 20);
			this.label3.Text = "Applications";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label5.Location = new System.Drawing.Point(46, 9);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(142, 25);
			this.label5.Text = " Setup";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(81, 91);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(44, 18);
			this.label6.Text = "Logon";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(3, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 13);
			this.label2.Text = "Data";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label7.Location = new System.Drawing.Point(6, 25);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(46, 18);
			this.label7.Text = "Server";
			// 
			// btnSetupServer
			// 
			this.btnSetupServer.Location = new System.Drawing.Point(6, 91);
			this.btnSetupServer.Name = "btnSetupServer";
			this.btnSetupServer.Size = new System.Drawing.Size(56, 16);
			this.btnSetupServer.TabIndex = 20;
			this.btnSetupServer.Text = "Change";
			this.btnSetupServer.Click += new System.EventHandler(this.btnSetupServer_Click);
			// 
			// btnLoadApps
			// 
			this.btnLoadApps.Location = new System.Drawing.Point(3, 31);
			this.btnLoadApps.Name = "btnLoadApps";
			this.btnLoadApps.Size = new System.Drawing.Size(56, 16);
			this.btnLoadApps.TabIndex = 21;
			this.btnLoadApps.Text = "Reload";
			this.btnLoadApps.Click += new System.EventHandler(this.btnLoadApps_Click);
			// 
			// btnClearData
			// 
			this.btnClearData.Location = new System.Drawing.Point(0, 26);
			this.btnClearData.Name = "btnClearData";
			this.btnClearData.Size = new System.Drawing.Size(56, 16);
			this.btnClearData.TabIndex = 22;
			this.btnClearData.Text = "Clear";
			// 
			// lstApps
			// 
			this.lstApps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lstApps.Location = new System.Drawing.Point(93, 3);
			this.lstApps.Name = "lstApps";
			this.lstApps.Size = new System.Drawing.Size(135, 44);
			this.lstApps.TabIndex = 24;
			// 
			// btnStart
			// 
			this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStart.Location = new System.Drawing.Point(98, 26);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(76, 28);
			this.btnStart.TabIndex = 25;
			this.btnStart.Text = "Start";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// pnlApps
			// 
			this.pnlApps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlApps.Controls.Add(this.lstApps);
			this.pnlApps.Controls.Add(this.label3);
			this.pnlApps.Controls.Add(this.btnLoadApps);
			this.pnlApps.Location = new System.Drawing.Point(6, 113);
			this.pnlApps.Name = "pnlApps";
			this.pnlApps.Size = new System.Drawing.Size(240, 52);
			// 
			// lblData
			// 
			this.lblData.Location = new System.Drawing.Point(62, 5);
			this.lblData.Name = "lblData";
			this.lblData.Size = new System.Drawing.Size(99, 13);
			this.lblData.Text = "Data";
			// 
			// lblUserPass
			// 
			this.lblUserPass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblUserPass.Location = new System.Drawing.Point(127, 92);
			this.lblUserPass.Name = "lblUserPass";
			this.lblUserPass.Size = new System.Drawing.Size(107, 18);
			// 
			// pnlData
			// 
			this.pnlData.Controls.Add(this.label2);
			this.pnlData.Controls.Add(this.btnClearData);
			this.pnlData.Controls.Add(this.lblData);
			this.pnlData.Controls.Add(this.btnStart);
			this.pnlData.Location = new System.Drawing.Point(6, 171);
			this.pnlData.Name = "pnlData";
			this.pnlData.Size = new System.Drawing.Size(237, 63);
			// 
			// pnlSetup
			// 
			this.pnlSetup.Controls.Add(this.lblServer);
			this.pnlSetup.Controls.Add(this.pnlData);
			this.pnlSetup.Controls.Add(this.label7);
			this.pnlSetup.Controls.Add(this.pnlApps);
			this.pnlSetup.Controls.Add(this.lblUserPass);
			this.pnlSetup.Controls.Add(this.label5);
			this.pnlSetup.Controls.Add(this.btnSetupServer);
			this.pnlSetup.Controls.Add(this.label6);
			this.pnlSetup.Location = new System.Drawing.Point(0, 31);
			this.pnlSetup.Name = "pnlSetup";
			this.pnlSetup.Size = new System.Drawing.Size(240, 265);
			this.pnlSetup.Visible = false;
			// 
			// lblServer
			// 
			this.lblServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblServer.Location = new System.Drawing.Point(6, 37);
			this.lblServer.Multiline = true;
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(228, 48);
			this.lblServer.TabIndex = 22;
			// 
			// pnlLoading
			// 
			this.pnlLoading.Controls.Add(this.label1);
			this.pnlLoading.Controls.Add(this.label33);
			this.pnlLoading.Location = new System.Drawing.Point(108, 0);
			this.pnlLoading.Name = "pnlLoading";
			this.pnlLoading.Size = new System.Drawing.Size(240, 51);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(35, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(156, 20);
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(9, 31);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(182, 18);
			this.label33.Text = "Loading ...";
			// 
			// SetupScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pnlLoading);
			this.Controls.Add(this.pnlSetup);
			this.Menu = this.mainMenu;
			this.Name = "SetupScreen";
			this.Text = "MAP";
			this.pnlApps.ResumeLayout(false);
			this.pnlData.ResumeLayout(false);
			this.pnlSetup.ResumeLayout(false);
			this.pnlLoading.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private SetupScreen()
		{
			InitializeComponent();
			label1.Text = WhiteLabel.getAppName();
			this.MaximizeBox = false;
		}

        public SetupScreen(MapApp mapAppContext)
		{
	   		InitializeComponent();
			
			this.Text = WhiteLabel.getAppName();
			// Both panels are placed at the top-left corner and overlap; showSetup and refresh
			// decide which one is visible.
			pnlSetup.Location = new System.Drawing.Point(0,0);
			pnlLoading.Location = new System.Drawing.Point(0,0);

			
			this.mapAppContext = mapAppContext;
			

			string pin = mapAppContext.getProject().getPIN();
			if (pin == "")
			{
				pin = ServerInfo.getDeviceId();
			}

			pin = (mapAppContext.getProject().getHttpUser() == null ? "" : mapAppContext.getProject().getHttpUser()) + (mapAppContext.getProject().getHttpPassword() == null ? "" : mapAppContext.getProject().getHttpPassword());
			string iconpath;
			if (mapAppContext.getProject().getServer() != null)
				iconpath = mapAppContext.getProject().getServer();

			// The Menu item is created empty and handed to the context to fill in.
			MenuItem settingsMenu = new MenuItem();
			settingsMenu.Text = "Menu";
			this.mainMenu.MenuItems.Add(settingsMenu);
			mapAppContext.getAltMenuSetup(settingsMenu);

   			// showSetup hides the loading panel, then refresh fills in the server, credentials and
   			// application list.
   			showSetup();
			refresh();
			this.MaximizeBox = false;

			this.Closing +=new System.ComponentModel.CancelEventHandler(SetupScreen_Closing);
		}

		/// <summary>
		/// Shows the URL in the text box, and the user and password joined by a backslash. A null
		/// user or password is not equal to the empty string, so it still shows the joined text,
		/// where concatenation turns null into nothing. The label is cleared only when both are
		/// exactly empty.
		/// </summary>
		private void setServerUrlLabel(string serverurl)
		{
			int escom = serverurl.IndexOf(".com");
			lblServer.Text = "            " + serverurl;
			if (mapAppContext.getProject().getHttpUser() != "" || mapAppContext.getProject().getHttpPassword() != "")
			{
				lblUserPass.Text = mapAppContext.getProject().getHttpUser()  + "\\" + 
				                        mapAppContext.getProject().getHttpPassword();
			} else {
				lblUserPass.Text = "";
			}
		}
		
		private void showSetup()
		{
			pnlLoading.Visible = false;
         	pnlSetup.Visible = true;
		}
 
		/// <summary>
		/// Rebuilds visibility from the project state. With no server URL, only the server line
		/// shows. With a URL but zero applications, the list reads None, the button reads Load, and
		/// the data panel and Start stay hidden. Otherwise the list holds the project name followed
		/// by each application name indented by two spaces.
		/// </summary>
		private void refresh()
		{
            pnlLoading.Visible = false; 

			pnlApps.Visible = true;
			pnlData.Visible = true;
			btnStart.Visible = true;
			pnlApps.Visible = true;
			pnlData.Visible = true;

			pnlSetup.Visible = true;      

 			if (mapAppContext.getProject().getServer() == null || mapAppContext.getProject().getServer() == "")
 			{
 				lblServer.Text = "            No URL";
 				pnlApps.Visible = false;
				pnlData.Visible = false;
				btnStart.Visible = false;
				pnlApps.Visible = false;
				pnlData.Visible = false;
			}
			else
			{
	 			setServerUrlLabel(mapAppContext.getProject().getServer());
		  		pnlApps.Visible = true;
					
				if (mapAppContext.getProject().getNumApplications() == 0) 
  				{
  					btnLoadApps.Text = "Load";
  					lstApps.Items.Clear();
  					lstApps.Items.Add("None");
  					pnlData.Visible = false;
  					btnStart.Visible = false;
		  		} 
				else 
				{
	  				btnLoadApps.Text = "Reload";
	  				lstApps.Items.Clear();
					lstApps.Items.Add(mapAppContext.getProject().mapProject.name+":");
					foreach (Bravinix.ProjectObjectModel.mapApplication app in mapAppContext.getProject().mapProject.applications.application)
					{
						lstApps.Items.Add("  "+ app.name);
					}
					
				}
  			}
		}
		  

		/// <summary>
		/// Measures a fixed 32-letter sample in the given font, returns its height through
		/// charheight, and returns its width divided by 30.
		/// </summary>
		public float getPreferredSize(Font font, ref int charheight)
		{
			string test = "abcdefghijklmnopqrstuvwxyzABCDEF";
			using (Graphics g = CreateGraphics())
			{
				SizeF size = g.MeasureString(test, font);
				charheight = (int)size.Height;
          		return size.Width/30.0f;
			}

		}
	  
	  	/// <summary>
	  	/// The dialog is disposed as soon as it closes, and the screen is rebuilt unless the user
	  	/// cancelled.
	  	/// </summary>
	  	private void btnSetupServer_Click(object sender, EventArgs e)
		{
			SetupServerDialog setupServerDialog = new SetupServerDialog(mapAppContext, mapAppContext.getProject().getServerInfo());
			DialogResult result = setupServerDialog.ShowDialog();
			setupServerDialog.Dispose();
			
			if (result != DialogResult.Cancel)
			{
				refresh();
			}
		}
 	  
        /// <summary>
        /// Any exception from reloading is discarded and refresh runs anyway, showing whatever
        /// state the project is left in.
        /// </summary>
        private void btnLoadApps_Click(object sender, EventArgs e)
		{
            try
            {
                mapAppContext.reloadProject();
            }
            catch (Exception)
            {

            }
            refresh();
		}

        private void btnStart_Click(object sender, EventArgs e)
        {
            startAcceptd = true;
            this.Close();
        }

        /// <summary>
        /// Unless Start set the flag, the close is cancelled and MapApp.exit(0) is called instead.
        /// </summary>
        private void SetupScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!startAcceptd)
            {
                e.Cancel = true;
                MAPClient.MapApp.exit(0);
            }
        }

    }
}
