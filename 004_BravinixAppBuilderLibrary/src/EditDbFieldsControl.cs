/*
 * Edits one table definition as a hierarchical grid and writes the edits back into the mapTable
 * model. init turns the mapTable into a DataSet: a one-row header table per table (root and each
 * join), a fields table named "name%%type", and an SQL table named "name%%sql". These are linked
 * by DataRelations that match a parent row's Link hash code to a child's ParentLink. Grid events
 * edit the rows; updateFieldsToSql then rebuilds any SELECT/UPDATE/INSERT text that is not marked
 * Override. saveGridContents walks the relations from the root header to rebuild fields, joins and
 * SQL on the mapTable, then check refreshes the Problems tab. Dialogs that change the model set
 * needsInit and start tmr, so the DataSet is rebuilt after the current grid event returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Bravinix.ProjectObjectModel;


using System.Collections;
using Bravinix.DBMetadata;
using Bravinix.Utils;
using System.IO;
using System.Data.Odbc;

namespace Bravinix.AppBuilder.Library
{
    public partial class EditDbFieldsControl : UserControl
    {
        /// <summary>
        /// Data source of the grid, replaced on every init. Its table and relation names carry
        /// meaning that later code parses. Table names are "name" for a header, "name%%type" for
        /// fields and "name%%sql" for SQL. Relation names are "name" for the main fields,
        /// "Sql%%name", and "JoinHeader%_%parent_%%_child" and "JoinDef%_%child_%%_child%%Join" for
        /// joins. Grid band keys equal these relation names.
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// One-shot timer that defers a rebuild. Handlers set needsInit and start it, and tmr_Tick
        /// stops it before calling init.
        /// </summary>
        private Timer tmr = new Timer();
        /// <summary>
        /// Caption of the drop-down entry that opens frmAddSqlField. init changes it to "Add Field"
        /// for ODBC and SqlAnywhere projects, so the comparisons in CellChange and
        /// AfterCellListCloseUp follow whichever text is current.
        /// </summary>
        private string sAddSqlField = "Add Sql Field";
        /// <summary>
        /// Holds the Link value of the parent row. Every relation in ds joins a parent table's Link
        /// column to a child table's ParentLink column.
        /// </summary>
        private string sParentLink = "ParentLink";
        /// <summary>
        /// Holds the row's own GetHashCode(), written as text because the column is untyped. It is
        /// used only as the key that child rows point back to.
        /// </summary>
        private string sLink = "Link";
        /// <summary>
        /// Column keys shared by the header, field and SQL tables. Because the grid binds straight
        /// to ds, the same strings are also the grid column keys, so renaming one changes both.
        /// </summary>
        private string sTableName = "TableName";
        private string sTableType = "TableType";
        private string sColumnName = "ColumnName";
        private string sColumnType = "ColumnType";
        private string sPrimaryKey = "PrimaryKey";
        private string sPrimaryKeyPrefix = "PrimaryKeyPrefix";
        private string sSync = "Sync";
		private string sAddDelete = "AddDelete";
        /// <summary>
        /// Column that holds the mapTableField object itself. saveFields updates that object in
        /// place, and only rows where this is empty create a new mapTableField.
        /// </summary>
        private const string sParentObject = "ParentObject";
		/// <summary>
		/// Per-field sample value. The Test button in ClickCellButton collects it and substitutes
		/// it into the SQL shown in frmTestSql.
		/// </summary>
		private const string sTestValue = "TestValue";
        private string sUpdateSql = "UpdateSql";
        private string sInsertSql = "InsertSql";
        private string sQuerySql = "QuerySql";
        private string sInfo = "Info";
        private string sDelJoin = "DelJoin";
        private string sJoinParentLinkField = "JoinParentLinkField";
        private string sJoinLinkField = "JoinLinkField";
        private string sJoinEq = "JoinEq";
		
		private const string sStatus = "Status";
		/// <summary>
		/// Flag on an SQL row. When true, updateFieldsToSql leaves that row's text alone. Editing
		/// the SQL through EditSqlDialog sets it to true.
		/// </summary>
		private string sOverride = "Override";
		/// <summary>
		/// Used as the Test button caption stored in each SQL row, and also as header caption and
		/// tooltip text for the Sync and TestValue columns.
		/// </summary>
		private string sTestButton = "Test";
        private string sSql = "sql";
		private string sSqlType = "sqltype";
        /// <summary>
        /// Command entries offered in the ColumnName drop-down of a template add row. CellChange
        /// and AfterCellListCloseUp recognise them by comparing the chosen text with these strings.
        /// </summary>
        private const string sAddJoinTable = "Add Join Table";
        private const string sAddAllFields = "Add Field Wizard";
        private const string sReorderFields = "Reorder Fields";
        /// <summary>
        /// Placeholder shown in each template add row. AfterCellUpdate ignores cells holding it,
        /// and its replacement by a real name marks a newly added field.
        /// </summary>
        private const string cDefaultAddText = "<add field or join table>";


        /// <summary>
        /// Raised with true at the start of every CellChange, before any value is checked.
        /// </summary>
        public delegate void updateButtonsHandler(bool ok);
        public event updateButtonsHandler updateButtons;

        /// <summary>
        /// Backing value for showingSql. It is set to true by init when the table already has SQL.
        /// </summary>
        private bool m_showingSql = false;
        /// <summary>
        /// Set when the synch rules change. The Leave handler saves when this flag is set or when
        /// ds reports changes.
        /// </summary>
        private bool m_changed = false;
        private mapMetaData metadata;
        /// <summary>
        /// Records that the "ColumnNames" and "Types" value lists were already added to the layout.
        /// Later InitializeLayout calls fetch them by key instead of adding them again.
        /// </summary>
        private bool gridInited = false;
        /// <summary>
        /// Root table being edited. addSqlTable reads it, so init assigns it before building the
        /// SQL table.
        /// </summary>
        private mapTable m_table = null;
        /// <summary>
        /// Table type passed to init. It picks which columns and SQL rows exist and which type
        /// suffix names the root fields table.
        /// </summary>
        private tableTypes tableType;
        /// <summary>
        /// True while init builds and binds ds. AfterCellUpdate and synchRulesControl1_Changed
        /// return early so binding does not trigger saves or checks.
        /// </summary>
        private bool loading = false;
        /// <summary>
        /// Wizard mode disables the synchronization tab and makes check run checkDataFieldsOnly.
        /// </summary>
        private bool wizard = false;
        /// <summary>
        /// True for datasource, readonly, media and custom tables. Only then is the synch rules
        /// control shown and initialised.
        /// </summary>
        private bool showSynch = false;
        /// <summary>
        /// Set together with starting tmr. tmr_Tick clears it and re-runs init, so extra ticks do
        /// nothing.
        /// </summary>
        private bool needsInit = false;
        /// <summary>
        /// While true, the public saveGridContents returns at once. CellChange raises it during its
        /// own cell writes and lowers it before the save it makes itself.
        /// </summary>
        private bool disableSave = false;
        /// <summary>
        /// Suppresses updateFieldsToSql while the field wizard adds rows one at a time. The SQL is
        /// regenerated once after the last row.
        /// </summary>
        private bool addingFields = false;
        /// <summary>
        /// Re-entry guard for AfterCellUpdate. It is set while that handler writes the Sync,
        /// PrimaryKey and AddDelete cells of a newly named row, so those writes do not run the
        /// handler's logic again.
        /// </summary>
        private bool changingval = false;

        /// <summary>
        /// Leaves tmr stopped until a handler starts it. The table-optimization box is shown only
        /// while the read-only box is checked, and is cleared when hidden.
        /// </summary>
        public EditDbFieldsControl()
        {
            InitializeComponent();
            tmr.Enabled = false;
            tmr.Tick += new EventHandler(tmr_Tick);
            if (chkTblReadOnly.Checked)
            {
                chkTblHolder.Visible = true;
            }
            else
            {
                chkTblHolder.Visible = false;
                chkTblHolder.Checked = false;
            }
        }

        /// <summary>
        /// Shows or hides the SQL columns and bands. The setter forwards the value to the synch
        /// rules control only when that control is in use, then updates every grid band.
        /// </summary>
        public bool showingSql
        {
            get
            {
                return m_showingSql;
            }
            set
            {
                m_showingSql = value;
                // Both branches forward the same value; the flag only matters through showSynch.
                if (m_showingSql)
                {

                    if (this.showSynch)
                    {
                        this.synchRulesControl1.showingSql = m_showingSql;
                    }
                }
                else
                {
                    if (this.showSynch)
                    {
                        this.synchRulesControl1.showingSql = m_showingSql;
                    }
                }
                // Field bands are recognised by having an UpdateSql column. Bands whose key
                // contains "Sql%%" are the per-table SQL bands.
                foreach (UltraGridBand curr in this.grdDBFields.DisplayLayout.Bands)
                {
                    if (curr.Columns.IndexOf(this.sUpdateSql) != -1)
                    {
						// For read-only tables only the select SQL column is toggled, because
						// addFieldRow never fills update or insert SQL for them.
						if (tableType != tableTypes.@readonly)
						{
							curr.Columns[this.sUpdateSql].Hidden = !this.showingSql;
						    curr.Columns[this.sInsertSql].Hidden = !this.showingSql;
						}
                        curr.Columns[this.sQuerySql].Hidden = !this.showingSql;
                    }
                    else if (curr.Key.IndexOf("Sql%%") != -1)
                    {
                        // An SQL band has a fixed set of rows built by addSqlTable, so adding rows
                        // is disabled and the add button caption is changed.
                        curr.Hidden = !this.showingSql;
                        curr.AddButtonCaption = "Sort";
                        curr.Override.AllowAddNew = AllowAddNew.No;
                    }
                }
            }
        }

        /// <summary>
        /// Raw flag read and written by the host. The Leave handler saves when it is set.
        /// </summary>
        public bool Changed
        {
            get
            {
                return m_changed;
            }
            set
            {
                m_changed = value;
            }
        }

        /// <summary>
        /// Builds ds from a mapTable and binds it to the grid. The order matters: the header row
        /// must exist before addSqlTable and populateTable relate child tables to it, and all
        /// tables and relations are added before the DataSource is set. The type decides the fields
        /// table's name suffix, for example "Orders%%datasource".
        /// </summary>
        public void init(mapMetaData metadata, mapTable table, tableTypes type, bool wizard)
        {
            this.wizard = wizard;
            if (wizard)
            {
                // Tab index 1 is "Data Synchronization". It is disabled in wizard mode before
                // anything is loaded.
                ultraTabControl.Tabs[1].Enabled = false;
            }
            loading = true;
            // A fresh DataSet drops every table and relation of a previous init, so re-running
            // init after a model change rebuilds the grid from the mapTable alone.
            ds = new DataSet();
            this.metadata = metadata;
            tableType = type;

            DataTable headerTable = createHeaderTable(table.name, type, type.ToString(), 0, table);
            DataTable dataTable = createDataTable(table.name + "%%" + type.ToString(), type.ToString(), type);
            // For ODBC and SqlAnywhere projects the add-field command reads "Add Field". Setting
            // it here, before the grid opens a drop-down, keeps the value list and the handlers
            // using the same text.
            if (metadata.project.dbservertype == mapServerType.ODBC ||
                metadata.project.dbservertype == mapServerType.SqlAnywhere)
            {
                sAddSqlField = "Add Field";
            }

            m_table = table;


            // m_table is already assigned, so the CheckedChanged handler this may raise finds the
            // flag equal to the box and shows no prompt.
            if (chkTblReadOnly.Checked != m_table.@readonly)
            {
                chkTblReadOnly.Checked = m_table.@readonly;
            }
            chkTblReadOnly.Top = 7;
            if (chkTblReadOnly.Checked)
            {
                chkTblHolder.Visible = true;
                // Same pattern for the optimization box: its CheckedChanged handler compares with
                // splittable and stays silent when they match.
                chkTblHolder.Checked = m_table.splittable;
            }
            else
            {
                chkTblHolder.Visible = false;
                chkTblHolder.Checked = false;
            }
            chkTblHolder.Top = 7;


            m_table.ErrorNotify += new mapObject.ErrorNotifyHandler(m_table_ErrorNotify);
            // Builds the root SQL rows and their relation from the header row, then the field rows
            // and joins, then fills generated SQL text.
            addSqlTable(headerTable.Rows[0], table, table.name, 0);
            populateTable(headerTable.Rows[0], table, dataTable);
            updateFieldsToSql(table.name, type.ToString());


            grdDBFields.DataSource = ds;
            // Marks everything just built as unchanged, so ds.HasChanges in the Leave handler
            // reflects only user edits.
            ds.AcceptChanges();

            // Same type set that saveGridContents uses to decide whether to read synch policies
            // back from the control.
            showSynch = tableType == tableTypes.datasource ||
                                  tableType == tableTypes.@readonly ||
                                  tableType == tableTypes.media ||
                                  tableType == tableTypes.custom;

            this.synchRulesControl1.Visible = showSynch;
            if (showSynch)
            {
                this.synchRulesControl1.init(table, type, showingSql, this);
            }
            // Hides the "Data Synchronization" tab entirely for other table types.
            ultraTabControl.Tabs[1].Visible = showSynch;
            // A table that already carries SQL opens with the SQL columns visible. The setter also
            // walks the freshly bound bands.
            if (m_table.hasSql())
            {
                showingSql = true;
            }
            // loading is cleared before check so that later synch-control changes are handled
            // normally.
            loading = false;
            check();
        }

        void m_table_ErrorNotify(int errorCount)
        {
        }

        /// <summary>
        /// Stops first so each start gives one tick. Re-running init rebuilds the grid from the
        /// mapTable, picking up changes made by frmReorderFields or a newly added join, and then
        /// regenerates the root SQL. Errors go to ErrorHandler rather than out of the timer event.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {
            try
            {
                tmr.Stop();
                if (needsInit)
                {
                    needsInit = false;
                    init(metadata, m_table, tableType, wizard);
                    string tblname = m_table.name.ToString();
                    updateFieldsToSql(tblname, tableType.ToString());
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Builds an empty fields table named, for example, "Orders%%Join". Untyped columns hold
        /// strings. ColumnType holds the int value of mapFieldDefType and ParentObject holds the
        /// mapTableField object. The order of the Add calls sets the order of the grid columns.
        /// </summary>
        private DataTable createDataTable(string name, string caption, tableTypes type)
        {


            DataTable dt = new DataTable();
            dt.TableName = name;

            DataColumn dcParentLink = new DataColumn(sParentLink);
            DataColumn dcLink = new DataColumn(sLink);
            DataColumn dcTableName = new DataColumn(sTableName);
			
			
            // The caption is the type text or, for joins, "Join " plus the table name.
            dcTableName.Caption = caption;

            DataColumn colname = new DataColumn(sColumnName);
            DataColumn coltype = new DataColumn(sColumnType, typeof(int));
            DataColumn colprimarykey = new DataColumn(sPrimaryKey, typeof(bool));
            DataColumn colprimarykeyprefix = new DataColumn(sPrimaryKeyPrefix, typeof(string));
            DataColumn colsync = new DataColumn(sSync, typeof(bool));


            DataColumn coldelete = new DataColumn(sAddDelete);
            DataColumn colparentfieldref = new DataColumn(sParentObject, typeof(object));

            DataColumn colupdatesql = new DataColumn(sUpdateSql);
            DataColumn colinsertsql = new DataColumn(sInsertSql);
            DataColumn colquerysql = new DataColumn(sQuerySql);
			DataColumn colTestValue = new DataColumn(sTestValue);

            dt.Columns.Add(dcParentLink);
            dt.Columns.Add(dcLink);
            dt.Columns.Add(dcTableName);

            dt.Columns.Add(colname);
            dt.Columns.Add(coltype);
            dt.Columns.Add(colprimarykey);

            // The primary key prefix column exists only for datasource, media and custom tables.
            // Code that touches it first checks Columns.IndexOf, because join and other tables
            // lack it.
            if (type == tableTypes.datasource || type == tableTypes.media || type == tableTypes.custom)
            {
                dt.Columns.Add(colprimarykeyprefix);
            }
            dt.Columns.Add(colsync);
            dt.Columns.Add(coldelete);
            dt.Columns.Add(colparentfieldref);
            dt.Columns.Add(colTestValue);
			dt.Columns.Add(colquerysql);
            dt.Columns.Add(colupdatesql);
            dt.Columns.Add(colinsertsql);


            // The table name must be unique in ds, or DataSet.Tables.Add throws.
            // AfterCellListCloseUp checks for an existing table of the same name before adding a
            // join.
            ds.Tables.Add(dt);

            return dt;
        }

        /// <summary>
        /// Builds a one-row header table named after the table. For a root datasource or custom
        /// table, Info is just the name. Otherwise ten spaces and info are appended, for example
        /// "Customers          Join on Orders.".
        /// </summary>
        private DataTable createHeaderTable(string tablename, tableTypes tabletype, string info, int parentlink, mapTable table)
        {


            DataTable dt = new DataTable();
            dt.TableName = tablename;

            DataColumn dcParentLink = new DataColumn(sParentLink);
            DataColumn dcLink = new DataColumn(sLink);
            DataColumn dcTableName = new DataColumn(sTableName);
            DataColumn dcInfo = new DataColumn(sTableType);
            DataColumn dcInfo2 = new DataColumn(sInfo);
            DataColumn dcDelJoin = new DataColumn(sDelJoin);

            DataColumn dcJoinParentLinkField = new DataColumn(sJoinParentLinkField, typeof(string));
            DataColumn dcJoinEq = new DataColumn(sJoinEq);
            DataColumn dcJoinLinkField = new DataColumn(sJoinLinkField);


            dt.Columns.Add(dcParentLink);
            dt.Columns.Add(dcLink);
            dt.Columns.Add(dcTableName);
            dt.Columns.Add(dcInfo);
            dt.Columns.Add(dcInfo2);
            dt.Columns.Add(dcJoinParentLinkField);
            dt.Columns.Add(dcJoinEq);
            dt.Columns.Add(dcJoinLinkField);
            dt.Columns.Add(dcDelJoin);

            DataRow row = dt.NewRow();
            row[this.sTableName] = tablename;
            row[this.sTableType] = tabletype;
            row[this.sInfo] = tablename + ((tabletype == tableTypes.datasource ||
                                           tabletype == tableTypes.custom) ? "" : "          " + info);
            // The row's own hash code is its Link. parentlink is 0 for the root, and for a join it
            // is the hash of the parent header row, so the JoinHeader relation can match it.
            row[sLink] = row.GetHashCode();
            row[this.sParentLink] = parentlink;
            // The join column names are copied from the mapTable so the join drop-downs show the
            // saved link fields.
            row[this.sJoinParentLinkField] = table.joinparentfield;
            row[this.sJoinLinkField] = table.joinfield;
            dt.Rows.Add(row);


            ds.Tables.Add(dt);

            return dt;
        }


        /// <summary>
        /// Appends one field row. hasPK is read before the row is added, so only a primary key
        /// field in a table with no key row yet gets its prefix copied. For example, with fields
        /// A(pk, prefix "X") then B(pk, prefix "Y"), A receives "X" and B's prefix stays empty.
        /// </summary>
        private void addFieldRow(DataTable dt, mapTableField field, DataRow parentRow, string tablename)
        {
            bool hasPK = hasPrimaryKey(dt);

            DataRow row = dt.NewRow();
            row[sTableName] = tablename;
            row[sColumnName] = field.name;
            row[sColumnType] = (int)field.type;
            row[sPrimaryKey] = field.pk;
            if (dt.Columns.IndexOf(sPrimaryKeyPrefix) != -1 && !hasPK && field.pk)
            {
                row[sPrimaryKeyPrefix] = field.pkprefix;
            }

            // A primary key field is forced to sync, and the flag is written back to the
            // mapTableField as well as to the row.
            if (!field.pk)
            {
                row[sSync] = field.synch;
            }
            else
            {
                row[sSync] = field.synch = true;
            }
            row[sParentObject] = field;
            // Read-only tables get no update or insert SQL in the grid, which matches showingSql
            // leaving those columns alone for them.
            if (tableType != tableTypes.@readonly)
            {
                row[sUpdateSql] = field.updatesql;
                row[sInsertSql] = field.insertsql;
            }
            row[sQuerySql] = field.querysql;
            row[sParentObject] = field;

            dt.Rows.Add(row);
            // ParentLink points at the header row this field belongs to, so the relation added
            // afterwards nests the field under it.
            if (parentRow != null)
            {
                row[sParentLink] = parentRow.GetHashCode();
            }

            // The Link is set after the Add, so the hash is taken from the very row object stored
            // in the table.
            row[sLink] = row.GetHashCode();
        }

        /// <summary>
        /// Adds one joined table under parentRow. It creates the join's header row (ParentLink =
        /// parent row hash), its SQL table, a "JoinHeader" relation from the parent header, a
        /// "name%%Join" fields table linked to the new header by a "JoinDef" relation, and then
        /// recurses for nested joins. Relation names must be unique in ds, so the same table cannot
        /// be joined twice.
        /// </summary>
        private void addJoinTable(DataRow parentRow, string parentTableName, mapTable table)
        {
            Bravinix.Utils.ErrorHandler.Debug("populateTable");
            DataTable headerTable = createHeaderTable(table.name, tableTypes.Join, "Join on " + parentTableName + ".", parentRow.GetHashCode(), table);
            addSqlTable(headerTable.Rows[0], table, table.name, parentRow.GetHashCode());
            // For example, joining Customers under the root Orders header gives the relation
            // "JoinHeader%_%Orders_%%_Customers", which also becomes the grid band key.
            ds.Relations.Add("JoinHeader%_%" + parentRow.Table.TableName + "_%%_" + table.name, parentRow.Table.Columns[this.sLink], headerTable.Columns[this.sParentLink]);

            // From here on the join's own header row is the parent, for both its field rows and
            // its nested joins.
            parentRow = headerTable.Rows[0];

            DataTable dataTable = createDataTable(table.name + "%%Join", "Join " + table.name, tableTypes.Join);
            if (table.fields != null)
            {
                foreach (mapTableField field in table.fields)
                {
                    addFieldRow(dataTable, field, parentRow, table.name);
                }
            }

            if (parentRow != null)
            {
                // For Customers this is "JoinDef%_%Customers_%%_Customers%%Join".
                // getTableNameFromBand turns it back into "Customers".
                ds.Relations.Add("JoinDef%_%" + parentRow.Table.TableName + "_%%_" + dataTable.TableName, parentRow.Table.Columns[this.sLink], dataTable.Columns[this.sParentLink]);
            }
            if (table.joinedtables != null)
            {
                foreach (mapTable joinedTable in table.joinedtables)
                {
                    addJoinTable(parentRow, table.name, joinedTable);
                }
            }


        }

        /// <summary>
        /// Recovers a table name from a grid band key. For a join key it takes the text after the
        /// last "_%%_" and cuts it at "%%". For example, "JoinDef%_%Customers_%%_Customers%%Join"
        /// becomes "Customers%%Join" and then "Customers". Any other key is returned unchanged. The
        /// root's main fields band is keyed by the plain table name, so it needs no parsing.
        /// </summary>
        private string getTableNameFromBand(string bandkey)
        {
            if (bandkey.StartsWith("JoinDef") || bandkey.StartsWith("JoinHeader"))
            {
                string tblname = bandkey.Substring(bandkey.LastIndexOf("_%%_") + 4);
                if (tblname.Contains("%%"))
                {
                    tblname = tblname.Substring(0, tblname.IndexOf("%%"));
                }
                return tblname;
            }
            else
            {
                return bandkey;
            }
        }

        /// <summary>
        /// Fills the root fields table from the mapTable, relates it to the root header under the
        /// plain table name, then adds each joined table under the same header row. A null table
        /// adds nothing.
        /// </summary>
        private void populateTable(DataRow parentRow, mapTable table, DataTable dt)
        {
            Bravinix.Utils.ErrorHandler.Debug("populateTable");
            if ((mapTable)table == null)
            {
                return;
            }

            //fields
            if (table.fields != null)
            {
                foreach (mapTableField field in table.fields)
                {
                    addFieldRow(dt, field, parentRow, table.name);

                }
            }

            if (parentRow != null)
            {
                ds.Relations.Add(table.name, parentRow.Table.Columns[this.sLink], dt.Columns[this.sParentLink]);
            }


            //joins
            if (table.joinedtables != null)
            {
                foreach (mapTable joinedTable in table.joinedtables)
                {
                    addJoinTable(parentRow, table.name, joinedTable);
                }
            }
        }

        /// <summary>
        /// Builds the "name%%sql" table of SQL rows for one table and relates it to the header row
        /// under the name "Sql%%name". AfterCellUpdate later recovers the name by skipping those
        /// five characters. A missing tablesql is created on the mapTable itself, so later reads of
        /// select, insert and update do not fail on null.
        /// </summary>
        private void addSqlTable(DataRow parentRow, mapTable table, string tablename, object parentlink)
        {
            DataTable dt = new DataTable();
            dt.TableName = tablename + "%%sql";

            DataColumn dcParentLink = new DataColumn(sParentLink);
            DataColumn dcLink = new DataColumn(sLink);
            DataColumn dcSqlType = new DataColumn(sSqlType);
            DataColumn dcSql = new DataColumn(sSql);
			DataColumn dcOverride = new DataColumn(sOverride);
			DataColumn dcTest = new DataColumn(sTestButton);

			dt.Columns.Add(dcSqlType);
            dt.Columns.Add(dcOverride);
			dt.Columns.Add(dcTest);
            dt.Columns.Add(dcSql);
			dt.Columns.Add(dcLink);
			dt.Columns.Add(dcParentLink);
            

            if (table.tablesql == null)
            {
                table.tablesql = new mapTableSql();
            }

            DataRow row = dt.NewRow();

            // A Select row exists when the root is a datasource or this table is read-only, media
            // or custom. Each row copies its text and Override flag from tablesql and carries the
            // Test caption.
            if (tableType == tableTypes.datasource ||
                table.type == tableTypes.@readonly ||
                table.type == tableTypes.media ||
                table.type == tableTypes.custom)
            {
                row = dt.NewRow();
                row[dcSqlType] = "Select";
                row[dcLink] = row.GetHashCode();
                row[dcParentLink] = parentRow.GetHashCode();
                row[dcSql] = table.tablesql.select;
                row[dcOverride] = table.tablesql.select_override;
                row[dcTest] = sTestButton;
                dt.Rows.Add(row);
            }

            // Insert and Update rows are added for datasource, media and custom tables, and for a
            // join whose root table is not read-only.
            if (tableType == tableTypes.datasource ||
                table.type == tableTypes.media ||
                table.type == tableTypes.custom ||
                (table.type == tableTypes.Join && this.m_table.type != tableTypes.@readonly))
            {
                row = dt.NewRow();
                row[dcSqlType] = "Insert";
                row[dcLink] = row.GetHashCode();
                row[dcParentLink] = parentRow.GetHashCode();
                row[dcSql] = table.tablesql.insert;
                row[dcOverride] = table.tablesql.insert_override;
                row[dcTest] = sTestButton;
                dt.Rows.Add(row);

                row = dt.NewRow();
                row[dcSqlType] = "Update";
                row[dcLink] = row.GetHashCode();
                row[dcParentLink] = parentRow.GetHashCode();
                row[dcSql] = table.tablesql.update;
                row[dcOverride] = table.tablesql.update_override;
                row[dcTest] = sTestButton;
                dt.Rows.Add(row);
            }


            // These two cases test the root m_table but copy querysql from the table passed in.
            // The row keeps Override false and has no Test caption, so ClickCellButton's test
            // branch skips it.
            if (m_table.metatabletype == metatabletypes.template)
            {
                row = dt.NewRow();

                row[dcSqlType] = "Template";
                row[dcSql] = table.querysql;
                row[dcLink] = row.GetHashCode();
                row[dcParentLink] = parentRow.GetHashCode();
                row[dcOverride] = false;
                row[dcTest] = "";
                dt.Rows.Add(row);
            }
            else if (m_table.querysql != null && m_table.querysql != m_table.name)
            {
                row = dt.NewRow();

                row[dcSqlType] = "Source";
                row[dcSql] = table.querysql;
                row[dcLink] = row.GetHashCode();
                row[dcParentLink] = parentRow.GetHashCode();
                row[dcOverride] = false;
                row[dcTest] = "";
                dt.Rows.Add(row);
            }

            ds.Tables.Add(dt);

            // Parent Link to child ParentLink, like every other relation in ds.
            ds.Relations.Add("Sql%%" + tablename, parentRow.Table.Columns[this.sLink], dt.Columns[this.sParentLink]);
        }


        /// <summary>
        /// Configures every band each time the grid lays out a data source. The first call creates
        /// the shared value lists; later calls look them up by key. Header bands are recognised by
        /// an Info column, SQL bands by the "Sql%%" prefix, and all others are field bands. Errors
        /// are passed to ErrorHandler.
        /// </summary>
        private void grdDbFields_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                ValueList nameslist;
                ValueList typelist;
                if (!gridInited)
                {
                    gridInited = true;
                    Infragistics.Win.Appearance app = new Infragistics.Win.Appearance();
                    app.ForeColor = Color.Black;
                    app.BackColor = Color.White;
                    nameslist = grdDBFields.DisplayLayout.ValueLists.Add("ColumnNames");
                    typelist = grdDBFields.DisplayLayout.ValueLists.Add("Types");
                    SortedList<string, string> sortedNames = new SortedList<string, string>();
                    int x = 0;
                    // The Types list gets every mapFieldDefType name except bitmap, gpslocation
                    // and barcode, sorted alphabetically. Each item's data value is the name's
                    // position in Enum.GetNames, and x also counts the skipped names, so skipping
                    // does not shift later items. For example, with names [a, bitmap, c], c keeps
                    // value 2.
                    foreach (string name in Enum.GetNames(typeof(mapFieldDefType)))
                    {
                        if (name == mapFieldDefType.bitmap.ToString() ||
                            name == mapFieldDefType.gpslocation.ToString() ||
                            name == mapFieldDefType.barcode.ToString())
                        {
                            x++;
                        }
                        else
                        {
                            sortedNames.Add(name, x.ToString());
                            x++;
                        }
                    }

                    foreach (string key in sortedNames.Keys)
                    {

                        typelist.ValueListItems.Add(int.Parse(sortedNames[key]), key);
                    }
                }
                else
                {
                    nameslist = grdDBFields.DisplayLayout.ValueLists["ColumnNames"];
                    typelist = grdDBFields.DisplayLayout.ValueLists["Types"];
                }


                foreach (UltraGridBand curr in this.grdDBFields.DisplayLayout.Bands)
                {
                    // Link and ParentLink are internal relation keys and are hidden in every band.
                    curr.Columns[this.sLink].Hidden = true;
                    curr.Columns[this.sParentLink].Hidden = true;

                    if (curr.Columns.IndexOf(this.sInfo) != -1)
                    {
                        // Header bands show the Info text as a disabled label with no column
                        // headers, followed by the join columns when they apply.
                        curr.Columns[this.sInfo].CellActivation = Activation.Disabled;
                        curr.Columns[this.sTableName].Hidden = true;
                        curr.ColHeadersVisible = false;
                        curr.Columns[this.sLink].Hidden = true;
                        curr.Columns[this.sInfo].Width = 220;

                        // A root datasource or custom header has no join to describe, so its join
                        // and delete columns are hidden. Join headers nested under it still show
                        // them.
                        if ((this.tableType == tableTypes.datasource || this.tableType == tableTypes.custom) && curr.ParentBand == null)
                        {
                            curr.Columns[this.sJoinParentLinkField].Hidden = true;
                            curr.Columns[this.sJoinLinkField].Hidden = true;
                            curr.Columns[this.sJoinEq].Hidden = true;
                            curr.Columns[this.sDelJoin].Hidden = true;
                            curr.Columns[this.sTableType].Hidden = true;
                        }
                        else
                        {
                            if (tableType == tableTypes.@readonly)
                            {
                                curr.Columns[this.sJoinParentLinkField].Hidden = true;
                                curr.Columns[this.sJoinLinkField].Hidden = true;
                                curr.Columns[this.sJoinEq].Hidden = true;
                                curr.Columns[this.sTableType].Hidden = true;
                            }
                            else if (tableType == tableTypes.media)
                            {
                                curr.Columns[this.sJoinParentLinkField].Hidden = false;
                                curr.Columns[this.sJoinLinkField].Hidden = false;
                                curr.Columns[this.sJoinEq].Hidden = false;
                                curr.Columns[this.sTableType].Hidden = true;
                            }
                            else
                            {
                                curr.Columns[this.sJoinParentLinkField].Hidden = false;
                                curr.Columns[this.sJoinLinkField].Hidden = false;
                                curr.Columns[this.sJoinEq].Hidden = false;
                                curr.Columns[this.sTableType].Hidden = true;
                            }
                        }
                        // Only visible join columns are turned into drop-downs. Both share the
                        // "ColumnNames" list, which BeforeCellListDropDown refills for the cell
                        // being opened.
                        if (!curr.Columns[this.sJoinParentLinkField].Hidden)
                        {
                            curr.Columns[this.sJoinParentLinkField].Width = 120;
                            curr.Columns[this.sJoinParentLinkField].Style = ColumnStyle.DropDownList;
                            curr.Columns[this.sJoinParentLinkField].ValueList = nameslist;
                            curr.Columns[this.sJoinParentLinkField].CellAppearance.TextHAlign = HAlign.Right;
                            curr.Columns[this.sJoinLinkField].Width = 120;
                            curr.Columns[this.sJoinLinkField].Style = ColumnStyle.DropDownList;
                            curr.Columns[this.sJoinLinkField].ValueList = nameslist;
                            curr.Columns[this.sJoinEq].Width = 120;
                            curr.Columns[this.sJoinEq].CellAppearance.TextHAlign = HAlign.Center;
                        }
                        curr.Columns[this.sDelJoin].Style = ColumnStyle.Button;
                        curr.Columns[this.sDelJoin].ButtonDisplayStyle = ButtonDisplayStyle.Always;
                    }
                    else if (curr.Key.StartsWith("Sql%%"))
                    {
                        // SQL bands are visible only while showingSql is on, and never under a
                        // band whose key starts with "Join", so join SQL is edited only through
                        // the generated root statements.
                        curr.Hidden = !this.showingSql || curr.ParentBand.Key.StartsWith("Join") ;
						curr.Columns[this.sSqlType].Header.Caption = "Query";


                        if (!curr.Columns[this.sLink].Hidden)
                        {
							
							curr.Columns[sTestButton].Hidden = true;
							curr.Columns[this.sOverride].Hidden = true;
							curr.Columns[this.sSql].Hidden = true; 
						}
						else
						{
							// The SQL text column takes the control width minus 230, for example
							// 820 - 230 = 590 at the designer size.
							curr.Columns[this.sSql].Header.Caption = "Sql";
							
							curr.Columns[this.sSql].Style = ColumnStyle.Edit;
                            curr.Columns[this.sSql].Width = this.Width - 230;

                            curr.Columns[this.sSqlType].Width = 70;

							curr.Columns[this.sOverride].Width = 50;
							curr.Columns[this.sOverride].Style = ColumnStyle.CheckBox;

							curr.Columns[sTestButton].Width = 60;
							curr.Columns[sTestButton].Style = ColumnStyle.Button;
							curr.Columns[sTestButton].ButtonDisplayStyle = ButtonDisplayStyle.Always;
						}
                    }
                    else
                    {
                        // Field band setup: the name and type drop-downs are bound to the shared
                        // lists, and narrow fixed widths are set for PK, prefix, Update and the
                        // delete button. New rows are entered through a template row fixed on top
                        // of the band.
                        curr.Columns[sTableName].Hidden = true;
                        curr.Columns[sColumnName].Width = 140;
                        curr.Columns[this.sColumnName].Header.Caption = "Fields";
                        curr.Columns[this.sColumnName].CellClickAction = CellClickAction.Edit;
                        curr.Columns[this.sColumnName].CellActivation = Activation.AllowEdit;
                        curr.Columns[this.sColumnName].ValueList = nameslist;
                        curr.Columns[this.sColumnName].Style = ColumnStyle.DropDownList;
                        curr.Columns[this.sColumnType].Width = 80;
                        curr.Columns[this.sColumnType].CellClickAction = CellClickAction.Edit;
                        curr.Columns[this.sColumnType].CellActivation = Activation.AllowEdit;
                        curr.Columns[this.sColumnType].Header.Caption = "Data Type";
                        curr.Columns[this.sColumnType].Style = ColumnStyle.DropDownList;
                        curr.Columns[this.sColumnType].ValueList = typelist;
                        curr.Columns[this.sPrimaryKey].Width = 25;
                        curr.Columns[this.sPrimaryKey].Header.Caption = "PK";
                        curr.Columns[this.sPrimaryKey].Header.ToolTipText = "Primary Key";
                        if (curr.Columns.IndexOf(sPrimaryKeyPrefix) != -1)
                        {
                            curr.Columns[this.sPrimaryKeyPrefix].Width = 45;
                            curr.Columns[this.sPrimaryKeyPrefix].Header.Caption = "Prefix";
                        }
                        curr.Columns[this.sSync].Width = 50;
                        curr.Columns[this.sSync].Header.Caption = "Update";
                        curr.Columns[this.sSync].Header.ToolTipText = this.sTestButton;
                        curr.Columns[sAddDelete].Width = 30;
                        curr.Columns[sAddDelete].Header.Caption = "";
                        curr.Columns[sAddDelete].Style = ColumnStyle.Button;
                        curr.Columns[sAddDelete].CellAppearance.TextHAlign = HAlign.Center;
                        curr.Columns[sAddDelete].ButtonDisplayStyle = ButtonDisplayStyle.Always;
                        curr.Columns[sParentObject].Hidden = true;
                        curr.Columns[sUpdateSql].Width = 1;
                        curr.Columns[sInsertSql].Width = 1;
                        curr.Columns[sQuerySql].Width = 1;
                        curr.Override.AllowAddNew = AllowAddNew.FixedAddRowOnTop;
                        // x starts at 30 and adds the widths of the visible columns other than the
                        // three SQL columns. The space left over goes to the SQL columns.
                        int w = grdDBFields.Width;
                        int x = 30;
						curr.Columns[sTestValue].Width = 60;
                        foreach (UltraGridColumn col in curr.Columns)
                        {
                            if (col.Hidden == false && col.Key != this.sInsertSql && col.Key != this.sUpdateSql && col.Key != this.sQuerySql)
                            {
                                x += (col.Width);
                            }
                        }
                        // A read-only table gives all remaining width to the select SQL column.
                        if (tableType == tableTypes.@readonly)
                        {
                            curr.Columns[sQuerySql].Width = (w - x);
                        }
                        else
                        {
							curr.Columns[sTestValue].Hidden = !this.showingSql;
							// Otherwise the space is split three ways. For example, with the grid
							// at 809 and x at 460, each SQL column gets (809 - 460) / 3 = 116.
							// When nothing is left, the SQL columns keep width 1 and their current
							// hidden state.
							int wid = (w - x) /3;
                            if (wid > 0)
                            {
                                curr.Columns[sInsertSql].Width = wid;
                                curr.Columns[sUpdateSql].Width = wid;
                                curr.Columns[sQuerySql].Width = wid;
                                curr.Columns[sUpdateSql].Hidden = !this.showingSql;
                                curr.Columns[sQuerySql].Hidden = !this.showingSql;
                                curr.Columns[sInsertSql].Hidden = !this.showingSql;
								curr.Columns[sTestValue].Hidden = !this.showingSql;
                            }
                        }

                        curr.Columns[sQuerySql].Header.Caption = "Select Sql";
                        curr.Columns[sUpdateSql].Header.Caption = "Update Sql";
                        curr.Columns[sInsertSql].Header.Caption = "Insert Sql";
						curr.Columns[sTestValue].Header.Caption = this.sTestButton;
                    }
                }

                // Expands every row in every band, so all joins and fields are shown at once.
                grdDBFields.Rows.ExpandAll(true);
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        private void setHiliteRow(UltraGridRow row)
        {
            bool hilite = true;
            hilite = false;
            row.Appearance = hilite ? grdDBFields.DisplayLayout.Appearances["disableRow"] : grdDBFields.DisplayLayout.Appearances["enableRow"];

        }
        /// <summary>
        /// Dresses each row as the grid creates or refreshes it. Field rows get a "Del" button, and
        /// their update/insert SQL cells are locked unless Sync is true. Join header rows get the "
        /// = " label and a "Delete" button. Afterwards, rows whose field or table reports errors
        /// get the warning image and keep the error text in Tag for the hover tooltip.
        /// </summary>
        private void grdDbFields_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            try
            {
                bool isSql = e.Row.Band.Key.StartsWith("%%Sql");
                if (!e.Row.IsAddRow)
                {
                    if (e.Row.Cells.IndexOf(sAddDelete) != -1)
                    {
                        UltraGridCell delcell = e.Row.Cells[sAddDelete];
                        delcell.Value = "Del";
                        delcell.Style = ColumnStyle.Button;


                        // Sync is compared as text, so anything other than "True" locks the custom
                        // update and insert SQL cells.
                        if (e.Row.Cells[sSync].Value != null && e.Row.Cells[sSync].Value.ToString() != "True")
                        {
                            e.Row.Cells[sUpdateSql].Activation = Activation.NoEdit;
                            e.Row.Cells[sInsertSql].Activation = Activation.NoEdit;
                        }
                    }
                    else
                    {
                        //for the 'detail' label in the joins
                        if (e.Row.Cells.IndexOf(sJoinEq) != -1)
                        {
                            UltraGridCell cell = e.Row.Cells[sJoinEq];
                            // Only a header row whose table name is "Detail" shows the table name
                            // after the equals sign; every other join shows a bare " = ".
                            if (e.Row.Cells[sTableName].Value.ToString() == "Detail")
                            {
                                cell.Value = " = " + e.Row.Cells[sTableName].Text + ".";
                            }
                            else
                            {
                                cell.Value = " = ";
                            }
                            cell.Activation = Activation.Disabled;
                        }
                        // The delete button appears only on join headers, so the root header
                        // cannot be deleted from here.
                        if (e.Row.Cells.IndexOf(sDelJoin) != -1 &&
                            e.Row.Cells[sTableType].Value.ToString() == tableTypes.Join.ToString())
                        {
                            UltraGridCell delcell = e.Row.Cells[sDelJoin];
                            delcell.Value = "Delete";
                            delcell.Style = ColumnStyle.Button;
                        }
                    }

                }
                try
                {
                    // Field bands are the ones with a PrimaryKey column. Their parent row is the
                    // header, which names the mapTable in which the field is looked up.
                    if (e.Row.Band.Columns.Exists(this.sPrimaryKey))
                    {
                        string tname = e.Row.ParentRow.Cells[sTableName].Value.ToString();
                        bool found = false;
                        if (tname != null)
                        {
                            mapTable table = metadata.findTable(tname);
                            if (table != null && e.Row.Cells[sColumnName].Value != null)
                            {
                                mapTableField f = table.FindNamedField(e.Row.Cells[sColumnName].Value.ToString());
                                ((Infragistics.Win.AppearanceBase)e.Row.Cells[0].Appearance).Image = null;
                                // getErrorList returns null when the field has nothing to report.
                                // Otherwise its text goes into Tag and MouseEnterElement shows it.
                                if (f != null)
                                {
                                    string errors = f.getErrorList();
                                    if (errors != null)
                                    {
                                        ((Infragistics.Win.AppearanceBase)e.Row.Cells[0].Appearance).Image = imageList1.Images[0];
                                        e.Row.Tag = errors;
                                        found = true;
                                    }
                                }
                            }
                        }
                        // Clearing both the image and Tag when no errors are found stops a stale
                        // warning surviving a refresh after the field has been fixed.
                        if (!found)
                        {
                            ((Infragistics.Win.AppearanceBase)e.Row.Cells[0].Appearance).Image = null;
                            e.Row.Tag = null;
                        }
                    }
                    else
                    {
                        if (e.Row.Band.Key.Contains("JoinHeader"))
                        {
                            mapTable table = metadata.findTable(e.Row.Cells[sTableName].Value.ToString());
                            string errors = table.getErrorList();
                            if (errors != null)
                            {
                                ((Infragistics.Win.AppearanceBase)e.Row.Cells[0].Appearance).Image = imageList1.Images[0];
                                e.Row.Tag = errors;
                            }
                            else
                            {
                                ((Infragistics.Win.AppearanceBase)e.Row.Appearance).BackColor = Color.White;
                            }
                        }
                        else if (e.Row.Band.Columns.Exists(this.sParentLink))
                        {
                            // SQL bands have ParentLink but no TableName column, so their rows
                            // stop here. Root header rows go on to show table-level errors.
                            if (e.Row.Band.Columns.IndexOf(sTableName) == -1)
                            {
                                return;
                            }
                            mapTable table = metadata.findTable(e.Row.Cells[sTableName].Value.ToString());
                            string errors = table.getErrorList();
                            if (errors != null)
                            {
                                ((Infragistics.Win.AppearanceBase)e.Row.Cells[0].Appearance).Image = imageList1.Images[0];
                                e.Row.Tag = errors;
                            }
                            else
                            {
                                ((Infragistics.Win.AppearanceBase)e.Row.Cells[0].Appearance).Image = null;
                            }
                        }
                    }
                }
                catch (DbException)
                {
                }
                catch (Exception)
                {

                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void grdDbFields_AfterRowActivate(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs while a cell is being edited, before the value is committed. disableSave holds off
        /// nested saves while this handler writes other cells, and the finally block clears it even
        /// on an early return. Choosing a column name looks the field up in the database. The
        /// command entries open the reorder dialog or the field wizard. A primary key change keeps
        /// one key per table, and a cleared Sync is refused on a key row. Plain edits finish by
        /// committing, regenerating and saving.
        /// </summary>
        private void grdDbFields_CellChange(object sender, CellEventArgs e)
        {
            try
            {
                string updateTable = null;
                string updateType = null;
                string colname = null;
                try
                {
                    disableSave = true;
                    if (updateButtons != null)
                    {
                        updateButtons(true);
                    }
                    // Once a real row is edited, all its other cells become editable, undoing the
                    // locks set by InitializeTemplateAddRow.
                    if (!e.Cell.Row.IsTemplateAddRow)
                    {
                        foreach (UltraGridCell cell in e.Cell.Row.Cells)
                        {
                            if (cell.Column.Key != this.sColumnName)
                            {
                                cell.Activation = Activation.AllowEdit;
                            }
                        }
                    }
                    if (e.Cell.Column.Key == this.sOverride)
                    {
                        e.Cell.Activated = false;
                    }
                    if (e.Cell.Column.Key == this.sColumnName)
                    {
                        string tblname = e.Cell.Row.ParentRow.Cells[sTableName].Value.ToString();
                        colname = e.Cell.Text;
                        // An empty choice returns at once, without committing or saving.
                        if (colname == "" || colname == null)
                        {
                            return;
                        }
                        // A real column name: its database type becomes the row's type and, if the
                        // sibling rows have no key yet, a database primary key is marked PK and
                        // Sync. A DbException returns silently, while a null list or an unknown
                        // name shows a message. updateTable makes the final block regenerate that
                        // table's SQL.
                        if (colname != sAddJoinTable && colname != sAddSqlField && colname != sAddAllFields && colname != sReorderFields)
                        {
                            mapTable table = metadata.findTable(tblname);
                            List<DBField> dbfields = null;
                            try
                            {
                                dbfields = metadata.project.getDbDatabase().getTableFields(table.dbtblname, table.querysql, table.metatabletype == metatabletypes.template);
                            }
                            catch (DbException)
                            {
                                return;
                            }
                            if (dbfields == null)
                            {
                                MessageBox.Show("Notables found");
                                return;
                            }
                            DBField dbfield = dbfields.Find(delegate(DBField f) { return f.Name == colname; });
                            if (dbfield == null)
                            {
                                MessageBox.Show(colname + " not found in list");
                                return;
                            }
                            // GetSibling(First) makes findPK scan the whole sibling collection,
                            // not only the rows after the edited one.
                            bool pkfound = findPK(e.Cell.Row.GetSibling(SiblingRow.First));
                            e.Cell.Row.Cells[sColumnType].Value = mapProject.convertDef(dbfield.Type);
                            if (!pkfound && dbfield.IsPrimary)
                            {
                                e.Cell.Row.Cells[sPrimaryKey].Value = true;
                                e.Cell.Row.Cells[sSync].Value = true;
                            }
                            updateTable = tblname;
                            updateType = table.type.ToString();
                        }
                        else if (colname == sReorderFields)
                        {
                            mapTable table = metadata.findTable(tblname);
                            frmReorderFields.DoDialog(table);
                            // frmReorderFields changes the mapTable directly, so the grid is
                            // rebuilt from it by the timer once this handler has returned.
                            needsInit = true;
                            tmr.Start();
                            return;
                        }
                        else if (colname == sAddAllFields)
                        {
                            mapTable table = metadata.findTable(tblname);
                            List<DBField> dbfields = null;
                            try
                            {
                                dbfields = metadata.project.getDbDatabase().getTableFields(table.dbtblname, table.querysql, table.metatabletype == metatabletypes.template);
                            }
                            catch (DbException)
                            {
                            }
                            if (dbfields == null)
                            {
                                MessageBox.Show("Failed to retrieve database field names from table " + tblname + "\nPlease reload metadata to ensure database connectivity");
                                e.Cell.Row.Delete(false);
                                return;
                            }
                            int count = 0;
                            List<DBField> newFields = new List<DBField>();
                            bool pkfound = findPK(e.Cell.Row.GetSibling(SiblingRow.First));
                            foreach (DBField dbfield in dbfields)
                            {
                                bool exists = false;
                                foreach (UltraGridRow row in e.Cell.Row.ParentCollection)
                                {
                                    if (row.Cells[sColumnName].Value.ToString() == dbfield.Name)
                                    {
                                        exists = true;
                                        break;
                                    }
                                }
                                if (!exists)
                                {
                                    newFields.Add(dbfield);
                                }
                            }
                            if (newFields.Count == 0)
                            {
                                e.Cell.Row.Delete(false);
                                MessageBox.Show("No fields to Add");
                                return;
                            }
                            e.Cell.DroppedDown = false;
                            newFields = frmTableFieldWizard.getFields(newFields);
                            if (newFields == null || newFields.Count == 0)
                            {
                                e.Cell.Row.Delete(false);
                                return;
                            }
                            // While addingFields is set, each cell write made below skips SQL
                            // regeneration. It is cleared before the single regeneration at the
                            // end.
                            addingFields = true;
                            foreach (DBField dbfield in newFields)
                            {
                                // count++ != 0 skips the first pick, which is written into the
                                // edited row after the loop.
                                if (count++ != 0)
                                {
                                    try
                                    {
                                        UltraGridRow newRow = e.Cell.Row.Band.AddNew();
                                        newRow.Cells[sColumnType].Value = mapProject.convertDef(dbfield.Type);
                                        newRow.Cells[sColumnName].Value = dbfield.Name;
                                        // pkfound becomes true once a key field is marked, so at
                                        // most one field gets PK from the wizard loop; a key chosen
                                        // first is marked on the edited row after the loop.
                                        if (!pkfound && dbfield.IsPrimary && !newFields[0].IsPrimary)
                                        {
                                            newRow.Cells[sPrimaryKey].Value = true;
                                            newRow.Cells[sSync].Value = true;
                                            pkfound = true;
                                        }
                                        newRow.Cells[sTableName].Value = tblname;
                                        // New rows are unlocked right away, matching what happens
                                        // when a user edits a template row.
                                        newRow.Cells[sColumnType].Activation = Activation.AllowEdit;
                                        newRow.Cells[sPrimaryKey].Activation = Activation.AllowEdit;
                                        if (newRow.Band.Columns.IndexOf(sPrimaryKeyPrefix) != -1)
                                        {
                                            newRow.Cells[sPrimaryKeyPrefix].Activation = Activation.AllowEdit;
                                        }
                                        newRow.Cells[sSync].Activation = Activation.AllowEdit;
                                        newRow.Cells[sAddDelete].Activation = Activation.AllowEdit;
                                        newRow.Cells[sPrimaryKey].Style = ColumnStyle.Edit;
                                        newRow.Cells[sSync].Style = ColumnStyle.Edit;
                                        newRow.Cells[sAddDelete].Style = ColumnStyle.Edit;
                                        // A field the database reports as updateable starts with
                                        // Sync on.
                                        if (dbfield.updateable)
                                        {
                                            newRow.Cells[sSync].Value = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            e.Cell.Row.Cells[sColumnType].Value = mapProject.convertDef(newFields[0].Type);
                            e.Cell.Row.Cells[sPrimaryKey].Value = false;
                            if (!pkfound && newFields[0].IsPrimary)
                            {
                                e.Cell.Row.Cells[sPrimaryKey].Value = true;
                                e.Cell.Row.Cells[sSync].Value = true;
                            }
                            if (newFields[0].updateable)
                            {
                                e.Cell.Row.Cells[sSync].Value = true;
                            }
                            e.Cell.Row.Cells[sColumnName].Value = newFields[0].Name;
                            addingFields = false;
                            // A join's fields are regenerated as type "Join", which also
                            // regenerates the root, because the root select embeds join fields.
                            if (e.Cell.Row.Band.Key.StartsWith("JoinDef") && !e.Cell.Row.IsTemplateAddRow)
                            {
                                updateFieldsToSql(tblname, "Join");
                            }
                            else
                            {
                                updateFieldsToSql(tblname, tableType.ToString());
                            }
                        }
                    }
                    // Keeps a single primary key. The fields table is found by trying the suffixes
                    // Main, Join, Lookup, Detail and then the root type. If none exists, the
                    // project is only marked dirty. In the table found, the row at the grid row's
                    // index gets Sync true and prefix "New", and every other row loses PK and its
                    // prefix. For example, checking PK on the second of three rows clears rows one
                    // and three.
                    if (e.Cell.Column.Key == this.sPrimaryKey)
                    {
                        string dtname = e.Cell.Row.ParentRow.Cells[sTableName].Value.ToString();
                        if (ds.Tables[dtname + "%%Main"] != null)
                        {
                            dtname += "%%Main";
                        }
                        else if (ds.Tables[dtname + "%%Join"] != null)
                        {
                            dtname += "%%Join";
                        }
                        else if (ds.Tables[dtname + "%%Lookup"] != null)
                        {
                            dtname += "%%Lookup";
                        }
                        else if (ds.Tables[dtname + "%%Detail"] != null)
                        {
                            dtname += "%%Detail";
                        }
                        else if (ds.Tables[dtname + "%%" + tableType.ToString()] != null)
                        {
                            dtname += "%%" + tableType.ToString();
                        }
                        else
                        {
                            metadata.project.dirty = true;
                            return;
                        }
                        foreach (DataRow row in ds.Tables[dtname].Rows)
                        {
                            if (row.RowState != DataRowState.Deleted)
                            {
                                if (ds.Tables[dtname].Rows.IndexOf(row) == e.Cell.Row.Index)
                                {
                                    row[sSync] = true;
                                    if (row.Table.Columns.IndexOf(sPrimaryKeyPrefix) != -1)
                                    {
                                        row[sPrimaryKeyPrefix] = "New";
                                    }
                                }
                                else
                                {
                                    row[sPrimaryKey] = false;
                                    if (row.Table.Columns.IndexOf(sPrimaryKeyPrefix) != -1)
                                    {
                                        row[sPrimaryKeyPrefix] = "";
                                    }
                                }
                            }
                        }
                        metadata.project.dirty = true;
                    }
                    // Key columns must stay synced, so unchecking Update on a PK row is reverted
                    // with a message.
                    if (e.Cell.Column.Key == this.sSync && e.Cell.Text == "False" && e.Cell.Row.Cells[sPrimaryKey].Text == "True")
                    {
                        MessageBox.Show("Primary Key columns must be set to Update");
                        e.Cell.Value = true;
                    }
                    // Lowered here so that the saveGridContents call below actually runs.
                    disableSave = false;
                    // Adding a join table or an SQL field is finished in AfterCellListCloseUp, so
                    // no commit or save happens here for those entries.
                    if (colname == null || (colname != sAddJoinTable && colname != sAddSqlField))
                    {
                        try
                        {
                            // UpdateData commits the pending grid edit into ds before the SQL is
                            // rebuilt from the DataTable rows. Failures are ignored so the save
                            // still runs.
                            grdDBFields.UpdateData();
                            if (updateTable != null)
                            {
                                updateFieldsToSql(updateTable, updateType);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        saveGridContents();
                    }
                }
                finally
                {
                    disableSave = false;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }






        /// <summary>
        /// Walks from row through its next siblings and returns true at the first PrimaryKey cell
        /// whose text is "True". An empty cell prints as "" and counts as false, and a null start
        /// returns false.
        /// </summary>
        private bool findPK(UltraGridRow row)
        {
            bool pkfound = false;
            for (; row != null; row = row.GetSibling(SiblingRow.Next))
            {
                if (row.Cells[sPrimaryKey].Value.ToString() == "True")
                {
                    pkfound = true;
                    break;
                }
            }
            return pkfound;
        }
        /// <summary>
        /// Adds a child node to parent holding tag and text, and returns it.
        /// </summary>
        private UltraTreeNode addDataNode(string tag, string text, UltraTreeNode parent)
        {
            UltraTreeNode node = parent.Nodes.Add();
            node.Tag = tag;
            node.Text = text;
            return node;
        }


        /// <summary>
        /// Linear scan returning the first row whose key column, as text, equals data, or null if
        /// none does. DBNull compares as "".
        /// </summary>
        public static DataRow findInTable(DataTable tbl, string key, string data)
        {
            foreach (DataRow r in tbl.Rows)
            {
                if (r[key].ToString() == data)
                {
                    return r;
                }

            }
            return null;
        }


        /// <summary>
        /// DBNull reads as false. Otherwise Convert.ToBoolean accepts a bool or the strings
        /// "True"/"False" in any case, and throws on other text.
        /// </summary>
        private bool getValueFromRow(UltraGridRow row, string key)
        {
            if (row.Cells[key].Value == DBNull.Value)
            {
                return false;
            }
            return Convert.ToBoolean(row.Cells[key].Value);
        }

        private bool getValueFromRow(DataRow row, string key)
        {
            if (row[key] == DBNull.Value)
            {
                return false;
            }
            return Convert.ToBoolean(row[key]);
        }

        /// <summary>
        /// Returns every relation whose parent is dt, in the order the relations were added to ds.
        /// For a root header that is the Sql relation, then the main fields relation, then the
        /// JoinHeader relations.
        /// </summary>
        private DataRelation[] findChildRelations(DataTable dt)
        {
            List<DataRelation> rels = new List<DataRelation>();
            foreach (DataRelation r in ds.Relations)
            {
                if (r.ParentTable == dt)
                {
                    rels.Add(r);
                }
            }

            return rels.ToArray();
        }
        /// <summary>
        /// Recursively builds the FROM-clause joins below root and appends each join's field
        /// expressions to selectfieldlist. Only "JoinHeader" relations add a join clause. Each
        /// one's "JoinDef" child contributes fields, and the recursion covers nested joins. prefix,
        /// fieldstr and updatestr only collect the unused update and insert lists from
        /// addFieldNames.
        /// </summary>
        private string addJoins(DataTable root, ref string joinsql, ref string selectfieldlist)
        {
            string prefix = "";
            string fieldstr = "";
            string updatestr = "";
            string leftbracket = null;

            DataRelation[] rels = findChildRelations(root);
            string suffix = "";
            foreach (DataRelation rel in rels)
            {
                if (rel.RelationName.StartsWith("JoinHeader%"))
                {
                    string join = " LEFT";
                    // FirebirdLiteV2 joins with INNER instead of LEFT. For example, Customers on
                    // CustId=Id gives " LEFT JOIN Customers ON Orders.CustId=Customers.Id".
                    if (metadata.project.dbservertype == mapServerType.FirebirdLiteV2)
                    {
                        join =" INNER";
                    }
                    // For Access each join opens a bracket, " INNER JOIN (child", and the matching
                    // ") ON ..." is appended only after the nested joins are added. suffix and
                    // leftbracket count the brackets, and leftbracket is returned so the caller
                    // can put the opening brackets after FROM.
                    if (metadata.project.dbservertype == mapServerType.Access)
                    {
                        joinsql += suffix + " INNER JOIN (" + rel.ChildTable.TableName;
                        if (leftbracket == null)
                        {
                            suffix = ")";
                            leftbracket = "(";
                        }
                        else
                        {
                            suffix += ")";
                            leftbracket += "(";
                        }
                    }
                    else
                    {
                        string joinfromparent = rel.ChildTable.Rows[0][this.sJoinParentLinkField].ToString();
                        string joinfromchild = rel.ChildTable.Rows[0][this.sJoinLinkField].ToString();
                        joinsql += join + " JOIN " +rel.ChildTable.TableName + " ON " + rel.ParentTable.TableName + "." + joinfromparent + "=" + rel.ChildTable.TableName + "." + joinfromchild;
                    }
                }


                // Field expressions of a joined table come from its JoinDef child table and go
                // only into the select list.
                DataRelation[] childRels = findChildRelations(rel.ChildTable);

                foreach (DataRelation childRel in childRels)
                {
                    if (childRel.RelationName.StartsWith("JoinDef%"))
                    {
                        addFieldNames(childRel.ChildTable, ref selectfieldlist, ref prefix, ref fieldstr, ref updatestr, "", "", "", "");
                        
                    }
                }
                addJoins(rel.ChildTable, ref joinsql, ref selectfieldlist);
                if (rel.RelationName.StartsWith("JoinHeader%") &&
                        metadata.project.dbservertype == mapServerType.Access)
                {
                    string joinfromparent = rel.ChildTable.Rows[0][this.sJoinParentLinkField].ToString();
                    string joinfromchild = rel.ChildTable.Rows[0][this.sJoinLinkField].ToString();

                    joinsql += ") ON " + rel.ParentTable.TableName + "." + joinfromparent + " = " + rel.ChildTable.TableName + "." + joinfromchild + "";
                }
            }
            return leftbracket;
        }

        /// <summary>
        /// Returns the bracketed "table.field" reference. For Access date, time and datetime fields
        /// it returns an iif expression instead, which builds the value as text from Year/Month/Day
        /// or Hour/Minute and yields 'nulldate', 'nulltime' or 'nulldatetime' when the field is
        /// null. A field missing from the mapTable yields the text "field not found" plus its name.
        /// </summary>
        private string formatTableField(string tblname, string fieldname)
        {
            string tbl = metadata.project.dbAddBrackets(tblname);
            string field = metadata.project.dbAddBrackets(fieldname);
            string retval = tbl + "." + field;
            if (metadata.project.dbservertype == mapServerType.Access)
            {
                mapTable table = metadata.findTable(tblname);
                mapTableField tablefield = table.FindNamedField(fieldname);
                if (tablefield == null)
                {
                    return "field not found " + fieldname;
                }
                if (tablefield.type == mapFieldDefType.date)
                {
                    return "(iif(" + tbl + "." + field + " is null, 'nulldate', Year(" + tbl + "." + field + ") & '/' & Month(" + tbl + "." + field + ") & '/' & Day(" + tbl + "." + field + ")))";
                }
                else if (tablefield.type == mapFieldDefType.time)
                {
                    return "(iif(" + tbl + "." + field + " is null, 'nulltime', Hour(" + tbl + "." + field + ") & ':' & Minute(" + tbl + "." + field + ")))";
                }
                else if (tablefield.type == mapFieldDefType.datetime)
                {
                    return "(iif(" + tbl + "." + field + " is null, 'nulldatetime', Year(" + tbl + "." + field + ") & '/' & Month(" + tbl + "." + field + ") & '/' & Day(" + tbl + "." + field + ") & '/' & Hour(" + tbl + "." + field + ") & ':' & Minute(" + tbl + "." + field + "])))";
                }
            }
            return retval;
        }
        /// <summary>
        /// Appends one fields table to the four SQL lists. Every non-deleted row adds its custom
        /// select SQL, or else its formatted field, to the select list. Sync rows outside
        /// "%%Lookup" tables also add to the insert field and parameter lists and to the update
        /// list. Default parameters look like ":Orders.Name:", and default update parts like
        /// "Orders.Name=:Orders.Name:" (with the brackets dbAddBrackets adds).
        /// </summary>
        private void addFieldNames(DataTable table,
            ref string selectfieldlist,
            ref string updatefieldlist,
            ref string insertparamsstr,
            ref string insertfieldlist,
            string pk, string detailParentTableName, string detailJoinLinkField, string detailJoinParentLinkField)
        {
            string comma = (selectfieldlist == "" ? "" : ",");
            string comma2 = (insertfieldlist == "" ? "" : ",");
            string comma3 = (insertfieldlist == "" ? "" : ",");

            // The mapTable name is the DataTable name before "%%", for example "Customers%%Join"
            // gives "Customers". Its dbtblname is used in all generated text.
            string tn = table.TableName.Substring(0, table.TableName.IndexOf("%%"));
            mapTable dbtable = metadata.findTable(tn);
            string tablename = dbtable.dbtblname;

            foreach (DataRow row in table.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    string field = formatTableField(tablename, row[sColumnName].ToString());
                    string param = ":" + tablename + "." + row[sColumnName].ToString() + ":";
                    string dbtblfield = metadata.project.dbAddBrackets(tablename) + "." + 
                        metadata.project.dbAddBrackets(row[sColumnName].ToString());
                    string fieldname = row[this.sColumnName].ToString();
                    string fieldtabletblname = tablename + "." + fieldname;
                    string fieldnamstr = metadata.project.dbAddBrackets(row[sColumnName].ToString());
                    string querysql = row[this.sQuerySql].ToString();

                    if (querysql == "")
                    {
                        selectfieldlist += comma + field;
                    }
                    else
                    {
                        selectfieldlist += comma + querysql;
                    }
                    comma = ",";

                    if (row[sSync].ToString() == "True" && !row.Table.TableName.Contains("%%Lookup"))
                    {
                        string insert = row[this.sInsertSql].ToString();
                        string update = row[this.sUpdateSql].ToString();
                        // The key row, whose "table.field" equals pk, stays out of the update SET
                        // list. It is inserted only when it carries its own insert SQL.
                        if (fieldtabletblname != pk)
                        {
                            insertfieldlist += comma2 + fieldnamstr;
                            // For a media table, the field that links to the parent record is
                            // inserted with the parent link parameter rather than its own, unless
                            // custom insert SQL is given.
                            if (tableType == tableTypes.media &&
                                detailParentTableName != "" &&
                                fieldname == detailJoinLinkField)
                            {
                                if (insert == "")
                                {
                                    insertparamsstr += (insertparamsstr == "" ? "" : ",") + ":" + detailJoinParentLinkField + ":";
                                }
                                else
                                {
                                    insertparamsstr += (insertparamsstr == "" ? "" : ",") + insert;
                                }
                            }
                            else if (insert == "")
                            {
                                insertparamsstr += (insertparamsstr == "" ? "" : ",") + param;
                            }
                            else
                            {
                                insertparamsstr += (insertparamsstr == "" ? "" : ",") + insert;
                            }

                            comma2 = ",";

                            if (update == "")
                            {
                                updatefieldlist += comma3 + dbtblfield + "=" + param;
                            }
                            else
                            {
                                updatefieldlist += comma3 + update;
                            }
                            comma3 = ",";
                        }
                        else if (insert != "")
                        {
                            insertfieldlist += comma2 + fieldnamstr;
                            comma2 = ",";
                            insertparamsstr += (insertparamsstr == "" ? "" : ",") + param;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the name of the first non-deleted row marked PK. The placeholder
        /// "no_primary_key_set" otherwise ends up in the generated key text, where it is visible.
        /// </summary>
        private string getPrimaryKey(DataTable tbl)
        {
            foreach (DataRow row in tbl.Rows)
            {
                if (row.RowState != DataRowState.Deleted && row[this.sPrimaryKey].ToString() == "True")
                {
                    return row[this.sColumnName].ToString();
                }
            }
            return "no_primary_key_set";
        }
        /// <summary>
        /// Same scan as getPrimaryKey, but only reports whether a key row exists. addFieldRow uses
        /// it to copy at most one prefix.
        /// </summary>
        private bool hasPrimaryKey(DataTable tbl)
        {
            foreach (DataRow row in tbl.Rows)
            {
                if (row.RowState != DataRowState.Deleted && row[this.sPrimaryKey].ToString() == "True")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Regenerates the SELECT, UPDATE and INSERT rows of tblname's SQL table from its field
        /// rows and joins, leaving any row whose Override is true. type picks the fields table
        /// "tblname%%type". It returns without work while the field wizard is adding rows or when
        /// the name is empty.
        /// </summary>
        private void updateFieldsToSql(string tblname, string type)
        {
            if (addingFields)
            {
                return;
            }
            if (tblname == "")
            {
                return;
            }
            DataTable dtsql = ds.Tables[tblname + "%%sql"];
            DataTable dt = ds.Tables[tblname + "%%" + type];
            DataTable dtheader = ds.Tables[tblname];
            DataTable dtmain = ds.Tables[tblname];


            string fieldstr = "";
            string insertparamsstr = "";
            string updatefieldlist = "";
            string insertfieldlist = "";

            // DataTable.ToString gives the table name, so this finds the same mapTable as tblname.
            mapTable headerTable = metadata.findTable(dtheader.ToString());
            // The key is taken from the edited table's own field rows and qualified with the
            // header's database table name.
            string primarykeystr = headerTable.dbtblname + "." + metadata.project.dbAddBrackets(getPrimaryKey(dt));
            string primarykeyupdateparam = headerTable.dbtblname + "." + metadata.project.dbAddBrackets(getPrimaryKey(dt));
            string masterTablename = "";
            string detailParentParam = "";
            string joinlinkstr = "";
            mapTable table = metadata.findTable(tblname);
            // For a media table, the generated SELECT is limited to records whose join link field
            // equals the parent link parameter. The same names are passed to addFieldNames for the
            // insert parameter.
            if (tableType == tableTypes.media)
            {
                masterTablename = metadata.project.dbAddBrackets(((mapTable)m_table.mParent).dbtblname);
                joinlinkstr = metadata.project.dbAddBrackets(dtheader.Rows[0][sJoinLinkField].ToString());
                string detailJoinParentLinkField = dtheader.Rows[0][sJoinParentLinkField].ToString();
                detailParentParam = metadata.project.dbAddBrackets(detailJoinParentLinkField);
            }
            addFieldNames(dt, ref fieldstr, ref updatefieldlist, ref insertparamsstr, ref insertfieldlist, primarykeyupdateparam, masterTablename, joinlinkstr, detailParentParam);
            string join = "";
            string leftbracket = addJoins(dtmain, ref join, ref fieldstr);
            if (join != "" && metadata.project.dbservertype == mapServerType.Access)
            {
                join += ")";
            }
            int select = -1;
            int update = -1;
            int insert = -1;
            int rowindex = 0;
            // Finds the row index of each statement type. A type with no row stays -1 and is not
            // generated.
            foreach (DataRow dr in dtsql.Rows)
            {
                if ((string)dr[this.sSqlType] == "Update")
                {
                    update = rowindex;
                }
                else if ((string)dr[this.sSqlType] == "Select")
                {
                    select = rowindex;
                }
                else if ((string)dr[this.sSqlType] == "Insert")
                {
                    insert = rowindex;
                }
                rowindex++;
            }

            // Changing a join's fields also changes the root SELECT, which lists join fields, so
            // the root is regenerated too.
            if (type == "Join" && dtmain.Rows[0][sTableType].ToString() == "Join")
            {
                updateFieldsToSql(m_table.name, tableType.ToString());
            }



            // Convert.ToBoolean needs Override to hold a boolean or its text. Every Select, Insert
            // and Update row from addSqlTable sets it.
            if (select != -1 && !Convert.ToBoolean(dtsql.Rows[select][this.sOverride]))
            {
                if (mapObject.IsEmpty(fieldstr))
                {
                    dtsql.Rows[0][this.sSql] = "";
                }
                else
                {
                    // For example: "SELECT Orders.Id,Orders.Name,Customers.City FROM  [Orders]
                    // LEFT JOIN Customers ON Orders.CustId=Customers.Id". leftbracket is null
                    // except for Access, and concatenation treats null as empty.
                    string str = "SELECT " + fieldstr + " FROM " + leftbracket + " " + metadata.project.dbAddBrackets(tblname) + join;
                    if (tableType == tableTypes.media)
                    {
                        str += " WHERE " + metadata.project.dbAddBrackets(m_table.name) + "." + joinlinkstr + "=:" + detailParentParam + ":";
                    }
                    dtsql.Rows[select][this.sSql] = str;
                }
            }
            if (update != -1 && !Convert.ToBoolean(dtsql.Rows[update][this.sOverride]))
            {
                if (mapObject.IsEmpty(updatefieldlist))
                {
                    dtsql.Rows[update][this.sSql] = "";
                }
                else
                {
                    // For example: "UPDATE Orders SET Orders.Name=:Orders.Name: WHERE
                    // Orders.Id=:Orders.Id:".
                    string str = "UPDATE " + table.dbtblname + " SET " + updatefieldlist + " WHERE " + primarykeystr + "=:" + primarykeyupdateparam + ":";
                    dtsql.Rows[update][this.sSql] = str;
                }
            }
            if (insert != -1 && !Convert.ToBoolean(dtsql.Rows[insert][this.sOverride]))
            {
                if (mapObject.IsEmpty(insertfieldlist))
                {
                    dtsql.Rows[insert][this.sSql] = "";
                }
                else
                {
                    // The server-specific statement from getLastInsertIDSql follows the INSERT
                    // after a semicolon.
                    string str = "INSERT INTO " + metadata.project.dbAddBrackets(table.dbtblname) + " (" + insertfieldlist + ") VALUES (" + insertparamsstr + ");" +
                            getLastInsertIDSql();
                    dtsql.Rows[insert][this.sSql] = str;
                }
            }
        }

        /// <summary>
        /// Picks the text appended after a generated INSERT for each server type, and empty text
        /// for types not listed. The MySql text starts with ":EXEC:", which the Test button
        /// replaces with a line break.
        /// </summary>
        private string getLastInsertIDSql()
        {
            switch (metadata.project.dbservertype)
            {
                case mapServerType.SqlServer:
                    return "SELECT SCOPE_IDENTITY();";
                case mapServerType.SqlServer2005:
                    return "SELECT SCOPE_IDENTITY();";
                case mapServerType.Access:
                    return "??;";
                case mapServerType.MySql:
                    return ":EXEC: SELECT LAST_INSERT_ID();";
                case mapServerType.FirebirdLiteV2:
                    return "select last insert id for zim()";
                case mapServerType.Postgres:
                    return "SELECT CURRVAL(pg_get_serial_sequence('my_tbl_name','id_col_name'));";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Writes the whole grid back into m_table, unless CellChange is in the middle of its own
        /// writes. ds.Tables[0] is the root header, because init creates it first. Synch policies
        /// come from the rules control for the same four types used in init. Afterwards, parent
        /// references are reset across the metadata and the table is checked again.
        /// </summary>
        public void saveGridContents()
        {
            if (disableSave)
            {
                return;
            }
            saveGridContents(m_table, ds.Tables[0]);

            if (tableType == tableTypes.datasource ||
                tableType == tableTypes.@readonly ||
                tableType == tableTypes.media ||
                tableType == tableTypes.custom)
            {
                m_table.synchPolicies = synchRulesControl1.getChangedPolicies();
            }
            else
            {
                m_table.synchPolicies = null;
            }

            // For a datasource table, each secondary table drops any synch policy whose name is no
            // longer among the application's policy names. The removals are collected first and
            // then applied, so the collection being enumerated is not changed inside its own loop.
            if (tableType == tableTypes.datasource && m_table.getApplication().metadata.secondarytables != null)
            {
                foreach (mapTable table in ((mapMetaData)m_table.mParent).secondarytables)
                {
                    if (table.synchPolicies != null)
                    {
                        List<mapSynchPolicy> removeList = new List<mapSynchPolicy>();
                        foreach (mapSynchPolicy synch in table.synchPolicies)
                        {
                            bool found = false;
                            foreach (string pol in m_table.getApplication().metadata.getSynchPolicyNames())
                            {
                                if (pol == synch.name)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                removeList.Add(synch);
                            }
                        }
                        foreach (mapSynchPolicy synch in removeList)
                        {
                            table.synchPolicies = mapArrays.RemoveItem(table.synchPolicies, synch);
                        }
                    }
                }
            }



            metadata.setParentReferences(metadata.mParent, metadata.project);
            check();
        }

        /// <summary>
        /// Runs the model check and shows the result. Tab index 2 ("Problems") is colored by the
        /// worst error and shown only when there are errors. Returns true when the list is empty.
        /// An exception from Check becomes a single error with code 103, so the tab still appears.
        /// </summary>
        public bool check()
        {

            if (wizard)
            {
                return checkDataFieldsOnly();
            }
            List<CheckError> errors = new List<CheckError>();
            try
            {
                m_table.Check(errors, false);
            }
            catch (Exception ex)
            {
                errors.Add(new CheckError(103, "", null, "", "exception " + ex.Message, CheckError.Types.Error, ""));
            }
            ultraTabControl.Tabs[2].Appearance.ForeColor = CheckError.getWarningColor(errors);
            ultraTabControl.Tabs[2].Visible = (errors.Count > 0);
            lstErrors.Items.Clear();
            foreach (CheckError error in errors)
            {
                lstErrors.Items.Add(error);
            }
            return errors.Count == 0;
        }

        /// <summary>
        /// Wizard-mode check limited to data fields. It fills the Problems tab the same way and
        /// returns the negation of what Check returns.
        /// </summary>
        private bool checkDataFieldsOnly()
        {
            List<CheckError> errors = new List<CheckError>();
            bool ret = m_table.Check("", errors, false, true);
            ultraTabControl.Tabs[2].Appearance.ForeColor = CheckError.getWarningColor(errors);
            ultraTabControl.Tabs[2].Visible = (errors.Count > 0);
            lstErrors.Items.Clear();
            foreach (CheckError error in errors)
            {
                lstErrors.Items.Add(error);
            }
            return !ret;
        }

        /// <summary>
        /// Rebuilds one mapTable from its header DataTable by following its child relations.
        /// joinedtables is rebuilt from scratch: each live JoinHeader child reuses the old mapTable
        /// of the same name, so settings the grid does not show survive, then recurses into it. A
        /// join whose header row is deleted, or whose relation was removed, simply drops out.
        /// </summary>
        private void saveGridContents(mapTable maptable, DataTable dt)
        {
            IEnumerable oldjoins = maptable.joinedtables;
            maptable.joinedtables = null;
            DataRelation[] jointables = findChildRelations(dt);
            foreach (DataRelation rel in jointables)
            {
                if (rel.RelationName.StartsWith("JoinHeader%"))
                {
                    DataTable tbl = rel.ChildTable;
                    if (tbl.Rows[0].RowState != DataRowState.Deleted)
                    {
                        mapTable table = null;
                        if (oldjoins != null)
                        {
                            foreach (mapTable oldjoin in oldjoins)
                            {
                                if (oldjoin.name == rel.ChildTable.TableName)
                                {
                                    table = oldjoin;
                                    break;
                                }
                            }
                        }
                        if (table == null)
                        {
                            table = new mapTable();
                        }
                        table.setParentReferences(maptable, maptable.project);
                        table.name = rel.ChildTable.TableName;
                        table.type = tableTypes.Join;
                        table.joinparentfield = tbl.Rows[0][this.sJoinParentLinkField].ToString();
                        table.joinfield = tbl.Rows[0][this.sJoinLinkField].ToString();
                        maptable.AddJoinedTable(table);
                        saveGridContents(table, tbl);
                    }
                }
                else if (rel.RelationName.StartsWith("Sql%%"))
                {
                    DataTable tbl = rel.ChildTable;
                    if (maptable.tablesql == null)
                    {
                        maptable.tablesql = new mapTableSql();
                    }
                    // Each SQL row is written back by its type. Template and Source both go to
                    // querysql.
                    foreach (DataRow row in tbl.Rows)
                    {
                        if (row[this.sSqlType].ToString() == "Update")
                        {
                            maptable.tablesql.update = row[this.sSql].ToString();
                            maptable.tablesql.update_override = row[this.sOverride].ToString() == "True";
                        }
                        else if (row[this.sSqlType].ToString() == "Select")
                        {
                            maptable.tablesql.select = row[this.sSql].ToString();
                            maptable.tablesql.select_override = row[this.sOverride].ToString() == "True";
                        }
                        else if (row[this.sSqlType].ToString() == "Insert")
                        {
                            maptable.tablesql.insert = row[this.sSql].ToString();
                            maptable.tablesql.insert_override = row[this.sOverride].ToString() == "True";
                        }
                        else if (row[this.sSqlType].ToString() == "Template")
                        {
                            maptable.querysql = row[this.sSql].ToString();
                        }
                        else if (row[this.sSqlType].ToString() == "Source")
                        {
                            maptable.querysql = row[this.sSql].ToString();
                        }
                    }
                }
                else
                {
                    // The remaining relation is the fields relation. Its rows replace the field
                    // list in row order, so deleted or reordered rows change the model
                    // accordingly.
                    DataTable fields = rel.ChildTable;

                    mapTableField[] list = saveFields(maptable, fields);
                    maptable.fields = list;


                    // For a media table the join link fields in the header are copied to the
                    // mapTable and its SQL is regenerated.
                    if (rel.ParentTable.Rows[0][sTableType].ToString() == tableTypes.media.ToString())
                    {
                        maptable.joinparentfield = rel.ParentTable.Rows[0][sJoinParentLinkField].ToString();
                        maptable.joinfield = rel.ParentTable.Rows[0][this.sJoinLinkField].ToString();
                        updateFieldsToSql(maptable.name, maptable.type.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the field list in the DataTable's row order, skipping deleted rows. Rows without
        /// a mapTableField object get a new one, which is also appended to tbl.fields; rows with
        /// one update that object in place. A prefix is kept only on key fields in tables that have
        /// the prefix column.
        /// </summary>
        private mapTableField[] saveFields(mapTable tbl, DataTable child)
        {
            List<mapTableField> list = new List<mapTableField>();
            int count = 0;
            foreach (DataRow row in child.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    mapTableField field;
                    if (row[sParentObject] == null || row[sParentObject] == DBNull.Value)
                    {
                        field = new mapTableField();
                        field.setParentReferences(tbl, tbl.project);
                        tbl.fields = mapArrays.InsertAtEnd<mapTableField>(tbl.fields, field);
                    }
                    else
                    {
                        field = (mapTableField)row[sParentObject];
                    }
                    field.name = DataUtils.getValue<string>(row[sColumnName]);
                    field.type = DataUtils.getValue<mapFieldDefType>(row[sColumnType]);
                    field.pk = DataUtils.getValue<bool>(row[sPrimaryKey]);
                    if (field.pk && row.Table.Columns.IndexOf(sPrimaryKeyPrefix) != -1)
                    {
                        field.pkprefix = DataUtils.getValue<string>(row[sPrimaryKeyPrefix]);
                    }
                    else
                    {
                       field.pkprefix = null;
                    }
                    field.synch = DataUtils.getValue<bool>(row[sSync]);
					field.querysql = DataUtils.getValue<string>(row[sQuerySql]);
					try
					{
                        field.updatesql = DataUtils.getValue<string>(row[sUpdateSql]);
						field.insertsql = DataUtils.getValue<string>(row[sInsertSql]);
					}
					catch(Exception)
					{
					}


                    list.Add(field);
                    count++;
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Handles every button cell. Test opens frmTestSql with the row's SQL and a map from
        /// "table.field" to the fields' TestValue entries. Del removes a field row. Delete detaches
        /// a join table from ds. After any button the root SQL is regenerated and the grid saved.
        /// </summary>
        private void grdDbFields_ClickCellButton(object sender, CellEventArgs e)
        {
            try
            {
                // Template and Source rows show no Test caption and are excluded here.
                if (e.Cell.Column.Key == this.sTestButton && ((string)e.Cell.Row.Cells[this.sSqlType].Value) != "Template" && ((string)e.Cell.Row.Cells[this.sSqlType].Value) != "Source")
                {
                    try
                    {
                        string sql = e.Cell.Row.Cells[sSql].Text;
                        // Child band 1 of a header row is its fields band, because addSqlTable
                        // relates the SQL table before populateTable or addJoinTable relate the
                        // fields table.
                        UltraGridChildBand childbanddef = e.Cell.Row.ParentRow.ChildBands[1];
                        Dictionary<string, string> fields = new Dictionary<string, string>();

                        foreach (UltraGridRow row in childbanddef.Rows)
                        {
                            string tableName = row.Cells[sTableName].Text;
                            string val = row.Cells[sTestValue].Text;
                            string name = row.Cells[sColumnName].Text;
                            mapFieldDefType type = (mapFieldDefType)row.Cells[sColumnType].Value;
                            // Values of date, time and text fields are quoted, for example abc
                            // becomes 'abc'. A repeated "table.field" makes Dictionary.Add throw,
                            // which the empty catch swallows along with any other failure.
                            if (type == mapFieldDefType.datetime ||
                                type == mapFieldDefType.date ||
                                type == mapFieldDefType.time ||
                                type == mapFieldDefType.text)
                            {
                                fields.Add(tableName + "." + name, "'" + val + "'");
                            }
                            else
                            {
                                fields.Add(tableName + "." + name, val);
                            }
                        }
                        sql = sql.Replace(":EXEC:", "\n");

                        frmTestSql f = new frmTestSql();
                        f.init(fields, sql);
                        f.ShowDialog();
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (e.Cell.Column.Key == this.sSql)
                {
                    ;
                }
                else if (e.Cell.Column.Key == this.sAddDelete)
                {
                    e.Cell.Row.Delete();
                }
                else if (e.Cell.Column.Key == this.sDelJoin &&
                                ((string)e.Cell.Row.Cells[sTableName].Value) != m_table.name)
                {
                    string tbl = (string)e.Cell.Row.Cells[this.sTableName].Value;
                    DataTable dt = ds.Tables[tbl];
                    List<DataRelation> rels = new List<DataRelation>();
                    foreach (DataRelation r in this.ds.Relations)
                    {
                        if (r.ParentTable == dt)
                        {
                            rels.Add(r);
                            r.ChildTable.Constraints.Clear();
                        }
                        if (r.ChildTable == dt)
                        {
                            rels.Add(r);
                        }
                    }

                    foreach (DataRelation r in rels)
                    {
                        ds.Relations.Remove(r);
                    }


                    dt.Constraints.Clear();
                    ds.Tables.Remove(dt);
                    ds.AcceptChanges();
                }

                string tblname = m_table.name;
                updateFieldsToSql(tblname, tableType.ToString());
                saveGridContents();

                e.Cell.Row.Appearance.BackColor = Color.White;
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                saveGridContents();
                ds.AcceptChanges();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Extracts a table name from a join header band key. "JoinHeader%_%Orders_%%_Customers"
        /// loses "Join", and the text after the last "%%" plus the following underscore is taken,
        /// giving "Customers". Keys not starting with "Join", such as the root header band
        /// "Orders", are returned unchanged.
        /// </summary>
        private string getTableName(string obj)
        {
            if (obj.StartsWith("Join"))
            {
                string tname = obj.Substring(4);
                int markerIndex = tname.LastIndexOf("%%");
                if (markerIndex != -1)
                {
                    return tname.Substring(markerIndex + 3);
                }
                else
                {
                    return tname;
                }

            }
            else
            {
                return obj;
            }
        }
        /// <summary>
        /// Refills the shared "ColumnNames" list just before a drop-down opens, so one list serves
        /// every name and join-field cell. Names are sorted through a SortedList, whose Add throws
        /// on a repeated name; the outer catch reports that. Failures are passed to ErrorHandler.
        /// </summary>
        private void grdDBFields_BeforeCellListDropDown(object sender, CancelableCellEventArgs e)
        {
            try
            {
                if (((string)e.Cell.Column.Key) == sColumnName)
                {
                    ValueList list = grdDBFields.DisplayLayout.ValueLists["ColumnNames"];
                    string tname = e.Cell.Row.ParentRow.Cells[sTableName].Value.ToString();
                    string origname = grdDBFields.ActiveRow.Cells[sColumnName].Value.ToString();
                    list.ValueListItems.Clear();
                    // Template rows list the command entries first, all with data value -1. ODBC
                    // projects get no "Add Join Table" entry.
                    if (e.Cell.Row.IsTemplateAddRow || e.Cell.Row.IsUnmodifiedTemplateAddRow)
                    {
                        if (m_table.project.dbservertype != mapServerType.ODBC)
                        {
                            list.ValueListItems.Add(-1, sAddAllFields);
                            list.ValueListItems.Add(-1, sAddJoinTable);
                            list.ValueListItems.Add(-1, sReorderFields);
                        }
                        else
                        {
                            list.ValueListItems.Add(-1, sAddAllFields);
                            list.ValueListItems.Add(-1, sReorderFields);
                        }
                        list.ValueListItems.Add(-1, sAddSqlField);
                    }
                    // Restores the active row's name after the list is cleared.
                    grdDBFields.ActiveRow.Cells[sColumnName].Value = origname;
                    mapTable table = metadata.findTable(tname);
                    SortedList<string, string> sorted = new SortedList<string, string>();

                    string[] fields = null;
                    if (table != null)
                    {
                        // ODBC projects offer the mapTable's own field names. Other servers read
                        // names from the database, and any failure just leaves the list without
                        // field names.
                        if (metadata.project.dbservertype == mapServerType.ODBC)
                        {
                            List<string> tables = new List<string>();
                            table.AddTableFieldNames(tables, false, true);
                            fields = tables.ToArray();
                        }
                        else
                        {
                            string[] dbfieldnames = null;
                            try
                            {
                                dbfieldnames = table.getDbFieldNames();
                            }
                            catch (DbException)
                            {
                            }
                            catch (Exception)
                            {
                            }
                            if (dbfieldnames != null)
                            {
                                fields = dbfieldnames;
                            }
                        }
                    }
                    if (fields != null)
                    {
                        foreach (string name in fields)
                        {
                            bool add = false;
                            // The flag named add actually marks a name to skip. It is set when
                            // another non-deleted sibling row already uses the name, but not when
                            // the match is the active row's own name. For example, with rows A
                            // (active) and B, A stays in A's list and B is left out.
                            foreach (UltraGridRow row in ((IEnumerable)e.Cell.Row.ParentCollection.All))
                            {
                                if (row.Cells[sColumnName].Value.ToString() == name && !row.IsDeleted)
                                {
                                    if (grdDBFields.ActiveRow.Cells[sColumnName].Value.ToString() == name)
                                    {
                                        add = false;
                                    }
                                    else
                                    {
                                        add = true;
                                        break;
                                    }
                                }
                            }
                            if (!add)
                            {
                                sorted.Add(name, name);
                            }
                        }

                        foreach (string key in sorted.Keys)
                        {
                            list.ValueListItems.Add(key, key);
                        }
                    }
                }



                else if (((string)e.Cell.Column.Key) == sJoinParentLinkField)
                {
                    // The parent-side join field lists the parent table's names: from the parent
                    // band key, or from m_table's parent for the top band. Join rows on non-ODBC
                    // servers use AddDbJoinFieldNames, others use AddTableFieldNames.
                    ValueList list = grdDBFields.DisplayLayout.ValueLists["ColumnNames"];
                    list.ValueListItems.Clear();
                    string tnameparent = null;
                    if (e.Cell.Row.Band.ParentBand != null)
                    {
                        tnameparent = getTableName(e.Cell.Row.Band.ParentBand.Key);
                    }
                    else
                    {
                        tnameparent = ((mapTable)(m_table.mParent)).name;
                    }

                    mapTable parenttbl = metadata.findTable(tnameparent);
                    if (metadata.project.dbservertype == mapServerType.ODBC)
                    {
                        List<string> fields = new List<string>();
                        parenttbl.AddTableFieldNames(fields, true, true);
                        foreach (string name in fields)
                        {
                            list.ValueListItems.Add(name);
                        }
                    }
                    else
                    {

                        try
                        {
                            List<string> fields = new List<string>();
                            if (e.Cell.Row.Cells[sTableType].Value.ToString() != "Join")
                            {
                                parenttbl.AddTableFieldNames(fields, true, true);
                            }
                            else if (metadata.project.dbservertype == mapServerType.ODBC)
                            {
                                parenttbl.AddTableFieldNames(fields, true, true);
                            }
                            else
                            {
                                parenttbl.AddDbJoinFieldNames(fields);
                            }
                            SortedList<string, string> sorted = new SortedList<string, string>();
                            foreach (string name in fields)
                            {
                                sorted.Add(name, name);
                            }
                            foreach (string key in sorted.Keys)
                            {
                                list.ValueListItems.Add(key);
                            }
                        }
                        catch (Exception ex)
                        {
                            Bravinix.Utils.ErrorHandler.Debug("odbc conn fail " + ex.Message + " " + ex.ToString());
                            MessageBox.Show("Cannot connect to database, with string '" + metadata.project.seldbinfo.decryptedConnectString() + "' " + ex.Message);
                            return;
                        }
                    }
                }



                else if (((string)e.Cell.Column.Key) == sJoinLinkField)
                {
                    // The child-side join field lists the names of the table in the row's own
                    // header band.
                    ValueList list = grdDBFields.DisplayLayout.ValueLists["ColumnNames"];
                    list.ValueListItems.Clear();
                    string tnamechild = getTableName(e.Cell.Row.Band.Key);
                    mapTable childtbl = metadata.findTable(tnamechild);
                    List<string> fields = new List<string>();
                    if (childtbl.type != tableTypes.Join)
                    {
                        childtbl.AddFieldNames(fields);
                    }
                    else if (metadata.project.dbservertype == mapServerType.ODBC)
                    {
                        childtbl.AddFieldNames(fields);
                    }
                    else
                    {
                        childtbl.AddDbJoinFieldNames(fields);
                    }
                    SortedList<string, string> sorted = new SortedList<string, string>();
                    foreach (string name in fields)
                    {
                        sorted.Add(name, name);
                    }
                    foreach (string key in sorted.Keys)
                    {
                        list.ValueListItems.Add(key);
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Finishes the commands chosen from the ColumnName list. "Add Join Table" restores the
        /// placeholder, asks for a table and link fields, saves the grid, adds a Join mapTable
        /// under the parent, and lets the timer rebuild ds after 100 ms. "Add Sql Field" takes a
        /// name, type and select SQL from a dialog. Any other choice commits and saves.
        /// </summary>
        private void grdDBFields_AfterCellListCloseUp(object sender, CellEventArgs e)
        {
            try
            {
                if (e.Cell.Column.Key == this.sColumnName)
                {
                    if (e.Cell.Text == sAddJoinTable)
                    {
                        e.Cell.Value = cDefaultAddText;
                        e.Cell.CancelUpdate();
                        e.Cell.Row.ParentCollection.AddRowModifiedByUser = false;

                        string childname = "";
                        string parentname = "";
                        string parenttblname = e.Cell.Row.ParentRow.Cells[sTableName].Value.ToString();

                        mapTableLocation tableloc = 0;
                        metatabletypes type = 0;
                        string auth = null;
                        string tablename = SelectTableDialog.getTableName(metadata, parenttblname, ref childname, ref parentname, tableTypes.Join, ref type, ref auth, ref tableloc);
                        if (tablename == "" || tablename == null)
                        {
                            return;
                        }

                        // A table already in ds cannot be joined again; its relation and table
                        // names would clash.
                        if (ds.Tables.Contains(tablename))
                        {
                            MessageBox.Show("This dataset already contains a reference to this table.");
                            return;
                        }

                        // The current grid is saved before the model changes, so the rebuild
                        // started below keeps the edits made so far.
                        saveGridContents();
                        ds.AcceptChanges();

                        mapTable parenttbl = metadata.findTable(parenttblname);
                        mapTable table = new mapTable();
                        table.setParentReferences(metadata, metadata.project);
                        table.joinparentfield = parentname;
                        table.joinfield = childname;
                        table.name = tablename;
                        table.metatabletype = type;
                        table.tablelocation = tableloc;
                        table.type = tableTypes.Join;

                        parenttbl.AddJoinedTable(table);
                        e.Cell.CancelUpdate();
                        tmr.Interval = 100;
                        needsInit = true;
                        tmr.Start();
                        return;
                    }
                    else if (e.Cell.Text == sAddSqlField)
                    {
                        frmAddSqlField sqldlg = new frmAddSqlField(this.metadata.project.dbservertype);
                        if (sqldlg.ShowDialog() == DialogResult.OK)
                        {
                            string colname = sqldlg.ColName;
                            // The new name is added to the shared list before it is set, so the
                            // drop-down cell can show it. Setting the value then triggers
                            // AfterCellUpdate for the new row.
                            grdDBFields.DisplayLayout.ValueLists["ColumnNames"].ValueListItems.Add(colname);
                            e.Cell.Row.Cells[sColumnType].Value = (int)sqldlg.ColType;
                            e.Cell.Row.Cells[sQuerySql].Value = sqldlg.QuerySql;
                            e.Cell.Value = colname;
                        }
                        else
                        {
                            e.Cell.CancelUpdate();
                        }
                    }
					else
					{
						try
						{
							grdDBFields.UpdateData();
						}
						catch(Exception)
						{
						}
						saveGridContents();
					}
                }
				// For SqlServer2005 a 'date' type gets a select SQL of the form "CAST(Created AS
				// datetime)" for a field named Created, after a message explaining why.
				if (e.Cell.Column.Key == this.sColumnType && this.m_table.project.dbservertype == mapServerType.SqlServer2005 &&
					e.Cell.Text == "date")
				{
					MessageBox.Show("The jdbc driver for SqlServer does not support Sql Server 'date' type fields. The field should be cast to datetime in the sql e.g. CAST (myfield AS datetime)");
					e.Cell.Row.Cells[this.sQuerySql].Value = "CAST(" + e.Cell.Row.Cells[this.sColumnName].Text + " AS datetime)";
				}
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }



        /// <summary>
        /// A template row shows the placeholder name and locks its other cells until a real name is
        /// chosen; CellChange and the field wizard unlock them. Top-level grid rows, meaning the
        /// root header rows, get every cell except ColumnName made editable.
        /// </summary>
        private void grdDBFields_InitializeTemplateAddRow(object sender, InitializeTemplateAddRowEventArgs e)
        {
            e.TemplateAddRow.Cells[sColumnName].Value = cDefaultAddText;
            e.TemplateAddRow.Cells[sColumnType].Activation = Activation.NoEdit;
            e.TemplateAddRow.Cells[sPrimaryKey].Activation = Activation.NoEdit;
            if (e.TemplateAddRow.Band.Columns.IndexOf(sPrimaryKeyPrefix) != -1)
            {
                e.TemplateAddRow.Cells[sPrimaryKeyPrefix].Activation = Activation.NoEdit;
            }
            e.TemplateAddRow.Cells[sSync].Activation = Activation.NoEdit;
            e.TemplateAddRow.Cells[sAddDelete].Activation = Activation.NoEdit;
            e.TemplateAddRow.Cells[sPrimaryKey].Style = ColumnStyle.Edit;
            e.TemplateAddRow.Cells[sSync].Style = ColumnStyle.Edit;
            e.TemplateAddRow.Cells[sAddDelete].Style = ColumnStyle.Edit;

            foreach (UltraGridRow row in grdDBFields.Rows)
            {
                if (row != e.TemplateAddRow)
                {
                    foreach (UltraGridCell cell in row.Cells)
                    {
                        if (cell.Column.Key != this.sColumnName)
                        {
                            cell.Activation = Activation.AllowEdit;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves when the focus leaves the control, if the synch rules changed or ds holds
        /// uncommitted edits. AcceptChanges then resets HasChanges.
        /// </summary>
        private void EditDbFieldsControl_Leave(object sender, EventArgs e)
        {
            try
            {
                if (m_changed || ds.HasChanges())
                {
                    saveGridContents();
                    ds.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        private void grdDBFields_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
        }

        /// <summary>
        /// Reacts to committed edits. Ignored while loading, while changingval guards its own
        /// writes, or when the cell holds the placeholder. Edits to name, key, sync, SQL or
        /// override columns regenerate the SQL of the band's table and save. A Sync change enables
        /// or clears the row's custom update and insert SQL. A placeholder replaced by a real name
        /// sets up the new field row.
        /// </summary>
        private void grdDBFields_AfterCellUpdate(object sender, CellEventArgs e)
        {
            try
            {
                if (changingval)
                {
                    return;
                }
                if (loading)
                {
                    return;
                }
                if (e.Cell.Value != null && e.Cell.Value.ToString() == cDefaultAddText)
                {
                    return;
                }

                if (e.Cell.Column.Key == this.sColumnName ||
                    e.Cell.Column.Key == this.sPrimaryKey ||
                    e.Cell.Column.Key == this.sSync ||
                    e.Cell.Column.Key == this.sUpdateSql ||
                    e.Cell.Column.Key == this.sInsertSql ||
                    e.Cell.Column.Key == this.sQuerySql ||
                    e.Cell.Column.Key == this.sOverride)
                {
                    // Turning Override on only tints the row pink. The custom text is kept, and
                    // nothing is regenerated.
                    if (e.Cell.Column.Key == this.sOverride && Convert.ToBoolean(e.Cell.Value))
                    {
                        e.Cell.Row.Appearance.BackColor = Color.Pink;
                    }
                    else
                    {
                        string tablename = getTableNameFromBand(e.Cell.Band.Key);
                        tableTypes tabType = tableType;
                        // A band whose parent key contains "_%%_" belongs to a join, so its SQL is
                        // generated as type "Join".
                        if (e.Cell.Band.ParentBand != null && e.Cell.Band.ParentBand.Key.Contains("_%%_"))
                        {
                            tabType = tableTypes.Join;
                        }
                        if (e.Cell.Row.Band.Key.StartsWith("JoinDef") && !e.Cell.Row.IsTemplateAddRow)
                        {
                            updateFieldsToSql(tablename, "Join");
                            saveGridContents();
                        }
                        else if (e.Cell.Row.Band.Key.StartsWith("Sql%%"))
                        {
                            // Reaching here with the Override column means it was just turned off.
                            // Regenerating would replace the custom SQL, so the user is asked, and
                            // Cancel sets Override back to true.
                            bool overwrite = e.Cell.Column.Key == this.sOverride;
                            if (overwrite)
                            {
                                DialogResult result = MessageBox.Show("This will overwrite any custom sql in " + e.Cell.Row.Cells[sSqlType].Value.ToString() + " with automatically generated Sql. Do you want to continue?", "", MessageBoxButtons.OKCancel);
                                if (result == DialogResult.Cancel)
                                {
                                    e.Cell.Value = true;
                                    return;
                                }
                            }

                            // Substring(5) removes the "Sql%%" prefix of the band key, leaving the
                            // table name.
                            updateFieldsToSql(e.Cell.Row.Band.Key.Substring(5), tabType.ToString());

                            saveGridContents();
                        }
                        else if (e.Cell.Column.Key != this.sColumnName && e.Cell.Column.Key != this.sColumnType)
                        {
                            updateFieldsToSql(tablename, tabType.ToString());
                            saveGridContents();
                        }

                        e.Cell.Row.Appearance.BackColor = Color.White;
                    }
                }

                // Custom update and insert SQL only matter for synced fields. Turning Sync off
                // locks both cells and empties them.
                if (e.Cell.Column.Key == this.sSync)
                {
                    if ((bool)e.Cell.Row.Cells[sSync].Value)
                    {
                        if (e.Cell.Row.Band.Columns.Contains(this.sUpdateSql))
                        {
                            e.Cell.Row.Cells[sUpdateSql].Activation = Activation.AllowEdit;
                        }
                        if (e.Cell.Row.Band.Columns.Contains(this.sInsertSql))
                        {
                            e.Cell.Row.Cells[sInsertSql].Activation = Activation.AllowEdit;
                        }
                    }
                    else
                    {
                        if (e.Cell.Row.Band.Columns.Contains(sUpdateSql))
                        {
                            e.Cell.Row.Cells[this.sUpdateSql].Activation = Activation.NoEdit;
                            e.Cell.Row.Cells[this.sUpdateSql].Value = "";
                        }
                        if (e.Cell.Row.Band.Columns.Contains(sInsertSql))
                        {
                            e.Cell.Row.Cells[this.sInsertSql].Activation = Activation.NoEdit;
                            e.Cell.Row.Cells[this.sInsertSql].Value = "";
                        }
                    }
                    saveGridContents();
                }
                if (!e.Cell.Row.IsTemplateAddRow)
                {
                    // The first real name in a new row: the new row's flags are reset, the "Del"
                    // button is set, and the row is committed and saved. After the save creates
                    // the mapTableField, it is stored in ParentObject, so later saves update that
                    // object instead of adding another.
                    if (e.Cell.Column.Key == this.sColumnName &&
                        e.Cell.OriginalValue != null &&
                        e.Cell.OriginalValue.ToString() == cDefaultAddText &&
                        e.Cell.Value != null && e.Cell.Value.ToString() != cDefaultAddText)
                    {
                        changingval = true;
                        e.Cell.Row.Cells[this.sSync].Value = false;
                        e.Cell.Row.Cells[sAddDelete].Style = ColumnStyle.Button;
                        e.Cell.Row.Cells[this.sSync].Value = false;
                        e.Cell.Row.Cells[this.sPrimaryKey].Value = false;
                        if (e.Cell.Row.Band.Columns.IndexOf(sPrimaryKeyPrefix) != -1)
                        {
                            e.Cell.Row.Cells[sPrimaryKeyPrefix].Value = "";
                        }
                        e.Cell.Row.Cells[sAddDelete].Value = "Del";
                        changingval = false;

                        try
                        {
                            grdDBFields.UpdateData();
                        }
                        catch (Exception)
                        {
                        }
                        saveGridContents();
                        ds.AcceptChanges();
                        string table = getTableNameFromBand(e.Cell.Band.Key);
                        mapTable maptable = metadata.findTable(table);
                        if (e.Cell.Column.Key == sColumnName)
                        {
                            mapTableField field = maptable.FindNamedField(e.Cell.Row.Cells[sColumnName].Value.ToString());
                            if (field != null)
                            {
                                e.Cell.Row.Cells[sParentObject].Value = field;
                            }
                        }
                    }
                    else if (e.Cell.Column.Key != this.sColumnName && e.Cell.Column.Key != this.sColumnType)
                    {
                        saveGridContents();
                    }
                }
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }



        private void grdDBFields_AfterRowUpdate(object sender, RowEventArgs e)
        {
        }

        private void grdDBFields_AfterRowsDeleted(object sender, EventArgs e)
        {
        }

        private void grdDBFields_AfterRowInsert(object sender, RowEventArgs e)
        {
        }

        private void grdDBFields_Error(object sender, Infragistics.Win.UltraWinGrid.ErrorEventArgs e)
        {
        }
        /// <summary>
        /// Fires once after the 500 ms hover delay and shows tooltipmsg for five seconds.
        /// </summary>
        private void tooltipTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(this.grdDBFields, this.tooltipmsg);
                toolTip1.Show(this.tooltipmsg, this.grdDBFields, 5000);
                tooltipTimer.Stop();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

		/// <summary>
		/// Message chosen by MouseEnterElement for the hover tooltip.
		/// </summary>
		private string tooltipmsg = "";
        /// <summary>
        /// Picks the hover message. The Sync and SQL columns get fixed help text, and other cells
        /// get the error text that InitializeRow stored in the row's Tag. Each entry clears the old
        /// tooltip and restarts the timer, so only the last element hovered for 500 ms shows its
        /// message. Elements without a column return early.
        /// </summary>
        private void grdDBFields_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            try
            {
                string field = null;
                string message = "";
                if (e.Element is CellUIElement)
                {

                    UltraGridCell cell = e.Element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                    if (cell != null)
                    {
                        if (cell.Row.Tag != null)
                        {
                            message = cell.Row.Tag.ToString();
                        }
                        field = cell.Column.Key;

                    }
                }
                else if (e.Element is HeaderUIElement)
                {
                    UltraGridColumn col = e.Element.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;
                    if (col != null)
                    {
                        field = col.Key;
                    }
                }
				if (field == null)
				{
					return;
				}
				tooltipmsg = "";
                toolTip1.SetToolTip(this.grdDBFields, "");
                this.tooltipTimer.Stop();
                if (field == this.sSync)
                {
					tooltipmsg = "Check to update this field from the mobile device";
                    this.tooltipTimer.Start();
                }
                else if (field == this.sQuerySql)
                {
					tooltipmsg = "Default if left blank: \"table.field AS :table_field:\"";
                    this.tooltipTimer.Start();
                }
                else if (field == this.sUpdateSql)
                {
					tooltipmsg = "Default if left blank: \"table.field = :table_field:\"";
                    this.tooltipTimer.Start();
                }
                else if (field == this.sInsertSql)
                {
					tooltipmsg = "Default if left blank: \":table_field:\"";
                    this.tooltipTimer.Start();
                }
                else if (field != null)
                {
					tooltipmsg = message;
                    this.tooltipTimer.Start();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// Only leaving a cell cancels a pending tooltip and hides the shown one.
        /// </summary>
        private void grdDBFields_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            try
            {
                if (!(e.Element is CellUIElement))
                {
                    return;
                }
                this.tooltipTimer.Stop();
                if (this.toolTip1 != null)
                {
                    this.toolTip1.Hide(this.grdDBFields);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void CreateToolTipMessage(UltraGridCell cell)
        {
        }

        private void grdDBFields_BeforeCellDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// SQL text cells are edited in EditSqlDialog instead of in place, so entering edit mode is
        /// cancelled for them. Accepting the dialog stores the text, turns Override on so the text
        /// is not regenerated, commits the row and saves. Other cells enter edit mode normally.
        /// </summary>
        private void grdDBFields_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                UltraGridCell cell = grdDBFields.ActiveCell;
				if (cell == null)
				{
					return;
				}


                CellUIElement element = (CellUIElement)cell.GetUIElement(grdDBFields.ActiveRowScrollRegion, grdDBFields.ActiveColScrollRegion);

                if (element == null)
                {
                    return;
                }

                // The dialog position is worked out from the cell's rectangle inside its borders,
                // and 25 is added to top when calling EditSqlDialog.
                int left = element.RectInsideBorders.Location.X + this.grdDBFields.Location.X;
                int top = element.RectInsideBorders.Location.Y + this.grdDBFields.PointToScreen(this.grdDBFields.Location).Y;
                int width = element.RectInsideBorders.Width;
                string val;
                if (cell.Column.Key == sSql)
                {
                    val = cell.Value.ToString();
                    if (EditSqlDialog.editText(ref val, this.grdDBFields, left, top + 25))
                    {
                        cell.Value = val;
                        this.grdDBFields.ActiveRow.Cells[sOverride].Value = true;
                        cell.Row.Update();
                        saveGridContents();
                    }
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        private void grdDBFields_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Ignored during init. Otherwise the table is checked again and m_changed makes the Leave
        /// handler save.
        /// </summary>
        private void synchRulesControl1_Changed()
        {
            try
            {
                if (!loading)
                {
                    check();
                    this.m_changed = true;
                }
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Turning read-only on asks first, because it clears insert and update SQL. Cancel
        /// unchecks the box, and that nested call finds the flag unchanged and does nothing. When
        /// the flag really changes, the clearing runs, the synch policies reload, and the
        /// optimization box is shown, or hidden and cleared.
        /// </summary>
        private void chkTblReadOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTblReadOnly.Checked &&
                this.m_table.@readonly != chkTblReadOnly.Checked)
            {
                DialogResult ret = MessageBox.Show("Update and insert sql will be deleted from all Synchronization rules' ",
                    "", MessageBoxButtons.OKCancel);

                if (ret == DialogResult.Cancel)
                {
                    chkTblReadOnly.Checked = false;
                }
            }
            if (m_table.@readonly != chkTblReadOnly.Checked)
            {
                m_table.@readonly = chkTblReadOnly.Checked;
                chkTblReadOnly_Validating(sender, new CancelEventArgs());
                synchRulesControl1.reLoadPolicy(chkTblReadOnly.Checked);
                if (chkTblReadOnly.Checked)
                {
                    chkTblHolder.Visible = true;

                }
                else
                {
                    chkTblHolder.Checked = false;
                    chkTblHolder.Visible = false;
                }

            }
        }


        /// <summary>
        /// When checked, it removes the table's insert and update SQL and clears the record-writing
        /// parts of each synch policy's where clause. tablesql exists here because addSqlTable
        /// creates it during init. The read-only flag is set either way.
        /// </summary>
        private void chkTblReadOnly_Validating(object sender, CancelEventArgs e)
        {

            if (chkTblReadOnly.Checked)
            {
                m_table.tablesql.insert = null;
                m_table.tablesql.update = null;



                if (m_table.synchPolicies != null)
                {
                    foreach (mapSynchPolicy pol in m_table.synchPolicies)
                    {
                        if (pol.whereclause != null)
                        {
                            pol.whereclause.insertrecords = "";
                            pol.whereclause.updaterecords = "";
                            pol.whereclause.deleterecord = null;
                            pol.whereclause.devicesnewrecords = null;
                            pol.whereclause.recordsreceived = null;
                            pol.whereclause.recordsremoved = null;
                        }
                    }
                }

            }
            m_table.@readonly = chkTblReadOnly.Checked;
        }

        /// <summary>
        /// Same confirm pattern as the read-only box: turning it on asks first, Cancel reverts the
        /// box, and splittable follows the box only when the two differ.
        /// </summary>
        private void chkTblHolder_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTblHolder.Checked &&
                this.m_table.splittable != chkTblHolder.Checked)
            {
                DialogResult ret = MessageBox.Show("Only check if this table is used as a lookup table and contain 1,000+ records.",
                    "Table Optimization", MessageBoxButtons.OKCancel, MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1, 0,
                    "http://help.example/twiki/bin/view/Help/SettingUpTherDatatables#Table_Performance ");

                if (ret == DialogResult.Cancel)
                {
                    chkTblHolder.Checked = false;
                }
            }
            if (m_table.splittable != chkTblHolder.Checked)
            {
                m_table.splittable = chkTblHolder.Checked;
            }
        }
    }
}
