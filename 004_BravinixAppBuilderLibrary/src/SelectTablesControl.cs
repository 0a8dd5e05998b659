/*
 * Provides a three-tab picker (Database, Device, Sql) for choosing a table and its link fields.
 * The host calls init first, which stores the metadata, parent table and table type, sets up the
 * labels and tabs by server and table type, fills the parent field list, sets inited and loads the
 * table lists. After that, the selection, text and button handlers refill lstNewTableLinkField
 * from getTableFieldNames and raise updateButtons so the host can enable or disable its next step.
 * The selected tab sets metatabletype, which decides which name box TableName and checkValues
 * read. The loading, inited and changingList flags stop handlers from acting on changes the code
 * makes itself.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinTabControl;
    using Bravinix.DBMetadata;
    using Bravinix.ProjectObjectModel;
    using Bravinix.Utils;

    using Infragistics.Win.Misc;

    using metatabletypes = Bravinix.ProjectObjectModel.metatabletypes;

    /// <summary>
    /// User control to select tables and fields
    /// </summary>
    public class SelectTablesControl : UserControl
    {
        /// <summary>
        /// Project metadata supplied by init; it is null until then, which is why
        /// txtSql_TextChanged and the tab change handler test it before reading the server type.
        /// </summary>
        private mapMetaData metadata;

        /// <summary>
        /// Stays false until init has finished setting up; the list handlers, the field button and
        /// loadTables all return at once while it is false, so events raised during
        /// InitializeComponent or before init do nothing.
        /// </summary>
        private bool inited;

        private tableTypes tableType;

        /// <summary>
        /// Name of the table the new table links to; null or empty skips all link setup in init.
        /// </summary>
        private string parentTable;

        /// <summary>
        /// Last table chosen or typed; reset to empty when a list selection is cleared or the
        /// server tables are reloaded.
        /// </summary>
        private string m_selectedTable;

        /// <summary>
        /// Set by the tab change handler: Device gives metadevice, Database gives metameta, and any
        /// other tab gives metacrosswalk. It picks the name box read by TableName and checkValues,
        /// and metacrosswalk sets the last argument of getTableFieldNames.
        /// </summary>
        public metatabletypes metatabletype;

        /// <summary>
        /// When true, the list selection handlers and the field button return without doing
        /// anything.
        /// </summary>
        private bool loading;

        private Label lblMainTbl;

        /// <summary>
        /// Held true while a list handler copies the selected name into its text box, so that box's
        /// TextChanged handler neither overwrites m_selectedTable nor raises updateButtons a second
        /// time.
        /// </summary>
        private bool changingList;

        /// <summary>
        /// Set on every txtTableName change: false when the box matches sql, true otherwise. On the
        /// Database tab, picking "orders" copies "orders" into the box and sql also returns
        /// "orders", so it is false; editing the box to "orders2" makes it true.
        /// </summary>
        public bool usingInternalDBName;

        private ToolTip toolTip1;

        private IContainer components;

        private UltraTabPageControl ultraTabPageControl3;

        private Panel panel2;

        private Label label10;

        private Label label6;

        private UltraButton btnGetSqlFields;

        private TextBox txtSqlTableName;

        private Label label2;

        private TextBox txtSql;

        private Label label5;

        private UltraTabPageControl ultraTabPageControl2;

        private Panel panelc3;

        private Label label9;

        private TextBox txtOnboardTable;

        private ListBox lstOnboardTables;

        private Label label7;

        private Label label4;

        private UltraTabPageControl ultraTabPageControl1;

        private Panel panel2c;

        private Label label1;

        private Label label8;

        private TextBox txtTableName;

        private ListBox lstTables;

        private Label label3;

        private Panel panel1;

        private Label lblParentTableLinkField;

        private ListBox lstParentTableField;

        private Panel panel3;

        private TextBox txtNewTableLinkField;

        private Label lblNewTableLinkField;

        private ListBox lstNewTableLinkField;

        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        private UltraTabControl ultraTabControl1;

        /// <summary>
        /// Initializes a new instance of the SelectTablesControl class.
        /// </summary>
        public SelectTablesControl()
        {
            ErrorHandler.Debug("frmTables");
            // Only builds the controls; nothing is loaded or enabled for use until init is called.
            this.InitializeComponent();
        }

        /// <summary>
        /// Handler used to activate the "next" button
        /// </summary>
        /// <param name="ok">
        /// whether the button may be enabled
        /// </param>
        public delegate void updateButtonsHandler(bool ok);

        /// <summary>
        /// event used to activate the "next" button
        /// </summary>
        public event updateButtonsHandler updateButtons;

        /// <summary>
        /// Dispose the control
        /// </summary>
        /// <param name="disposing">
        /// whether disposing or not
        /// </param>
        protected override void Dispose(bool disposing)
        {
            ErrorHandler.Debug("Disposing is:" + disposing);

            // components owns the tooltip, which was created with it as container, so disposing it
            // here releases the tooltip; it is skipped when called with disposing false.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Check that the selected values on the form are all valid
        /// </summary>
        /// <returns>
        /// whether the values are valid or not
        /// </returns>
        public bool checkValues()
        {
            // Returns false as soon as one rule fails; the checks read only control state, so they
            // reflect whatever init and the handlers left visible and enabled.
            string tablename = null;

            // A link list that is visible and enabled with nothing selected fails the check. A
            // disabled list passes, as for a primary table, where init leaves it disabled.
            if (true == this.lstNewTableLinkField.Visible)
            {
                if (true == this.lstNewTableLinkField.Enabled
                    && -1 == this.lstNewTableLinkField.SelectedIndex)
                {
                    return false;
                }
            }

            // On embedded servers init shows this box for the user to type a key, so empty text
            // fails; init hides it again for lookup and primary tables, so they skip this rule.
            if (true == this.txtNewTableLinkField.Visible)
            {
                if (mapObject.IsEmpty(this.txtNewTableLinkField.Text))
                {
                    return false;
                }
            }

            if (true == this.lstNewTableLinkField.Visible)
            {
                if (true == this.lstNewTableLinkField.Enabled
                    && -1 == this.lstNewTableLinkField.SelectedIndex)
                {
                    return false;
                }
            }

            // Takes the name from the box of the active tab, the same choice TableName makes;
            // metacrosswalk and any other value read the Sql tab's box.
            if (metatabletypes.metadevice == this.metatabletype)
            {
                tablename = this.txtOnboardTable.Text;
            }
            else if (metatabletypes.metameta == this.metatabletype)
            {
                tablename = this.txtTableName.Text;
            }
            else
            {
                tablename = this.txtSqlTableName.Text;
            }

            // Only an exactly empty name fails here; a name made of spaces passes on to the
            // duplicate lookup.
            if (string.Empty == tablename)
            {
                return false;
            }

            mapTable existingMetatable;
            // A non-null result means the metadata already holds a table of this name, so the user
            // is told and the check fails; metadata must have been set by init before this runs.
            existingMetatable = this.metadata.findTable(tablename);
            if (null != existingMetatable)
            {
                MessageBox.Show("This table already exists in the table list");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initialize the control
        /// </summary>
        /// <param name="metadata">
        /// metadata to use
        /// </param>
        /// <param name="parentTable">
        /// parent table
        /// </param>
        /// <param name="tableType">
        /// selected table type
        /// </param>
        /// <param name="wizardMode">
        /// whether to show extra options or not
        /// </param>
        /// <returns>
        /// whether initialization could be completed or not
        /// </returns>
        public bool init(
            mapMetaData metadata,
            string parentTable,
            tableTypes tableType,
            bool wizardMode)
        {
            ErrorHandler.Debug("frmTables.init");

            // These must be stored first, because every later step reads this.metadata.project.
            this.metadata = metadata;
            this.parentTable = parentTable;
            this.tableType = tableType;

            // The parent field list starts hidden and is shown only where its fields are loaded
            // below.
            this.lstParentTableField.Visible = false;

            // Clearing the boxes raises their TextChanged handlers when they held text, which
            // resets m_selectedTable and can call updateButtons(false).
            this.txtTableName.Text = string.Empty;
            this.txtOnboardTable.Text = string.Empty;
            this.txtSqlTableName.Text = string.Empty;

            string action;
            // On embedded servers the user types the key into txtNewTableLinkField rather than
            // picking it, and the Device tab is turned off; the Database tab is selected either
            // way.
            if ((mapServerType)mapServerType.embedded == this.metadata.project.dbservertype)
            {
                action = "Enter";
                this.txtNewTableLinkField.Visible = true;
                this.lblMainTbl.Enabled = true;
                this.lblNewTableLinkField.Text = "Please enter primary key field";
                this.ultraTabControl1.Tabs["Device"].Enabled = false;
                this.ultraTabControl1.Tabs["Sql"].Enabled = true;

                this.ultraTabControl1.Tabs["Database"].Selected = true;
            }
            else
            {
                // For other servers the link field is picked from a list, so the typed-key box is
                // hidden and the Database and Sql tabs are enabled.
                this.lblNewTableLinkField.Text = "Fields in this table";
                action = "Select";
                this.txtNewTableLinkField.Visible = false;
                this.ultraTabControl1.Tabs["Device"].Enabled = false;
                this.ultraTabControl1.Tabs["Database"].Enabled = true;
                this.ultraTabControl1.Tabs["Sql"].Enabled = true;

                this.ultraTabControl1.Tabs["Database"].Selected = true;
            }

            // The heading joins the verb chosen above with the table kind; for example, embedded
            // plus lookupTable gives "Enter the lookup table". Only primaryTable re-enables the
            // Device tab.
            switch (tableType)
            {
                case tableTypes.detailTable:
                    this.lblMainTbl.Text = action + " the detail table";
                    break;
                case tableTypes.Join:
                    this.lblMainTbl.Text = action + " the join table";
                    break;
                case tableTypes.lookupTable:
                    this.lblMainTbl.Text = action + " the lookup table";
                    break;
                case tableTypes.rowlookupTable:
                    this.lblMainTbl.Text = action + " the row table";
                    break;
                case tableTypes.primaryTable:
                    this.lblMainTbl.Text = action + " the data source";
                    this.ultraTabControl1.Tabs["Device"].Enabled = true;
                    break;
                default:
                    break;
            }

            // The link list starts disabled and is enabled again below only for lookup, detail or
            // join tables that have a parent.
            this.lstNewTableLinkField.Enabled = false;

            // Only detail and join tables fill the parent field list; every other kind leaves it
            // empty.
            bool showParentItems = false;
            this.lstNewTableLinkField.Items.Clear();
            this.lstParentTableField.Items.Clear();
            // Lookup and primary tables hide the link controls, but a lookup with a parent makes
            // its link label visible again further down.
            if (tableTypes.lookupTable == tableType
                || tableTypes.primaryTable == tableType)
            {
                this.lblParentTableLinkField.Visible = false;
                this.txtNewTableLinkField.Visible = false;
                this.lstParentTableField.Visible = false;
                this.lblNewTableLinkField.Visible = false;
                showParentItems = false;
            }

            if (tableTypes.detailTable == tableType
                || tableTypes.Join == tableType)
            {
                showParentItems = true;
            }

            // Row lookup and primary tables take the else branch, which hides the link list, so
            // checkValues skips the link-field rule for them.
            if (tableTypes.lookupTable == tableType
                || tableTypes.detailTable == tableType
                || tableTypes.Join == tableType)
            {
                // Without a parent name the link list stays disabled, so checkValues does not
                // demand a link field.
                if (this.parentTable != null && !this.parentTable.Equals(string.Empty))
                {
                    this.lblParentTableLinkField.Text = "Link to field in " + this.parentTable;
                    this.metadata.getTableType(this.parentTable);

                    if (tableTypes.detailTable == tableType)
                    {
                        this.lblParentTableLinkField.Text = "Link to parent table with key:";
                        this.lblNewTableLinkField.Text = "Detail table link key";
                        this.lblParentTableLinkField.Visible = true;
                        this.lstNewTableLinkField.Enabled = true;
                        this.lstParentTableField.Visible = false;
                    }
                    else if (tableTypes.Join == tableType)
                    {
                        this.lblParentTableLinkField.Text = "Link to field in " + this.parentTable;
                        this.lblNewTableLinkField.Text = "Join table link key";
                        this.lblParentTableLinkField.Visible = true;
                        this.lstNewTableLinkField.Enabled = true;
                        this.lstParentTableField.Visible = false;
                    }
                    else
                    {
                        this.lblNewTableLinkField.Text = "Lookup table primary key";
                        this.lblNewTableLinkField.Visible = true;
                        this.lstNewTableLinkField.Enabled = true;
                    }
                }
            }
            else
            {
                this.lblParentTableLinkField.Visible = false;
                this.lstNewTableLinkField.Visible = false;
            }

            // For embedded and ce servers the parent's field names come from the table already in
            // the metadata; for other servers they are read from the live database. If that read
            // fails, a message is shown and init returns false before inited is set, so the
            // handlers and loadTables stay idle.
            if (showParentItems)
            {
                if ((mapServerType)mapServerType.embedded == this.metadata.project.dbservertype
                    || (mapServerType)mapServerType.ce == this.metadata.project.dbservertype)
                {
                    mapTable par = this.metadata.findTable(this.parentTable);
                    List<string> parms = new List<string>();
                    // Fills parms with the parent's field names, which then become the items of
                    // the parent field list.
                    par.AddTableFieldNames(parms, true, true);

                    this.lstParentTableField.Items.AddRange(parms.ToArray());
                    this.lstParentTableField.Visible = true;
                }
                else
                {
                    try
                    {
                        // Asks the database for the parent table's column names; any exception is
                        // reported in the catch below.
                        string[] flds = this.metadata.getApplication().AvailableDbColNamesForTable(
                            parentTable, false);

                        this.lstParentTableField.Items.AddRange(flds);
                        this.lstParentTableField.Visible = true;
                    }
                    catch (Exception ex)
                    {
                        ErrorHandler.Debug("odbc conn fail " + ex.Message + " " + ex.ToString());
                        MessageBox.Show("Cannot connect to database, with string '" 
                            + this.metadata.project.seldbinfo.decryptedConnectString() + "' " 
                            + ex.Message);
                        return false;
                    }
                }
            }
            else if (tableTypes.detailTable == tableType)
            {
                this.lstParentTableField.Enabled = false;
                this.lstParentTableField.Visible = true;
                List<string> pk = this.metadata.findTable(this.parentTable).getPrimaryKeys();
                if (0 == pk.Count)
                {
                    MessageBox.Show("Please select a primary key for the main table first");
                    return false;
                }

                this.lstParentTableField.SelectedIndex = this.lstParentTableField.FindStringExact(pk[0]);
                this.lstNewTableLinkField.Enabled = true;
                this.lblNewTableLinkField.Text = "Select foreign key to link to parent table";
            }
            else if (tableTypes.Join == tableType)
            {
                this.lblNewTableLinkField.Text = "Link to this field";
            }

            // Set only after everything above succeeded; loadTables below would return at once
            // without it.
            this.inited = true;

            // Passes true so that a failure to list the server tables is shown to the user.
            this.loadTables(true);

            return true;
        }

        /// <summary>
        /// Gets the name of the table selected on the form
        /// </summary>
        public string TableName
        {
            get
            {
                // Follows the active tab through metatabletype; a host reading this after
                // checkValues gets the same name that was checked.
                if (metatabletypes.metadevice == this.metatabletype)
                {
                    return this.txtOnboardTable.Text;
                }
                else if (metatabletypes.metameta == this.metatabletype)
                {
                    return this.txtTableName.Text;
                }
                else
                {
                    return this.txtSqlTableName.Text;
                }
            }
        }

        /// <summary>
        /// Gets the join field for the new table
        /// </summary>
        public string joinfield
        {
            get
            {
                // for ce we use non filterable keys, this gets around that
                if ((mapServerType)mapServerType.embedded == this.metadata.project.dbservertype)
                {
                    return this.txtNewTableLinkField.Text;
                }

                if (-1 == this.lstNewTableLinkField.SelectedIndex)
                {
                    return null;
                }

                return this.lstNewTableLinkField.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Gets the join field for the new table
        /// </summary>
        public string joinparentfield
        {
            get
            {
                // Null when nothing is selected, as happens when init did not fill or show the
                // parent list.
                if (-1 == this.lstParentTableField.SelectedIndex)
                {
                    return null;
                }

                return this.lstParentTableField.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Handle new onboard table selections
        /// </summary>
        /// <param name="sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// event params
        /// </param>
        private void lstOnboardTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignore selection changes raised while loading or before init has run.
                if (this.loading)
                {
                    return;
                }

                if (!this.inited)
                {
                    return;
                }

                ErrorHandler.Debug("clbTables_SelectedIndexChanged");
                int pos = this.lstOnboardTables.SelectedIndex;
                // A cleared selection empties m_selectedTable and disables the host's next step.
                if (-1 == pos)
                {
                    this.m_selectedTable = string.Empty;
                    if (null != this.updateButtons)
                    {
                        this.updateButtons(false);
                    }
                }
                else
                {
                    this.lstNewTableLinkField.Visible = true;
                    // The flag stops txtOnboardTable_TextChanged from clearing the link list and
                    // raising updateButtons again; this handler raises updateButtons(true) itself.
                    this.changingList = true;
                    this.txtOnboardTable.Text = this.lstOnboardTables.SelectedItem.ToString();
                    this.changingList = false;
                    if (null != this.updateButtons)
                    {
                        this.updateButtons(true);
                    }

                    this.lstNewTableLinkField.Items.Clear();

                    try
                    {
                        this.m_selectedTable = this.txtOnboardTable.Text;
                        string[] tableflds = null;
                        try
                        {
                            // loadTables adds DBTable.DataTableLocation values to this list rather
                            // than strings, so the selected item is cast back to pass the table's
                            // location along with its name.
                            tableflds = this.metadata.project.getDbDatabase().getTableFieldNames(
                                this.m_selectedTable,
                                (DBTable.DataTableLocation)this.lstOnboardTables.SelectedItem,
                                null,
                                false);
                        }
                        catch (DbException)
                        {
                            return;
                        }

                        this.lstNewTableLinkField.Items.AddRange(tableflds);
                    }
                    catch (Exception ex)
                    {
                        ErrorHandler.Debug("odbc conn fail " + ex.Message + " " + ex.ToString());
                        MessageBox.Show("Cannot connect to database, with string '" 
                            + this.metadata.project.seldbinfo.decryptedConnectString() + "' " 
                            + ex.Message);
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Handle new table selections
        /// </summary>
        /// <param name="sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// event params
        /// </param>
        private void lstTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Same guards as the onboard list: no action while loading or before init.
                if (this.loading)
                {
                    return;
                }

                if (!this.inited)
                {
                    return;
                }

                ErrorHandler.Debug("clbTables_SelectedIndexChanged");
                int pos = this.lstTables.SelectedIndex;
                if (-1 == pos)
                {
                    this.m_selectedTable = string.Empty;
                    if (null != this.updateButtons)
                    {
                        this.updateButtons(false);
                    }
                }
                else
                {
                    // The flag stops txtTableName_TextChanged from raising updateButtons again,
                    // but that handler still recomputes usingInternalDBName from the new text.
                    this.changingList = true;
                    this.txtTableName.Text = this.lstTables.SelectedItem.ToString();
                    this.changingList = false;
                    if (null != this.updateButtons)
                    {
                        this.updateButtons(true);
                    }

                    this.lstNewTableLinkField.Items.Clear();

                    this.lstNewTableLinkField.Visible = true;
                    try
                    {
                        object sel = this.lstTables.SelectedItem;
                        
                        this.m_selectedTable = sel.ToString();
                        string[] flds = null;
                        try
                        {
                            // Server tables are always looked up at the onServer location. The
                            // last argument is true only on the Sql tab, so for Database tab
                            // selections it is false.
                            flds = this.metadata.project.getDbDatabase().getTableFieldNames(
                                this.m_selectedTable,
                                DBTable.DataTableLocation.onServer,
                                null,
                                this.metatabletype == metatabletypes.metacrosswalk);
                        }
                        catch (DbException)
                        {
                            return;
                        }

                        this.lstNewTableLinkField.Items.AddRange(flds);
                    }
                    catch (Exception ex)
                    {
                        ErrorHandler.Debug("odbc conn fail " + ex.Message + " " + ex.ToString());
                        MessageBox.Show("Cannot connect to database, with string '" 
                            + this.metadata.project.seldbinfo.decryptedConnectString() + "' " 
                            + ex.Message);
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Load the list of tables
        /// </summary>
        /// <param name="showError">
        /// whether to show errors or not
        /// </param>
        private void loadTables(bool showError)
        {
            try
            {
                // Does nothing before init; init calls this only after setting inited.
                if (!this.inited)
                {
                    return;
                }

                // Server tables can be listed when an ODBC database name is set or the server type
                // is interbase, mysql, embedded, mcmdb or ce. Otherwise the heading and both lists
                // are disabled and the server is not queried.
                bool canload = this.metadata.project.seldbinfo.ODBCDatabaseName != string.Empty
                        || mapServerType.interbase == this.metadata.project.dbservertype
                        || mapServerType.mysql == this.metadata.project.dbservertype
                        || mapServerType.embedded == this.metadata.project.dbservertype
                        || mapServerType.mcmdb == this.metadata.project.dbservertype || mapServerType.ce == this.metadata.project.dbservertype;

                this.lblMainTbl.Enabled = canload;
                this.lstTables.Enabled = canload;
                this.lstOnboardTables.Enabled = canload;

                // alwaya try and load the onboard tables
                this.lstOnboardTables.Items.Clear();
                try
                {
                    DBTable.DataTableLocation[] dbTables = null;
                    dbTables = DBDatabase.getOnboardTableNames();
                    if (null != dbTables)
                    {
                        object tb = null;
                        // Each item is a DBTable.DataTableLocation value rather than a string;
                        // lstOnboardTables_SelectedIndexChanged casts the selected item back to
                        // this type.
                        foreach (DBTable.DataTableLocation table in dbTables)
                        {
                            tb = table;
                            this.lstOnboardTables.Items.Add(tb);
                        }
                    }
                }
                catch (DbException)
                {
                    // do nothing -
                    // this will fail if the onboard database does not exist - as it would on a
                    // desktop
                    // - not a problem
                }

                if (canload)
                {
                    // Clearing the list drops any earlier selection, so the stored name is reset
                    // and the next step is disabled until a new table is chosen.
                    this.m_selectedTable = string.Empty;
                    this.lstTables.Items.Clear();

                    if (null != this.updateButtons)
                    {
                        this.updateButtons(false);
                    }

                    try
                    {
                        this.lstTables.Items.Clear();

                        try
                        {
                            string[] dbTables = null;
                            // A null database leaves the server list empty with no message.
                            DBDatabase db = this.metadata.project.getDbDatabase();
                            if (null != db)
                            {
                                dbTables = db.getTableNames();
                            }

                            if (null != dbTables)
                            {
                                foreach (object table in dbTables)
                                {
                                    this.lstTables.Items.Add(table);
                                }
                            }
                        }
                        catch (DbException)
                        {
                            // do nothing - this will fail if the onboard database does not exist - as it would on a desktop
                            // - not a problem
                        }
                    }
                    catch (Exception ex)
                    {
                        // showError only decides whether the failure is reported; the method
                        // returns in both cases.
                        if (showError)
                        {
                            ErrorHandler.Debug("load tables failed " + ex.Message + " " + ex.ToString());
                            MessageBox.Show(
                                "Cannot connect to database, with string '"
                                + this.metadata.project.seldbinfo.decryptedConnectString() + "' " + ex.Message);
                        }

                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Called when user enters a new table
        /// </summary>
        /// <param name="sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// event params
        /// </param>
        private void txtTableName_TextChanged(object sender, EventArgs e)
        {
            // Typing a name makes it the selected table and enables the next step only while the
            // box is not empty; while a list handler is copying its selection in, this part is
            // skipped.
            if (!this.changingList)
            {
                this.m_selectedTable = this.txtTableName.Text;
                if (null != this.updateButtons)
                {
                    this.updateButtons(this.txtTableName.Text != string.Empty);
                }
            }

            // The name counts as an internal name whenever it differs from sql, meaning the table
            // name selected in the list on the Database tab, or else the query text.
            if (this.txtTableName.Text.Equals(this.sql))
            {
                this.usingInternalDBName = false;
            }
            else
            {
                this.usingInternalDBName = true;
            }
        }

        /// <summary>
        /// Called when user enters a new table
        /// </summary>
        /// <param name="sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// event params
        /// </param>
        private void txtOnboardTable_TextChanged(object sender, EventArgs e)
        {
            // A typed device table name no longer matches the fields listed for the earlier
            // selection, so the link list is cleared.
            if (!this.changingList)
            {
                this.m_selectedTable = this.txtOnboardTable.Text;

                this.lstNewTableLinkField.Items.Clear();

                if (null != this.updateButtons)
                {
                    this.updateButtons(this.txtOnboardTable.Text != string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets the location of the selected metatable
        /// </summary>
        public mapTableLocation tablelocation
        {
            get
            {
                // Only device tables have a location of their own. It is read from the cached
                // table of that name and falls back to onServer when there is no database or no
                // cached table. Every other tab reports server.
                if (metatabletypes.metadevice == this.metatabletype)
                {
                    DBDatabase db = this.metadata.project.getDbDatabase();
                    DBTable table = null;
                    if (null != db)
                    {
                        table = db.getCachedTable(this.TableName);
                    }

                    DBTable.DataTableLocation location = DBTable.DataTableLocation.onServer;
                    if (null != table)
                    {
                        location = table.getDataTableLocation();
                    }

                    // Converts the database layer's location value into the project model's
                    // location type.
                    return Misc.EnumToEnum<mapTableLocation, DBTable.DataTableLocation>(location);
                }

                return mapTableLocation.server;
            }
        }

        /// <summary>
        /// Gets the sql used to fetch the table fields
        /// </summary>
        public string sql
        {
            get
            {
                // On the Database tab with a table selected, this returns the table name itself;
                // otherwise it returns the query typed on the Sql tab, even when that is empty.
                if (metatabletypes.metameta == this.metatabletype && this.lstTables.SelectedIndex >= 0)
                {
                    return this.lstTables.SelectedItem.ToString();
                }

                return this.txtSql.Text;
            }
        }

        /// <summary>
        /// Handle btnGetSqlFields_Click events
        /// </summary>
        /// <param name="sender">
        /// The sender of the event
        /// </param>
        /// <param name="e">
        /// The arguments of the event
        /// </param>
        private void btnGetSqlFields_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.loading)
                {
                    return;
                }

                if (!this.inited)
                {
                    return;
                }

                // The link list is shown even when the query is empty, in which case it is only
                // cleared.
                this.lstNewTableLinkField.Visible = true;

                if (string.Empty == this.txtSql.Text)
                {
                    this.lstNewTableLinkField.Items.Clear();
                }
                else
                {
                    this.lstNewTableLinkField.Items.Clear();

                    try
                    {
                        string[] tableflds = null;
                        try
                        {
                            // Fields are read by running the typed query; the last argument is
                            // true on the Sql tab, where this button lives.
                            tableflds = this.metadata.project.getDbDatabase().getTableFieldNames(
                                this.txtTableName.Text,
                                DBTable.DataTableLocation.onServer,
                                this.txtSql.Text,
                                this.metatabletype == metatabletypes.metacrosswalk);
                            // The next step is enabled only when the query gave at least one
                            // field; zero fields disables it.
                            if (tableflds.Length > 0)
                            {
                                if (null != this.updateButtons)
                                {
                                    this.updateButtons(true);
                                }
                            }
                            else
                            {
                                if (null != this.updateButtons)
                                {
                                    this.updateButtons(false);
                                }
                            }
                        }
                        catch (DbException)
                        {
                            // A database error ends the click quietly with the link list already
                            // cleared.
                            return;
                        }

                        this.lstNewTableLinkField.Items.AddRange(tableflds);
                        this.lstNewTableLinkField.Visible = true;
                    }
                    catch (Exception ex)
                    {
                        ErrorHandler.Debug("database error " + ex.Message + " " + ex.ToString());
                        MessageBox.Show("Database error, using connection string '"
                            + this.metadata.project.seldbinfo.decryptedConnectString() + "' " + ex.Message);
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Handle the txtSql_TextChanged event
        /// </summary>
        /// <param name="sender">
        /// The event sender
        /// </param>
        /// <param name="e">
        /// Event arguments
        /// </param>
        private void txtSql_TextChanged(object sender, EventArgs e)
        {
            // The field button can be used only while some query text is present.
            this.btnGetSqlFields.Enabled = this.txtSql.Text != string.Empty;
            if (this.btnGetSqlFields.Enabled && null != this.metadata)
            {
                // On embedded and ce servers, any non-empty query enables the next step at once,
                // without loading fields first.
                if ((mapServerType)mapServerType.embedded == this.metadata.project.dbservertype
                    || (mapServerType)mapServerType.ce == this.metadata.project.dbservertype)
                {
                    this.updateButtons(true);
                }
            }
        }

        private void ultraTabControl1_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            if (null != this.metadata)
            {
                // On embedded and ce servers, changing tabs enables the next step whenever the
                // host has subscribed.
                if ((mapServerType)mapServerType.embedded == this.metadata.project.dbservertype
                    || (mapServerType)mapServerType.ce == this.metadata.project.dbservertype)
                {
                    if (null != this.updateButtons)
                    {
                        this.updateButtons(true);
                    }
                    else
                    {
                        if (null != this.updateButtons)
                        {
                            this.updateButtons(false);
                        }
                    }
                }
            }

            // Switching tabs clears the Database tab's name box, the link list and the typed key,
            // so nothing picked on one tab carries over to another; clearing the name box also
            // raises its TextChanged handler.
            this.txtTableName.Text = string.Empty;
            this.lstNewTableLinkField.Items.Clear();
            this.txtNewTableLinkField.Text = string.Empty;

            // Maps the tab key to metatabletype; these keys must match the ones given to the tabs
            // in InitializeComponent.
            if ("Device" == this.ultraTabControl1.SelectedTab.Key)
            {
                this.metatabletype = metatabletypes.metadevice;
            }
            else if ("Database" == this.ultraTabControl1.SelectedTab.Key)
            {
                this.metatabletype = metatabletypes.metameta;
            }
            else
            {
                this.metatabletype = metatabletypes.metacrosswalk;
            }

            // Calls the resize logic directly so the panels are re-laid out for the newly shown
            // page.
            this.ultraTabControl1_SizeChanged(null, null);
        }

        private void ultraTabControl1_SizeChanged(object sender, EventArgs e)
        {
            // Splits the tab control into three columns with a 20 px gap, using integer division.
            // For a width of 510 this gives 510 / 3 - 20 = 150. With panel1 at Left 3, its Right
            // is 153, the middle panels start at 173, and panel3 starts 20 px past panel2c's
            // Right.
            int width = this.ultraTabControl1.Width / 3 - 20;

            this.panel1.Width = width;
            this.panel2c.Width = width;
            this.panelc3.Width = width;
            this.panel2.Width = width;
            this.panel3.Width = width;

            this.panel2c.Left = this.panel1.Right + 20;
            this.panel2c.Left = this.panel1.Right + 20;
            this.panelc3.Left = this.panel1.Right + 20;
            this.panel2.Left = this.panel1.Right + 20;
            this.panel3.Left = this.panel2c.Right + 20;
        }

        /// <summary>
        /// Builds every control and wires up the event handlers. It creates three tabs keyed
        /// "Database", "Device" and "Sql", which init and the tab handler look up by key. panel1
        /// (parent link field) and panel3 (new table link field) are shared controls, so those two
        /// columns show on every tab. Page controls that are not active start far off screen, and
        /// layout is suspended while the controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            Infragistics.Win.Appearance activeTabAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance tabControlAppearance = new Infragistics.Win.Appearance();
            UltraTab databaseTab = new UltraTab();
            UltraTab deviceTab = new UltraTab();
            UltraTab sqlTab = new UltraTab();
            this.lblMainTbl = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.ultraTabPageControl3 = new UltraTabPageControl();
            this.label5 = new Label();
            this.panel2 = new Panel();
            this.txtSql = new TextBox();
            this.label2 = new Label();
            this.txtSqlTableName = new TextBox();
            this.btnGetSqlFields = new UltraButton();
            this.label6 = new Label();
            this.label10 = new Label();
            this.ultraTabPageControl2 = new UltraTabPageControl();
            this.label4 = new Label();
            this.panelc3 = new Panel();
            this.label7 = new Label();
            this.lstOnboardTables = new ListBox();
            this.txtOnboardTable = new TextBox();
            this.label9 = new Label();
            this.ultraTabPageControl1 = new UltraTabPageControl();
            this.panel3 = new Panel();
            this.lstNewTableLinkField = new ListBox();
            this.lblNewTableLinkField = new Label();
            this.txtNewTableLinkField = new TextBox();
            this.panel1 = new Panel();
            this.lstParentTableField = new ListBox();
            this.lblParentTableLinkField = new Label();
            this.label3 = new Label();
            this.panel2c = new Panel();
            this.lstTables = new ListBox();
            this.txtTableName = new TextBox();
            this.label8 = new Label();
            this.label1 = new Label();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            this.ultraTabControl1 = new UltraTabControl();
            this.ultraTabPageControl3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.panelc3.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2c.SuspendLayout();
            ((ISupportInitialize)this.ultraTabControl1).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();

            // lblMainTbl
            this.lblMainTbl.AutoSize = true;
            this.lblMainTbl.Font = new Font("Tahoma", 8.3F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMainTbl.Location = new Point(18, 17);
            this.lblMainTbl.Name = "lblMainTbl";
            this.lblMainTbl.Size = new Size(138, 14);
            this.lblMainTbl.TabIndex = 5;
            this.lblMainTbl.Text = "Select the primary table";

            // ultraTabPageControl3
            this.ultraTabPageControl3.Controls.Add(this.panel2);
            this.ultraTabPageControl3.Controls.Add(this.label5);
            this.ultraTabPageControl3.Location = new Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new Size(508, 423);

            // label5
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label5.ForeColor = Color.SteelBlue;
            this.label5.Location = new Point(5, 6);
            this.label5.Name = "label5";
            this.label5.Size = new Size(493, 33);
            this.label5.TabIndex = 27;
            this.label5.Text = "Use this page to setup fields from a custom query on your database, such as a view, or a complex join. Simple joins can be implemented directly with DragonRAD joined table support.";

            // panel2
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.btnGetSqlFields);
            this.panel2.Controls.Add(this.txtSqlTableName);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.txtSql);
            this.panel2.Location = new Point(175, 42);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(177, 374);
            this.panel2.TabIndex = 29;

            // txtSql
            this.txtSql.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSql.Location = new Point(6, 68);
            this.txtSql.Multiline = true;
            this.txtSql.Name = "txtSql";
            this.txtSql.Size = new Size(168, 190);
            this.txtSql.TabIndex = 23;
            this.txtSql.TextChanged += new EventHandler(this.txtSql_TextChanged);

            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(53, 13);
            this.label2.TabIndex = 25;
            this.label2.Text = "Query Sql";
            this.toolTip1.SetToolTip(this.label2, "This sql is used to extract metadata information, not to read actual data.");

            // txtSqlTableName
            this.txtSqlTableName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSqlTableName.Location = new Point(4, 19);
            this.txtSqlTableName.Name = "txtSqlTableName";
            this.txtSqlTableName.Size = new Size(170, 20);
            this.txtSqlTableName.TabIndex = 25;
            this.toolTip1.SetToolTip(this.txtSqlTableName, "Enter a tablename here to create custom sql statements to create a virtual table (requires custom sql statements to retrieve the field data, and manual field entry)");

            // btnGetSqlFields
            this.btnGetSqlFields.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnGetSqlFields.Enabled = false;
            this.btnGetSqlFields.Location = new Point(12, 326);
            this.btnGetSqlFields.Name = "btnGetSqlFields";
            this.btnGetSqlFields.Size = new Size(137, 23);
            this.btnGetSqlFields.TabIndex = 24;
            this.btnGetSqlFields.Text = "Load Field Information";
            this.btnGetSqlFields.Click += new EventHandler(this.btnGetSqlFields_Click);

            // label6
            this.label6.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label6.Location = new Point(9, 271);
            this.label6.Name = "label6";
            this.label6.Size = new Size(158, 36);
            this.label6.TabIndex = 28;
            this.label6.Text = "e.g. SELECT * FROM table/view WHERE 1=0";
            this.toolTip1.SetToolTip(this.label6, "This sql is used to extract metadata information, not to read actual data.");

            // label10
            this.label10.AutoSize = true;
            this.label10.Location = new Point(3, 0);
            this.label10.Name = "label10";
            this.label10.Size = new Size(118, 13);
            this.label10.TabIndex = 26;
            this.label10.Text = "Name for this metatable";

            // ultraTabPageControl2
            this.ultraTabPageControl2.Controls.Add(this.panelc3);
            this.ultraTabPageControl2.Controls.Add(this.label4);
            this.ultraTabPageControl2.Location = new Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new Size(508, 423);

            // label4
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label4.ForeColor = Color.SteelBlue;
            this.label4.Location = new Point(3, 6);
            this.label4.Name = "label4";
            this.label4.Size = new Size(493, 33);
            this.label4.TabIndex = 26;
            this.label4.Text = "Use this page to setup fields from onboard device data such as contacts";

            // panelc3
            this.panelc3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.panelc3.Controls.Add(this.label9);
            this.panelc3.Controls.Add(this.txtOnboardTable);
            this.panelc3.Controls.Add(this.lstOnboardTables);
            this.panelc3.Controls.Add(this.label7);
            this.panelc3.Location = new Point(175, 45);
            this.panelc3.Name = "panelc3";
            this.panelc3.Size = new Size(174, 371);
            this.panelc3.TabIndex = 31;

            // label7
            this.label7.Anchor = AnchorStyles.Bottom;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(8, 323);
            this.label7.Name = "label7";
            this.label7.Size = new Size(154, 13);
            this.label7.TabIndex = 27;
            this.label7.Text = "Internal name for this metatable";
            this.toolTip1.SetToolTip(this.label7, "You can use this box to change the name of this table within the project - useful in the case of duplicate table names in a project");

            // lstOnboardTables
            this.lstOnboardTables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstOnboardTables.FormattingEnabled = true;
            this.lstOnboardTables.Location = new Point(3, 16);
            this.lstOnboardTables.Name = "lstOnboardTables";
            this.lstOnboardTables.Size = new Size(168, 264);
            this.lstOnboardTables.Sorted = true;
            this.lstOnboardTables.TabIndex = 25;
            this.lstOnboardTables.SelectedIndexChanged += new EventHandler(this.lstOnboardTables_SelectedIndexChanged);

            // txtOnboardTable
            this.txtOnboardTable.Anchor = AnchorStyles.Bottom;
            this.txtOnboardTable.Location = new Point(9, 339);
            this.txtOnboardTable.Name = "txtOnboardTable";
            this.txtOnboardTable.Size = new Size(158, 20);
            this.txtOnboardTable.TabIndex = 26;
            this.toolTip1.SetToolTip(this.txtOnboardTable, "Enter a tablename here to create custom sql statements to create a virtual table (requires custom sql statements to retrieve the field data, and manual field entry)");
            this.txtOnboardTable.TextChanged += new EventHandler(this.txtOnboardTable_TextChanged);

            // label9
            this.label9.Anchor = AnchorStyles.Top;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(8, 0);
            this.label9.Name = "label9";
            this.label9.Size = new Size(53, 13);
            this.label9.TabIndex = 30;
            this.label9.Text = "Table List";
            this.toolTip1.SetToolTip(this.label9, "You can use this box to change the name of this table within the project - useful in the case of duplicate table names in a project");

            // ultraTabPageControl1
            this.ultraTabPageControl1.Controls.Add(this.panel2c);
            this.ultraTabPageControl1.Controls.Add(this.label3);
            this.ultraTabPageControl1.Controls.Add(this.panel1);
            this.ultraTabPageControl1.Controls.Add(this.panel3);
            this.ultraTabPageControl1.Location = new Point(1, 20);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new Size(508, 423);

            // panel3
            this.panel3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.panel3.Controls.Add(this.txtNewTableLinkField);
            this.panel3.Controls.Add(this.lblNewTableLinkField);
            this.panel3.Controls.Add(this.lstNewTableLinkField);
            this.panel3.Location = new Point(352, 42);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(146, 374);
            this.panel3.TabIndex = 23;

            // lstNewTableLinkField
            this.lstNewTableLinkField.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstNewTableLinkField.FormattingEnabled = true;
            this.lstNewTableLinkField.Location = new Point(6, 58);
            this.lstNewTableLinkField.Name = "lstNewTableLinkField";
            this.lstNewTableLinkField.Size = new Size(137, 316);
            this.lstNewTableLinkField.Sorted = true;
            this.lstNewTableLinkField.TabIndex = 15;
            this.lstNewTableLinkField.Visible = false;

            // lblNewTableLinkField
            this.lblNewTableLinkField.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblNewTableLinkField.Font = new Font("Tahoma", 8.3F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblNewTableLinkField.Location = new Point(3, 3);
            this.lblNewTableLinkField.Name = "lblNewTableLinkField";
            this.lblNewTableLinkField.Size = new Size(140, 36);
            this.lblNewTableLinkField.TabIndex = 17;
            this.lblNewTableLinkField.Text = "Link Field in target table";
            this.toolTip1.SetToolTip(this.lblNewTableLinkField, "Used in joins and detail tables to link tables");

            // txtNewTableLinkField
            this.txtNewTableLinkField.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtNewTableLinkField.Location = new Point(6, 22);
            this.txtNewTableLinkField.Name = "txtNewTableLinkField";
            this.txtNewTableLinkField.Size = new Size(137, 20);
            this.txtNewTableLinkField.TabIndex = 20;
            this.txtNewTableLinkField.Visible = false;

            // panel1
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.Controls.Add(this.lblParentTableLinkField);
            this.panel1.Controls.Add(this.lstParentTableField);
            this.panel1.Location = new Point(3, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(172, 374);
            this.panel1.TabIndex = 21;

            // lstParentTableField
            this.lstParentTableField.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstParentTableField.FormattingEnabled = true;
            this.lstParentTableField.Location = new Point(0, 42);
            this.lstParentTableField.Name = "lstParentTableField";
            this.lstParentTableField.Size = new Size(166, 329);
            this.lstParentTableField.Sorted = true;
            this.lstParentTableField.TabIndex = 14;
            this.lstParentTableField.Visible = false;

            // lblParentTableLinkField
            this.lblParentTableLinkField.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblParentTableLinkField.Font = new Font("Tahoma", 8.3F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblParentTableLinkField.Location = new Point(3, 0);
            this.lblParentTableLinkField.Name = "lblParentTableLinkField";
            this.lblParentTableLinkField.Size = new Size(163, 39);
            this.lblParentTableLinkField.TabIndex = 16;
            this.lblParentTableLinkField.Text = "Link Field";
            this.toolTip1.SetToolTip(this.lblParentTableLinkField, "Used in joins and detail tables to link tables");
            this.lblParentTableLinkField.Visible = false;

            // label3
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label3.ForeColor = Color.SteelBlue;
            this.label3.Location = new Point(6, 9);
            this.label3.Name = "label3";
            this.label3.Size = new Size(493, 33);
            this.label3.TabIndex = 25;
            this.label3.Text = "Use this page to setup fields from a table in your database. You can join tables and add other fields later";

            // panel2c
            this.panel2c.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.panel2c.Controls.Add(this.label1);
            this.panel2c.Controls.Add(this.label8);
            this.panel2c.Controls.Add(this.txtTableName);
            this.panel2c.Controls.Add(this.lstTables);
            this.panel2c.Location = new Point(176, 45);
            this.panel2c.Name = "panel2c";
            this.panel2c.Size = new Size(174, 371);
            this.panel2c.TabIndex = 30;

            // lstTables
            this.lstTables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstTables.FormattingEnabled = true;
            this.lstTables.Location = new Point(0, 16);
            this.lstTables.Name = "lstTables";
            this.lstTables.Size = new Size(171, 303);
            this.lstTables.Sorted = true;
            this.lstTables.TabIndex = 18;
            this.lstTables.SelectedIndexChanged += new EventHandler(this.lstTables_SelectedIndexChanged);

            // txtTableName
            this.txtTableName.Anchor = AnchorStyles.Bottom;
            this.txtTableName.Location = new Point(6, 348);
            this.txtTableName.Name = "txtTableName";
            this.txtTableName.Size = new Size(158, 20);
            this.txtTableName.TabIndex = 19;
            this.toolTip1.SetToolTip(this.txtTableName, "Enter a tablename here to create custom sql statements to create a virtual table (requires custom sql statements to retrieve the field data, and manual field entry)");
            this.txtTableName.TextChanged += new EventHandler(this.txtTableName_TextChanged);

            // label8
            this.label8.Anchor = AnchorStyles.Bottom;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(6, 332);
            this.label8.Name = "label8";
            this.label8.Size = new Size(154, 13);
            this.label8.TabIndex = 28;
            this.label8.Text = "Internal name for this metatable";
            this.toolTip1.SetToolTip(this.label8, "You can use this box to change the name of this table within the project - useful in the case of duplicate table names in a project");

            // label1
            this.label1.Anchor = AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "Table List";
            this.toolTip1.SetToolTip(this.label1, "You can use this box to change the name of this table within the project - useful in the case of duplicate table names in a project");

            // ultraTabSharedControlsPage1
            this.ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new Size(508, 423);

            // ultraTabControl1
            activeTabAppearance.BackColor = SystemColors.ButtonHighlight;
            activeTabAppearance.BackColor2 = SystemColors.ButtonHighlight;
            this.ultraTabControl1.ActiveTabAppearance = activeTabAppearance;
            this.ultraTabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControlAppearance.BackColor = SystemColors.Control;
            tabControlAppearance.BackColor2 = SystemColors.Control;
            tabControlAppearance.BackColorDisabled = SystemColors.Control;
            this.ultraTabControl1.Appearance = tabControlAppearance;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Location = new Point(3, 43);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControls.AddRange(new Control[] { this.panel1, this.panel3 });
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new Size(510, 444);
            this.ultraTabControl1.Style = (UltraTabControlStyle)9;
            this.ultraTabControl1.TabIndex = 24;
            databaseTab.Key = "Database";
            databaseTab.TabPage = this.ultraTabPageControl1;
            databaseTab.Text = "Database Tables";
            deviceTab.Key = "Device";
            deviceTab.TabPage = this.ultraTabPageControl2;
            deviceTab.Text = "Device Tables";
            sqlTab.Key = "Sql";
            sqlTab.TabPage = this.ultraTabPageControl3;
            sqlTab.Text = "Database Views && Sql Statements";
            this.ultraTabControl1.Tabs.AddRange(new UltraTab[] { databaseTab, deviceTab, sqlTab });
            this.ultraTabControl1.ViewStyle = (ViewStyle)4;
            this.ultraTabControl1.SizeChanged += new EventHandler(this.ultraTabControl1_SizeChanged);
            this.ultraTabControl1.SelectedTabChanged += new SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);

            // SelectTablesControl
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.ultraTabControl1);
            this.Controls.Add(this.lblMainTbl);
            this.Name = "SelectTablesControl";
            this.Size = new Size(540, 533);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.panelc3.ResumeLayout(false);
            this.panelc3.PerformLayout();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2c.ResumeLayout(false);
            this.panel2c.PerformLayout();
            ((ISupportInitialize)this.ultraTabControl1).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
