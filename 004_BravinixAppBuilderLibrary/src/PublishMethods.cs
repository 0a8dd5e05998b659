/*
 * Publishes a map project to its deploy's data server on a background worker and reports progress
 * in two link labels. CompletePublish validates the project, saves deploys and starts the worker.
 * worker_DoWork serializes and encrypts the project, checks the server's version through the Admin
 * endpoint, then posts the project with its deploy settings and records the outcome in the shared
 * error field. worker_RunWorkerCompleted reads that field: null means success, and anything else
 * is shown as a failure. An unauthorized reply prompts for admin credentials and reruns the same
 * worker with them.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using AESEncryption;
using Infragistics.Win.FormattedLinkLabel;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Launch;
using Wizard.UI;

namespace Bravinix.AppBuilder.Library
{
    public class PublishMethods
    {
        /// <summary>
        /// When the designer's build part equals this, a server version that does not match
        /// major.minor is let through.
        /// </summary>
        private const int debugVersion = 2633; // Used to ignore version checking when last version number = this
        
        /// <summary>
        /// Admin credentials start empty and keep whatever the login prompt entered, so every later
        /// post from this instance sends them.
        /// </summary>
        string user = "";
        string password = "";

        public PublishMethods(
    UltraFormattedLinkLabel txtStatus, 
    UltraFormattedLinkLabel txtUrl, 
    mapProject project, 
    mapDeploy deploy, 
    Boolean dopublish, 
    Form ParentForm,
    CompletePublish wizard)
        {
            this.txtStatus = new UltraFormattedLinkLabel();
            this.txtStatus.Size = new System.Drawing.Size(300, 150);

            this.txtUrl = new UltraFormattedLinkLabel();
            this.txtUrl.Size = new System.Drawing.Size(300, 50);

            // Passing both labels as null selects quick-publish mode: a QuickPublish window is
            // shown with the newly made labels. No wizard is kept, so completion closes that
            // window instead of enabling wizard buttons.
            if (txtStatus == null && txtUrl == null)
            {
                quickPublishWizard = new QuickPublish();
                this.txtStatus.Location = new System.Drawing.Point(182, 18);
                this.txtUrl.Location = new System.Drawing.Point(182, 75);
                this.txtStatus.BringToFront();
                this.txtUrl.BringToFront();
                quickPublishWizard.Controls.Add(this.txtStatus);
                quickPublishWizard.Controls.Add(this.txtUrl);

                quickPublishWizard.panel1.SendToBack();
                quickPublishWizard.PerformLayout();

                quickPublishWizard.Visible = true;

            }
            else
            {
                this.txtStatus = txtStatus;
                this.txtUrl = txtUrl;
                this.wizard = wizard;
                
            }
            this.project = project;
            this.deploy = deploy;
            this.dopublish = dopublish;
            this.parentForm = ParentForm;
            
        }

        /// <summary>
        /// Returns the wizard buttons to enable: Back when publishing starts, and None when nothing
        /// runs or a publish is already in progress.
        /// </summary>
        public Wizard.UI.WizardButtons CompletePublish(object sender, WizardSetActiveEventArgs e)
        {
            Wizard.UI.WizardButtons vret = Wizard.UI.WizardButtons.None;
            var errors = new System.Collections.Generic.List<CheckError>();
            Boolean error = false;
            try
            {
                // Check returning true means the project has errors. If Check throws, the
                // exception is recorded in errors as a defect while error stays false.
                error = ((mapObject)project).Check(errors, false);
            }
            catch (Exception ex)
            {
                errors.Add(new CheckError(200, "", null, "", ex.Message, CheckError.Types.DEFECT, ""));
            }

            if (error == false)
            {
                project.saveDeploys();
                txtStatus.ForeColor = System.Drawing.Color.Black;
                if (dopublish)
                {

                    // The deploy to publish is re-read from the project's current selection, so
                    // the URL shown below matches the one the worker posts to.
                    deploy = project.selectedDeploy;
                    vret = Wizard.UI.WizardButtons.Back;
                    txtStatus.Text = "Publishing project to server...";
                    

                    
                    // This early return keeps a second click from restarting a busy worker, and it
                    // also skips the URL update.
                    if (worker != null && worker.IsBusy)
                    {
                        return Wizard.UI.WizardButtons.None;
                    }

                    // A new worker is made for each publish. Its RunWorkerCompleted event is
                    // raised back on the calling UI thread, where the labels can be updated.
                    worker = new System.ComponentModel.BackgroundWorker();
                    worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                    worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);

                    worker.RunWorkerAsync();
                }
                else
                {
                    txtStatus.Text = "";
                    vret = Wizard.UI.WizardButtons.None;
                }
            }
            else
            {
                txtStatus.Text = "Your project has errors. Please review these and try to publish again later.";
                txtStatus.UIElement.Control.ForeColor = System.Drawing.Color.Red;
            }

            // The URL label is filled in every case except the busy return, with the deploy's data
            // server URL as both link and text.
            txtUrl.Value = "<a href=" + "\"" + deploy.dataserverurl + "\">" + deploy.dataserverurl + "</a>";
            txtUrl.Visible = true;
            
            return vret;
            
        }

        private void sleep()
        {
            Thread.Sleep(1500);
        }        

        #region Worker completed events

        /// <summary>
        /// Runs after worker_DoWork. The error field is the only result it reads, and null means
        /// the post was answered with ok.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (error == null)
            {
                if (wizard != null)
                {
                    wizard.enableCancel(false);
                    wizard.enableFinish();                        
                }
                        
                txtStatus.Text = "Publishing Completed.";
                    
                
                if (quickPublishWizard != null)
                {                                                                                
                    quickPublishWizard.Refresh();
                    // The 1.5-second pause blocks the UI thread so the completed message can be
                    // seen before the quick window closes.
                    sleep();
                    
                    quickPublishWizard.Close();
                }
                
                if (deploy.warningMsg != null)
                {
                    txtStatus.ForeColor = System.Drawing.Color.Brown;
                    txtStatus.Text = txtStatus.Text + "\n" + deploy.warningMsg;
                }

                // Platform 1 is the value worker_DoWork logs as BlackBerry, and only then is the
                // simulator started.
                if (AppSettings.appSettings.platform == 1)
                {
                    SimulatorTest.StartSimulator(project, false);
                }
            }
            else
            {
                txtStatus.Value = error + "\n" + "<a href=\"http://support.example/foswiki/bin/view/Help/TroubleshootingMain\">Click here for troubleshooting.</a>";
                txtStatus.ForeColor = System.Drawing.Color.Red;
                // A reply beginning with unauthorized, after trimming, asks for credentials.
                // Confirming stores them in user and password and reruns the same worker, which is
                // no longer busy once this handler runs.
                if ( error.Trim().StartsWith("unauthorized") )
                {

                    if (AskUserPasswordDialog.doDialog(parentForm, ref user, ref password, 
                        "Please enter the admin username and password for the server at " + deploy.dataserverurl,
                        "Login failed", true, deploy.dataserverurl) == true)
                    {
                        txtStatus.Text = "Resubmiting with login";
                        worker.RunWorkerAsync();
                    }
                    

                }

                
            }
            // The sound plays on success and on failure.
            System.Media.SystemSounds.Asterisk.Play( );
        }
        
        /// <summary>
        /// Runs off the UI thread and touches no controls; it reports only through the error field.
        /// </summary>
        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {              
            
            
            string data = ObjectXMLSerializer<mapProject>.SaveToString(project);
            

            // The posted project is the XML-serialized project encrypted with encrypt2.
            data = EncryptDecrypt.encrypt2(data);



            ErrorHandler.Info("Usage: publishing project: " + project.name); 
            // The platform name is used only for the usage log; values outside 1 to 5 keep
            // BlackBerry.
            string platform = "BlackBerry";
            switch (AppSettings.appSettings.platform )
            {
                case 1:
                    platform = "BlackBerry";
                    break;
                case 2:
                    platform = "Android";
                    break;
                case 3:
                    platform = "Windows Mobile";
                    break;
                case 4:
                    platform = "PlayBook";
                    break;
                case 5:
                    platform = "AppleIOS";
                    break;
            }
            ErrorHandler.Info("Usage: Simulator Type: " + platform);

            // Check version numbers
            try
            {
                var pso = new PostSubmitter();
                pso.Url = deploy.dataserverurl + "/Admin";
                pso.PostItems.Add("req", "ver");
                pso.Type = PostSubmitter.PostTypeEnum.Post;

                string serverResult = pso.Post();
                error = "";
                var fileVersionInfo = frmAbout.AppVersion;
                var productVersion = fileVersionInfo.FileMajorPart + "." + fileVersionInfo.FileMinorPart;

                // The server reply must begin with the designer's major.minor; for example, 3.1
                // accepts a reply starting with 3.1. An empty reply adds a note to error, but
                // publishing continues and the project post below then overwrites error. A
                // mismatch or a failed request ends the work with error set, so nothing is posted.
                if (serverResult == "") 
                {
                    error += "Server did not return a version string. It may be out of date\r\n";
                }
                else if (!serverResult.StartsWith(productVersion ) && fileVersionInfo.FileBuildPart != debugVersion)
                {
                    error += "Release conflict: Designer (" + fileVersionInfo.FileVersion + "), Host (" + serverResult + ")\r\n";
                    return;
                }
            }
            catch (Exception ex)
            {
                error = "Error gettng server version. Error was " + ex.Message + "\r";
                return;
            }


                           
            try
            {
                
                PostSubmitter pso = new PostSubmitter();
                pso.Url = deploy.dataserverurl + "/Admin";                
                pso.PostItems.Add("req", "project");
                pso.PostItems.Add("data", data);
                pso.PostItems.Add("deploytype", project.lastpublishtype);
                pso.PostItems.Add("user", user);
                pso.PostItems.Add("pw", password);

                // SCRIPT DEBUG
                pso.PostItems.Add("scriptdebug", deploy.scriptDebug ? "true" : "false");
                pso.PostItems.Add("bbsimfolder", SimulatorTest.simsdcardpath);
                pso.PostItems.Add("droidsimfolder", SimulatorTest.getDroidPath());
                // Database connection settings, and push settings when the project uses push, are
                // sent only when the deploy does not reuse an existing database.
                if ( deploy.useexistingdb == false ) {
                    pso.PostItems.Add("className", deploy.classname);
                    pso.PostItems.Add("dbjdbcurl", deploy.dbjdbcurl);
                    pso.PostItems.Add("dbusername", deploy.dbusername);
                    pso.PostItems.Add("dbpasswordenc", deploy.dbpasswordenc);
                    pso.PostItems.Add("dataserverurl", deploy.dataserverurl);
                    pso.PostItems.Add("dbserverclass", deploy.dbserverclass);


                    if (project.push)
                    {
                        pso.PostItems.Add("pushrimserverurl", deploy.pushrimserverurl);
                        pso.PostItems.Add("pushrimclienturl", deploy.pushrimclienturl);
                        pso.PostItems.Add("pushrimappid", deploy.pushrimappid);
                        pso.PostItems.Add("pushrimpw", deploy.pushrimpw);
                        pso.PostItems.Add("pushrimnotifyurl", deploy.pushrimnotifyurl);
                        pso.PostItems.Add("pushrimclientport", deploy.pushrimport);
                        pso.PostItems.Add("pushrimusername", deploy.pushrimusername);

                    }
                }
                // Each plugin parameter is posted under its name prefixed with plugin_; for
                // example, a parameter named key becomes plugin_key.
                if ( deploy.@params != null )
                {
                    foreach (var param in deploy.@params)
                    {
                        pso.PostItems.Add("plugin_" + param.name, param.value );
                    }
                }

                pso.Type = PostSubmitter.PostTypeEnum.Post;

                string serverResult = pso.Post();
                error = "";
                // Only a reply starting with ok counts as success, and any other reply text
                // becomes the error shown to the user.
                if (!serverResult.StartsWith("ok"))
                {
                
                    error = serverResult;
                }
                else
                {
                
                    error = null;
                }


                
            }
            catch (Exception ex)
            {
                // Request failures report the exception message together with the Admin URL that
                // was posted to.
                string tmp =ex.Message + "\r" +  deploy.dataserverurl + "/Admin" ;
                error = tmp;
            }

            
        }

        #endregion

        System.ComponentModel.BackgroundWorker worker;
        Form parentForm;

        UltraFormattedLinkLabel txtStatus;
        UltraFormattedLinkLabel txtUrl;

        mapProject project;
        mapDeploy deploy;
        CompletePublish wizard;

        
        

        QuickPublish quickPublishWizard;

        /// <summary>
        /// Shared state: the worker thread writes it and the completed handler reads it after the
        /// worker ends.
        /// </summary>
        String error;
        Boolean dopublish;
    }
}
