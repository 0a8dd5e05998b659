/*
 * A wizard page that edits the push settings held on the project's selected deploy object. On
 * activation it copies the deploy's push fields into the text editors. Each editor's TextChanged
 * handler writes its text straight back to the same field, so the deploy object is the shared
 * state and edits take effect at once. The allowNext flag decides whether Next is offered, and
 * whether Finish and Next continue the wizard or close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;


using Bravinix.Utils;
using Bravinix.Config;
using Bravinix.AppBuilder.Library;
using Bravinix.ProjectObjectModel;


namespace Bravinix.AppBuilder.Library
{
	//=========================================================================
	public class PushSettingsPage : InternalWizardPage
	
	{
		// == Members ==============================
		
		public mapProject m_project;
        /// <summary>
        /// Re-read from m_project.selectedDeploy in SetActive and getRedirectPage, and written by
        /// every TextChanged handler.
        /// </summary>
        mapDeploy modeDeploy;



	    private bool hasdb = true;
	    private bool loaded;
	    /// <summary>
	    /// When false, Next is never shown, Finish does nothing extra, and the WizardNext handler
	    /// closes the wizard form.
	    /// </summary>
	    private bool allowNext = true;

		
	
		/// <summary>
		/// Defaults allowNext to true, so Next is offered.
		/// </summary>
		public PushSettingsPage(mapProject _mapProject) : this( _mapProject, true)
		{
			
		}
		
		public PushSettingsPage(mapProject _mapProject, bool allowNext)
		{
			InitializeComponent();
			this.m_project = _mapProject;
            this.allowNext = allowNext;
		
			this.SetActive += new WizardSetActiveEventHandler(this.DataServerSettings_SetActive);
			this.WizardNext += new WizardPageEventHandler(this.DataServerSettings_WizardNext);
            WizardFinish += new WizardFinishEventHandler(PushSettingsPage_WizardFinish);
		}



        /// <summary>
        /// Finish is routed through the wizard's Next handler with finishPressed set, so finishing
        /// follows the same navigation path as pressing Next.
        /// </summary>
        void PushSettingsPage_WizardFinish(object sender, WizardFinishEventArgs e)
        {
            if (allowNext)
            {

                e.Next = true;
                GetWizard().finishPressed = true;
                GetWizard().nextButton_Click(null, null);
            }
        }

		/// <summary>
		/// Sets gotonext and returns null at once when an existing database is used or push is off.
		/// Otherwise it fills the URL defaults first.
		/// </summary>
		public override string getRedirectPage(ref bool gotoprev, ref bool gotonext, bool finishPressed, bool movingforward )
		{
			modeDeploy = m_project.selectedDeploy;
            if (modeDeploy.useexistingdb || !m_project.push)
            {
                gotonext = true;
                return null;
            }
		    initPushDefaults();

		    
		    // Moves on only when Finish was pressed while moving forward and allowNext is set.
		    if (this.CheckOk() && finishPressed == true && movingforward == true && this.allowNext)
			{
				gotonext = true;
			}
			else if (finishPressed)
			{
				finishPressed = false;
			}
            return null;
			
		}


        /// <summary>
        /// Defaults apply only while no app id is set, and each URL is filled only if null, so
        /// values the user entered are kept.
        /// </summary>
        private void initPushDefaults()
        {
            if (modeDeploy.pushrimappid == null)
            {
                if (modeDeploy.pushrimclienturl == null) modeDeploy.pushrimclienturl = "http://pushapi.eval.blackberry.com";
                if (modeDeploy.pushrimserverurl == null) modeDeploy.pushrimserverurl = "https://pushapi.eval.blackberry.com";
            }
        }
   
		private void DataServerSettings_SetActive(object sender, WizardSetActiveEventArgs e)
		{
			
			// Must be set before the Text assignments below, because each one fires a TextChanged
			// handler that writes into modeDeploy.
			modeDeploy = m_project.selectedDeploy;

            // Each assignment echoes the same value back into modeDeploy through its TextChanged
            // handler.
            txtServerUrl.Text = modeDeploy.pushrimserverurl;
            txtPassword.Text = modeDeploy.pushrimpw;
		    txtAppid.Text = modeDeploy.pushrimappid;
		    txtClientUrl.Text = modeDeploy.pushrimclienturl;
		    txtNotifyUrl.Text = modeDeploy.pushrimnotifyurl;
		    txtUsername.Text = modeDeploy.pushrimusername;
		    txtPort.Text = modeDeploy.pushrimport;
            
            loaded = true;
			nextCheck();
            
		}
        
			
		
		// == Event Handlers ==============================
		
		private void DataServerSettings_WizardNext(object sender, WizardPageEventArgs e)
		{
			
			try
			{
			    // With allowNext false, Next closes the wizard form; any exception goes to
			    // ErrorHandler.
			    if (!allowNext)
			    {
			    	  ((Form)GetWizard()).Close();     
			    }
			}
			catch (Exception ex)
			{
				ErrorHandler.handleError(ex);
			}

		}
        

		
		/// <summary>
		/// Shows only Back when CheckOk fails; otherwise shows Back and Finish, plus Next when
		/// allowNext is set.
		/// </summary>
		private void nextCheck()
		{
			if (!CheckOk())
            {
                SetWizardButtons(WizardButtons.Back);
                return;
			}

			WizardButtons b = WizardButtons.Back | WizardButtons.Finish;
		    if (this.allowNext) b = b | WizardButtons.Next;
            SetWizardButtons(b);


		}

		private bool CheckOk()
		{
            
		    // Returns true in every case as written, so nextCheck always takes the enabled branch.
		    bool ret = true;
		   
			return ret;
		}

        /// <summary>
        /// Each handler stores the text unchanged; the port is kept as a string, with no parsing.
        /// </summary>
        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            modeDeploy.pushrimpw = txtPassword.Text;
        }

        private void txtAppid_TextChanged(object sender, EventArgs e)
        {
            modeDeploy.pushrimappid = txtAppid.Text;
        }



        private void txClientIrl_TextChanged(object sender, EventArgs e)
        {
            modeDeploy.pushrimclienturl = txtClientUrl.Text;
        }

        private void txtNotifyUrl_TextChanged(object sender, EventArgs e)
        {
            modeDeploy.pushrimnotifyurl = txtNotifyUrl.Text;
        }

        private void txtServerUrl_TextChanged(object sender, EventArgs e)
        {
            modeDeploy.pushrimserverurl = txtServerUrl.Text;
        }

        private void txtUsername_TextChanged(object sender, EventArgs e)
        {
            modeDeploy.pushrimusername = txtUsername.Text;
        }

        private void txtPort_TextChanged(object sender, EventArgs e)
        {
            modeDeploy.pushrimport = txtPort.Text;
        }

		/// <summary>
		/// Disposes the component container, which owns toolTip1, before the base cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the layout and wires each editor to its TextChanged handler; the Text properties
		/// are not set here.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.lblJavaClass = new Infragistics.Win.Misc.UltraLabel();
            this.txtNotifyUrl = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.grpPanel = new System.Windows.Forms.GroupBox();
            this.grpDbSettings = new System.Windows.Forms.Panel();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtAppid = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtServerUrl = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtClientUrl = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblDBName = new Infragistics.Win.Misc.UltraLabel();
            this.lblDbUrl = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtPort = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtUsername = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.txtNotifyUrl)).BeginInit();
            this.grpPanel.SuspendLayout();
            this.grpDbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAppid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername)).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.BackColor = System.Drawing.Color.LightGray;
            this.Banner.Subtitle = " ";
            this.Banner.Title = "Push Settings";
            // 
            // lblJavaClass
            // 
            appearance8.TextHAlignAsString = "Left";
            appearance8.TextVAlignAsString = "Middle";
            this.lblJavaClass.Appearance = appearance8;
            this.lblJavaClass.AutoSize = true;
            this.lblJavaClass.Location = new System.Drawing.Point(9, 179);
            this.lblJavaClass.Name = "lblJavaClass";
            this.lblJavaClass.Size = new System.Drawing.Size(76, 14);
            this.lblJavaClass.TabIndex = 35;
            this.lblJavaClass.Text = "BES Notify Url";
            // 
            // txtNotifyUrl
            // 
            this.txtNotifyUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNotifyUrl.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtNotifyUrl.Location = new System.Drawing.Point(134, 176);
            this.txtNotifyUrl.Name = "txtNotifyUrl";
            this.txtNotifyUrl.Size = new System.Drawing.Size(252, 21);
            this.txtNotifyUrl.TabIndex = 6;
            this.txtNotifyUrl.TextChanged += new System.EventHandler(this.txtNotifyUrl_TextChanged);
            // 
            // grpPanel
            // 
            this.grpPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPanel.Controls.Add(this.grpDbSettings);
            this.grpPanel.Location = new System.Drawing.Point(3, 81);
            this.grpPanel.Name = "grpPanel";
            this.grpPanel.Size = new System.Drawing.Size(684, 237);
            this.grpPanel.TabIndex = 32;
            this.grpPanel.TabStop = false;
            // 
            // grpDbSettings
            // 
            this.grpDbSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDbSettings.Controls.Add(this.ultraLabel4);
            this.grpDbSettings.Controls.Add(this.txtUsername);
            this.grpDbSettings.Controls.Add(this.ultraLabel3);
            this.grpDbSettings.Controls.Add(this.txtPort);
            this.grpDbSettings.Controls.Add(this.txtPassword);
            this.grpDbSettings.Controls.Add(this.txtAppid);
            this.grpDbSettings.Controls.Add(this.txtServerUrl);
            this.grpDbSettings.Controls.Add(this.txtNotifyUrl);
            this.grpDbSettings.Controls.Add(this.txtClientUrl);
            this.grpDbSettings.Controls.Add(this.lblJavaClass);
            this.grpDbSettings.Controls.Add(this.ultraLabel1);
            this.grpDbSettings.Controls.Add(this.lblDBName);
            this.grpDbSettings.Controls.Add(this.lblDbUrl);
            this.grpDbSettings.Controls.Add(this.ultraLabel6);
            this.grpDbSettings.Location = new System.Drawing.Point(6, 11);
            this.grpDbSettings.Name = "grpDbSettings";
            this.grpDbSettings.Size = new System.Drawing.Size(672, 209);
            this.grpDbSettings.TabIndex = 37;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtPassword.Location = new System.Drawing.Point(135, 121);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(143, 21);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // txtAppid
            // 
            this.txtAppid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAppid.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtAppid.Location = new System.Drawing.Point(135, 62);
            this.txtAppid.Name = "txtAppid";
            this.txtAppid.Size = new System.Drawing.Size(143, 21);
            this.txtAppid.TabIndex = 2;
            this.txtAppid.TextChanged += new System.EventHandler(this.txtAppid_TextChanged);
            // 
            // txtServerUrl
            // 
            this.txtServerUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServerUrl.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtServerUrl.Location = new System.Drawing.Point(135, 8);
            this.txtServerUrl.Name = "txtServerUrl";
            this.txtServerUrl.Size = new System.Drawing.Size(251, 21);
            this.txtServerUrl.TabIndex = 0;
            this.txtServerUrl.TextChanged += new System.EventHandler(this.txtServerUrl_TextChanged);
            // 
            // txtClientUrl
            // 
            this.txtClientUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtClientUrl.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtClientUrl.Location = new System.Drawing.Point(135, 35);
            this.txtClientUrl.Name = "txtClientUrl";
            this.txtClientUrl.Size = new System.Drawing.Size(252, 21);
            this.txtClientUrl.TabIndex = 1;
            this.txtClientUrl.TextChanged += new System.EventHandler(this.txClientIrl_TextChanged);
            // 
            // ultraLabel1
            // 
            appearance11.TextHAlignAsString = "Left";
            appearance11.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance11;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(10, 67);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(54, 14);
            this.ultraLabel1.TabIndex = 8;
            this.ultraLabel1.Text = "BIS Appid";
            // 
            // lblDBName
            // 
            appearance9.TextHAlignAsString = "Left";
            appearance9.TextVAlignAsString = "Middle";
            this.lblDBName.Appearance = appearance9;
            this.lblDBName.AutoSize = true;
            this.lblDBName.Location = new System.Drawing.Point(10, 8);
            this.lblDBName.Name = "lblDBName";
            this.lblDBName.Size = new System.Drawing.Size(105, 14);
            this.lblDBName.TabIndex = 21;
            this.lblDBName.Text = "BIS/ BES Server Url";
            // 
            // lblDbUrl
            // 
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Middle";
            this.lblDbUrl.Appearance = appearance6;
            this.lblDbUrl.AutoSize = true;
            this.lblDbUrl.Location = new System.Drawing.Point(10, 94);
            this.lblDbUrl.Name = "lblDbUrl";
            this.lblDbUrl.Size = new System.Drawing.Size(78, 14);
            this.lblDbUrl.TabIndex = 9;
            this.lblDbUrl.Text = "BIS Username";
            this.toolTip1.SetToolTip(this.lblDbUrl, "This field is normally autogenerated but can be overridden if required");
            // 
            // ultraLabel6
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabel6.Appearance = appearance4;
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(10, 38);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(104, 14);
            this.ultraLabel6.TabIndex = 23;
            this.ultraLabel6.Text = "BIS / BES Client Url";
            // 
            // txtPort
            // 
            this.txtPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPort.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtPort.Location = new System.Drawing.Point(135, 148);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(143, 21);
            this.txtPort.TabIndex = 5;
            this.txtPort.TextChanged += new System.EventHandler(this.txtPort_TextChanged);
            // 
            // txtUsername
            // 
            this.txtUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUsername.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtUsername.Location = new System.Drawing.Point(134, 94);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(143, 21);
            this.txtUsername.TabIndex = 3;
            this.txtUsername.TextChanged += new System.EventHandler(this.txtUsername_TextChanged);
            // 
            // ultraLabel3
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabel3.Appearance = appearance3;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(9, 121);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(75, 14);
            this.ultraLabel3.TabIndex = 41;
            this.ultraLabel3.Text = "BIS Password";
            this.toolTip1.SetToolTip(this.ultraLabel3, "This field is normally autogenerated but can be overridden if required");
            // 
            // ultraLabel4
            // 
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Middle";
            this.ultraLabel4.Appearance = appearance5;
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(9, 151);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(110, 14);
            this.ultraLabel4.TabIndex = 43;
            this.ultraLabel4.Text = "BIS / BES Client Port";
            this.toolTip1.SetToolTip(this.ultraLabel4, "This field is normally autogenerated but can be overridden if required");
            // 
            // PushSettingsPage
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grpPanel);
            this.Name = "PushSettingsPage";
            this.Size = new System.Drawing.Size(710, 474);
            this.Controls.SetChildIndex(this.grpPanel, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            ((System.ComponentModel.ISupportInitialize)(this.txtNotifyUrl)).EndInit();
            this.grpPanel.ResumeLayout(false);
            this.grpDbSettings.ResumeLayout(false);
            this.grpDbSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAppid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername)).EndInit();
            this.ResumeLayout(false);

		}
     
	    private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraLabel lblDbUrl;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAppid;
	    private UltraLabel lblDBName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtServerUrl;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtClientUrl;
        private GroupBox grpPanel;
        private ToolTip toolTip1;
        private UltraLabel lblJavaClass;
        private UltraTextEditor txtNotifyUrl;
        private Panel grpDbSettings;
	    private UltraTextEditor txtPassword;
	    private UltraLabel ultraLabel4;
	    private UltraTextEditor txtUsername;
	    private UltraLabel ultraLabel3;
	    private UltraTextEditor txtPort;
	}
	
	
}
