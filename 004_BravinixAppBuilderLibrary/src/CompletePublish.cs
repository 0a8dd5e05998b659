/*
 * Runs the last page of a publish wizard and the per-platform emulator tools shown on it. The
 * constructor hands the status and URL labels, the project and its selected deploy to a
 * PublishMethods helper, whose CompletePublish result sets the wizard buttons each time the page
 * becomes active. Each platform radio button hides the other groups, records the choice in
 * AppSettings.appSettings.platform, calls showLogo and shows either setup or launch buttons
 * depending on which settings are filled in. Setup buttons open frmPreferences modally and then
 * rerun that visibility logic, while launch buttons first check the public error field. Emulator
 * status reaches the UI thread through updateStatus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;

using Infragistics.Win.UltraWinTree;

using Wizard.UI;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Bravinix.Config;

using Infragistics.Win.UltraWinTabControl;

namespace Bravinix.AppBuilder.Library {
    public partial class CompletePublish : ExternalWizardPage {
        const int debugVersion = 2633;

        /// <summary>
        /// The project being published. It is assigned after InitializeComponent and is shared with
        /// PublishMethods and the simulator launchers.
        /// </summary>
        Bravinix.ProjectObjectModel.mapProject project;
        /// <summary>
        /// Taken from proj.selectedDeploy at construction, so a later change of the project's
        /// selected deploy is not seen through this field; the Windows Mobile launch reads
        /// project.selectedDeploy directly instead.
        /// </summary>
        mapDeploy deploy;
        BackgroundWorker worker;
        /// <summary>
        /// Null means there are no publish errors. Any non-null value makes the emulator and
        /// install buttons ask for confirmation through checkError before they do anything.
        /// </summary>
        public string error = null;

        bool dopublish;

        /// <summary>
        /// Helper that is built once per page and writes into txtStatus and txtUrl.
        /// </summary>
        PublishMethods publish;
        /// <summary>
        /// Delegate to updateStatus_Mainthread, kept so that updateStatus can hand it to
        /// Control.Invoke.
        /// </summary>
        WmSimulatorTest.updateStatus updatestatus;

        public CompletePublish(mapProject proj,bool dopublish) {
            this.dopublish = dopublish;
            this.deploy = proj.selectedDeploy;

            InitializeComponent();
            
            this.project = proj;

            // PublishMethods has to be built after InitializeComponent, because it receives the
            // txtStatus and txtUrl controls, which are still null before that call.
            publish = new PublishMethods(this.txtStatus, this.txtUrl, this.project, this.deploy, this.dopublish,this.ParentForm,this);

            updatestatus = new WmSimulatorTest.updateStatus(updateStatus_Mainthread);
            this.WizardBack += new WizardPageEventHandler(CompletePublish_WizardBack);  
            this.WizardFinish += new WizardFinishEventHandler(CompletePublish_WizardFinish);  
        
            // Restores the last chosen platform. Setting Checked does not raise Click, so the
            // matching handler is called by hand with null arguments, which it ignores. When no
            // case matches, the designer layout stays, and in it the Blackberry group is the only
            // platform group not hidden.
            switch (AppSettings.appSettings.platform)
                {
                
                    case PlatformList.BB:
                        radioButton1.Checked = true;
                        radioButton1_Click(null, null);
                        break;
                    case PlatformList.AndroidPhone:
                        radioButton2.Checked = true;
                        radioButton2_Click(null, null);
                        break;
                    case PlatformList.WindowsMobile:
                        radioButton3.Checked = true;
                        radioButton3_Click(null, null);
                        break;
                    case PlatformList.Playbook:
                        radioButton4.Checked = true;
                        radioButton4_Click(null, null);
                        break;
                    case PlatformList.IOS:
                        radioButton5.Checked = true;
                        radioButton5_Click(null, null);
                        break;
                }
            
        }
        /// <summary>
        /// PublishMethods.CompletePublish runs each time the page is shown and returns the set of
        /// wizard buttons to enable.
        /// </summary>
        void CompletePublish_SetActive(object sender, WizardSetActiveEventArgs e) {
            this.SetWizardButtons(publish.CompletePublish(sender, e));
        }
        /// <summary>
        /// Public wrappers over the protected wizard-page calls, so objects holding a reference to
        /// this page can change the Cancel and Finish buttons.
        /// </summary>
        public void enableCancel(bool enable) {
            this.EnableCancelButton(enable);
        }
        public void enableFinish() {
            this.SetWizardButtons(WizardButtons.Finish);
        }
        
        #region web button handlers

        /// <summary>
        /// Closes the whole wizard by casting GetWizard() to a Form; an exception is reported
        /// through ErrorHandler instead of being thrown.
        /// </summary>
        void btnTest_Click(object sender, EventArgs e) {
            try {
                ((Form)GetWizard()).Close();
            } catch (Exception ex) {
                ErrorHandler.handleError(ex);
            }
        }
        #endregion

        #region wizard events
        /// <summary>
        /// Back always jumps to the page named DataServerSettings rather than to the previous page.
        /// It re-enables Cancel and clears the wizard's finishPressed flag.
        /// </summary>
        void CompletePublish_WizardBack(object sender, WizardPageEventArgs e) {
            EnableCancelButton(true);
            e.NewPage = "DataServerSettings";
            GetWizard().finishPressed = false;
           
        }
        /// <summary>
        /// After Finish, the script editor opens for the project only when the selected deploy has
        /// scriptDebug set.
        /// </summary>
        void CompletePublish_WizardFinish(object sender, System.ComponentModel.CancelEventArgs e) {
            if (deploy.scriptDebug) {
                ScriptEditorMdiContainer.showme(project, true);
            }  
        }
        
        void CompletePublish_WizardNext(object sender, WizardPageEventArgs e) {

        }

        void CompletePublish_QueryCancel(object sender, System.ComponentModel.CancelEventArgs e) {

        }
        #endregion

        /// <summary>
        /// Shows the preferences dialog modally, then reruns the Blackberry handler so the MDS and
        /// emulator buttons reflect any paths saved in the dialog.
        /// </summary>
        private void btnSetupMDS_Click(object sender, EventArgs e)
        {
            try
            {
                frmPreferences f = new frmPreferences();


                f.ShowDialog();

                radioButton1_Click(null, null);

            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// Follows the same flow as the MDS setup, so once simulatorPath is set, Start Emulator
        /// takes this button's place.
        /// </summary>
        private void btnBlackberrySetup_Click(object sender, EventArgs e)
        {
            try
            {
                frmPreferences f = new frmPreferences();

                
                f.ShowDialog();

                radioButton1_Click(null, null);
               
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// After the dialog closes, the Android handler chooses between Setup Android and the
        /// device and install buttons.
        /// </summary>
        private void btnAndroidSetup_Click(object sender, EventArgs e)
        {
            try
            {
                frmPreferences f = new frmPreferences();

                
                f.ShowDialog();

                radioButton2_Click(null, null);
              
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// Passes the error gate, then starts the project's simulator. The Android Install Client
        /// button makes the same call with the same arguments.
        /// </summary>
        private void btnLaunchBBSim_Click(object sender, EventArgs e)
        {
            try
            {
                if ((error == null) || checkError())
                {
                    SimulatorTest.StartSimulator(this.project, true);
                                     
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void btnLaunchDroidSim_Click(object sender, EventArgs e)
        {
            try
            {
                 if ((error == null) || checkError())
                {
                    SimulatorTest.StartSimulator(this.project, true);
                    
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        private void btnLaunchAvdMgr_Click(object sender, EventArgs e)
        {
            try
            {
                if ((error == null) || checkError())
                {
                    SimulatorTest.StartAvdMgr();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

       
        /// <summary>
        /// Returns true only when the user answers Yes.
        /// </summary>
        public bool checkError()
        {
            DialogResult result = MessageBox.Show("There are publish errors, do you want to continue?", "", MessageBoxButtons.YesNo);
            return result == DialogResult.Yes;
            
        }
        private void btn_LaunchWMSim_Click(object sender, EventArgs e)
        {
            try
            {
                if ((error == null) || checkError())
                {
                    // Text is empty when radioButton3_Click found no saved device in the list, so
                    // the user has to pick one.
                    if (cmbWMDevices.Text == "")
                    {
                        MessageBox.Show("Please select a device");

                        return;
                    }

                    // The chosen device is saved so that the next visit preselects it.
                    AppSettings.appSettings.wdDevice = cmbWMDevices.Text;
                    AppSettings.appSettings.Save();

                    txtStatus.Text = "Starting emulator. If the application does not start on the emulator, ensure the device is connected in Active Sync / Windows Mobile Device Center and try again. ";
                    // DoEvents lets the new status text paint before the emulator work begins.
                    Application.DoEvents();

                    WmSimulatorTest sim;
                    string dataserverurl = null;
                    
                        // A null value here makes Contains throw, and the catch below passes that
                        // to ErrorHandler.
                        dataserverurl = project.selectedDeploy.dataserverurl;
                   

                    if (dataserverurl.Contains("localhost"))
                    {
                        string ip = this.getMyIp(); 
                        txtStatus.Text += " The url 'localhost' was changed to '"+ip+" for Windows Mobile emulator.";
                        dataserverurl = dataserverurl.Replace("localhost", ip);
                    }
                    sim = new WmSimulatorTest(dataserverurl, "user1");
                    
                    // Progress messages arrive through updateStatus, which marshals each one onto
                    // the UI thread.
                    sim.StartSimulator(project, cmbWMDevices.Text, new WmSimulatorTest.updateStatus(updateStatus));
                    
                    
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Resolves this host's name and returns the first address in its list; on any exception it
        /// returns a fixed message string instead of an address.
        /// </summary>
        private string getMyIp()
        {
            try
            {
                
                string hostName = Dns.GetHostName();
                IPHostEntry localhost = Dns.GetHostByName(hostName);

                IPAddress[] addr = localhost.AddressList;
                return addr[0].ToString();
            }
            catch (Exception)
            {
                return "error getting ip";
            }
            
          
        
        }
        /// <summary>
        /// Can be called from any thread. Control.Invoke runs updateStatus_Mainthread on the thread
        /// that owns this control and waits for it, so the caller blocks until the label is set.
        /// The control's handle must already exist, or Invoke throws.
        /// </summary>
        public void updateStatus(string txt)
        {
            this.Invoke(this.updatestatus, new object[] { txt });
        }

        /// <summary>
        /// Must run on the UI thread; callers on other threads go through updateStatus.
        /// </summary>
        public void updateStatus_Mainthread(string txt)
        {
            
            this.txtStatus.Text = txt;
        }

        /// <summary>
        /// Unlike the emulator buttons, this button and the device manager button skip the error
        /// gate.
        /// </summary>
        private void btnStartMDS_Click(object sender, EventArgs e)
        {
            SimulatorTest.StartMDS();
        }
  
        private void btnDevMgr_Click(object sender, EventArgs e)
        {
          
            WmSimulatorTest.startDeviceManager(true);
        }


        /// <summary>
        /// Called by the constructor and by the Blackberry setup buttons to refresh the panel. Each
        /// launch button shares its location with a setup button, so one button of each pair is
        /// shown: a non-empty simulatorPath shows Start Emulator instead of Setup Blackberry, and a
        /// non-empty mds_path shows MDS instead of Setup MDS.
        /// </summary>
        private void radioButton1_Click(object sender, EventArgs e)
        {
            
            groupBox2.Visible = false;
            bbLogo2.Visible = true;
            groupBox4.Visible = false;
            groupBox5.Visible = false;
            groupBox6.Visible = false;

            // Stored only on the in-memory settings; none of the radio handlers call Save.
            AppSettings.appSettings.platform = PlatformList.BB;
            showLogo();

            if (AppSettings.appSettings.simulatorPath != null && !AppSettings.appSettings.simulatorPath.Equals(""))
            {
                btnLaunchBBSim.Visible = true;
                btnBlackberrySetup.Visible = false;
            }
            else
            {
                btnLaunchBBSim.Visible = false;
                btnBlackberrySetup.Visible = true;
            }
            if (AppSettings.appSettings.mds_path != null && !AppSettings.appSettings.mds_path.Equals(""))
            {
                btnStartMDS.Visible = true;
                btnSetupMDS.Visible = false;
            }
            else
            {
                btnStartMDS.Visible = false;
                btnSetupMDS.Visible = true;
            }

        }

        /// <summary>
        /// Device Manager and Install Client appear together only when droidSimulatorPath is
        /// non-empty. Otherwise Setup Android takes Install Client's position.
        /// </summary>
        private void radioButton2_Click(object sender, EventArgs e)
        {
            groupBox2.Visible = false;
            bbLogo2.Visible = false;
            groupBox4.Visible = true;
            groupBox5.Visible = false;
            groupBox6.Visible = false;

            AppSettings.appSettings.platform = PlatformList.AndroidPhone;
            showLogo();

            if (AppSettings.appSettings.droidSimulatorPath != null && !AppSettings.appSettings.droidSimulatorPath.Equals(""))
            {
                btnLaunchAvdMgr.Visible = true;
                btnLaunchDroidSim.Visible = true;
                btnAndroidSetup.Visible = false;
            }
            else
            {
                btnLaunchAvdMgr.Visible = false;
                btnLaunchDroidSim.Visible = false;
                btnAndroidSetup.Visible = true;
            }
        }

        private void radioButton3_Click(object sender, EventArgs e)
        {
            // The list is rebuilt on every selection, and the saved wdDevice is selected by exact
            // match. If it is missing, FindStringExact gives -1, which clears the selection and
            // leaves Text empty.
            cmbWMDevices.Items.Clear();
            cmbWMDevices.Items.AddRange((object[])WmSimulatorTest.getDeviceNames());
            cmbWMDevices.SelectedIndex = cmbWMDevices.FindStringExact( AppSettings.appSettings.wdDevice);

            groupBox2.Visible = true;
            bbLogo2.Visible = false;
            groupBox4.Visible = false;
            groupBox5.Visible = false;
            groupBox6.Visible = false;

            AppSettings.appSettings.platform = PlatformList.WindowsMobile;
            showLogo();
        }

        private void playbookButtonSetting()
        {
            // Four outcomes follow from the SDK path and the simulator settings, which need both
            // an IP address and a password. With no SDK, Launch Simulator is hidden, Setup
            // Playbook is shown, and Install Runtime shows only if the simulator is configured.
            // With an SDK, Launch Simulator is shown and Setup Playbook appears exactly when the
            // simulator is not configured. For example, SDK set, IP set and password empty gives
            // Launch Simulator plus Setup Playbook.
            bool simulatorConfigured = AppSettings.appSettings.PlaybookSimulatorIPAddress != null && !AppSettings.appSettings.PlaybookSimulatorIPAddress.Equals("")
                       && AppSettings.appSettings.PlaybookSimulatorPassword != null && !AppSettings.appSettings.PlaybookSimulatorPassword.Equals("");
            if (AppSettings.appSettings.AdobeAIRSDKPath == null || AppSettings.appSettings.AdobeAIRSDKPath.Equals(""))
            {
                btnSetupPlayBook.Visible = true;
                btnLaunchPlaybook.Visible = false;
                btnPublishPlaybook.Visible = simulatorConfigured;
            }
            else
            {
                btnLaunchPlaybook.Visible = true;
                if (simulatorConfigured)
                {
                    btnPublishPlaybook.Visible = true;
                    btnSetupPlayBook.Visible = false;
                }
                else
                {
                    btnPublishPlaybook.Visible = false;
                    btnSetupPlayBook.Visible = true;
                }
            }
        }

        private void btnPublishPlaybook_Click(object sender, EventArgs e)
        {
            try
            {
                if ((error == null) || checkError())
                {
                    SimulatorTest.InstallPlaybookBarFile(true);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void btnLaunchPlaybook_Click(object sender, EventArgs e)
        {
            try
            {
                if ((error == null) || checkError())
                {
                    SimulatorTest.StartVmWarePlayer();

                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void btnSetupPlayBook_Click(object sender, EventArgs e)
        {
            try
            {
                frmPreferences f = new frmPreferences();


                f.ShowDialog();

                // Only the button logic reruns here, since the Playbook group and logo are already
                // visible.
                playbookButtonSetting();

            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        private void radioButton4_Click(object sender, EventArgs e)
        {
            groupBox2.Visible = false;
            bbLogo2.Visible = false;
            groupBox4.Visible = false;
            groupBox5.Visible = true;
            groupBox6.Visible = false;

            AppSettings.appSettings.platform = PlatformList.Playbook;
            showLogo();

            playbookButtonSetting();
        }
        private void radioButton5_Click(object sender, EventArgs e)
        {
            groupBox2.Visible = false;
            bbLogo2.Visible = false;
            groupBox4.Visible = false;
            groupBox5.Visible = false;
            groupBox6.Visible = true;

            AppSettings.appSettings.platform = PlatformList.IOS;
            showLogo();
            iOSButtonSetting();
        }

        private void btnIOSSetup_Click(object sender, EventArgs e)
        {
            try
            {
                frmPreferences f = new frmPreferences();


                f.ShowDialog();

                iOSButtonSetting();

            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// Creates an ipaProgress bound to this page and keeps no reference to it, so anything the
        /// user sees comes from that class.
        /// </summary>
        private void btnCreateIPAFile_Click(object sender, EventArgs e)
        {
            ipaProgress f = new ipaProgress(this);
        }

        /// <summary>
        /// Logos sit inside their platform groups, so only the logo in the visible group matters.
        /// This method also toggles the bbLogo2 group, except for iOS, where bbLogo2 is left as the
        /// caller set it. A platform not listed here leaves every logo unchanged.
        /// </summary>
        private void showLogo()
        {
            if (AppSettings.appSettings.platform == PlatformList.IOS) {
                this.iosLogo.Visible = true;
                this.bbLogo.Visible = false;
                this.androidLogo.Visible = false;
                this.wmLogo.Visible = false;
            } else if (AppSettings.appSettings.platform == PlatformList.AndroidPhone) {
                this.iosLogo.Visible = false;
                this.bbLogo.Visible = false;
                this.bbLogo2.Visible = false;
                this.androidLogo.Visible = true;
                this.wmLogo.Visible = false;
            } else if (AppSettings.appSettings.platform == PlatformList.Playbook) {
                this.iosLogo.Visible = false;
                this.bbLogo.Visible = true;
                this.bbLogo2.Visible = false;
                this.androidLogo.Visible = false;
                this.wmLogo.Visible = false;
            }  else if (AppSettings.appSettings.platform == PlatformList.BB) {
                this.iosLogo.Visible = false;
                this.bbLogo.Visible = false;
                this.bbLogo2.Visible = true;
                this.androidLogo.Visible = false;
                this.wmLogo.Visible = false;
            } else if (AppSettings.appSettings.platform == PlatformList.WindowsMobile) {
                this.iosLogo.Visible = false; 
                this.bbLogo.Visible = false;
                this.bbLogo2.Visible = false;
                this.androidLogo.Visible = false;
                this.wmLogo.Visible = true;
            }
        }

        /// <summary>
        /// A null or empty certificate path, provisioning path or password counts as not
        /// configured and shows the setup button.
        /// </summary>
        private void iOSButtonSetting()
        {
            if (AppSettings.appSettings.IOSCertificateFilePath == null ||
                AppSettings.appSettings.IOSCertificateFilePath.Equals("") ||
                AppSettings.appSettings.IOSProvisioningFilePath == null ||
                AppSettings.appSettings.IOSProvisioningFilePath.Equals("") ||
                AppSettings.appSettings.IOSSigningPassword == null ||
                AppSettings.appSettings.IOSSigningPassword.Equals(""))
            {
                btnIOSSetup.Visible = true;
                btnCreateIPAFile.Visible = false;
            }
            else
            {
                btnIOSSetup.Visible = false;
                btnCreateIPAFile.Visible = true;
            }
        }
    }
}
