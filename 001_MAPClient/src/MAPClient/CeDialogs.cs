/*
 * Provides the server setup dialog and a base form that lets worker threads reach the UI thread.
 * SetupServerDialog copies a ServerInfo into text fields. On Ok it writes them back, normalizes
 * the URL scheme, deletes all app data and saves the settings file. BaseMainForm records the most
 * recently constructed instance in a static field. It wraps Control.Invoke so other threads can
 * show message boxes, ask questions and run actions synchronously, or after a delay through a
 * thread timer. AskWait carries a dialog result and a ManualResetEvent between the calling thread
 * and the UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;



namespace MAPClient
{
	public class SetupServerDialog : System.Windows.Forms.Form
	{
		private MapApp mapAppContext;
		private ServerInfo sinfo;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnlServer;
		private System.Windows.Forms.TextBox txtPass;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtDeviceId;
		private System.Windows.Forms.Panel pnlHttp;
		private System.Windows.Forms.CheckBox chkHttpAuth;
        private System.Windows.Forms.Button btnHostIp;

		public SetupServerDialog()
		{
			InitializeComponent();
		}
		
		public SetupServerDialog(MapApp mapAppContext, ServerInfo sinfo) 
		{
			this.mapAppContext = mapAppContext;
			InitializeComponent();
	    this.sinfo = sinfo;
	    string server = sinfo.getServer();
	    if (server.StartsWith("http://")) {
	      this.txtServer.Text = server.Substring(7);
	    } else {
	      this.txtServer.Text = server;
	    }
	    this.txtUser.Text = sinfo.getHttpUser();
	    this.txtPass.Text  = sinfo.getHttpPassword();
	    // Checking the box fires CheckStateChanged, which makes the credential panel visible.
	    if (txtUser.Text != "") {
	    	this.chkHttpAuth.Checked = true;	
	    }
	    
	    // The PIN is always overwritten below. The simulator gets a fixed, editable id, while a
	    // real device gets its own id and the field is locked.
	    this.txtDeviceId.Text = sinfo.getPIN();
	    if (DeviceInfo.isSimulator()) {
	    	this.txtDeviceId.Text = "2100000A";
	        
	    } else {
	    	this.txtDeviceId.Text = DeviceInfo.getDeviceId();
	    	this.txtDeviceId.Enabled = false;
	    }
		
		this.MaximizeBox = false;
	}

	/// <summary>
	/// Closes with OK without writing anything to sinfo.
	/// </summary>
	private void ctlDemoUserSelect_Userclicked(string name) {
	    this.DialogResult = DialogResult.OK;
	    this.Close();
	}

	/// <summary>
	/// App data is deleted on every Ok, even when no field changed, and before the settings file is
	/// written.
	/// </summary>
	private void btnOk_Click(object sender, System.EventArgs e)
	{
	    this.DialogResult = DialogResult.OK;
		string server = this.txtServer.Text;
		if (!server.StartsWith("http://") && !server.StartsWith("https://")) {
			server = "http://"+server;
		}
		sinfo.setServer( server );
		sinfo.setPIN(this.txtDeviceId.Text);
		// With authentication unchecked, the stored user and password are cleared, whatever the
		// hidden fields still hold.
		if (this.chkHttpAuth.Checked) {
			sinfo.setUser(this.txtUser.Text);
			sinfo.setPassword(this.txtPass.Text);
		} else {
			sinfo.setUser("");
			sinfo.setPassword("");
		}
		
		MapApp.project.deleteAllAppData();
		
		sinfo.saveToFile();
		this.Close();
	}

	private void btnCancel_Click(object sender, System.EventArgs e)
	{
	    this.DialogResult = DialogResult.Cancel;
	    this.Close();
	}

	private void chkHttpAuth_CheckStateChanged(object sender, System.EventArgs e)
	{
		this.pnlHttp.Visible = this.chkHttpAuth.Checked;
	}

	private void btnHostIp_Click(object sender, System.EventArgs e)
	{
	  	
		try {
			// Uses the first address resolved for the name PPP_Peer. Any failure, including an
			// empty address list, ends in the message box.
			string ip = System.Net.Dns.GetHostEntry("PPP_Peer").AddressList[0].ToString();
			txtServer.Text = ip+":8082/MapDataServer";
	  	 } catch (Exception) {
	  	      System.Windows.Forms.MessageBox.Show("Not connected to host");
	  	 }
	}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label1 = new System.Windows.Forms.Label();
			this.pnlServer = new System.Windows.Forms.Panel();
			this.pnlHttp = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPass = new System.Windows.Forms.TextBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.chkHttpAuth = new System.Windows.Forms.CheckBox();
			this.txtServer = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.txtDeviceId = new System.Windows.Forms.TextBox();
            this.btnHostIp = new System.Windows.Forms.Button();
			this.pnlServer.SuspendLayout();
			this.pnlHttp.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(129, 15);
			this.label1.Text = "Server URL: http://";
			// 
			// pnlServer
			// 
			this.pnlServer.Controls.Add(this.pnlHttp);
			this.pnlServer.Controls.Add(this.chkHttpAuth);
			this.pnlServer.Controls.Add(this.txtServer);
			this.pnlServer.Controls.Add(this.label1);
			this.pnlServer.Location = new System.Drawing.Point(14, 48);
			this.pnlServer.Name = "pnlServer";
			this.pnlServer.Size = new System.Drawing.Size(210, 164);
			// 
			// pnlHttp
			// 
			this.pnlHttp.Controls.Add(this.label3);
			this.pnlHttp.Controls.Add(this.label2);
			this.pnlHttp.Controls.Add(this.txtPass);
			this.pnlHttp.Controls.Add(this.txtUser);
			this.pnlHttp.Location = new System.Drawing.Point(12, 104);
			this.pnlHttp.Name = "pnlHttp";
			this.pnlHttp.Size = new System.Drawing.Size(188, 57);
			this.pnlHttp.Visible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 18);
			this.label3.Text = "Password";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 5);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 18);
			this.label2.Text = "Http User";
			// 
			// txtPass
			// 
			this.txtPass.Location = new System.Drawing.Point(73, 29);
			this.txtPass.Name = "txtPass";
			this.txtPass.Size = new System.Drawing.Size(101, 21);
			this.txtPass.TabIndex = 8;
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(73, 2);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(101, 21);
			this.txtUser.TabIndex = 7;
			// 
			// chkHttpAuth
			// 
			this.chkHttpAuth.Location = new System.Drawing.Point(12, 81);
			this.chkHttpAuth.Name = "chkHttpAuth";
			this.chkHttpAuth.Size = new System.Drawing.Size(152, 17);
			this.chkHttpAuth.TabIndex = 14;
			this.chkHttpAuth.Text = "Http Authentication";
			this.chkHttpAuth.CheckStateChanged += new System.EventHandler(this.chkHttpAuth_CheckStateChanged);
			// 
			// txtServer
			// 
			this.txtServer.Location = new System.Drawing.Point(4, 18);
			this.txtServer.Multiline = true;
			this.txtServer.Name = "txtServer";
			this.txtServer.Size = new System.Drawing.Size(199, 50);
			this.txtServer.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(27, 218);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 29);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(144, 218);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(64, 29);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(18, 13);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(62, 18);
			this.label4.Text = "Device Id";
			// 
			// txtDeviceId
			// 
			this.txtDeviceId.Location = new System.Drawing.Point(86, 10);
			this.txtDeviceId.Name = "txtDeviceId";
			this.txtDeviceId.Size = new System.Drawing.Size(101, 21);
			this.txtDeviceId.TabIndex = 8;
			// 
			// btnHostIp
			// 
            this.btnHostIp.Location = new System.Drawing.Point(173, 45);
            this.btnHostIp.Name = "btnHostIp";
            this.btnHostIp.Size = new System.Drawing.Size(64, 15);
            this.btnHostIp.TabIndex = 11;
            this.btnHostIp.Text = "Host IP";
            this.btnHostIp.Click += new System.EventHandler(this.btnHostIp_Click);
			// 
			// SetupServerDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnHostIp);
			this.Controls.Add(this.txtDeviceId);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pnlServer);
			this.Menu = this.mainMenu1;
			this.Name = "SetupServerDialog";
			this.Text = "Setup Server";
			this.pnlServer.ResumeLayout(false);
			this.pnlHttp.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}

	
	public class BaseMainForm : Form
	{

		private const int WM_CLOSE = 0x0010;
		#region win api calls

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		static extern IntPtr GetForegroundWindow();

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		static extern IntPtr GetActiveWindow();


		[System.Runtime.InteropServices.DllImport("coredll.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		static extern IntPtr SendMessage(IntPtr hWnd, uint Msg,
		   IntPtr wParam, IntPtr lParam);


		[System.Runtime.InteropServices.DllImport("coredll.dll", SetLastError = true)]
		public static extern bool IsWindowVisible(IntPtr hWnd);

		[System.Runtime.InteropServices.DllImport("coredll.dll")]
		static extern int GetWindowThreadProcessId(IntPtr hWnd, out int ProcessId);
		#endregion

	
		public static BaseMainForm getInstance()
		{
			return theInstance;
		}

		/// <summary>
		/// Set by every constructor call, so it refers to the most recently created form.
		/// </summary>
		private static BaseMainForm theInstance;
		/// <summary>
		/// Holds each delayed timer until it fires, keeping a reference to it during the wait.
		/// </summary>
		private static System.Collections.Generic.List<System.Threading.Timer> pendingTimers = new System.Collections.Generic.List<System.Threading.Timer>();
		/// <summary>
		/// Hands a result and a completion signal between a worker thread and the UI thread.
		/// </summary>
		public class AskWait
		{
			public DialogResult res;
			public System.Threading.ManualResetEvent _event;

			public AskWait()
			{
				_event = new System.Threading.ManualResetEvent(false);
			}
		}

		private delegate void MessageboxShowCallBack(string c);
		private delegate void MessageboxShowAskBack(string c, MessageBoxButtons buttons, AskWait wait);

		public delegate void RunInvoke(Action runner, AskWait waitforme);

		public BaseMainForm()
		{
			theInstance = this;
		}

		private void MessageBoxAskWait(string msg, MessageBoxButtons buttons, AskWait wait)
		{
			wait.res = MessageBox.Show(msg, "", buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
			wait._event.Set();
		}

		private DialogResult MessageBoxAsk(string msg, MessageBoxButtons buttons)
		{
			return MessageBox.Show(msg, "", buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}
		private void MessageBoxShow(string msg)
		{
			MessageBox.Show(msg);
		}

		/// <summary>
		/// Invoke blocks until the box is closed. If the form is already disposed, the message is
		/// dropped silently.
		/// </summary>
		public void MessageBoxShowThreaded(string msg)
		{
			if (InvokeRequired) {
				MessageboxShowCallBack d = new MessageboxShowCallBack(MessageBoxShow);
				try {
					this.Invoke(d, new object[] { msg });
				} catch (ObjectDisposedException) {

				}
			} else {
				MessageBoxShow(msg);
			}
		}
		/// <summary>
		/// Sets the event only after PerformAction returns. If the action throws, the event stays
		/// unset and the exception reaches Invoke's caller.
		/// </summary>
		private void runAction(Action runner, AskWait waitforme)
		{
			runner.PerformAction();
			if (waitforme != null) { waitforme._event.Set(); }
		}
		/// <summary>
		/// Invoke returns only after runAction finishes, so the event is already set by the
		/// WaitOne. On the UI thread the runner runs inline and waitforme is not signalled.
		/// </summary>
		public void InvokeAndWait(Action runner, AskWait waitforme)
		{
			if (this.InvokeRequired) {
				RunInvoke d = new RunInvoke(runAction);
				this.Invoke(d, new object[] { runner, waitforme });
				if (waitforme != null) { waitforme._event.WaitOne(); }
			} else {
				runner.PerformAction();
			}

		}

		/// <summary>
		/// The timer state arrives as an object, so its type is checked before it is run on the UI
		/// thread.
		/// </summary>
		private void InvokeAction(object obj)
		{
			if (obj is Action) {
				Action runner = (Action)obj;
				InvokeLater(runner);
			}
		}
		/// <summary>
		/// One-shot timer that calls InvokeLater after the delay, on a timer thread. The timer is
		/// kept in pendingTimers until it fires.
		/// </summary>
		public void InvokeLater(Action runner, int milliseconds)
		{
			try {
				// Created with an infinite due time, so the timer variable is assigned and listed
				// before Change lets the callback run.
				System.Threading.Timer timer = null;
				System.Threading.TimerCallback tcb = new System.Threading.TimerCallback(delegate(object state) {
					lock (pendingTimers) { pendingTimers.Remove(timer); }
					timer.Dispose();
					InvokeAction(state);
				});
				timer = new System.Threading.Timer(tcb, runner, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				lock (pendingTimers) { pendingTimers.Add(timer); }
				// Fires once. The callback removes and disposes the timer, then passes the runner
				// to the UI thread through InvokeAction.
				timer.Change(milliseconds, System.Threading.Timeout.Infinite);
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Despite the name, this is synchronous: it returns after the runner has executed.
		/// </summary>
		public void InvokeLater(Action runner)
		{
			InvokeAndWait(runner, null);
		}

		public DialogResult MessageBoxAskThreaded(string msg, MessageBoxButtons buttons)
		{
			if (InvokeRequired) {
				// MessageBoxAskWait writes the result on the UI thread, and it is read here after
				// the event is set.
				AskWait wait = new AskWait();
				MessageboxShowAskBack d = new MessageboxShowAskBack(MessageBoxAskWait);
				try {
					this.Invoke(d, new object[] { msg, buttons, wait });
				} catch (ObjectDisposedException) {
					wait._event.Set();
				}
				// If Invoke failed because the form was disposed, the event is set here and the
				// result stays DialogResult.None.
				wait._event.WaitOne();
				return wait.res;
			} else {
				return MessageBoxAsk(msg, buttons);
			}
		}

		/// <summary>
		/// Returns the foreground window, which can belong to another process.
		/// </summary>
		public IntPtr getActiveWindowHandle()
		{
			return GetForegroundWindow();
		}
		private delegate bool Foreground();
		/// <summary>
		/// The lambda sets the event itself, so the result is ready whether InvokeAndWait runs it
		/// inline or through Invoke.
		/// </summary>
		public bool isForeground()
		{
			AskWait wait = new AskWait();
			MapApp.getApp().InvokeAndWait(new Action(() => { if (appIsForeground()) {
				wait.res = DialogResult.Yes; } else { wait.res = DialogResult.No;} wait._event.Set(); }), wait);
			return (wait.res == DialogResult.Yes);
		}
		/// <summary>
		/// True when the foreground window belongs to the same process as the app's main window, so
		/// any window of this process in front counts. isForeground runs it on the UI thread.
		/// </summary>
		private static bool appIsForeground()
		{
			IntPtr ptr = GetForegroundWindow();
			int proc1 = 0;
			int proc2 = 0;
			GetWindowThreadProcessId(ptr, out proc1);
			GetWindowThreadProcessId(MapApp.getApp().Handle, out proc2);
			return proc1 == proc2;
		}
	}

}
