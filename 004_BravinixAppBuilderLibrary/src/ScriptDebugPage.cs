/*
 * A wizard page where the user turns script debugging on or off for the project's selected
 * deployment and chooses which scripts to debug. The constructor fills a checked list with every
 * script from the project, each checked according to its debug flag. The list stays hidden until
 * the enable checkbox is ticked. SetActive loads the selected deployment into modeDeploy and syncs
 * the checkbox. The checkbox handler writes the setting back and, when enabled, picks a host IP
 * address for the project's debugurl. Each check or uncheck in the list writes straight to that
 * script's debug flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Wizard.UI;
using Infragistics.Win.UltraWinTree;
using Microsoft.DeviceEmulatorManager.Interop;
using Infragistics.Win.Misc;

namespace Bravinix.AppBuilder.Library
{
    public class ScriptDebugPage : InternalWizardPage
    {
        private IContainer components;
        private Label label1;
        private ToolTip toolTip1;
        private CheckBox chkEnableScriptDebug;
        private CheckedListBox lstEnables;
        private UltraButton btnCheckAll;
        private UltraButton btnCheckNone;

        public mapProject m_project;
        private mapDeploy modeDeploy;

        /// <summary>
        /// Disposing components also disposes toolTip1, which was created with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnCheckAll = new Infragistics.Win.Misc.UltraButton();
            this.btnCheckNone = new Infragistics.Win.Misc.UltraButton();
            this.chkEnableScriptDebug = new System.Windows.Forms.CheckBox();
            this.lstEnables = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // Banner
            // 
            this.Banner.BackColor = System.Drawing.Color.LightGray;
            this.Banner.Subtitle = " ";
            this.Banner.Title = "Script Debugging";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Maroon;
            this.label1.Location = new System.Drawing.Point(124, 305);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 25;
            // 
            // btnCheckAll
            // 
            appearance1.BackColor = System.Drawing.Color.LightGray;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnCheckAll.Appearance = appearance1;
            this.btnCheckAll.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderlessButton;
            this.btnCheckAll.Location = new System.Drawing.Point(67, 131);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(81, 23);
            this.btnCheckAll.TabIndex = 37;
            this.btnCheckAll.Text = "Check All";
            this.toolTip1.SetToolTip(this.btnCheckAll, "This will check that Designer can connect to the MapDataServer, and that the MapD" +
                    "ataServer can connect to the database using these settings");
            this.btnCheckAll.Visible = false;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // btnCheckNone
            // 
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnCheckNone.Appearance = appearance2;
            this.btnCheckNone.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderlessButton;
            this.btnCheckNone.Location = new System.Drawing.Point(67, 172);
            this.btnCheckNone.Name = "btnCheckNone";
            this.btnCheckNone.Size = new System.Drawing.Size(81, 23);
            this.btnCheckNone.TabIndex = 38;
            this.btnCheckNone.Text = "Check None";
            this.toolTip1.SetToolTip(this.btnCheckNone, "This will check that Designer can connect to the MapDataServer, and that the MapD" +
                    "ataServer can connect to the database using these settings");
            this.btnCheckNone.Visible = false;
            this.btnCheckNone.Click += new System.EventHandler(this.btnCheckNone_Click);
            // 
            // chkEnableScriptDebug
            // 
            this.chkEnableScriptDebug.AutoSize = true;
            this.chkEnableScriptDebug.Location = new System.Drawing.Point(4, 82);
            this.chkEnableScriptDebug.Name = "chkEnableScriptDebug";
            this.chkEnableScriptDebug.Size = new System.Drawing.Size(144, 17);
            this.chkEnableScriptDebug.TabIndex = 34;
            this.chkEnableScriptDebug.Text = "Enable Script Debugging";
            this.chkEnableScriptDebug.UseVisualStyleBackColor = true;
            this.chkEnableScriptDebug.CheckedChanged += new System.EventHandler(this.chkEnableScriptDebug_CheckedChanged);
            // 
            // lstEnables
            // 
            this.lstEnables.CheckOnClick = true;
            this.lstEnables.ColumnWidth = 240;
            this.lstEnables.FormattingEnabled = true;
            this.lstEnables.Location = new System.Drawing.Point(182, 82);
            this.lstEnables.MultiColumn = true;
            this.lstEnables.Name = "lstEnables";
            this.lstEnables.Size = new System.Drawing.Size(483, 319);
            this.lstEnables.TabIndex = 36;
            this.lstEnables.Sorted = true;
            this.lstEnables.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstEnables_ItemCheck);
            // 
            // ScriptDebugPage
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnCheckNone);
            this.Controls.Add(this.btnCheckAll);
            this.Controls.Add(this.chkEnableScriptDebug);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lstEnables);
            this.Name = "ScriptDebugPage";
            this.Size = new System.Drawing.Size(710, 474);
            this.Controls.SetChildIndex(this.lstEnables, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.chkEnableScriptDebug, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.btnCheckAll, 0);
            this.Controls.SetChildIndex(this.btnCheckNone, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
      
        public ScriptDebugPage(mapProject _mapProject)
        {
            InitializeComponent();
            m_project = _mapProject;
            SetActive += new WizardSetActiveEventHandler(ScriptDebugPage_SetActive);                 
            WizardFinish += new WizardFinishEventHandler(ScriptDebugPage_WizardFinish);

            // The list is sorted, so Add returns the item's sorted position. That returned index
            // is used to check the right item.
            if (lstEnables.Items.Count == 0)
            {
                List<mapScript> scripts = new List<mapScript>();
                m_project.getScripts(scripts);

                foreach (mapScript script in scripts)
                {
                    int index = lstEnables.Items.Add(script);
                    // SetItemChecked raises ItemCheck, so lstEnables_ItemCheck writes the same
                    // value back to script.debug.
                    lstEnables.SetItemChecked(index, script.debug);
                 }

            }
            lstEnables.Visible = false;          
        }

        private void ScriptDebugPage_WizardFinish(object sender, WizardFinishEventArgs e)
        {
            // Finish is routed through the next-button logic with finishPressed set, so
            // getRedirectPage sees finishPressed as true.
            e.Next = true;          
            GetWizard().finishPressed = true;
            GetWizard().nextButton_Click(null, null);
        }

        public override bool CheckDataValid()
        {
            // Always false.
            return false;
        }

        public override string getRedirectPage(ref bool gotoprev, ref bool gotonext, bool finishPressed, bool movingForward)
        {
            // When Finish is pressed with no scripts, debugging is switched off and gotonext is
            // set. Null is returned in every case.
            if (finishPressed && lstEnables.Items.Count == 0)
            {
                //for files with no scripts, uncheck scriptdebug as there's nothing to debug
                m_project.selectedDeploy.scriptDebug = false;
                gotonext = true;
            }

            return null;
        }

        private void ScriptDebugPage_SetActive(object sender, WizardSetActiveEventArgs e)      
        {          
            // modeDeploy is set before Checked is assigned, because a change to Checked raises
            // CheckedChanged, which writes to modeDeploy.
            modeDeploy = m_project.selectedDeploy;
            chkEnableScriptDebug.Checked = modeDeploy.scriptDebug;
            
            EnableCancelButton(true);
            SetWizardButtons(WizardButtons.Next | WizardButtons.Previous | WizardButtons.Finish);        
        }

        private void chkEnableScriptDebug_CheckedChanged(object sender, EventArgs e)
        {
            lstEnables.Visible = chkEnableScriptDebug.Checked;
            
            modeDeploy.scriptDebug = chkEnableScriptDebug.Checked;

            btnCheckAll.Visible = chkEnableScriptDebug.Checked;
            btnCheckNone.Visible = chkEnableScriptDebug.Checked;

            if (chkEnableScriptDebug.Checked)
            {
                // Resolves this machine's addresses through DNS using its host name.
                string strHostName = System.Net.Dns.GetHostName();
                System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostByName(strHostName);
                System.Net.IPAddress[] addr = ipEntry.AddressList;

                //if no IP then script debugging is turned off
                if (addr == null || addr.Length == 0)
                {
                    MessageBox.Show("IP address not found, script debugging will not be available");
                    // Unchecking re-enters this handler, which hides the list and buttons and sets
                    // scriptDebug to false.
                    chkEnableScriptDebug.Checked = false;
                }
                else if (addr.Length == 1)
                {
                    // A single address is used whatever its range.
                    m_project.debugurl = addr[0].ToString();
                }
                else
                {

                    //get the first private ip address
                    for (int i = 0; i < addr.Length; i++)
                    {
                        string ipAdd = addr[i].ToString();
                        if (ipAdd.StartsWith("10.") == true
                            || ipAdd.StartsWith("172.1") == true
                            || ipAdd.StartsWith("172.2") == true
                            || ipAdd.StartsWith("172.31") == true
                            || ipAdd.StartsWith("192.168") == true)
                        {
                            m_project.debugurl = ipAdd;
                            break;
                        }

                    }
                }

            }
        }

        private void lstEnables_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            int index = e.Index;
            mapScript script = (mapScript)lstEnables.Items[index];
            // NewValue is the state after the click, because ItemCheck fires before the list's own
            // checked state changes.
            script.debug = e.NewValue == CheckState.Checked ? true : false;
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            checkallnone(true);
        }

        private void checkallnone(bool check)
        {
            // Each SetItemChecked raises ItemCheck, so every script's debug flag is updated as
            // well.
            for (int i = 0; i < lstEnables.Items.Count; i++)
            {
                lstEnables.SetItemChecked(i, check);
            }
        }

        private void btnCheckNone_Click(object sender, EventArgs e)
        {
            checkallnone(false);
        }

    }
}
