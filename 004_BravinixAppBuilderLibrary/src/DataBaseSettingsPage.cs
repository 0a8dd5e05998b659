/*
 * Wizard page that edits the database connection settings of the project's selected deploy and can
 * ask the data server to test them. On activation it copies defaults from the project's database
 * info into an uninitialized deploy, loads the deploy's values into the text boxes, and builds a
 * JDBC URL from the server type when none is stored. Text edits rerun CheckOk, which decides the
 * enabled wizard buttons, and regenerate the URL. Next or Finish writes the boxes back into the
 * deploy, encrypting the password. The connection test runs on a BackgroundWorker that posts
 * values captured from the boxes and reports through the shared error and errormsg fields.
 */
using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public partial class DataBaseSettingsPage : Wizard.UI.InternalWizardPage
    {

        #region Vars ----------------------------------------

        /// <summary>
        /// Project whose selectedDeploy is edited; its dbservertype drives URL generation,
        /// validation and which controls are shown.
        /// </summary>
        public mapProject m_project;
        /// <summary>
        /// Deploy being edited. It is re-read from m_project.selectedDeploy on each activation and
        /// in getRedirectPage, so the page follows whichever deploy is selected at that moment.
        /// </summary>
        mapDeploy modeDeploy;
        /// <summary>
        /// False until the first SetActive has filled the boxes, so the TextChanged events raised
        /// by that first fill return early from textUpdate instead of validating and marking the
        /// project dirty.
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// Non-null while a test is running; btnTestConnection_Click cancels and drops a running
        /// worker instead of starting a second one.
        /// </summary>
        private System.ComponentModel.BackgroundWorker worker;
        /// <summary>
        /// Modal progress dialog shown during a button-started test; worker_RunWorkerCompleted
        /// closes it.
        /// </summary>
        private TestingConnection testfrm;
        /// <summary>
        /// Set to true before each test. worker_DoWork clears it only when the server reply starts
        /// with "ok", so both an exception and a non-ok reply leave it true.
        /// </summary>
        private bool error;
		/// <summary>
		/// Text shown after a test: the server reply with a status prefix, or the exception
		/// message.
		/// </summary>
		private string errormsg;

        #endregion

        /// <summary>
        /// Shows the keep-existing checkbox and lets the page continue on to later wizard pages.
        /// </summary>
        public DataBaseSettingsPage(mapProject _mapProject)
            : this(_mapProject, true)
        {

        }
        /// <summary>
        /// Cleared on activation for Progress projects, whose database group is hidden; WizardNext
        /// then only requires the connector class, and the checkbox handler keeps the group hidden.
        /// </summary>
        private bool hasdb = true;
        /// <summary>
        /// When false the page is the final step: Next is never offered, Finish only saves,
        /// WizardNext closes the wizard, and the keep-existing checkbox is hidden.
        /// </summary>
        private bool allowNext = true;
        public DataBaseSettingsPage(mapProject _mapProject, bool allowNext)
        {
            InitializeComponent();
            // Replaces the designer text so the label names the host product taken from
            // WhiteLabel.
            this.ultraLabel5.Text = "(relative to the " + Bravinix.Utils.WhiteLabel.hostProductName + ")";
            this.m_project = _mapProject;
            this.allowNext = allowNext;
            SetActive += new Wizard.UI.WizardSetActiveEventHandler(DataServerSettings_SetActive);
            WizardNext += new Wizard.UI.WizardPageEventHandler(DataServerSettings_WizardNext);
            this.WizardFinish += new Wizard.UI.WizardFinishEventHandler(DataBaseSettingsPage_WizardFinish);
            if (!allowNext)
            {
                chkUseExistingDBSettings.Visible = false;
            }
        }

        private void DataBaseSettingsPage_WizardFinish(object sender, Wizard.UI.WizardFinishEventArgs e)
        {
            // With allowNext, Finish is routed through the wizard's Next path with finishPressed
            // set, so DataServerSettings_WizardNext and getRedirectPage run just as for Next;
            // otherwise the boxes are only written into the deploy.
            if (allowNext)
            {
                e.Next = true;
                GetWizard().finishPressed = true;
                GetWizard().nextButton_Click(null, null);
                
            }
            else
            {
                configModeDeployDbSettings();
            }
        }
        public override string getRedirectPage(ref bool gotoprev, ref bool gotonext, bool finishPressed, bool movingforward)
        {

            // Reloads the boxes from the current deploy before validating them, the same steps
            // SetActive runs.
            modeDeploy = m_project.selectedDeploy;
            loadDefaultsFromDbInfoToDeploy();
            configDatabaseSettings();

            modeDeploy.dbserverclass = txtJavaClass.Text;

            // Only a valid page, left by Finish while moving forward on a page that allows Next,
            // asks the wizard to continue past it.
            if ((CheckOk()) && (finishPressed) && movingforward && (allowNext))
            {
                gotonext = true;
            }
            else if (finishPressed == true)
            {
                finishPressed = false;
            }

            return null; // means redirect back to this page

        }

        private void loadDefaultsFromDbInfoToDeploy()
        {

            // Copies only non-null values, and only when the deploy reports itself uninitialized,
            // so values already stored on a deploy are left alone; the label then tells the user
            // the values were imported.
            if (modeDeploy.isUniitialized())
            {
                if (m_project.seldbinfo.ODBCPasswordEnc != null) modeDeploy.dbpasswordenc = m_project.seldbinfo.ODBCPasswordEnc;
                if (m_project.seldbinfo.ODBCDatabaseName != null) modeDeploy.dbdatabasename = m_project.seldbinfo.ODBCDatabaseName;
                if (m_project.seldbinfo.DSN != null) modeDeploy.dbmachinename = m_project.seldbinfo.DSN;
                if (m_project.seldbinfo.ODBCUserName != null) modeDeploy.dbusername = m_project.seldbinfo.ODBCUserName;

                string msg = "Note: Database settings were automatically imported from the Project configuration";

                this.lblImportWarning.Text = msg;   

            }
        }
        private void DataServerSettings_SetActive(object sender, Wizard.UI.WizardSetActiveEventArgs e)
        {
            modeDeploy = m_project.selectedDeploy;
            loadDefaultsFromDbInfoToDeploy();
            configDatabaseSettings();
            // The URL box starts read-only on every activation; only the Edit button unlocks it.
            toggleJdbcUrlReadOnly(true);

            // 6/26/08 added to support network drive lookup
            if (m_project.dbservertype == mapServerType.NA_ODBC_Thru_Optional_NetworkDrive)
            {
                // For the network-drive ODBC type both the name box and the URL hold the server
                // DSN, so both labels say so.
                lblDBName.Text = "Server DSN";
                lblDbUrl.Text = "Server DSN";
            }
            this.loaded = true;

            // if we're getting progress service, we don't care about the db settings.( so just hide them )
            if (m_project.dbservertype == mapServerType.NA_Progress_Thru)
            {
                // Progress projects have no database fields: the group is hidden and the test
                // needs a connector class.
                hasdb = false;
                grpPanel.Visible = false;
                if (String.IsNullOrEmpty(txtJavaClass.Text)) btnTestConnection.Enabled = false;
            }
            else if (String.IsNullOrEmpty(txtJavaClass.Text) && (String.IsNullOrEmpty(txtDbJdbcUrl.Text)))
            {
                // Other types keep the test disabled until a connector class or a URL is present.
                btnTestConnection.Enabled = false;
            }

            if (m_project.dbservertype == mapServerType.NA_JDBC_Connection || m_project.dbservertype == mapServerType.NA_Firebird)
            {
                // JDBC and Firebird keep the test button enabled even when the check above
                // disabled it.
                btnTestConnection.Enabled = true;
            }

            nextCheck();

        }


        private void configDatabaseSettings()
        {

            txtDbJdbcUrl.Text = modeDeploy.dbjdbcurl;
            // The deploy stores the password encrypted; the box shows it decrypted, and
            // configModeDeployDbSettings encrypts it again on the way back.
            txtPassword.Text = AESEncryption.EncryptDecrypt.decrypt2(modeDeploy.dbpasswordenc);
            txtUser.Text = modeDeploy.dbusername;
            txtDbName.Text = modeDeploy.dbdatabasename;
            txtDbMacName.Text = modeDeploy.dbmachinename;
            txtJavaClass.Text = modeDeploy.dbserverclass;
            txtClassName.Text = modeDeploy.classname;

            // if blank, then we can load a preset for them
            if (mapObject.IsEmpty(txtDbName.Text))
            {
                // A name still blank after loading falls back to the project's database name; the
                // null check on seldbinfo guards only this step.
                if (m_project.seldbinfo != null)
                {
                    txtDbName.Text = m_project.seldbinfo.ODBCDatabaseName;
                }
            }

            // 6/26/08 added to support network drive lookup
            if (txtDbJdbcUrl.Text == "")
            {
                // An empty stored URL is rebuilt from the boxes; a stored URL, including one
                // edited by hand, is kept.
                updateFields();
            }

            // manage the existing db settings checkbox.
            if ((this.modeDeploy.useexistingdb) && (hasdb == true))
            {
                // Changing Checked raises CheckedChanged when the value differs, which shows or
                // hides grpDbSettings; without database fields the box is always cleared.
                this.chkUseExistingDBSettings.Checked = true;
            }
            else
            {
                this.chkUseExistingDBSettings.Checked = false;
            }

        }

        private void DataServerSettings_WizardNext(object sender, Wizard.UI.WizardPageEventArgs e)
        {

            try
            {
                if (hasdb == false)
                {
                    // Without database fields only the connector class is required; an empty one
                    // cancels the move.
                    if (txtJavaClass.Text == "")
                    {
                        MessageBox.Show("Please enter driver name and url");
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {


                    // The URL is rejected when it contains '<'; the move is cancelled before
                    // anything is written to the deploy.
                    if (txtDbJdbcUrl.Text.Contains("<"))
                    {

                            MessageBox.Show("Please insert appropriate machine name, username and password");
                            e.Cancel = true;
                            return;
                        


                    }
                    configModeDeployDbSettings();
                }
                // The connector class is stored in both branches.
                modeDeploy.dbserverclass = txtJavaClass.Text;

                if (worker != null)
                {
                    try
                    {
                        worker.CancelAsync();
                        worker = null;
                    }
                    catch (Exception ex)
                    {
                        Bravinix.Utils.ErrorHandler.Warn("worker cancel Async failed", ex);
                    }
                }
                else
                {
                    error = true;
                    errormsg = null;
                    // No RunWorkerCompleted handler is attached here, so no dialog or message
                    // appears; the outcome can reach the deploy only through worker_DoWork setting
                    // modeDeploy.warningMsg.
                    worker = new System.ComponentModel.BackgroundWorker();
                    worker.WorkerSupportsCancellation = true;
                    worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
                    worker.RunWorkerAsync(getTestValues());

                    if (worker != null)
                    {
                        worker.CancelAsync();
                    }

                }


                if (!allowNext)
                {
                    // On a final page, Next closes the wizard right after saving.
                    base.GetWizard().Close();
                }
            }
            catch (System.Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        private void configModeDeployDbSettings()
        {
            // Values are trimmed before storing, except classname, which is stored as typed.
            modeDeploy.dbjdbcurl = txtDbJdbcUrl.Text.Trim();
            modeDeploy.dbpasswordenc = AESEncryption.EncryptDecrypt.encrypt2(txtPassword.Text.Trim());
            modeDeploy.dbusername = txtUser.Text.Trim();
            modeDeploy.dbdatabasename = txtDbName.Text.Trim();
            modeDeploy.dbmachinename = txtDbMacName.Text.Trim();
            modeDeploy.useexistingdb = chkUseExistingDBSettings.Checked;
            modeDeploy.classname = this.txtClassName.Text;
        }

        private void txtDriver_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (loaded == false) return;
                updateFields();
                nextCheck();
            }
            catch (System.Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }

        }

        private void editUrl_Click(object sender, EventArgs e)
        {
            // Unlocks the URL for manual edits. The URL box has no TextChanged handler, but the
            // next edit in any other watched box re-locks it and lets updateFields overwrite it
            // for the generated types.
            try
            {
                toggleJdbcUrlReadOnly(false);
            }
            catch (System.Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }

        }
        private void toggleJdbcUrlReadOnly(bool enable)
        {
            // true locks the box; false unlocks it and moves focus into it.
            if (enable == true)
            {
                txtDbJdbcUrl.ReadOnly = true;
            }
            else
            {
                txtDbJdbcUrl.ReadOnly = false;
                txtDbJdbcUrl.Focus();
            }
        }

        /// <summary>
        /// Builds the URL from server type, machine box and database name. JDBC, Firebird, Progress
        /// and any other unlisted type leave the box unchanged.
        /// </summary>
        private void updateFields()
        {
            if (m_project.dbservertype == mapServerType.NA_MSSQL)
            {
                txtDbJdbcUrl.Text = "jdbc:jtds:sqlserver://" + getMachNameWithPort(1433) + "/" +
                    txtDbName.Text;
            }
            else if (m_project.dbservertype == mapServerType.NA_ORACLE)
            {
                // The database name is not used here: machine "db1:1600" gives
                // "jdbc:oracle:thin:@db1:1600:xe".
                txtDbJdbcUrl.Text = "jdbc:oracle:thin:@" + getMachNameWithPort(1521) + ":xe";

            }
            else if (m_project.dbservertype == mapServerType.NA_MYSQL)
            {
                txtDbJdbcUrl.Text = "jdbc:mysql://" + getMachNameWithPort(3306) + "/" + txtDbName.Text;
            }
            else if (m_project.dbservertype == mapServerType.NA_PostGreSQL)
            {
                txtDbJdbcUrl.Text = "jdbc:postgresql://" + getMachNameWithPort(5432) + "/" + txtDbName.Text;
            }
            else if (m_project.dbservertype == mapServerType.NA_MAP_server)
            {
                txtDbJdbcUrl.Text = "jdbc:zim://" + getMachNameWithPort(5001) + "/" + txtDbName.Text;
            }
            else if (m_project.dbservertype == mapServerType.NA_Sybase)
            {
                txtDbJdbcUrl.Text = "jdbc:sybase:Tds:" + getMachNameWithPort(2638) + "/" + txtDbName.Text;
            }
            else if (m_project.dbservertype == mapServerType.NA_ODBC_Thru_Optional_NetworkDrive)
            {
                // For the network-drive type the URL is just the DSN typed into the name box.
                txtDbJdbcUrl.Text = txtDbName.Text;
            }

        }
        private string getMachNameWithPort(int port)
        {
            // if they contain a port, then just use this
            if (txtDbMacName.Text.Contains(":"))
            {
                return txtDbMacName.Text;
            }
            else
            {
                return txtDbMacName.Text + ":" + port.ToString();
            }
        }
        void loadODBC()
        {
            // 6/27/07 this is so you can download old existing projects
            // that did not allow the developers to enter the server names.
            if (modeDeploy.dbusername == null || modeDeploy.dbusername == "")
            {
                if (m_project.seldbinfo.ODBCUserName != null) modeDeploy.dbusername = m_project.seldbinfo.ODBCUserName;
            }
            if (modeDeploy.dbpasswordenc == null || modeDeploy.dbpasswordenc == "")
            {
                if (m_project.seldbinfo.ODBCPasswordEnc != null) modeDeploy.dbpasswordenc = m_project.seldbinfo.ODBCPasswordEnc;
            }
            if (modeDeploy.dbdatabasename == null || modeDeploy.dbdatabasename == "")
            {
                if (m_project.seldbinfo.ODBCDatabaseName != null) modeDeploy.dbdatabasename = m_project.seldbinfo.ODBCDatabaseName;
            }
            if (modeDeploy.dbmachinename == null || modeDeploy.dbmachinename == "")
            {
                if (m_project.seldbinfo.DSN != null) modeDeploy.dbmachinename = m_project.seldbinfo.DSN;
            }
        }
        private void textUpdate(object sender, EventArgs e)
        {
            // Shared TextChanged handler for the user, name, password and connector class boxes,
            // and, through serverUpdate, the machine box.
            if (loaded == false)
            {
                return;
            }
            // Buttons are set from the values before updateFields runs; the types whose check
            // reads the URL (JDBC, Firebird) are not changed by updateFields.
            if (!CheckOk())
            {
                // Invalid input leaves only Back and disables the test.
                SetWizardButtons(Wizard.UI.WizardButtons.Back);
                btnTestConnection.Enabled = false;
            }
            else
            {
                btnTestConnection.Enabled = true;
                nextCheck();
            }
            toggleJdbcUrlReadOnly(true);
            updateFields();
            // Any edit after loading marks the project as changed.
            m_project.dirty = true;
        }

        private void nextCheck()
        {
            // Cancel is always enabled; valid input offers Back and Finish, plus Next when
            // allowNext.
            this.EnableCancelButton(true);
            if (!CheckOk())
            {
                SetWizardButtons(Wizard.UI.WizardButtons.Back);
                return;
            }
            else
            {
                Wizard.UI.WizardButtons btn = Wizard.UI.WizardButtons.Back | Wizard.UI.WizardButtons.Finish;
                if (allowNext)
                {
                    btn |= Wizard.UI.WizardButtons.Next;

                }
                SetWizardButtons(btn);
            }
        }

        /// <summary>
        /// Progress needs a connector class. JDBC and Firebird need a class or a URL. Other
        /// non-ODBC types need a username and machine name. These last two are read from the
        /// text boxes, so they reflect the values currently entered.
        /// </summary>
        private bool CheckOk()
        {

            if (m_project.dbservertype == mapServerType.NA_Progress_Thru)
            {
                if ((txtJavaClass.Text != ""))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (m_project.dbservertype == mapServerType.NA_JDBC_Connection)
            {
                if (String.IsNullOrEmpty(txtJavaClass.Text) && String.IsNullOrEmpty(txtDbJdbcUrl.Text))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if (m_project.dbservertype == mapServerType.NA_Firebird)
            {
                if (String.IsNullOrEmpty(txtJavaClass.Text) && String.IsNullOrEmpty(txtDbJdbcUrl.Text))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else if ((m_project.seldbinfo.decryptedConnectString().StartsWith("ODBC") == false) && (m_project.dbservertype != mapServerType.NA_ODBC_Thru_Optional_NetworkDrive))
            {

                if ((mapObject.IsEmpty(txtUser.Text.Trim())) ||
                    (mapObject.IsEmpty(txtDbMacName.Text.Trim())))
                {
                    return false;
                }

            }

            return true;
        }


        private void serverUpdate(object sender, EventArgs e)
        {
            // Runs the normal validation first, then checks whether the machine box names the data
            // server host.
            textUpdate(sender, e);
            // Case-insensitive substring match: root "host1" and machine "HOST1:1433" warn, while
            // anything starting with "localhost" clears the warning.
            if (this.txtDbMacName.Text != "" && this.modeDeploy.dataserverroot != "" && this.modeDeploy.dataserverroot != null &&
                this.txtDbMacName.Text.ToLower().Contains(this.modeDeploy.dataserverroot.ToLower()) && !this.txtDbMacName.Text.ToLower().StartsWith("localhost"))
            {
                string part = this.txtDbMacName.Text;
                // The text is cut at the first colon so the warning shows only the host, e.g.
                // "HOST1".
                int point = this.txtDbMacName.Text.IndexOf(":");
                if (point != -1)
                {
                    part = this.txtDbMacName.Text.Substring(0, point);
                }
                lblUrlError.Text = "Warning: Your database is on the same machine as the " + Bravinix.Utils.WhiteLabel.hostProductName + " server. It is more efficient to access it using 'localhost' instead of '" + part + "'. By doing this, it won't require an opening in the firewall.";
            }
            else
            {
                lblUrlError.Text = "";
            }
        }
        #region Testing

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            try
            {
                // A click while a worker is set cancels and drops it without waiting;
                // worker_DoWork does not poll cancellation, but a null worker makes it discard the
                // reply once Post returns.
                if (worker != null)
                {
                    try
                    {
                        worker.CancelAsync();
                        worker = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    error = true;
                    errormsg = null;
                    worker = new System.ComponentModel.BackgroundWorker();
                    worker.WorkerSupportsCancellation = true;
                    worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                    worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
                    testfrm = new TestingConnection();
                    testfrm.setLabel("Contacting " + modeDeploy.dataserverurl + " to request database connectivity test");
                    // Values are captured on the UI thread before the worker starts, since the
                    // worker thread must not read the controls.
                    worker.RunWorkerAsync(getTestValues());
                    // Blocks here until worker_RunWorkerCompleted closes the dialog.
                    testfrm.ShowDialog();

                    // Once the completion handler has run, worker is already null; it is still set
                    // only if the dialog closed some other way.
                    if (worker != null)
                    {
                        worker.CancelAsync();
                    }

                    testfrm = null;
                }

            }
            catch (System.Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Runs on the UI thread after worker_DoWork returns; it closes the dialog, sets
                // buttons from error and shows errormsg.
                if (e.Cancelled)
                {
                    if (testfrm != null) testfrm.Close();
                    return;
                }

                if (testfrm != null) testfrm.Close();
                if (error)
                {
                    SetWizardButtons(Wizard.UI.WizardButtons.Back);
                }
                else
                {
                    // A passed test offers Next, or Finish on a final page, but not both as
                    // nextCheck does.
                    if (allowNext)
                    {
                        SetWizardButtons(Wizard.UI.WizardButtons.Back | Wizard.UI.WizardButtons.Next);
                    }
                    else
                    {
                        SetWizardButtons(Wizard.UI.WizardButtons.Back | Wizard.UI.WizardButtons.Finish);
                    }
                }
                // Shown for both outcomes, since errormsg holds either the server reply or the
                // exception text.
                MessageBox.Show(this, errormsg);

                // Clearing worker lets the next click start a new test.
                worker = null;
            }
            catch (System.Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        private string[] getTestValues()
        {
            // Order matters: worker_DoWork reads these by index as user, password, URL, connector
            // class and driver class name.
            return new string[] { txtUser.Text, txtPassword.Text, txtDbJdbcUrl.Text, txtJavaClass.Text, txtClassName.Text };
        }

        /// <summary>
        /// Runs on a worker thread and reads the text box values captured before it started. The
        /// password is sent in plain text with the other fields.
        /// </summary>
        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                string[] values = (string[])e.Argument;
                Bravinix.Utils.PostSubmitter ps = new Bravinix.Utils.PostSubmitter();
                // Posts to the deploy's data server URL plus "/Admin", with req=testdb and the
                // server type's name.
                ps.Url = modeDeploy.dataserverurl + "/Admin";
                ps.PostItems.Add("req", "testdb");
                ps.PostItems.Add("user", values[0]);
                ps.PostItems.Add("pass", values[1]);
                ps.PostItems.Add("dburl", values[2]);
                ps.PostItems.Add("dbtype", this.m_project.dbservertype.ToString());

                ps.PostItems.Add("javaclass", values[3]);
                ps.PostItems.Add("className", values[4]);
                ps.Type = Bravinix.Utils.PostSubmitter.PostTypeEnum.accessService;
                string msg = ps.Post();
                // A null worker means the test was abandoned; the reply is discarded and error,
                // errormsg and warningMsg stay unchanged.
                if (worker == null)
                {
                    return;
                }
                // Percent signs become line breaks for display; success means the reply starts
                // with "ok" after this replacement.
                msg = msg.Replace('%', '\n');
                if (!msg.StartsWith("ok"))
                {
                    errormsg = "Status:\r\n" + msg;
                    // A failed test also stores a publish warning on the deploy; a passed test
                    // clears it.
                    modeDeploy.warningMsg = "Warning: Database Connection lost during publishing. Mobile device might not be able to download data records from database later";
                }
                else
                {
                    error = false;
                    errormsg = "Published and connected ok\r\n" + msg;
                    modeDeploy.warningMsg = null;
                }

            }
            catch (System.Exception ex)
            {
                // error stays true here, so the completion handler leaves only Back; the inner
                // exception message is appended when present.
                string msg = ex.Message;
                if (ex.InnerException != null)
                {
                    msg = msg + "\n" + ex.InnerException.Message;
                }

                errormsg = msg;
            }
        }
        #endregion

        private void chkUseExistingDBSettings_CheckedChanged(object sender, EventArgs e)
        {

            // The group is shown and editable only when the page has database fields and the
            // keep-existing box is unchecked. configModeDeployDbSettings still writes the hidden
            // boxes into the deploy.
            grpDbSettings.Enabled = hasdb && !chkUseExistingDBSettings.Checked;
            if (!grpDbSettings.Enabled)
            {
                grpDbSettings.Visible = false;
            }
            else
            {
                grpDbSettings.Visible = true;
            }
        }



    }

}
