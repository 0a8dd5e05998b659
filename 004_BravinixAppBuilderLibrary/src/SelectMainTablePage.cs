/*
 * A wizard step that lets the user choose the application's main table and records that choice in
 * the application metadata. init must supply the mapApplication before the page is shown, because
 * both the activation handler and the Next handler read it. On activation, the embedded table
 * selector is loaded and the Next button's state is set. On Next, the selection becomes the wizard
 * table, with its type, location and key field filled in.
 */
using System;
using System.Windows.Forms;
using Wizard.Controls;
using Wizard.UI;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public partial class SelectMainTablePage : InternalWizardPage
    {
        private mapApplication app;
        public SelectMainTablePage()
        {
            InitializeComponent();

            SetActive += new WizardSetActiveEventHandler(SelectMainTablePage_SetActive);

            selectTablesControl1.updateButtons +=
                   new SelectTablesControl.updateButtonsHandler(selectTablesControl1_updateButtons);

            WizardNext += new WizardPageEventHandler(SelectMainTablePage_WizardNext);
        }

         void  SelectMainTablePage_WizardNext(object sender, WizardPageEventArgs e)
        {
            mapTable table = null;
            // When the selector reports usingInternalDBName, its sql is passed to setWizardTable
            // along with the table name; otherwise null is passed.
            if (selectTablesControl1.usingInternalDBName)
            {
               table = app.metadata.setWizardTable(selectTablesControl1.TableName, selectTablesControl1.sql);
            }
            else
            {
                table = app.metadata.setWizardTable(selectTablesControl1.TableName, null);
            }
            
            table.metatabletype  = selectTablesControl1.metatabletype;
            table.tablelocation = selectTablesControl1.tablelocation;
            // Only a query-type table keeps the selector's sql as its querysql.
            if (table.metatabletype == metatabletypes.query)
            {
                table.querysql = selectTablesControl1.sql;
            }
         
            table.addPKField();
        }

        private void selectTablesControl1_updateButtons( bool ok)
        {
            // The selector raises updateButtons as its choice changes, and Next is offered only
            // while it reports ok.
            SetWizardButtons(ok == true ? WizardButtons.Next : WizardButtons.None);
        }

        void SelectMainTablePage_SetActive(object sender, WizardSetActiveEventArgs e)
        {
            SetWizardButtons(WizardButtons.None);

            selectTablesControl1.init(app.metadata, null,
                                tableTypes.data, true);

            // A Localdb project may go Next straight away, while other server types need a table
            // name first.
            if (app.project.dbservertype == mapServerType.Localdb)
            {
                SetWizardButtons(WizardButtons.Next);
            }
            else
            {
                SetWizardButtons(!mapObject.IsEmpty(selectTablesControl1.TableName) ? WizardButtons.Next : WizardButtons.None);
            }
        }

        public void init(mapApplication app)
        {
            this.app = app;
        }

        private void selectTablesControl1_Load(object sender, EventArgs e)
        {

        }
    }
}
