namespace MAPClient
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

    /// <summary>
    /// A window that shows the progress of a task.
    /// </summary>
    public class ProgressScreen : System.Windows.Forms.Form
    {
        /// <summary>
        /// The instance.
        /// </summary>
		private static ProgressScreen instance = null;

		#region Constants

		/// <summary>
		/// Progress bar styles and types required.  Controls form behavior.
		/// </summary>
		public static int PROGRESS_NOBACKGROUND				= 0;
		public static int PROGRESS_ALLOWBACKGROUND_PROMPT		= 1;
		public static int PROGRESS_ALLOWBACKGROUND				= 2;

		#endregion Constants

		/// <summary>
		/// MainMenu.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1;
		
		/// <summary>
		/// The delegate of the method that adds controls.
		/// </summary>
		private delegate void AddControlCallBack(String c);
		private delegate void AddControlCallBackInt(int c);
		/// <summary>
		/// The delegaet of the method that sets progress data.
		/// </summary>
		private delegate void SetValueCallBack(int progress, String c);
		/// <summary>
		/// The list of messages.
		/// </summary>
		private System.Windows.Forms.TextBox textBox1;
		private delegate void ShowCallBack(String c);
		private delegate void CloseCallBack();
		/// <summary>
		/// The container of all the controls.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// The title of this progress window.
		/// </summary>
		private System.Windows.Forms.TextBox txtTitle;
		
		/// <summary>
		/// Wether or not this window is visible.
		/// </summary>
		public bool isVisible = false;
		/// <summary>
		/// The amount of progress.
		/// </summary>
		private int progress;
		/// <summary>
		/// Wether or not this window has errors.
		/// </summary>
		public bool hasErrors = false;

		/// <summary>
		/// Wether or not this window has finished any work it was doing.
		/// </summary>
		private bool allComplete = false;
		
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// The type of this progress window.
		/// </summary>
		private int type;

        /// <summary>
        /// Used to notify script that results have been processed.
        /// </summary>
        private bool resultsRecieved = true;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.AcceptsReturn = true;
			this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.textBox1.Location = new System.Drawing.Point(0, 21);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(240, 244);
			this.textBox1.TabIndex = 0;
			// 
			// txtTitle
			// 
			this.txtTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.txtTitle.Location = new System.Drawing.Point(0, 0);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(240, 21);
			this.txtTitle.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(77, 236);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 20);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "Close";
			this.btnOK.Visible = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// ProgressScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.textBox1);
			this.Menu = this.mainMenu1;
			this.Name = "ProgressScreen";
			this.Text = "Progress";
			this.ResumeLayout(false);
        }
        #endregion
		
		/// <summary>
		/// Makes a new ProgressScreen.
		/// </summary>
		private ProgressScreen()
		{
			this.resultsRecieved = true;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Load += new EventHandler(ProgressScreen_Load);
			
			
			if(this.Menu != null)
				this.Menu.Dispose();
			
			// Sized to the full primary screen rather than the designer size.
			ClientSize = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size;

			MaximizeBox = false;
			MinimizeBox = true;
		}
		
        /// <summary>
        /// Updates isVisible when this form is loaded.
        /// </summary>
		/// <param name="sender">The sender of this event.</param>
        /// <param name="e">Arguments of the event.</param>
		private void ProgressScreen_Load(object sender, EventArgs e)
		{
			isVisible = true;
		}
        /// <summary>
        /// Displays the given message.
        /// </summary>
        /// <param name="msg">The message to display.</param>
		public static void closeWithMessage(String msg)
		{
			if (instance != null)
				instance._closeWithMessage(msg);
		}
        /// <summary>
        /// Makes the delegate that will show the given message.
        /// </summary>
        /// <param name="msg">The message to show.</param>
		public void _closeWithMessage(String msg)
		{
			ShowCallBack callback = new ShowCallBack(_closeWithMessage_delegate);
			try
			{
				// Marshals to the UI thread; a window disposed in the meantime is ignored.
				instance.Invoke(callback, new object[] {msg});
			}
			catch (ObjectDisposedException) {}
		}
        /// <summary>
        /// Shows the given message.
        /// </summary>
		/// <param name="msg">The message to show.</param>
		public void _closeWithMessage_delegate(String msg)
		{
			if(msg != null)
				MessageBox.Show(msg);
			// close leads to OnClosed, which forgets the instance.
			close();
		}

		private void MessageBoxShow(String msg)
		{
			System.Windows.Forms.MessageBox.Show(msg);
		}

        /// <summary>
        /// Shows the message required, then hides this window.
        /// </summary>
        /// <param name="msg">The message to show.</param>
		public void closewmsg(String msg)
		{
			if(msg != null)
				System.Windows.Forms.MessageBox.Show(msg);
			// Only hides the window; the instance stays and getProgressScreen hands it out again.
			Hide();
		}
		
        /// <summary>
        /// Constructs this window with the given title and type.
        /// </summary>
        /// <param name="title">The title of this form.</param>
        /// <param name="type">The type of this form.</param>
		private ProgressScreen(String title, int type)
		{
			this.resultsRecieved = true;
			InitializeComponent();
			this.Load += new EventHandler(ProgressScreen_Load);
			this.txtTitle.Text = title;
			standardSetup();
			this.type = type;
			
			if(this.Menu != null)
				this.Menu.Dispose();
			
			ClientSize = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size;

			MaximizeBox = false;
			MinimizeBox = true;
		}
		
        /// <summary>
        /// Sets the status bar back to 0% and says that no errors have occured.
        /// </summary>
		private void standardSetup()
		{
			hasErrors = false;
			progress = 0;
			allComplete = false;
		}

        /// <summary>
        /// Returns the instance of this window. 
        /// <br></br>Note that calling this method will also set the title.
        /// </summary>
        /// <param name="title">The title of this progress bar.</param>
        /// <param name="type">The type of this progress bar.</param>
        /// <returns>The instance of this progress bar.</returns>
		public static ProgressScreen getProgressScreen(String title, int type)
		{
			// Only the first call creates the window, and the title and type are applied then;
			// later calls return that window unchanged. After it closes, the next call builds a
			// fresh one.
			if (instance == null)
				instance = new ProgressScreen(title,type);
			return instance;
		}
        /// <summary>
        /// Sets the progress bar to the integer given, adds the given string
        /// to the list of displayed messages in this window.
        /// <br></br>It assumes that the method will be 
        /// run on the same thread as this window was created in.
        /// </summary>
		/// <param name="progress">The amount of progress.</param>
		/// <param name="c">The message to display.</param>
		private void internal_setValue(int progress, String c)
		{
			this.progress = progress;
			// Lines are joined with CRLF, and an empty box gets no leading line break. The
			// progress value is stored, not drawn here.
			if(this.textBox1.Text != "")this.textBox1.Text += "\r\n";
			this.textBox1.Text += c;
		}
        /// <summary>
		/// Displays the given message then marks this window that it has completed
        /// all the tasks required of it.
        /// </summary>
        /// <param name="msg">The message to diepslay.</param>
        private void internal_setAllComplete(string msg)
        {
            // Runs once per instance; later calls do nothing.
            if (!this.allComplete)
            {
                // With errors the window stays open with its Close button; without them it closes
                // and the instance is dropped.
                if (this.hasErrors)
                {
                    internal_setValue(0, this.hasErrors ? "Errors: Press the \"Close\" button to continue." : "Please wait");
                    this.btnOK.Visible = true;
                }
                else
                {
                    SClose();
                }
                this.allComplete = true;
            }
        }

		/// <summary>
		/// Clears any error status that this window has accumulated.
		/// </summary>
		public static void clearErrorFlag()
		{
			if (instance != null)
				instance.hasErrors = false;
		}
		#region Setter Methods
        /// <summary>
        /// Sets the error string and says that errors have occured.
        /// </summary>
        /// <param name="msg">The error message to be added.</param>
		public static void setErrorString(String msg)
		{
			// Like the other static setters, this does nothing when no window exists and, off the
			// UI thread, calls itself again on it.
			if (instance != null)
			{
				if (instance.InvokeRequired)
				{
					AddControlCallBack callback  = new AddControlCallBack(setErrorString);
					try
					{
						instance.Invoke(callback, new object[] { msg });
					}
					catch (ObjectDisposedException) 
					{
					}
				}
				else
				{
                    String sMsg = msg; 
					
					instance.SuspendLayout();
					instance.hasErrors = true;
					if(instance.textBox1.Text != "")instance.textBox1.Text += "\n";
					instance.textBox1.Text += sMsg;
					instance.textBox1.ScrollToCaret();
					instance.ResumeLayout();
					// DoEvents lets the new text paint before control returns to the caller.
					Application.DoEvents();
				}
			}
		}
        /// <summary>
        /// Sets the value for the progress bar.
        /// </summary>
        /// <param name="val">The level to set the progress bar to.</param>
		public static void setValue(int val)
		{
			if (instance != null)
			{
				// Once progress holds 30, further values are ignored.
				if (instance.progress == 30)
					return;
				if (instance.InvokeRequired)
				{
					AddControlCallBackInt callback  = new AddControlCallBackInt(setValue);
					try
					{
						instance.Invoke(callback, new object[] { val });
					}
					catch (ObjectDisposedException) 
					{
					}
				}
				else
				{					
					instance.progress = val;
				}
			}
		}
        /// <summary>
        /// Appends the given message to this window's list of messages.
        /// </summary>
        /// <param name="msg">The message to display.</param>
		public static void setString(String msg)
		{
			if (instance != null)
			{
				if (instance.InvokeRequired)
				{
					AddControlCallBack callback  = new AddControlCallBack(setString);
					try
					{
						instance.Invoke(callback, new object[] { msg });
					}
					catch (ObjectDisposedException) 
					{
					}
				}
				else
				{
					// Every message also resets the stored progress to 0.
					instance.internal_setValue( 0, msg );
				}

			}
		}
        /// <summary>
        /// Appends the given character or a . to the end of the last line of messages.
        /// </summary>
        /// <param name="msg">The character to add.</param>
		public static void appendProgressChar(String msg)
		{
			if (instance != null)
			{
                // Outside debug mode every character but "E" is shown as a dot. The swap is made
                // before marshalling, so the re-invoked call already gets the final text.
                String sMsg = Logger.debugMode || msg == "E" ? msg : ".";
				if (instance.InvokeRequired)
				{
					AddControlCallBack callback  = new AddControlCallBack(appendProgressChar);
					instance.Invoke(callback, new object[] { sMsg });
				}
				else
				{
					instance.textBox1.Text += sMsg;                   
				}
			}
		}
		#endregion
		
        /// <summary>
        /// Tells this form to display the given message and continue
        /// running in the background.
        /// </summary>
        /// <param name="msg">The message to display.</param>
        public static void setAllComplete(String msg)
		{
			if (instance != null)
			{
				if (instance.InvokeRequired)
				{
					AddControlCallBack callback  = new AddControlCallBack(setAllComplete);
					instance.Invoke(callback, new object[] { msg });
				}
				else
				{
					if (instance != null)
						instance.internal_setAllComplete(msg);
				}
			}
		}
		
		/// <summary>
		/// Tells this form to close, clears any errors, and continues in the background.
		/// </summary>
		public static void setAllComplete()
		{
            if (instance != null)
            {
                if (instance.InvokeRequired)
                {
                    AddControlCallBack callback = new AddControlCallBack(setAllComplete);
                    instance.Invoke(callback, new object[] { null });
                }
                else
                {
                    if (instance != null)
                    {
                        // isDisplayed always returns true, so this overload always closes the
                        // window and drops the instance.
                        if(instance.isDisplayed())
                        {
                            ProgressScreen.SClose();
                        }
                        else
                        {
                            instance.internal_setAllComplete("Press any key to continue...");
                        }
                    }
                }
            }
		}
		
		/// <summary>
		/// Closes this form and forgets any previous information.
		/// </summary>
		public static void SClose()
		{
			if(instance!= null)
				instance.close();
			// Cleared here as well as in OnClosed.
			instance = null;
		}
		#region Call handling methods
        ///<summary>
        /// This method forgets the instance of this window when it
        /// is closed.
        ///<br></br>The static method to close the instance form.
        ///</summary>
        ///<param name="e">The window closed arguments.</param>
		protected override void OnClosed(EventArgs e)
		{
			// Forgetting the instance lets getProgressScreen build a new window next time.
			instance = null;
			base.OnClosed(e);
		}
        /// <summary>
        /// Closes this window
        /// </summary>
		public void close()
		{
			// Calls itself again on the UI thread, because Close must run on the thread that
			// created the form.
			if(instance.InvokeRequired)
			{
				CloseCallBack callback = new CloseCallBack(close);
                Invoke( callback, new object[] { } );
				return;
			}
			this.Close();
		}
		///<summary>
		///Closes the form if there are no errors.
		///</summary>
		public static void closeIfNoError()
		{
			// A window with errors stays open so the user can read them.
			if (instance != null && !instance.hasErrors)
				SClose();
		}
		#endregion

        #region Received Results Method
        /// <summary>
        /// Returns wether or not this progress screen has a queue of results waiting.
        /// </summary>
        /// <returns>Whether or not there is a queue of results waiting.</returns>
        public bool getResultsReceived()
        {
            return this.resultsRecieved;
        }

        /// <summary>
        /// Sets whether or not this progress screen has received results.
        /// </summary>
        /// <param name="val">Wether or not results were received.</param>
        public static void setResultsReceived(bool val)
        {
            if (instance != null)
            {
                // Starts true in both constructors; with no window the value is dropped.
                instance.resultsRecieved = val;
            }
        }
        #endregion

        /// <summary>
        /// Performs actions in response to a set of button click events.
        /// </summary>
        /// <param name="status">The click status.</param>
        /// <param name="time">The click time.</param>
        /// <returns>Whether or not the event was handled.</returns> 
		public bool trackwheelClick(int status, int time)
		{
			try
			{
				// Clicks before completion are swallowed.
				if(this.allComplete)
				{
					Close();
				}			
			}
			catch(Exception exc)
			{
				Logger.uncaughtException(GetType().Name, exc);
			}	     	
			return true;
		}
        /// <summary>
        /// Performs nothing.
        /// </summary>
        /// <param name="key">Placeholder.</param>
        /// <param name="status">Placeholder.</param>
        /// <param name="time">Placeholder.</param>
        /// <returns>False.</returns>
		public bool keyChar(char key, int status, int time)
		{
			return false;
		}
        /// <summary>
        /// Handles the press down of any key that is not a click.
        /// </summary>
        /// <param name="keycode">The code of the key being pressed.</param>
        /// <param name="time">The time of the keypress.</param>
        /// <returns>Whether or not the event was handled.</returns>
        public bool keyDown(int keycode, int time)
        {
            // Keys are reported as handled, and so swallowed, until the work completes; after that
            // they pass through.
            if (!allComplete)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Performs nothing.
        /// </summary>
        /// <param name="keycode">Placeholder.</param>
        /// <param name="time">Placeholder.</param>
        /// <returns>False.</returns>
        public bool keyRepeat(int keycode, int time)
		{
			return false;
		}
        /// <summary>
        /// Performs nothing.
        /// </summary>
        /// <param name="keycode">Placeholder.</param>
        /// <param name="time">Placeholder.</param>
        /// <returns>False.</returns>
        public bool keyStatus(int keycode, int time)
		{
			return false;
		}
        /// <summary>
        /// Performs nothing.
        /// </summary>
        /// <param name="keycode">Placeholder.</param>
        /// <param name="time">Placeholder.</param>
        /// <returns>False.</returns>
		public bool keyUp(int keycode, int time)
		{
			return false;
		}
        /// <summary>
        /// Returns true all the time.
        /// </summary>
        /// <returns>True.</returns>
		public bool isDisplayed()
		{
            return true;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{            
            // The button is only shown after completion with errors.
            close();
		}
	}
}
