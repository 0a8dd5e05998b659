/*
 * Lets the user define the project's data source through the embedded connection-string editor.
 * The owner must call init with the project before the page is activated, because every handler
 * reads or writes that project. On activation the page fills the editor from the project's
 * selected database info. The editor's Changed and Tested events then turn the Next button on or
 * off. On Next the page checks the editor and writes the server type, the encrypted connection
 * string and the database settings back into the project.
 */
using System;
using System.Windows.Forms;

using Wizard.UI ;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public partial class DataSourceWizardPage : InternalWizardPage
    {
        /// <summary>
        /// Set only by init; read on activation and written when the user moves on.
        /// </summary>
        mapProject project;
        /// <summary>
        /// Stays false until the first activation finishes, so the server type and the blank fields
        /// are pushed into the editor only once and later visits keep what the user typed.
        /// </summary>
        bool initialized = false ;

        public DataSourceWizardPage()
        {
            InitializeComponent();
            ctlEditConnString1.Tested +=new ctlEditConnString.TestedHandler(sms_DataSourceEdit1_Tested);
            ctlEditConnString1.Changed += new ctlEditConnString.ChangedHandler(sms_DataSourceEdit1_Changed);
            SetActive += new WizardSetActiveEventHandler(DataSourceWizardPage_SetActive);
            ctlEditConnString1.showCustomDataSource(true);
        }

        /// <summary>
        /// Any non-empty connection text enables Next; an empty string leaves only Back. Exceptions
        /// go to ErrorHandler instead of escaping from the editor's event.
        /// </summary>
        void sms_DataSourceEdit1_Changed(string val)
        {
            try
            {
                SetWizardButtons(val == "" ? WizardButtons.Back : WizardButtons.Next | WizardButtons.Back);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        public void init(mapProject project)
        {
            this.project = project;
        }

        /// <summary>
        /// A successful connection test enables Next; a failed one leaves only Back.
        /// </summary>
        private void sms_DataSourceEdit1_Tested(bool val)
        {
            SetWizardButtons(val ? WizardButtons.Next | WizardButtons.Back : WizardButtons.Back);
        }

        private void DataSourceWizardPage_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            if(  !initialized )
            {
                ctlEditConnString1.ServerType = project.dbservertype;
            }
            // With no stored connection string, the editor is cleared only on the first visit; a
            // stored string is decrypted into the editor on every visit.
            if( project.seldbinfo == null  || mapApplication.IsEmpty(project.seldbinfo.ConnectStringEnc))
            {
                if( !initialized )
                {
                    ctlEditConnString1.ConnectionString = "";
                    ctlEditConnString1.DataBaseName  ="";
                }
            }
            else
                if( project.seldbinfo != null && ! mapApplication.IsEmpty(project.seldbinfo.ConnectStringEnc))
                    ctlEditConnString1.ConnectionString = project.seldbinfo.decryptedConnectString();

            // A stored ODBC database name always wins, even over the blank value set just above.
            if (project.seldbinfo != null && !mapApplication.IsEmpty(project.seldbinfo.ODBCDatabaseName))
            {
                ctlEditConnString1.DataBaseName = project.seldbinfo.ODBCDatabaseName;
            }

            project.resetDbDatabase();
            // A web-service server type can move on at once; every other type keeps Next disabled
            // until a Changed or Tested event enables it.
            if (project.dbservertype == mapServerType.ameaWebService )
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            else
                SetWizardButtons(WizardButtons.Back  );
            initialized = true;
        }

        private void DataSourceWizardPage_WizardNext(object sender, WizardPageEventArgs e)
        {
            // If the editor rejects its input, navigation is cancelled and the project is left
            // untouched.
            if (!ctlEditConnString1.checkOk())
            {
                e.Cancel = true;
                return;
            }

            project.dbservertype = ctlEditConnString1.ServerType;

            // The web-service path stores only the connection string and the database; the ODBC
            // fields keep their old values.
            if (ctlEditConnString1.isWebService())
            {
                project.seldbinfo.encryptConnectString(ctlEditConnString1.ConnectionString);
                project.setDbDatabase(ctlEditConnString1.dbDatabase);
            }
            else
                if (project.dbservertype != mapServerType.ameaWebService)
                {
                    // Reached only when the editor is not a web service and the type is not
                    // ameaWebService. The password is stored encrypted through encrypt2. If the
                    // type is ameaWebService here, only the server type is saved.
                    project.setDbDatabase(ctlEditConnString1.dbDatabase);
                    project.seldbinfo.encryptConnectString(ctlEditConnString1.ConnectionString);
                    project.seldbinfo.ODBCDatabaseName = ctlEditConnString1.DataBaseName;
                    project.seldbinfo.ODBCUserName = ctlEditConnString1.UserName;
                    project.seldbinfo.ODBCPasswordEnc = AESEncryption.EncryptDecrypt.encrypt2(ctlEditConnString1.Password);
                    project.seldbinfo.DSN = ctlEditConnString1.DSN;
                }
        }
    }
}
