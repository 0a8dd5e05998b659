/*
 * Wizard page that adds a form named "Main", holding one tab with one grid, to an application's
 * forms when the user presses Next. The grid is then filled in one of three ways: columns only,
 * columns plus generated New, Update and Copy forms built from table metadata, or the application
 * is replaced by a deep copy of an existing one. init must be called before the page is shown,
 * because the SetActive, Next and option handlers all read the project and application it stores.
 * For a secondary grid, a table picker is shown and the option panel stays hidden until a table is
 * chosen; that table is looked up by name on Next. Exceptions in the event handlers are passed to
 * ErrorHandler.handleError rather than thrown.
 */
using System;
using System.Collections.Generic;


using Wizard;
using Wizard.UI;

using System.Windows.Forms;
using System.IO;


using Bravinix.ProjectObjectModel;
using Bravinix.Utils;


namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Summary description for AppOptionWizardPage.
    /// </summary>
    public partial class AppOptionWizardPage : InternalWizardPage
    {
        /// <summary>
        /// Set only by init; SetActive, Next and AppOption_CheckChanged dereference it, so init
        /// must run before the page is activated.
        /// </summary>
        private mapProject project;
        private bool allowCopy;
        /// <summary>
        /// Application whose forms array receives the Main form; copyApp replaces this reference
        /// with a deserialized copy of another application.
        /// </summary>
        private mapApplication mapApp;
        private bool forSecondaryGrid;
        /// <summary>
        /// Table the generated grid binds to; if init passes null, Next resolves it from the name
        /// selected in cmbTables.
        /// </summary>
        private mapTable parentTable;
        /// <summary>
        /// Main form added on an earlier Next, kept so that going Back and pressing Next again
        /// replaces that form instead of adding a second one.
        /// </summary>
        private mapOption mainForm;

        public AppOptionWizardPage(bool projectOpen)
        {
            InitializeComponent();
            this.WizardNext += new WizardPageEventHandler(this.AppOption_WizardNext);
            allowCopy = projectOpen;
            this.SetActive += new WizardSetActiveEventHandler(AppOption_SetActive);
        }

        void AppOption_SetActive(object sender, Wizard.UI.WizardSetActiveEventArgs e)
        {
            try
            {
                this.SetWizardButtons(Wizard.UI.WizardButtons.Next | WizardButtons.Back);
                // The copy option is shown only when the page was built with projectOpen true, and
                // is hidden again when the project has no applications (null or an empty array).
                if (allowCopy == true)
                {
                    radioCopyExist.Visible = true;
                }
                else
                {
                    radioCopyExist.Visible = false;
                }

                if (project.applications.application == null)
                {
                    radioCopyExist.Visible = false;
                }
                else if (project.applications.application.Length < 1)
                {
                    radioCopyExist.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Builds a "Main" form holding one tab with a single grid, appends it to the application's
        /// forms (or puts it in place of the one added on an earlier Next), then fills the grid
        /// according to the chosen option.
        /// </summary>
        private void AppOption_WizardNext(object sender, Wizard.UI.WizardPageEventArgs e)
        {
            try
            {
                // The grid becomes the only field of the only tab of the new Main form; the chosen
                // option fills it in afterwards.
                mapGrid    newgrid = new mapGrid();
                mapOption opt = new mapOption();
                mapTab tab = new mapTab();
                opt.tabs = new mapTabs();
                opt.tabs.tab = new mapTab[1];
                opt.tabs.tab[0] = tab;
                opt.tabs.header = project.createDefaultHeader("Header");
                tab.fields = new mapFields();
                tab.fields.Items = new object[1];
                tab.fields.Items[0] = newgrid;
                opt.name = "Main";
                opt.id = "Main";
                opt.escapemenus = mapMenuItem.initEscapeMenuForMain(opt);
                opt.contextmenus = mapMenuItem.initContextMenuForMain(opt);
                // Example: on the first Next, mainForm is null, so the index is -1 and opt is
                // appended. After Back and Next again, the earlier form is found at, say, index 2,
                // and opt replaces it there.
                int mainIndex = (mapApp.forms != null && mainForm != null) ? Array.IndexOf(mapApp.forms, mainForm) : -1;
                if (mainIndex >= 0)
                {
                    mapApp.forms[mainIndex] = opt;
                }
                else
                {
                    mapApp.forms = mapArrays.InsertAtEnd<mapOption>(mapApp.forms, opt);
                }
                mainForm = opt;
                // parentTable is still null only on the secondary-grid path, where the table comes
                // from the combo's selected name.
                if(parentTable == null)
                {
                    parentTable = mapApp.metadata.findTable(cmbTables.SelectedItem.ToString());
                }

                if (radioGridOnly.Checked == true)
                {
                    setupGrid(newgrid, parentTable);
                    project.setParentReferences();
                }
                else if (radioDB.Checked == true)
                {
                    DBinit(newgrid);
                }
                else if (radioCopyExist.Checked == true)
                {
                    // The application's name is saved because copyApp swaps mapApp for a copy of
                    // the source, and the copy would otherwise carry the source's name.
                    string name = mapApp.name;
                    // List positions match the application array because AppOption_CheckChanged
                    // adds the applications in array order.
                    copyApp(project.applications.application[listBox1.SelectedIndex]);
                    mapApp.name = name;
                }
                project.dirty = true;

            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Stores the context for Next. When forSecondaryGrid is true, it lists the secondary table
        /// names in cmbTables and hides the option panel until cmbTables_SelectedIndexChanged
        /// reveals it.
        /// </summary>
        public void init(mapProject proj, mapApplication mapApp, mapTable parentTable, bool forSecondaryGrid)
        {
            project = proj;
            this.mapApp = mapApp;
            this.parentTable = parentTable;
            this.forSecondaryGrid = forSecondaryGrid;  
            if (forSecondaryGrid == true )
            {
                pnlSelectTable.Visible = true;
                if (mapApp.metadata.secondarytables != null)
                {
                    foreach (mapTable table in mapApp.metadata.secondarytables)
                    {
                        cmbTables.Items.Add(table.name);
                    }
                }
                pnlMain.Visible = false;
            }
        }

        /// <summary>
        /// Handles CheckedChanged for all three radio buttons. Each time the copy option becomes
        /// checked, the list is rebuilt from the project's applications and the first one is
        /// preselected.
        /// </summary>
        void AppOption_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioCopyExist.Checked == true)
                {
                    listBox1.Enabled = true;
                    listBox1.Visible = true;

                    listBox1.Items.Clear();
                    for (int appnum = 0; appnum < project.applications.application.Length; appnum++)
                    {
                        listBox1.Items.Add(project.applications.application[appnum]);
                    }
                    listBox1.SelectedIndex = 0;
                }
                else
                {
                    listBox1.Enabled = false;
                    listBox1.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Builds the grid's columns and then three child forms: New with one tab, Update with
        /// three tabs and Copy with one tab. Each tab gets a slice of parentTable's fields: New,
        /// Copy and Update1 take fields 0–9, Update2 takes 10–19, and Update3 takes either a grid
        /// on the first detail table or fields 20–29.
        /// </summary>
        private void DBinit(mapGrid newgrid)
        {
            setupGrid(newgrid, parentTable);

            project.setParentReferences();

            newgrid.forms = new mapOption[3];

            int i;
            for (i = 0; i < 3; i++)
            {
                newgrid.forms[i] = new mapOption();
            }

            // contextmenus collects the New, Update and Copy entries; actionmenus receives only
            // the Update entry.
            List<mapMenuItem> contextmenus = new List<mapMenuItem>();
            List<mapMenuItem> actionmenus = new List<mapMenuItem>();

            //create new form
            newgrid.forms[0].setParentReferences(newgrid);
            newgrid.forms[0].tabs = new mapTabs();
            newgrid.forms[0].tabs.setParentReferences(newgrid.forms[0]);
            newgrid.forms[0].name = "New";
            newgrid.forms[0].escapemenus = mapMenuItem.init(newgrid.forms[0].tabs);
            newgrid.forms[0].id = "New";
            newgrid.forms[0].tabs.tab = new mapTab[1] {new mapTab()};
            newgrid.forms[0].tabs.header = project.createDefaultHeader("New");
            NewFormWizard.addMenuItem("New", contextmenus, newgrid.forms[0], mapDataBindType.Insert, false, false);

            //Create Update Form
            newgrid.forms[1].setParentReferences(newgrid);
            newgrid.forms[1].tabs = new mapTabs();
            newgrid.forms[1].tabs.setParentReferences(newgrid.forms[1]);
            newgrid.forms[1].name = "Update";
            newgrid.forms[1].id = "Update";
            newgrid.forms[1].tabs.tab = new mapTab[3] {new mapTab(), new mapTab(), new mapTab()};
            newgrid.forms[1].escapemenus = mapMenuItem.init(newgrid.forms[1].tabs);
            newgrid.forms[1].tabs.header = project.createDefaultHeader("Update");
            NewFormWizard.addMenuItem("Update", contextmenus, newgrid.forms[1], mapDataBindType.Update, false, false);
            NewFormWizard.addMenuItem("Update", actionmenus, newgrid.forms[1], mapDataBindType.Update, false, false);

            //Create Copy Form
            newgrid.forms[2].setParentReferences(newgrid);
            newgrid.forms[2].tabs = new mapTabs();
            newgrid.forms[2].tabs.setParentReferences(newgrid.forms[2]);
            newgrid.forms[2].name = "Copy";
            newgrid.forms[2].id = "Copy";
            newgrid.forms[2].tabs.tab = new mapTab[1] {new mapTab()};
            newgrid.forms[2].escapemenus = mapMenuItem.init(newgrid.forms[2].tabs);
            newgrid.forms[2].tabs.header = project.createDefaultHeader("Copy");
            NewFormWizard.addMenuItem("Copy", contextmenus, newgrid.forms[2], mapDataBindType.Copy, false, false);
           
            mapMenuItem tempMenu = new mapMenuItem();
            tempMenu.menuactions = new mapAction[2];
            tempMenu.menuactions[0] = new mapAction();
            tempMenu.menuactions[0].action = mapActionTypes.synchronize;
            tempMenu.menuactions[0].actionstring = "Synch";
            tempMenu.menuactions[1] = new mapAction();
            tempMenu.menuactions[1].action = mapActionTypes.getnext;
            tempMenu.menuactions[1].actionstring = "Get New";

            // The lists become arrays only after every addMenuItem call has added its entry.
            newgrid.contextmenus = contextmenus.ToArray();
            newgrid.menuitems = actionmenus.ToArray();

            newgrid.setParentReferences(mapApp, project);


            mapTab CopyTab = newgrid.forms[0].tabs.tab[0];
            CopyTab.tabtitle = mapField.createDefaultTitle(CopyTab);
            CopyTab.tabtitle.value = "New";
            CopyTab.fields = new mapFields();
            CopyTab.setParentReferences(newgrid.forms[0].tabs);
            // loadFieldsFromData stops at the end of the table, so a table with fewer fields gives
            // this tab fewer than ten fields.
            loadFieldsFromData(CopyTab.fields, 0, 10, parentTable);



            mapTab Update1 = newgrid.forms[1].tabs.tab[0];
            Update1.name = "tab1";
            Update1.tabtitle = mapField.createDefaultTitle(Update1);
            Update1.tabtitle.value = "Update1";
            Update1.name = "Update1";
            Update1.fields = new mapFields();
            Update1.setParentReferences(newgrid.forms[1].tabs);
            loadFieldsFromData(Update1.fields, 0, 10, parentTable);

            mapTab Update2 = newgrid.forms[1].tabs.tab[1];
            Update2.name = "tab1";
            Update2.tabtitle = mapField.createDefaultTitle(Update2);
            Update2.tabtitle.value = "Update2";
            Update2.name = "Update2";
            Update2.fields = new mapFields();
            Update2.setParentReferences(newgrid.forms[1].tabs);
            loadFieldsFromData(Update2.fields, 10, 10, parentTable);


            mapTab Update3 = newgrid.forms[1].tabs.tab[2];
            Update3.name = "tab2";
            Update3.tabtitle = mapField.createDefaultTitle(Update2);
            Update3.tabtitle.value = "Update3";
            Update3.name = "Update3";
            Update3.fields = new mapFields();

            mapTab Copy = newgrid.forms[2].tabs.tab[0];
            Copy.name = "Copy";
            Copy.tabtitle = mapField.createDefaultTitle(Update2);
            Copy.tabtitle.value = "Copy";
            Copy.fields = new mapFields();

            newgrid.setParentReferences(mapApp);

            // A master table with detail tables gets a detail grid on the third Update tab in
            // place of further fields.
            if ((parentTable.detailtables != null) && (parentTable.detailtables.Length > 0))
            {
                // add a grid to the fields
                Update3.name = "Details";
                mapTable detailtable = parentTable.detailtables[0] as mapTable;
                mapGrid detailgrid = new mapGrid();
                detailgrid.table = detailtable.name;
                Update3.fields.Items = mapArrays.InsertAtEndObject(Update3.fields.Items, detailgrid);
                // The detail grid uses the same column layout rules as the main grid, applied to
                // the detail table's fields.
                setupGrid(detailgrid, detailtable);
            }
            else
            {
                loadFieldsFromData(Update3.fields, 20, 10, parentTable);
            }

            loadFieldsFromData(Copy.fields, 0, 10, parentTable);


            // A final pass over the whole project, after every form, tab, field and grid has been
            // attached.
            project.setParentReferences();
        }

        /// <summary>
        /// Gives the grid up to five columns taken from the first fields of the table, with equal
        /// percentage widths; the last column takes any remainder of 100. Example with 3 fields:
        /// width 100/3 = 33 and remainder 1, giving widths 33%, 33%, 34% and xpos 0, 33%, 66%.
        /// </summary>
        private void setupGrid(mapGrid grid, mapTable table)
        {
            // Table
            grid.table = table.name;

            // Columns
            int columnnum     = 5;
            string columnWidth = "20%";
            int columnPWidth  = 20;
            string endColumnWidth = "20%";
            int endColumnPWidth = 20;

            // Setup Columns
            if (table.fields  != null)
            {
                // With five or more fields, the defaults apply: five columns of 20% at xpos 0,
                // 20%, 40%, 60%, 80%.
                if (table.fields.Length < columnnum)
                {
                    columnnum = table.fields.Length;
                    columnPWidth  = 100 / columnnum;
                    columnWidth = columnPWidth.ToString() + "%";
                    if ((100 % columnnum) != 0)
                    {
                        endColumnPWidth = columnPWidth + (100 % columnnum);
                        endColumnWidth = endColumnPWidth.ToString() + "%";
                    }
                }
                grid.columns = new mapColumn[columnnum];
                int column = 0;
                string colxpos = "0";
                int columnposnumber = 0;
                foreach (mapTableField field in table.fields)
                {
                    // Fields past the column count are ignored, so a table with many fields shows
                    // only its first five.
                    if (column >= columnnum)
                    {
                        return;
                    }
                    grid.columns[column]       = new mapColumn();
                    grid.columns[column].field = table.name + "." + field.name;
                    grid.columns[column].width = columnWidth;
                    grid.columns[column].xpos  = colxpos;
                    grid.columns[column].label = MapMisc.labelFromFieldName(field.name);
                    grid.columns[column].cellborder = new mapCellBorder();
                    grid.columns[column].cellborder.topborder    = false;
                    grid.columns[column].cellborder.leftborder   = false;
                    grid.columns[column].cellborder.bottomborder = true;
                    grid.columns[column].cellborder.rightborder  = true;
                    grid.columns[column].cellborderfocus = new mapCellBorder();
                    grid.columns[column].cellborderfocus.topborder    = false;
                    grid.columns[column].cellborderfocus.leftborder   = false;
                    grid.columns[column].cellborderfocus.bottomborder = true;
                    grid.columns[column].cellborderfocus.rightborder  = true;
                    column++;
                    // xpos is the running sum of the regular width, so the wider last column still
                    // starts right after the previous one.
                    columnposnumber += columnPWidth;
                    colxpos = columnposnumber.ToString() + "%";
                    // The width is switched just before the final column is written, so only that
                    // column gets the remainder.
                    if (column == columnnum - 1)
                    {
                        columnWidth = endColumnWidth;
                    }
                }
                return;
            }
            else
            {
                // A table with null fields yields an empty column array, not null.
                grid.columns = new mapColumn[]{};
                return;
            }
        }

        /// <summary>
        /// Appends one screen field for each table field from start to start+count-1, stopping
        /// early at the end of the table. Example: with 14 fields, start 10 and count 10 add fields
        /// 10–13, and start 20 adds nothing, leaving Items unchanged.
        /// </summary>
        private void loadFieldsFromData(mapFields fields, int start, int count, mapTable table)
        {
            for (int i = start; i < start + count; i++)
            {
                if (i >= table.fields.Length)
                {
                    return;
                }

                mapTableField tableField = (mapTableField) table.fields[i];
                mapField field       = new mapField();
                field.setParentReferences(fields);
                field.title          = MapMisc.labelFromFieldName(tableField.name);
                field.type           = mapProject.getScreenFieldTypeFromMetadataFieldType(tableField.type, tableField.pk);
                // Primary key fields are made read-only on the screen.
                if (tableField.pk == true)
                {
                    field.@readonly = true;
                }
                field.titlewidth     = "100";
                // The id is derived from the title, then setUniqueId is applied to it.
                field.id             = field.getResourceString(field.title);
                field.setUniqueId(); 
                field.datasource     = table.name + "." + tableField.name;
                fields.Items = mapArrays.InsertAtEndObject(fields.Items, field);
            }
        }

        /// <summary>
        /// Deep-copies copyFrom by serializing it to XML and reading it back, so the new mapApp
        /// shares no objects with the source. On failure a message box is shown and mapApp keeps
        /// its previous value.
        /// </summary>
        private void copyApp(mapApplication copyFrom)
        {
            string tempPath = System.IO.Path.GetTempFileName();
            try
            {
                string xml = ObjectXMLSerializer<mapApplication>.SaveToString(copyFrom);
                mapApp = (mapApplication) ObjectXMLSerializer<mapApplication>.LoadFromString(xml, typeof(mapApplication));
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                if (ex.InnerException != null)
                {
                    errorMessage += ex.InnerException.Message;
                }
                MessageBox.Show("Error saving project, " + errorMessage);
            }
            finally
            {
                try
                {
                    System.IO.File.Delete(tempPath);
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// On the secondary-grid path, the options appear only once a table is selected.
        /// </summary>
        private void cmbTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbTables.SelectedIndex != -1)
            {
                pnlMain.Visible = true;
            }
        }

        private RadioButton radioGridOnly;
        private RadioButton radioDB;
        private RadioButton radioCopyExist;
        private ListBox listBox1;
        private ComboBox cmbTables;
        private Label label1;
        private Panel pnlSelectTable;
        private Panel pnlMain;
    }
}
