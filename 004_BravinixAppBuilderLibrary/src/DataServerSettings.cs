/*
 * A wizard page for editing the data-server settings of a project's deploy configurations. The
 * list box shows the mapDeploy entries of m_project.associatedDeployProject.deploys. Selecting one
 * makes it modeDeploy, and configServerSettings copies its URL, root and app name into the text
 * boxes. Edits to the root or the app name rebuild the full URL and are written straight into
 * modeDeploy as the user types, and configModeDeploy writes the trimmed values back. The loaded
 * flag mutes the change handlers while boxes are filled from code, and CheckOk and nextCheck gate
 * the wizard buttons on a non-empty app name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Wizard.UI;
using Infragistics.Win.Misc;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
	public class  DataServerSettings : InternalWizardPage 
	{
        public mapProject m_project;
        /// <summary>
        /// The deploy currently shown; the text handlers write into it, so it must be set before
        /// loaded becomes true.
        /// </summary>
        mapDeploy modeDeploy;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraButton serverEdit;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMapDataServerRoot;
		private System.Windows.Forms.Label lblDomainWarning;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAppName;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
        private Infragistics.Win.Misc.UltraButton btnTestConnection;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel lblConfigureServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMapDataServerUrl;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.Label lblUrlError;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private System.Windows.Forms.Label lblDeployName;
        private UltraButton btnDelete;
        private UltraButton btnAdd;
        private ListBox cmbDeployType;
        private UltraLabel ultraLabel5;
        private TextBox txtNewName;
        private UltraExpandableGroupBox ultraExpandableGroupBox1;
        private UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;

        public DataServerSettings(mapProject _mapProject)
        {
            this.InitializeComponent();

            // The group box caption comes from WhiteLabel.hostProductName rather than a fixed
            // string.
            groupBox1.Text = WhiteLabel.hostProductName;
            
            ultraExpandableGroupBox1.Expanded = false;

            this.m_project = _mapProject;

            this.SetActive +=new WizardSetActiveEventHandler(DataServerSettings_SetActive);
            this.WizardNext +=new WizardPageEventHandler(DataServerSettings_WizardNext);
            this.WizardFinish += new WizardFinishEventHandler(DataServerSettings_WizardFinish);
            // Only fills the list; nothing is selected until SetActive picks an entry.
            reloadDeploys();
        }

        /// <summary>
        /// Rebuilds the list from the project's deploys array; a null array leaves the list empty.
        /// Items are mapDeploy objects, so their displayed text is what FindStringExact matches.
        /// </summary>
        void reloadDeploys()
        {
            cmbDeployType.Items.Clear();

            if (m_project.associatedDeployProject.deploys != null)
            {
                foreach (mapDeploy deploy in m_project.associatedDeployProject.deploys)
                {
                    cmbDeployType.Items.Add(deploy);
                }
            }
        }

        /// <summary>
        /// Finish reuses the wizard's Next button handler with finishPressed set, rather than
        /// closing the wizard directly.
        /// </summary>
        void DataServerSettings_WizardFinish(object sender, WizardFinishEventArgs e)
        {
            e.Next = true;
            GetWizard().finishPressed = true;
            GetWizard().nextButton_Click(null, null);
        }

        /// <summary>
        /// Used only by the domain warning: a root equal to this value is treated like an empty
        /// one.
        /// </summary>
        private string defaultdataserver = "http://www.example.com:8082";
        /// <summary>
        /// Base of the URL used when a deploy has no URL, e.g. base + "/" + hostInstanceName + "/".
        /// </summary>
        private string defaultdebugdataserver = "http://localhost:8082";

        /// <summary>
        /// Reloads the page from m_project.selectedDeploy, then writes the boxes back into it.
        /// Forward movement is requested only when Finish was pressed, the move is forward and the
        /// app name is non-empty. The method always returns null.
        /// </summary>
        public override string getRedirectPage(ref bool gotoprev, ref bool gotonext, bool finishPressed, bool movingforward)
        {
            modeDeploy = m_project.selectedDeploy;
            configServerSettings();
            configModeDeploy();

            if (finishPressed && movingforward == true && CheckOk())
            {
                gotonext = true;
            }
            else
            {
                if (finishPressed)
                    finishPressed = false;
            }

            return null;
        }

        private void DataServerSettings_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            modeDeploy = m_project.selectedDeploy;
            // Buttons are set before the selection below loads a deploy; loading calls nextCheck
            // again.
            nextCheck();
            
            // Restores the last used configuration by its list text, falling back to the first
            // entry. The selection change fires cmbDeployType_SelectedIndexChanged, which loads
            // that deploy.
            this.cmbDeployType.SelectedIndex = this.cmbDeployType.FindStringExact(m_project.lastpublishtype);
            if (cmbDeployType.SelectedIndex == -1 && cmbDeployType.Items.Count > 0)
                cmbDeployType.SelectedIndex = 0;
        }

        private void DataServerSettings_WizardNext(object sender, WizardPageEventArgs e)
        {
            // Trims and stores the three fields before the wizard moves on.
            configModeDeploy();
        }

        private void configModeDeploy()
        {
            modeDeploy.dataserverurl = txtMapDataServerUrl.Text.Trim();
            modeDeploy.dataserverroot = txtMapDataServerRoot.Text.Trim();
            modeDeploy.dataserverappname = txtAppName.Text.Trim();
        }

		private void txtDriver_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            try
            {
                // Ignored while configServerSettings is filling the boxes.
                if (!loaded)
                    return;
                updateMapDataServerUrl();
                nextCheck();
            }
            catch (Exception err)
            {
                ErrorHandler.handleError(err);
            }

		
		}

		private void editServer_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Unlocks the full URL box so the user can type a URL that the root and app name
                // would not produce.
                this.toggleServUrlEditMode(false);
            }
            catch (Exception err)
            {
                ErrorHandler.handleError(err);
            }
		}

        /// <summary>
        /// True locks the URL box and false unlocks and focuses it. Editing the root or app name
        /// relocks it, because those edits overwrite the URL.
        /// </summary>
        private void toggleServUrlEditMode(bool enable)
        {
            if(enable)
            {
                this.txtMapDataServerUrl.ReadOnly = true;
            }
            else
            {
                this.txtMapDataServerUrl.ReadOnly = false;
                this.txtMapDataServerUrl.Focus();

            }
        }

        private void updateMapDataServerUrl()
        {
            string serverroot = null;

            if (txtMapDataServerRoot.Text.StartsWith("http://"))
                serverroot = txtMapDataServerRoot.Text.Substring(7);
            else
                serverroot = txtMapDataServerRoot.Text;


            if (serverroot.Contains(":"))
                txtMapDataServerUrl.Text = serverroot + "/" + txtAppName.Text;
            else
                txtMapDataServerUrl.Text = serverroot + ":8082/" + txtAppName.Text;

            if (!txtMapDataServerUrl.Text.StartsWith("http://") && !txtMapDataServerUrl.Text.StartsWith("https://"))
                txtMapDataServerUrl.Text = "http://" + txtMapDataServerUrl.Text;



            modeDeploy.dataserverurl = txtMapDataServerUrl.Text;
        }

        private void txtAppName_Changed(object sender, System.EventArgs e)
        {
            if(!loaded)
                return;
            if (!CheckOk())
                SetWizardButtons(WizardButtons.None);
            else
                SetWizardButtons(WizardButtons.Finish);

            // The URL is regenerated from root and app name, so any hand edit in the URL box is
            // replaced.
            toggleServUrlEditMode(true);

            updateMapDataServerUrl();
            modeDeploy.dataserverappname = txtAppName.Text;
        }

        void nextCheck()
        {
            // Cancel stays enabled even when the page is invalid.
            EnableCancelButton(true);

            if (!CheckOk())
            {
                SetWizardButtons(WizardButtons.None);
                return;
            }

            WizardButtons buts = WizardButtons.Finish | WizardButtons.Cancel;

            // Prev is offered only when this page is not the wizard's first page.
            if (GetWizard().getPageIndex(this) > 0)
                buts |= WizardButtons.Prev;

            SetWizardButtons(buts);
        }

        /// <summary>
        /// Fails only on an empty app name. It also shows or hides the error label, so each call
        /// updates the page.
        /// </summary>
        bool CheckOk()
        {
            bool Ok = true;
            if (this.txtAppName.Text == "")
            {
                this.lblDeployName.Visible = true;
                return false;
            }

            this.lblDeployName.Visible = false;

            return Ok;
        }


        /// <summary>
        /// Starts false, so designer-time text changes are ignored. configServerSettings clears it
        /// while assigning boxes, so the handlers don't rebuild the URL from half-loaded values.
        /// </summary>
        bool loaded = false;
        private void txtMapDataServerRoot_TextChanged(object sender, System.EventArgs e)
        {
            if (!loaded)
                return;
            if (!CheckOk())
                SetWizardButtons(WizardButtons.None);
            else
                SetWizardButtons(WizardButtons.Finish);

            toggleServUrlEditMode(true);

            updateMapDataServerUrl();

            // The domain warning shows for an empty root or the placeholder default.
            if (mapObject.IsEmpty(txtMapDataServerRoot.Text) || txtMapDataServerRoot.Text == defaultdataserver)
            {
                this.lblDomainWarning.Visible = true;
            }
            else
            {
                this.lblDomainWarning.Visible = false;
            }

            modeDeploy.dataserverroot = txtMapDataServerRoot.Text;
        }

        /// <summary>
        /// Not guarded by loaded, so it also runs while configServerSettings assigns the URL. That
        /// stores the http-prefixed form back into the deploy.
        /// </summary>
        private void txtMapDataServerUrl_TextChanged(object sender, EventArgs e)
        {
            // The link label is cleared for an empty URL. Otherwise it links to the URL itself.
            if (txtMapDataServerUrl.Text == "")
                lblConfigureServer.Value = "";
            else
                lblConfigureServer.Value = "<a href=\"" + this.txtMapDataServerUrl.Text + "\">Test and Configure Server</a>";

            modeDeploy.dataserverurl = txtMapDataServerUrl.Text;

            if (txtMapDataServerUrl.Text.Contains("localhost"))
            {
                lblUrlError.Text = "Warning: this URL will not allow automatic project load by the device. An external url with a static ip or a domain name is recommended";
            }
            else
            {
                this.lblUrlError.Text = "";
            }
        }

        /// <summary>
        /// Index -1 occurs when nothing is selected, for example after deleting the first entry.
        /// </summary>
        private void cmbDeployType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbDeployType.SelectedIndex == -1)
                return;

            // Remembers the chosen entry's text, which SetActive later matches to reselect it.
            this.m_project.setLastPublishType(cmbDeployType.Text);

            modeDeploy = (mapDeploy)cmbDeployType.SelectedItem;

            configServerSettings();
        }

        /// <summary>
        /// Loads modeDeploy into the boxes. The order matters: loaded is cleared first and set
        /// again only after the last assignment.
        /// </summary>
        void configServerSettings()
        {
            loaded = false;
            txtMapDataServerUrl.Text = modeDeploy.dataserverurl;
            txtMapDataServerRoot.Text = modeDeploy.dataserverroot;
            txtAppName.Text = modeDeploy.dataserverappname;

            string url = "";
            // With no stored URL, the debug server plus the instance name is shown, and the app
            // name defaults to the instance name.
            if (modeDeploy.dataserverurl == null)
            {
                url = defaultdebugdataserver + "/" + WhiteLabel.hostInstanceName + "/";
                this.txtAppName.Text = WhiteLabel.hostInstanceName;
            }
            else
            {
                url = modeDeploy.dataserverurl;

                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                    url = "http://" + modeDeploy.dataserverurl;

                // A non-empty stored app name replaces whatever the first assignment put in the
                // box.
                if (modeDeploy.dataserverappname != "")
                    this.txtAppName.Text = modeDeploy.dataserverappname;
                else if (modeDeploy.dataserverurl.Contains("/"))
                {
                    string strUrl = modeDeploy.dataserverurl;
                    if(strUrl.EndsWith("/"))
                        strUrl = strUrl.Substring(0,strUrl.Length -1);
                    this.txtAppName.Text = modeDeploy.dataserverappname;
                }
            }
             
            txtMapDataServerUrl.Text = url;

            txtMapDataServerRoot.Text = modeDeploy.dataserverroot;

            toggleServUrlEditMode(true);
            loaded = true;

            // During construction no wizard may be attached yet, so the button check is skipped.
            if (this.GetWizard() != null)
                nextCheck();

            // Delete is disabled when the list holds exactly one entry.
            if (cmbDeployType.Items.Count == 1)
                this.btnDelete.Enabled = false;
            else
                this.btnDelete.Enabled = true;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int ind = cmbDeployType.SelectedIndex;
            if (ind == -1)
                return;

            mapDeploy deploy = (mapDeploy)cmbDeployType.SelectedItem;
            
            cmbDeployType.Items.RemoveAt(ind);
            // Selecting the previous entry loads it through the selection handler. Deleting the
            // first entry leaves nothing selected.
            cmbDeployType.SelectedIndex = ind - 1;

            // The array is replaced by the RemoveItem result, keeping it in step with the list.
            this.m_project.associatedDeployProject.deploys = mapArrays.RemoveItem<mapDeploy>(this.m_project.associatedDeployProject.deploys,deploy);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // An empty name is rejected with a message box, even though the Add button is disabled
            // for empty text.
            if (this.txtNewName.Text == "")
            {
                MessageBox.Show("Please enter a name for this server");
                return;
            }

            mapDeploy deploy = new mapDeploy();
            deploy.name = this.txtNewName.Text;
            this.txtNewName.Text = "";
            // The new deploy, holding only a name, is appended to the array. The list is then
            // rebuilt from that array.
            this.m_project.associatedDeployProject.deploys = mapArrays.InsertAtEnd<mapDeploy>(this.m_project.associatedDeployProject.deploys, deploy);

            reloadDeploys();
            // Selects the new last entry, which loads it into the boxes through the selection
            // handler.
            cmbDeployType.SelectedIndex = m_project.associatedDeployProject.deploys.Length - 1;

        }

        private void txtNewName_TextChanged(object sender, EventArgs e)
        {
            // Add is enabled only while a name is typed; the designer starts it disabled.
            btnAdd.Enabled = txtNewName.Text != "";
        }

        /// <summary>
        /// Clean up any resources being used.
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

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.btnTestConnection = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.txtNewName = new System.Windows.Forms.TextBox();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.btnAdd = new Infragistics.Win.Misc.UltraButton();
            this.cmbDeployType = new System.Windows.Forms.ListBox();
            this.lblDeployName = new System.Windows.Forms.Label();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.lblUrlError = new System.Windows.Forms.Label();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblConfigureServer = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.txtAppName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtMapDataServerUrl = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblDomainWarning = new System.Windows.Forms.Label();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.txtMapDataServerRoot = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.serverEdit = new Infragistics.Win.Misc.UltraButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAppName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMapDataServerUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMapDataServerRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
            this.ultraExpandableGroupBox1.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.BackColor = System.Drawing.Color.LightGray;
            this.Banner.Subtitle = " ";
            this.Banner.Title = "Publish Host Server Settings";
            // 
            // btnTestConnection
            // 
            appearance5.BackColor = System.Drawing.Color.LightGray;
            appearance5.BorderColor = System.Drawing.Color.DarkGray;
            appearance5.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnTestConnection.Appearance = appearance5;
            this.btnTestConnection.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.btnTestConnection.Location = new System.Drawing.Point(560, 421);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(105, 23);
            this.btnTestConnection.TabIndex = 33;
            this.btnTestConnection.Text = "Test Connection";
            this.toolTip1.SetToolTip(this.btnTestConnection, "This will check that Designer can connect to the MapDataServer, and that the MapDataServer can connect to the database using these settings");
            this.btnTestConnection.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox1.Controls.Add(this.ultraExpandableGroupBox1);
            this.groupBox1.Controls.Add(this.cmbDeployType);
            this.groupBox1.Controls.Add(this.lblDeployName);
            this.groupBox1.Controls.Add(this.ultraLabel3);
            this.groupBox1.Controls.Add(this.lblUrlError);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Controls.Add(this.lblConfigureServer);
            this.groupBox1.Controls.Add(this.txtAppName);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.txtMapDataServerUrl);
            this.groupBox1.Controls.Add(this.lblDomainWarning);
            this.groupBox1.Controls.Add(this.ultraLabel4);
            this.groupBox1.Controls.Add(this.txtMapDataServerRoot);
            this.groupBox1.Controls.Add(this.ultraLabel7);
            this.groupBox1.Controls.Add(this.serverEdit);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBox1.Location = new System.Drawing.Point(3, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(684, 248);
            this.groupBox1.TabIndex = 31;
            this.groupBox1.TabStop = false;
            // 
            // ultraLabel5
            // 
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Middle";
            this.ultraLabel5.Appearance = appearance7;
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(161, 9);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(63, 14);
            this.ultraLabel5.TabIndex = 42;
            this.ultraLabel5.Text = "Add Config:";
            // 
            // txtNewName
            // 
            this.txtNewName.Location = new System.Drawing.Point(230, 7);
            this.txtNewName.Name = "txtNewName";
            this.txtNewName.Size = new System.Drawing.Size(100, 20);
            this.txtNewName.TabIndex = 41;
            this.txtNewName.TextChanged += new System.EventHandler(this.txtNewName_TextChanged);
            // 
            // btnDelete
            // 
            appearance13.BackColor = System.Drawing.Color.LightGray;
            appearance13.BorderColor = System.Drawing.Color.DarkGray;
            appearance13.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnDelete.Appearance = appearance13;
            this.btnDelete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.btnDelete.Location = new System.Drawing.Point(21, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(105, 23);
            this.btnDelete.TabIndex = 40;
            this.btnDelete.Text = "Delete Selected";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            appearance16.BackColor = System.Drawing.Color.LightGray;
            appearance16.BorderColor = System.Drawing.Color.DarkGray;
            appearance16.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnAdd.Appearance = appearance16;
            this.btnAdd.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(341, 4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(48, 23);
            this.btnAdd.TabIndex = 39;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cmbDeployType
            // 
            this.cmbDeployType.FormattingEnabled = true;
            this.cmbDeployType.Location = new System.Drawing.Point(137, 19);
            this.cmbDeployType.Name = "cmbDeployType";
            this.cmbDeployType.Size = new System.Drawing.Size(120, 56);
            this.cmbDeployType.TabIndex = 38;
            this.cmbDeployType.SelectedIndexChanged += new System.EventHandler(this.cmbDeployType_SelectedIndexChanged);
            // 
            // lblDeployName
            // 
            this.lblDeployName.AutoSize = true;
            this.lblDeployName.ForeColor = System.Drawing.Color.Maroon;
            this.lblDeployName.Location = new System.Drawing.Point(444, 119);
            this.lblDeployName.Name = "lblDeployName";
            this.lblDeployName.Size = new System.Drawing.Size(154, 13);
            this.lblDeployName.TabIndex = 37;
            this.lblDeployName.Text = "Error :  Name can not be empty";
            // 
            // ultraLabel3
            // 
            appearance24.TextHAlignAsString = "Left";
            appearance24.TextVAlignAsString = "Middle";
            this.ultraLabel3.Appearance = appearance24;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(9, 22);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(54, 14);
            this.ultraLabel3.TabIndex = 35;
            this.ultraLabel3.Text = "Publish to";
            this.toolTip1.SetToolTip(this.ultraLabel3, "The url and port of the Apache Tomcat installation, this must be accessible from " +
                    "your mobile devices, e.g http://www.mydomain.com");
            // 
            // lblUrlError
            // 
            this.lblUrlError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblUrlError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUrlError.ForeColor = System.Drawing.Color.Maroon;
            this.lblUrlError.Location = new System.Drawing.Point(6, 210);
            this.lblUrlError.Name = "lblUrlError";
            this.lblUrlError.Size = new System.Drawing.Size(651, 26);
            this.lblUrlError.TabIndex = 34;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Top";
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.Location = new System.Drawing.Point(137, 173);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(452, 53);
            this.ultraLabel1.TabIndex = 33;
            this.ultraLabel1.Text = "This URL is used to publish to the server and also by the mobile devices to access the server. It should be an external url accessible by the mobile device.. http://www.mydomain.com/instance";
            this.ultraLabel1.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            // 
            // lblConfigureServer
            // 
            this.lblConfigureServer.Location = new System.Drawing.Point(265, 117);
            this.lblConfigureServer.Name = "lblConfigureServer";
            this.lblConfigureServer.Size = new System.Drawing.Size(173, 20);
            this.lblConfigureServer.TabIndex = 32;
            this.lblConfigureServer.TabStop = true;
            this.lblConfigureServer.Value = "";
            // 
            // txtAppName
            // 
            this.txtAppName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtAppName.Location = new System.Drawing.Point(137, 116);
            this.txtAppName.Name = "txtAppName";
            this.txtAppName.Size = new System.Drawing.Size(109, 21);
            this.txtAppName.TabIndex = 8;
            this.txtAppName.Text = "";
            this.txtAppName.TextChanged += new System.EventHandler(this.txtAppName_Changed);
            // 
            // ultraLabel2
            // 
            appearance18.TextHAlignAsString = "Left";
            appearance18.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance18;
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(6, 119);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(114, 14);
            this.ultraLabel2.TabIndex = 31;
            this.ultraLabel2.Text = "Tomcat Deploy Name";
            this.toolTip1.SetToolTip(this.ultraLabel2, "The name of the web application as installed in Apache Tomcat");
            // 
            // txtMapDataServerUrl
            // 
            this.txtMapDataServerUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtMapDataServerUrl.Location = new System.Drawing.Point(137, 146);
            this.txtMapDataServerUrl.Name = "txtMapDataServerUrl";
            this.txtMapDataServerUrl.Size = new System.Drawing.Size(427, 21);
            this.txtMapDataServerUrl.TabIndex = 9;
            this.txtMapDataServerUrl.TextChanged += new System.EventHandler(this.txtMapDataServerUrl_TextChanged);
            // 
            // lblDomainWarning
            // 
            this.lblDomainWarning.AutoSize = true;
            this.lblDomainWarning.ForeColor = System.Drawing.Color.Maroon;
            this.lblDomainWarning.Location = new System.Drawing.Point(361, 87);
            this.lblDomainWarning.Name = "lblDomainWarning";
            this.lblDomainWarning.Size = new System.Drawing.Size(157, 13);
            this.lblDomainWarning.TabIndex = 30;
            this.lblDomainWarning.Text = "Domain address : port (required)";
            // 
            // ultraLabel4
            // 
            appearance19.TextHAlignAsString = "Left";
            appearance19.TextVAlignAsString = "Middle";
            this.ultraLabel4.Appearance = appearance19;
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(6, 149);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(40, 14);
            this.ultraLabel4.TabIndex = 19;
            this.ultraLabel4.Text = "Full Url";
            // 
            // txtMapDataServerRoot
            // 
            this.txtMapDataServerRoot.AcceptsReturn = true;
            this.txtMapDataServerRoot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtMapDataServerRoot.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtMapDataServerRoot.Location = new System.Drawing.Point(137, 84);
            this.txtMapDataServerRoot.Name = "txtMapDataServerRoot";
            this.txtMapDataServerRoot.Size = new System.Drawing.Size(213, 21);
            this.txtMapDataServerRoot.TabIndex = 6;
            this.txtMapDataServerRoot.TextChanged += new System.EventHandler(this.txtMapDataServerRoot_TextChanged);
            // 
            // ultraLabel7
            // 
            appearance34.TextHAlignAsString = "Left";
            appearance34.TextVAlignAsString = "Middle";
            this.ultraLabel7.Appearance = appearance34;
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(6, 87);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(73, 14);
            this.ultraLabel7.TabIndex = 28;
            this.ultraLabel7.Text = "Domain : Port";
            this.toolTip1.SetToolTip(this.ultraLabel7, "The url and port of the Apache Tomcat installation, this must be accessible from " +
                    "your mobile devices, e.g http://www.mydomain.com");
            // 
            // serverEdit
            // 
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.serverEdit.Appearance = appearance2;
            this.serverEdit.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.serverEdit.Location = new System.Drawing.Point(580, 144);
            this.serverEdit.Name = "serverEdit";
            this.serverEdit.Size = new System.Drawing.Size(48, 23);
            this.serverEdit.TabIndex = 10;
            this.serverEdit.Text = "Edit";
            this.serverEdit.Click += new System.EventHandler(this.editServer_Click);
            // 
            // ultraExpandableGroupBox1
            // 
            this.ultraExpandableGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(404, 78);
            this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(263, 10);
            this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
            this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(413, 65);
            this.ultraExpandableGroupBox1.TabIndex = 43;
            this.ultraExpandableGroupBox1.Text = "Edit Configurations";
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.btnDelete);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.ultraLabel5);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.btnAdd);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.txtNewName);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(3, 19);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(407, 43);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // DataServerSettings
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.groupBox1);
            this.Name = "DataServerSettings";
            this.Size = new System.Drawing.Size(710, 474);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.btnTestConnection, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAppName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMapDataServerUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMapDataServerRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
            this.ultraExpandableGroupBox1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
