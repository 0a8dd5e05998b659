// Stand-in for Infragistics.Win.UltraWinGrid: the hierarchical UltraGrid over a DataSet (a band for the first
// table and one for each relation below it; rows, cells, template add rows, value lists, cell styles and the
// grid's events), shown on plain WinForms DataGridViews: one block per run of sibling rows, each child block
// indented under its parent row. Also UltraCombo, on the plain ComboBox.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Setting DataSource makes one band per table, following child relations depth first, and a
    /// root RowsCollection. Grid rows are made on demand and kept per DataRow in rowMap, so a row's
    /// Tag, appearance and cell styles outlast redraws until the next bind. Adding, deleting and
    /// expanding rows, and changing band or column settings, call rebuild; after the current event
    /// it disposes every DataGridView block and lays the rows out afresh. A user's change waits as
    /// the edit until committed through setValue. A change in the template add row first makes it a
    /// pending add row, which joins the table when the row is left, on Update or on UpdateData.
    /// </summary>
    public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
    public enum ColumnStyle { Default, Edit, EditButton, CheckBox, TriStateCheckBox, DropDown, DropDownList, DropDownValidate, Button, Date, Time, Integer, Double, Currency }
    public enum ButtonDisplayStyle { OnMouseEnter, Always, OnCellActivate, OnRowActivate }
    public enum AllowAddNew { Default, No, Yes, TemplateOnTop, TemplateOnTopWithTabRepeat, TemplateOnBottom, FixedAddRowOnTop, FixedAddRowOnBottom }
    public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }
    public enum AllowColSizing { Default, None, Free, Synchronized }
    public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
    public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText }
    public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
    public enum MergedCellContentArea { Default, VirtualRect, VisibleRect }
    public enum RowConnectorStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Default, Deferred, Immediate }
    public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay, CheckOnDisplayAndExpand }
    public enum UpdateMode { OnCellChange, OnRowChange, OnUpdate, OnCellChangeOrLostFocus, OnRowChangeOrLostFocus }
    public enum ViewStyleBand { Horizontal, Vertical, OutlookGroupBy }
    public enum SiblingRow { First, Last, Next, Previous }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; private set; }
    }

    public class CancelableCellEventArgs : CancelEventArgs
    {
        public CancelableCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; private set; }
    }

    public class BeforeCellUpdateEventArgs : CancelEventArgs
    {
        public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue)
        {
            Cell = cell;
            NewValue = newValue;
        }

        public UltraGridCell Cell { get; private set; }
        public object NewValue { get; private set; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    public class InitializeTemplateAddRowEventArgs : EventArgs
    {
        public InitializeTemplateAddRowEventArgs(UltraGridRow row) { TemplateAddRow = row; }
        public UltraGridRow TemplateAddRow { get; private set; }
    }

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; private set; }
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string errorText, Exception exception)
        {
            ErrorText = errorText;
            Exception = exception;
        }

        public string ErrorText { get; set; }
        public Exception Exception { get; private set; }
        public bool Cancel { get; set; }
    }

    public delegate void CellEventHandler(object sender, CellEventArgs e);
    public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);
    public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
    public delegate void InitializeTemplateAddRowEventHandler(object sender, InitializeTemplateAddRowEventArgs e);
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    /// <summary>
    /// A shown cell; GetContext(typeof(UltraGridCell)) gives the cell.
    /// </summary>
    public class CellUIElement : UIElement
    {
        public CellUIElement(Rectangle rect, UltraGridCell cell) : base(rect, cell) { }
    }

    /// <summary>
    /// A shown column header; GetContext(typeof(UltraGridColumn)) gives the column.
    /// </summary>
    public class HeaderUIElement : UIElement
    {
        public HeaderUIElement(Rectangle rect, UltraGridColumn column) : base(rect, column) { }
    }

    public class RowScrollRegion
    {
    }

    public class ColScrollRegion
    {
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
    }

    /// <summary>
    /// Settings of the rows of a band, or of every band (the layout's Override). The grid honours AllowAddNew
    /// (template add rows), AllowUpdate, RowSelectors and the row, template row and header appearances.
    /// </summary>
    public class UltraGridOverride
    {
        public AllowAddNew AllowAddNew { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        /// <summary>
        /// Ignored here: the grid's blocks never let the user delete rows with the Delete key,
        /// unlike Infragistics, where AllowDelete governs whether selected rows can be deleted from
        /// the keyboard.
        /// </summary>
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public int RowSelectorWidth { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance MergedCellAppearance { get; set; }
        public Appearance RowSelectorAppearance { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public MergedCellContentArea MergedCellContentArea { get; set; }
        public int RowSpacingBefore { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeRow { get; set; }
    }

    /// <summary>
    /// Of the layout's settings the display reads only the bands, the Override and
    /// InterBandSpacing. Child rows always stack below and indented whatever ViewStyleBand says,
    /// and the caption, appearance, border style, row connectors, scroll style and scroll regions
    /// are kept but never drawn, unlike Infragistics, which lays out and draws by them.
    /// </summary>
    public class UltraGridLayout
    {
        private BandsCollection bands = new BandsCollection();
        private ValueListsCollection valueLists = new ValueListsCollection();
        private AppearancesCollection appearances = new AppearancesCollection();
        private UltraGridOverride gridOverride = new UltraGridOverride();
        private GroupByBox groupByBox = new GroupByBox();

        public BandsCollection Bands { get { return bands; } }
        public ValueListsCollection ValueLists { get { return valueLists; } }
        public AppearancesCollection Appearances { get { return appearances; } }
        public UltraGridOverride Override { get { return gridOverride; } }
        public GroupByBox GroupByBox { get { return groupByBox; } }
        public Appearance Appearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int InterBandSpacing { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public Color RowConnectorColor { get; set; }
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
    }

    public class BandsCollection : List<UltraGridBand>
    {
        public UltraGridBand this[string key] { get { return Find(delegate(UltraGridBand b) { return b.Key == key; }); } }
    }

    /// <summary>
    /// The rows of one table: the first table of the data source, or the child table of a relation (the key).
    /// </summary>
    public class UltraGridBand
    {
        private ColumnsCollection columns = new ColumnsCollection();
        private UltraGridOverride bandOverride = new UltraGridOverride();
        private bool colHeadersVisible = true, hidden;

        internal UltraGridBand(string key, DataTable table, DataRelation relation, UltraGridBand parentBand)
        {
            Key = key;
            Table = table;
            Relation = relation;
            ParentBand = parentBand;
            foreach (DataColumn dc in table.Columns)
                columns.Add(new UltraGridColumn(this, dc));
        }

        public string Key { get; private set; }
        public UltraGridBand ParentBand { get; private set; }
        public ColumnsCollection Columns { get { return columns; } }
        public UltraGridOverride Override { get { return bandOverride; } }
        public bool ColHeadersVisible { get { return colHeadersVisible; } set { colHeadersVisible = value; changed(); } }
        public bool Hidden { get { return hidden; } set { hidden = value; changed(); } }
        public string AddButtonCaption { get; set; }

        internal DataTable Table { get; private set; }
        internal DataRelation Relation { get; private set; }

        /// <summary>
        /// Adds a row to the rows the active row is in (or the band's first rows) and returns it.
        /// </summary>
        public UltraGridRow AddNew()
        {
            UltraGrid grid = Grid;
            RowsCollection rows = grid.ActiveRow != null && grid.ActiveRow.Band == this ? grid.ActiveRow.ParentCollection : grid.firstRows(this);
            DataRow dataRow = rows.newDataRow();
            Table.Rows.Add(dataRow);
            List<UltraGridRow> made = new List<UltraGridRow>();
            UltraGridRow row = grid.rowFor(dataRow, rows, made);
            if (made.Count > 0)
                grid.onInitializeRow(row);
            return row;
        }

        internal UltraGrid Grid { get; set; }

        /// <summary>
        /// A setting of the band or of its columns changed: the rows are shown again.
        /// </summary>
        internal void changed()
        {
            if (Grid != null)
                Grid.rebuild();
        }

        internal AllowAddNew allowAddNew()
        {
            return bandOverride.AllowAddNew != AllowAddNew.Default ? bandOverride.AllowAddNew : Grid.DisplayLayout.Override.AllowAddNew;
        }
    }

    public class ColumnHeader
    {
        public string Caption { get; set; }
        public string ToolTipText { get; set; }
    }

    public class UltraGridColumn
    {
        private ColumnHeader header = new ColumnHeader();
        private Appearance cellAppearance;
        private bool hidden;
        private int width = 100;

        internal UltraGridColumn(UltraGridBand band, DataColumn column)
        {
            Band = band;
            Key = column.ColumnName;
            DataType = column.DataType;
            header.Caption = column.Caption;
        }

        public string Key { get; private set; }
        public UltraGridBand Band { get; private set; }
        public Type DataType { get; private set; }
        public ColumnHeader Header { get { return header; } }
        public bool Hidden { get { return hidden; } set { hidden = value; Band.changed(); } }
        public int Width { get { return width; } set { width = value; Band.changed(); } }
        public ColumnStyle Style { get; set; }
        public Activation CellActivation { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public ValueList ValueList { get; set; }
        public Appearance CellAppearance { get { return cellAppearance ?? (cellAppearance = new Appearance()); } set { cellAppearance = value; } }
    }

    public class ColumnsCollection : List<UltraGridColumn>
    {
        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn column = Find(delegate(UltraGridColumn c) { return c.Key == key; });
                if (column == null)
                    throw new ArgumentException("Key not found: " + key, "key");
                return column;
            }
        }

        public int IndexOf(string key)
        {
            return FindIndex(delegate(UltraGridColumn c) { return c.Key == key; });
        }

        public bool Exists(string key)
        {
            return IndexOf(key) != -1;
        }

        public bool Contains(string key)
        {
            return IndexOf(key) != -1;
        }
    }

    /// <summary>
    /// The rows of one band under one parent row (or the first band's rows): the table's rows, then the rows
    /// the user is adding, and the template add row when the band allows adding.
    /// </summary>
    public class RowsCollection : IEnumerable
    {
        private UltraGrid grid;
        private UltraGridRow templateRow;
        private List<UltraGridRow> addRows = new List<UltraGridRow>();

        internal RowsCollection(UltraGrid grid, UltraGridBand band, UltraGridRow parentRow)
        {
            this.grid = grid;
            Band = band;
            ParentRow = parentRow;
        }

        public UltraGridBand Band { get; private set; }
        public UltraGridRow ParentRow { get; private set; }
        public int Count { get { return rows().Count; } }
        public UltraGridRow this[int index] { get { return rows()[index]; } }
        public object[] All { get { return rows().ToArray(); } }

        /// <summary>
        /// True while a row the user started in the template add row is not yet added to the table; setting
        /// false drops that row.
        /// </summary>
        public bool AddRowModifiedByUser
        {
            get { return addRows.Count > 0; }
            set
            {
                if (value)
                    return;
                addRows.Clear();
                grid.rebuild();
            }
        }

        public UltraGridRow TemplateAddRow
        {
            get
            {
                AllowAddNew allow = Band.allowAddNew();
                if (allow != AllowAddNew.TemplateOnTop && allow != AllowAddNew.TemplateOnTopWithTabRepeat && allow != AllowAddNew.TemplateOnBottom && allow != AllowAddNew.FixedAddRowOnTop && allow != AllowAddNew.FixedAddRowOnBottom)
                    return null;
                if (templateRow == null)
                {
                    templateRow = new UltraGridRow(grid, this, newDataRow(), true);
                    grid.onInitializeTemplateAddRow(templateRow);
                }
                return templateRow;
            }
        }

        public void ExpandAll(bool recursive)
        {
            foreach (UltraGridRow row in rows())
            {
                row.Expanded = true;
                if (recursive)
                    foreach (UltraGridChildBand child in row.ChildBands)
                        child.Rows.ExpandAll(true);
            }
            grid.rebuild();
        }

        public IEnumerator GetEnumerator()
        {
            return rows().GetEnumerator();
        }

        /// <summary>
        /// The rows now in the table under the parent row (deleted ones left out), then the rows being added.
        /// </summary>
        internal List<UltraGridRow> rows()
        {
            List<UltraGridRow> list = new List<UltraGridRow>();
            DataRow[] dataRows;
            if (ParentRow == null)
            {
                dataRows = new DataRow[Band.Table.Rows.Count];
                Band.Table.Rows.CopyTo(dataRows, 0);
            }
            else if (ParentRow.DataRow.RowState == DataRowState.Detached || ParentRow.DataRow.RowState == DataRowState.Deleted || Band.Relation.DataSet == null)
                dataRows = new DataRow[0];
            else
                dataRows = ParentRow.DataRow.GetChildRows(Band.Relation);
            List<UltraGridRow> made = new List<UltraGridRow>();
            foreach (DataRow dataRow in dataRows)
                if (dataRow.RowState != DataRowState.Deleted && dataRow.RowState != DataRowState.Detached)
                    list.Add(grid.rowFor(dataRow, this, made));
            list.AddRange(addRows);
            foreach (UltraGridRow row in made)
                grid.onInitializeRow(row);
            return list;
        }

        /// <summary>
        /// A new row of the band's table, linked to the parent row.
        /// </summary>
        internal DataRow newDataRow()
        {
            DataRow dataRow = Band.Table.NewRow();
            if (ParentRow != null)
                for (int i = 0; i < Band.Relation.ChildColumns.Length; i++)
                    dataRow[Band.Relation.ChildColumns[i]] = ParentRow.DataRow[Band.Relation.ParentColumns[i]];
            return dataRow;
        }

        /// <summary>
        /// The template add row takes a change: it becomes a row being added and a new template row replaces it.
        /// The styles its cells were given are the template's: the new row's cells show their columns' styles.
        /// </summary>
        internal void startAdd(UltraGridRow row)
        {
            row.isTemplate = false;
            foreach (UltraGridCell cell in row.Cells)
                cell.Style = ColumnStyle.Default;
            addRows.Add(row);
            templateRow = null;
            grid.rebuild();
        }

        /// <summary>
        /// A row being added joins the table.
        /// </summary>
        internal bool commitAdd(UltraGridRow row)
        {
            if (!addRows.Remove(row))
                return false;
            Band.Table.Rows.Add(row.DataRow);
            grid.addRow(row);
            return true;
        }

        internal bool removeAdd(UltraGridRow row)
        {
            return addRows.Remove(row);
        }

        internal List<UltraGridRow> pendingAdds()
        {
            return new List<UltraGridRow>(addRows);
        }
    }

    public class UltraGridChildBand
    {
        internal UltraGridChildBand(RowsCollection rows) { Rows = rows; }
        public UltraGridBand Band { get { return Rows.Band; } }
        public RowsCollection Rows { get; private set; }
    }

    public class UltraGridRow
    {
        private UltraGrid grid;
        private CellsCollection cells;
        private Dictionary<UltraGridBand, RowsCollection> children = new Dictionary<UltraGridBand, RowsCollection>();
        private Appearance appearance;
        internal bool isTemplate;

        internal UltraGridRow(UltraGrid grid, RowsCollection parentCollection, DataRow dataRow, bool template)
        {
            this.grid = grid;
            ParentCollection = parentCollection;
            DataRow = dataRow;
            isTemplate = template;
            cells = new CellsCollection();
            foreach (UltraGridColumn column in Band.Columns)
                cells.Add(new UltraGridCell(grid, this, column));
        }

        public UltraGridBand Band { get { return ParentCollection.Band; } }
        public RowsCollection ParentCollection { get; private set; }
        public UltraGridRow ParentRow { get { return ParentCollection.ParentRow; } }
        public CellsCollection Cells { get { return cells; } }
        public object Tag { get; set; }
        /// <summary>
        /// Setting Expanded only marks the row, and the display changes at the next rebuild
        /// (ExpandAll asks for one). No expansion indicator is drawn, so only code expands rows
        /// here, unlike Infragistics, where the row opens at once and the user can expand it.
        /// </summary>
        public bool Expanded { get; set; }
        public bool IsTemplateAddRow { get { return isTemplate; } }
        public bool IsUnmodifiedTemplateAddRow { get { return isTemplate; } }
        public bool IsAddRow { get { return !isTemplate && DataRow.RowState == DataRowState.Detached; } }
        public bool IsDeleted { get { return DataRow.RowState == DataRowState.Deleted || (!isTemplate && DataRow.RowState == DataRowState.Detached && !ParentCollection.pendingAdds().Contains(this)); } }
        public int Index { get { return ParentCollection.rows().IndexOf(this); } }

        internal DataRow DataRow { get; private set; }
        internal DataGridViewRow Display { get; set; }

        public Appearance Appearance
        {
            get
            {
                if (appearance == null)
                    Appearance = new Appearance();
                return appearance;
            }
            set
            {
                if (appearance != null)
                    appearance.Changed -= appearance_Changed;
                appearance = value;
                if (appearance != null)
                    appearance.Changed += appearance_Changed;
                grid.showRow(this);
            }
        }

        /// <summary>
        /// The rows of each child band under this row.
        /// </summary>
        public List<UltraGridChildBand> ChildBands
        {
            get
            {
                List<UltraGridChildBand> list = new List<UltraGridChildBand>();
                foreach (UltraGridBand band in grid.DisplayLayout.Bands)
                {
                    if (band.ParentBand != Band)
                        continue;
                    RowsCollection rows;
                    if (!children.TryGetValue(band, out rows))
                        children[band] = rows = new RowsCollection(grid, band, this);
                    list.Add(new UltraGridChildBand(rows));
                }
                return list;
            }
        }

        public UltraGridRow GetSibling(SiblingRow sibling)
        {
            List<UltraGridRow> rows = ParentCollection.rows();
            int index = rows.IndexOf(this);
            switch (sibling)
            {
                case SiblingRow.First: return rows.Count > 0 ? rows[0] : null;
                case SiblingRow.Last: return rows.Count > 0 ? rows[rows.Count - 1] : null;
                case SiblingRow.Next: return index >= 0 && index + 1 < rows.Count ? rows[index + 1] : null;
                default: return index > 0 ? rows[index - 1] : null;
            }
        }

        public bool Delete()
        {
            return Delete(true);
        }

        /// <summary>
        /// Deletes the row, after asking the user when displayPrompt is set.
        /// </summary>
        public bool Delete(bool displayPrompt)
        {
            if (displayPrompt && MessageBox.Show("You have selected 1 row for deletion.\nChoose Yes to delete the row or No to exit.", "Delete Rows", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                return false;
            if (isTemplate)
                return false;
            if (!ParentCollection.removeAdd(this))
                DataRow.Delete();
            grid.onRowsDeleted();
            return true;
        }

        /// <summary>
        /// Commits the row: a row being added joins the table.
        /// </summary>
        public bool Update()
        {
            grid.commitEdit(this);
            ParentCollection.commitAdd(this);
            grid.onAfterRowUpdate(this);
            return true;
        }

        private void appearance_Changed(object sender, EventArgs e)
        {
            grid.showRow(this);
        }
    }

    public class CellsCollection : List<UltraGridCell>
    {
        public UltraGridCell this[string key]
        {
            get
            {
                UltraGridCell cell = Find(delegate(UltraGridCell c) { return c.Column.Key == key; });
                if (cell == null)
                    throw new ArgumentException("Key not found: " + key, "key");
                return cell;
            }
        }

        public int IndexOf(string key)
        {
            return FindIndex(delegate(UltraGridCell c) { return c.Column.Key == key; });
        }
    }

    public class UltraGridCell
    {
        private UltraGrid grid;
        private Activation? activation;
        private ColumnStyle style;
        private Appearance appearance;

        internal UltraGridCell(UltraGrid grid, UltraGridRow row, UltraGridColumn column)
        {
            this.grid = grid;
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }
        public UltraGridColumn Column { get; private set; }
        public UltraGridBand Band { get { return Row.Band; } }
        public Activation Activation { get { return activation ?? Column.CellActivation; } set { activation = value; grid.showCell(this); } }
        public ColumnStyle Style { get { return style; } set { style = value; grid.showCell(this); } }

        /// <summary>
        /// The value before the last change.
        /// </summary>
        public object OriginalValue { get; internal set; }

        public Appearance Appearance
        {
            get
            {
                if (appearance == null)
                {
                    appearance = new Appearance();
                    appearance.Changed += delegate { grid.showCell(this); };
                }
                return appearance;
            }
        }

        /// <summary>
        /// The cell's committed value; setting it commits a new value, raising BeforeCellUpdate and AfterCellUpdate.
        /// </summary>
        public object Value
        {
            get { return Row.DataRow[Column.Key]; }
            set { grid.setValue(this, value); }
        }

        /// <summary>
        /// The text shown: while the user edits the cell, the edited text; else the value's text in the value list.
        /// </summary>
        public string Text
        {
            get
            {
                if (grid.editCell == this)
                    return grid.editText;
                return displayText(Value);
            }
        }

        public bool Activated
        {
            get { return grid.ActiveCell == this; }
            set
            {
                if (value)
                    grid.ActiveCell = this;
                else if (grid.ActiveCell == this)
                    grid.commitEdit(null);
            }
        }

        public bool DroppedDown
        {
            get { return grid.dropDownCell == this; }
            set
            {
                if (!value && grid.dropDownCell == this)
                    grid.closeDropDown();
                else if (value)
                    grid.showDropDown(this);
            }
        }

        /// <summary>
        /// Drops the user's uncommitted edit of the cell.
        /// </summary>
        public void CancelUpdate()
        {
            if (grid.editCell == this)
                grid.cancelEdit();
        }

        /// <summary>
        /// Both scroll regions are ignored and the bounds come from the row's shown DataGridView,
        /// unlike Infragistics, where the element is looked up within the given regions; a cell
        /// whose row or column is not shown gives null.
        /// </summary>
        public CellUIElement GetUIElement(RowScrollRegion rowScrollRegion, ColScrollRegion colScrollRegion)
        {
            Rectangle rect = grid.cellBounds(this);
            return rect.IsEmpty ? null : new CellUIElement(rect, this);
        }

        internal ColumnStyle effectiveStyle()
        {
            ColumnStyle s = style != ColumnStyle.Default ? style : Column.Style;
            if (s == ColumnStyle.Default)
                s = Column.ValueList != null ? ColumnStyle.DropDownList : Column.DataType == typeof(bool) ? ColumnStyle.CheckBox : ColumnStyle.Edit;
            return s;
        }

        internal bool editable()
        {
            // Only the layout's Override.AllowUpdate is read, not the band's, unlike Infragistics,
            // where a band's own Override setting takes precedence over the layout's.
            return Activation == Activation.AllowEdit && grid.DisplayLayout.Override.AllowUpdate != DefaultableBoolean.False;
        }

        internal string displayText(object value)
        {
            if (value == null || value == DBNull.Value)
                return "";
            if (Column.ValueList != null)
                foreach (ValueListItem item in Column.ValueList.ValueListItems)
                    if (item.DataValue != null && item.DataValue.ToString() == value.ToString())
                        return item.DisplayText;
            return value.ToString();
        }
    }

    /// <summary>
    /// One run of sibling rows on screen: a DataGridView with the band's shown columns.
    /// </summary>
    internal class BandGrid : DataGridView
    {
        public BandGrid(UltraGridBand band)
        {
            Band = band;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            ScrollBars = ScrollBars.None;
            SelectionMode = DataGridViewSelectionMode.CellSelect;
            MultiSelect = false;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            BackgroundColor = SystemColors.Window;
            ShowCellToolTips = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        }

        public UltraGridBand Band { get; private set; }
    }

    public class UltraGrid : Panel, ISupportInitialize
    {
        private UltraGridLayout layout = new UltraGridLayout();
        private object dataSource;
        private RowsCollection rows;
        private Dictionary<DataRow, UltraGridRow> rowMap = new Dictionary<DataRow, UltraGridRow>();
        private List<BandGrid> blocks = new List<BandGrid>();
        private bool rebuildPending, rebindPending, showing;
        private ContextMenuStrip dropDown;
        private MethodInvoker waiting;
        private UltraGridCell activeCell;
        private UltraGridRow activeRow;
        private UltraGridCell textEditCell;
        internal UltraGridCell editCell, dropDownCell;
        internal object editValue;
        internal string editText;

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event InitializeTemplateAddRowEventHandler InitializeTemplateAddRow;
        public event CellEventHandler AfterCellUpdate;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event CellEventHandler CellChange;
        public event CellEventHandler ClickCellButton;
        public event CellEventHandler AfterCellListCloseUp;
        public event CancelableCellEventHandler BeforeCellListDropDown;
        public event CancelEventHandler BeforeCellDeactivate;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterRowActivate;
        public event RowEventHandler AfterRowInsert;
        public event RowEventHandler AfterRowUpdate;
        public event EventHandler AfterRowsDeleted;
        public event ErrorEventHandler Error;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        public UltraGrid()
        {
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        public UltraGridLayout DisplayLayout { get { return layout; } }
        public RowsCollection Rows { get { return rows; } }
        /// <summary>
        /// Kept but never read: a cell's value reaches the DataRow when its edit is committed,
        /// whatever this says. Typed text is committed as the text edit ends, and a check or list
        /// choice when another cell is activated or the grid is left. Infragistics, by contrast,
        /// lets UpdateMode decide when changes go to the data source.
        /// </summary>
        public UpdateMode UpdateMode { get; set; }
        public UltraGridRow ActiveRow { get { return activeRow; } set { activate(value, null); } }
        public UltraGridCell ActiveCell { get { return activeCell; } set { activate(value == null ? activeRow : value.Row, value); } }
        public RowScrollRegion ActiveRowScrollRegion { get { return new RowScrollRegion(); } }
        public ColScrollRegion ActiveColScrollRegion { get { return new ColScrollRegion(); } }

        /// <summary>
        /// A DataSet (its first table and the relations below it) or a DataTable. Setting it makes the bands,
        /// raises InitializeLayout and shows the rows.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                listen(false);
                dataSource = value;
                listen(true);
                bind();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Commits the edited cell and the rows being added.
        /// </summary>
        public void UpdateData()
        {
            commitEdit(null);
            foreach (UltraGridBand band in layout.Bands)
                foreach (RowsCollection collection in collections(band))
                    foreach (UltraGridRow row in collection.pendingAdds())
                        collection.commitAdd(row);
        }

        private void bind()
        {
            cancelEdit();
            rowMap.Clear();
            layout.Bands.Clear();
            activeRow = null;
            activeCell = null;
            rows = null;
            // Anything other than a DataTable or a DataSet with at least one table leaves the grid
            // with no bands and no rows, unlike Infragistics, which binds any list that WinForms
            // data binding supports.
            DataTable root = dataSource is DataSet ? (((DataSet)dataSource).Tables.Count > 0 ? ((DataSet)dataSource).Tables[0] : null) : dataSource as DataTable;
            if (root != null)
            {
                addBand(root.TableName, root, null, null);
                rows = new RowsCollection(this, layout.Bands[0], null);
                if (InitializeLayout != null)
                    InitializeLayout(this, new InitializeLayoutEventArgs(layout));
                rows.rows();
            }
            rebuild();
        }

        private void addBand(string key, DataTable table, DataRelation relation, UltraGridBand parent)
        {
            UltraGridBand band = new UltraGridBand(key, table, relation, parent);
            band.Grid = this;
            layout.Bands.Add(band);
            foreach (DataRelation child in table.ChildRelations)
                addBand(child.RelationName, child.ChildTable, child, band);
        }

        private void listen(bool on)
        {
            DataSet ds = dataSource as DataSet;
            if (ds == null)
                return;
            if (on)
            {
                ds.Tables.CollectionChanged += structure_Changed;
                ds.Relations.CollectionChanged += structure_Changed;
            }
            else
            {
                ds.Tables.CollectionChanged -= structure_Changed;
                ds.Relations.CollectionChanged -= structure_Changed;
            }
            foreach (DataTable table in ds.Tables)
            {
                if (on)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowChanged;
                    table.ColumnChanged += table_ColumnChanged;
                }
                else
                {
                    table.RowChanged -= table_RowChanged;
                    table.RowDeleted -= table_RowChanged;
                    table.ColumnChanged -= table_ColumnChanged;
                }
            }
        }

        /// <summary>
        /// Tables or relations of the data set changed: the bands are made again once the caller is done.
        /// </summary>
        private void structure_Changed(object sender, CollectionChangeEventArgs e)
        {
            if (rebindPending)
                return;
            rebindPending = true;
            later(delegate
            {
                rebindPending = false;
                listen(false);
                listen(true);
                bind();
            });
        }

        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Delete || e.Action == DataRowAction.Rollback)
                rebuild();
        }

        private void table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            UltraGridRow row;
            if (rowMap.TryGetValue(e.Row, out row))
                showCell(row.Cells[e.Column.ColumnName]);
        }

        /// <summary>
        /// Runs the action once the current event is done, or once the grid is first shown.
        /// </summary>
        private void later(MethodInvoker action)
        {
            if (IsHandleCreated)
                BeginInvoke(action);
            else
                waiting += action;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (waiting != null)
                BeginInvoke(waiting);
            waiting = null;
        }

        /// <summary>
        /// The grid row of a table row; one made now is added to made, to be initialized by the caller.
        /// </summary>
        internal UltraGridRow rowFor(DataRow dataRow, RowsCollection collection, List<UltraGridRow> made)
        {
            UltraGridRow row;
            if (!rowMap.TryGetValue(dataRow, out row))
            {
                row = new UltraGridRow(this, collection, dataRow, false);
                rowMap[dataRow] = row;
                made.Add(row);
            }
            return row;
        }

        /// <summary>
        /// Each grid row raises this once, when rowFor first makes it, unlike Infragistics, which
        /// raises InitializeRow again, with ReInitialize set, after the row's values change.
        /// </summary>
        internal void onInitializeRow(UltraGridRow row)
        {
            if (InitializeRow != null)
                InitializeRow(this, new InitializeRowEventArgs(row));
        }

        internal void addRow(UltraGridRow row)
        {
            rowMap[row.DataRow] = row;
            if (AfterRowInsert != null)
                AfterRowInsert(this, new RowEventArgs(row));
        }

        internal RowsCollection firstRows(UltraGridBand band)
        {
            List<RowsCollection> list = collections(band);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// Every rows collection of a band: under each row of its parent band.
        /// </summary>
        private List<RowsCollection> collections(UltraGridBand band)
        {
            List<RowsCollection> list = new List<RowsCollection>();
            if (rows == null)
                return list;
            if (band.ParentBand == null)
            {
                list.Add(rows);
                return list;
            }
            foreach (RowsCollection parents in collections(band.ParentBand))
                foreach (UltraGridRow parent in parents.rows())
                    foreach (UltraGridChildBand child in parent.ChildBands)
                        if (child.Band == band)
                            list.Add(child.Rows);
            return list;
        }

        internal void onInitializeTemplateAddRow(UltraGridRow row)
        {
            if (InitializeTemplateAddRow != null)
                InitializeTemplateAddRow(this, new InitializeTemplateAddRowEventArgs(row));
        }

        internal void onRowsDeleted()
        {
            if (AfterRowsDeleted != null)
                AfterRowsDeleted(this, EventArgs.Empty);
            rebuild();
        }

        internal void onAfterRowUpdate(UltraGridRow row)
        {
            if (AfterRowUpdate != null)
                AfterRowUpdate(this, new RowEventArgs(row));
        }

        /// <summary>
        /// Commits a new value to a cell: BeforeCellUpdate may refuse it, AfterCellUpdate follows.
        /// </summary>
        internal void setValue(UltraGridCell cell, object value)
        {
            if (editCell == cell)
                editCell = null;
            if (Equals(cell.Value, value ?? DBNull.Value))
            {
                showCell(cell);
                return;
            }
            if (BeforeCellUpdate != null)
            {
                BeforeCellUpdateEventArgs args = new BeforeCellUpdateEventArgs(cell, value);
                BeforeCellUpdate(this, args);
                if (args.Cancel)
                    return;
            }
            cell.OriginalValue = cell.Value;
            cell.Row.DataRow[cell.Column.Key] = value ?? DBNull.Value;
            showCell(cell);
            if (AfterCellUpdate != null)
                AfterCellUpdate(this, new CellEventArgs(cell));
        }

        /// <summary>
        /// The user changed a cell: the change waits as the cell's edit (shown in Text) until committed. A change
        /// in the template add row starts a new row.
        /// </summary>
        private void edit(UltraGridCell cell, object value, string text)
        {
            if (editCell != null && editCell != cell)
                commitEdit(null);
            if (cell.Row.isTemplate)
                cell.Row.ParentCollection.startAdd(cell.Row);
            editCell = cell;
            editValue = value;
            editText = text;
            showCell(cell);
            if (CellChange != null)
                CellChange(this, new CellEventArgs(cell));
        }

        /// <summary>
        /// Commits the edited cell (if any, or only when it is in the given row).
        /// </summary>
        internal void commitEdit(UltraGridRow row)
        {
            if (editCell == null || (row != null && editCell.Row != row))
                return;
            UltraGridCell cell = editCell;
            object value = editValue;
            editCell = null;
            try
            {
                if (value is string && cell.Column.DataType != typeof(string) && cell.Column.DataType != typeof(object))
                    value = (string)value == "" ? null : Convert.ChangeType(value, cell.Column.DataType);
                cell.Value = value;
            }
            catch (Exception ex)
            {
                if (ex is FormatException || ex is InvalidCastException || ex is ArgumentException)
                    onError(ex);
                else
                    throw;
                showCell(cell);
            }
        }

        internal void cancelEdit()
        {
            UltraGridCell cell = editCell;
            editCell = null;
            if (cell != null)
                showCell(cell);
        }

        private void onError(Exception ex)
        {
            ErrorEventArgs args = new ErrorEventArgs(ex.Message, ex);
            if (Error != null)
                Error(this, args);
            if (!args.Cancel)
                MessageBox.Show(args.ErrorText, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Makes the row and cell active; leaving a row commits its edit and, if it was being added, the row.
        /// </summary>
        private void activate(UltraGridRow row, UltraGridCell cell)
        {
            if (cell != activeCell && editCell != null && editCell != cell)
                commitEdit(null);
            UltraGridRow previous = activeRow;
            activeCell = cell;
            activeRow = row;
            if (previous != row)
            {
                if (previous != null && previous.IsAddRow)
                    previous.ParentCollection.commitAdd(previous);
                if (AfterRowActivate != null)
                    AfterRowActivate(this, EventArgs.Empty);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            if (!showing)
            {
                closeDropDown();
                activate(null, null);
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// Opens the cell's value list under it; BeforeCellListDropDown may fill the list first or refuse.
        /// </summary>
        internal void showDropDown(UltraGridCell cell)
        {
            ValueList list = cell.Column.ValueList;
            Rectangle rect = cellBounds(cell);
            if (list == null || rect.IsEmpty)
                return;
            if (BeforeCellListDropDown != null)
            {
                CancelableCellEventArgs args = new CancelableCellEventArgs(cell);
                BeforeCellListDropDown(this, args);
                if (args.Cancel)
                    return;
            }
            closeDropDown();
            dropDown = new ContextMenuStrip();
            foreach (ValueListItem item in list.ValueListItems)
            {
                ValueListItem choice = item;
                dropDown.Items.Add(item.DisplayText).Click += delegate { edit(cell, choice.DataValue, choice.DisplayText); };
            }
            // The list closes before the chosen item's Click: AfterCellListCloseUp waits until the choice is made.
            dropDown.Closed += delegate
            {
                if (dropDownCell != cell)
                    return;
                dropDownCell = null;
                later(delegate
                {
                    if (AfterCellListCloseUp != null)
                        AfterCellListCloseUp(this, new CellEventArgs(cell));
                });
            };
            dropDownCell = cell;
            dropDown.MinimumSize = new Size(rect.Width, 0);
            dropDown.Show(this, new Point(rect.Left, rect.Bottom));
        }

        internal void closeDropDown()
        {
            if (dropDown != null && dropDown.Visible)
                dropDown.Close();
        }

        /// <summary>
        /// Where the cell is shown, in the grid's coordinates; empty when it is not shown.
        /// </summary>
        internal Rectangle cellBounds(UltraGridCell cell)
        {
            DataGridViewRow display = cell.Row.Display;
            if (display == null || display.DataGridView == null || cell.Column.Hidden)
                return Rectangle.Empty;
            DataGridView view = display.DataGridView;
            Rectangle rect = view.GetCellDisplayRectangle(view.Columns[cell.Column.Key].Index, display.Index, false);
            rect.Offset(view.Location);
            return rect;
        }

        private UltraGridCell cellAt(DataGridView view, int column, int row)
        {
            if (row < 0 || column < 0)
                return null;
            UltraGridRow urow = (UltraGridRow)view.Rows[row].Tag;
            return urow.Cells[view.Columns[column].Name];
        }

        /// <summary>
        /// The rows changed: they are shown again once the caller is done.
        /// </summary>
        internal void rebuild()
        {
            if (rebuildPending)
                return;
            rebuildPending = true;
            later(delegate
            {
                rebuildPending = false;
                showRows();
            });
        }

        /// <summary>
        /// Lays the blocks of rows out top to bottom, each child block indented under its parent row.
        /// </summary>
        private void showRows()
        {
            Point scroll = AutoScrollPosition;
            bool focused = ContainsFocus;
            showing = true;
            SuspendLayout();
            foreach (BandGrid block in blocks)
            {
                foreach (DataGridViewRow display in block.Rows)
                    if (((UltraGridRow)display.Tag).Display == display)
                        ((UltraGridRow)display.Tag).Display = null;
                Controls.Remove(block);
                block.Dispose();
            }
            blocks.Clear();
            AutoScrollPosition = Point.Empty;
            int y = 0;
            if (rows != null)
                showRows(rows, 0, ref y);
            AutoScrollPosition = new Point(-scroll.X, -scroll.Y);
            ResumeLayout();
            if (focused && activeRow != null && activeRow.Display != null)
                activeRow.Display.DataGridView.Focus();
            showing = false;
        }

        private void showRows(RowsCollection collection, int depth, ref int y)
        {
            if (collection.Band.Hidden)
                return;
            AllowAddNew allow = collection.Band.allowAddNew();
            bool onTop = allow == AllowAddNew.TemplateOnTop || allow == AllowAddNew.TemplateOnTopWithTabRepeat || allow == AllowAddNew.FixedAddRowOnTop;
            List<UltraGridRow> list = collection.rows();
            UltraGridRow template = collection.TemplateAddRow;
            if (template != null)
                list.Insert(onTop ? 0 : list.Count, template);
            BandGrid block = null;
            bool headers = collection.Band.ColHeadersVisible;
            foreach (UltraGridRow row in list)
            {
                if (block == null)
                {
                    block = newBlock(collection.Band, headers, depth, y);
                    headers = false;
                }
                addDisplayRow(block, row);
                List<UltraGridChildBand> children = row.Expanded && !row.IsAddRow && !row.isTemplate ? row.ChildBands : new List<UltraGridChildBand>();
                if (children.Count > 0)
                {
                    y = endBlock(block);
                    block = null;
                    foreach (UltraGridChildBand child in children)
                        showRows(child.Rows, depth + 1, ref y);
                }
            }
            if (block != null)
                y = endBlock(block);
        }

        private BandGrid newBlock(UltraGridBand band, bool headers, int depth, int y)
        {
            BandGrid block = new BandGrid(band);
            block.Font = Font;
            block.ColumnHeadersVisible = headers;
            // The row selectors, their width and the row colours (and, in showRow, the template
            // row's appearance) are read from the layout's Override only, unlike Infragistics,
            // where a band's Override takes precedence. RowSelectors shows selectors only when
            // True, whereas Infragistics shows them by default.
            UltraGridOverride o = layout.Override;
            block.RowHeadersVisible = o.RowSelectors == DefaultableBoolean.True;
            if (o.RowSelectorWidth > 3)
                block.RowHeadersWidth = o.RowSelectorWidth;
            if (o.RowAppearance != null && o.RowAppearance.BackColor != Color.Empty)
                block.DefaultCellStyle.BackColor = o.RowAppearance.BackColor;
            if (o.RowAppearance != null && o.RowAppearance.ForeColor != Color.Empty)
                block.DefaultCellStyle.ForeColor = o.RowAppearance.ForeColor;
            foreach (UltraGridColumn column in band.Columns)
            {
                if (column.Hidden)
                    continue;
                DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn();
                dc.Name = column.Key;
                dc.HeaderText = column.Header.Caption;
                dc.ToolTipText = column.Header.ToolTipText;
                dc.Width = Math.Max(column.Width, 5);
                dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                HAlign align = column.CellAppearance.TextHAlign;
                dc.DefaultCellStyle.Alignment = align == HAlign.Center ? DataGridViewContentAlignment.MiddleCenter : align == HAlign.Right ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
                block.Columns.Add(dc);
            }
            block.Location = new Point(depth * 16, y);
            block.CellClick += block_CellClick;
            block.CellBeginEdit += block_CellBeginEdit;
            block.CellEndEdit += block_CellEndEdit;
            block.CellValidating += block_CellValidating;
            block.CellMouseEnter += block_CellMouseEnter;
            block.CellMouseLeave += block_CellMouseLeave;
            block.CellPainting += block_CellPainting;
            block.ColumnWidthChanged += block_ColumnWidthChanged;
            block.DataError += delegate(object sender, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            block.Click += delegate { OnClick(EventArgs.Empty); };
            blocks.Add(block);
            Controls.Add(block);
            return block;
        }

        private int endBlock(BandGrid block)
        {
            block.CurrentCell = null;
            int height = block.ColumnHeadersVisible ? block.ColumnHeadersHeight : 0;
            foreach (DataGridViewRow r in block.Rows)
                height += r.Height;
            int width = block.RowHeadersVisible ? block.RowHeadersWidth : 0;
            foreach (DataGridViewColumn c in block.Columns)
                width += c.Width;
            block.Size = new Size(width + 3, height + 3);
            return block.Bottom + layout.InterBandSpacing;
        }

        private void addDisplayRow(BandGrid block, UltraGridRow row)
        {
            DataGridViewRow display = new DataGridViewRow();
            display.Tag = row;
            foreach (DataGridViewColumn dc in block.Columns)
                display.Cells.Add(new DataGridViewTextBoxCell());
            block.Rows.Add(display);
            display = block.Rows[block.Rows.Count - 1];
            row.Display = display;
            foreach (DataGridViewColumn dc in block.Columns)
                showCell(row.Cells[dc.Name]);
            showRow(row);
        }

        /// <summary>
        /// Shows the row's appearance (and the template row's) on its displayed row.
        /// </summary>
        internal void showRow(UltraGridRow row)
        {
            DataGridViewRow display = row.Display;
            if (display == null || display.DataGridView == null)
                return;
            Appearance look = row.isTemplate && layout.Override.TemplateAddRowAppearance != null ? layout.Override.TemplateAddRowAppearance : row.Appearance;
            display.DefaultCellStyle.BackColor = look.BackColor;
            display.DefaultCellStyle.ForeColor = look.ForeColor;
        }

        /// <summary>
        /// Shows a cell as its style says: a button, a check box, a drop-down list's text or an editable text;
        /// read-only unless its activation allows editing, greyed when disabled.
        /// </summary>
        internal void showCell(UltraGridCell cell)
        {
            DataGridViewRow display = cell.Row.Display;
            if (display == null || display.DataGridView == null || !display.DataGridView.Columns.Contains(cell.Column.Key))
                return;
            int index = display.DataGridView.Columns[cell.Column.Key].Index;
            if (display.Cells[index].IsInEditMode)
                return;
            ColumnStyle style = cell.effectiveStyle();
            // ButtonDisplayStyle is not read: a value-list cell draws no drop-down button and
            // opens its list only when clicked, unlike Infragistics, which draws the drop-down
            // button as the column's ButtonDisplayStyle says.
            Type type = style == ColumnStyle.Button ? typeof(DataGridViewButtonCell) : style == ColumnStyle.CheckBox || style == ColumnStyle.TriStateCheckBox ? typeof(DataGridViewCheckBoxCell) : typeof(DataGridViewTextBoxCell);
            DataGridViewCell shown = display.Cells[index];
            if (shown.GetType() != type)
            {
                shown = (DataGridViewCell)Activator.CreateInstance(type);
                display.Cells[index] = shown;
            }
            if (shown is DataGridViewCheckBoxCell)
            {
                object value = editCell == cell ? editValue : cell.Value;
                shown.Value = value is bool ? (bool)value : value != null && value.ToString() == "True";
            }
            else
                shown.Value = cell.Text;
            // Only Edit-style cells take typed text. Date, Time, Integer, Double, Currency,
            // EditButton and DropDown cells show read-only text (a DropDown cell offers only its
            // list), unlike Infragistics, which gives them date, numeric, button and editable
            // drop-down editors.
            shown.ReadOnly = !(style == ColumnStyle.Edit && cell.editable());
            // Only a cell appearance's colours and image are shown (the image drawn by
            // block_CellPainting), unlike Infragistics, which also applies its font, alignment and
            // borders.
            Appearance look = cell.Appearance;
            if (cell.Activation == Activation.Disabled)
                shown.Style.ForeColor = SystemColors.GrayText;
            else if (look.ForeColor != Color.Empty)
                shown.Style.ForeColor = look.ForeColor;
            if (look.BackColor != Color.Empty)
                shown.Style.BackColor = look.BackColor;
            if (look.Image is Image)
                shown.Style.Padding = new Padding(((Image)look.Image).Width + 2, 0, 0, 0);
        }

        private void block_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            UltraGridCell cell = cellAt((DataGridView)sender, e.ColumnIndex, e.RowIndex);
            if (cell == null)
                return;
            // A cell becomes active even when its Activation is Disabled, unlike Infragistics,
            // where a disabled cell cannot be activated.
            ActiveCell = cell;
            if (!cell.editable())
                return;
            ColumnStyle style = cell.effectiveStyle();
            if (style == ColumnStyle.Button)
            {
                if (ClickCellButton != null)
                    ClickCellButton(this, new CellEventArgs(cell));
            }
            else if (style == ColumnStyle.CheckBox || style == ColumnStyle.TriStateCheckBox)
            {
                object value = editCell == cell ? editValue : cell.Value;
                // A TriStateCheckBox toggles between true and false only, unlike Infragistics,
                // which also cycles through the indeterminate state.
                bool check = !(value is bool ? (bool)value : value != null && value.ToString() == "True");
                edit(cell, check, check.ToString());
            }
            else if (style == ColumnStyle.DropDownList || style == ColumnStyle.DropDown || style == ColumnStyle.DropDownValidate)
                showDropDown(cell);
            else
                ((DataGridView)sender).BeginEdit(true);
        }

        private void block_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            UltraGridCell cell = cellAt((DataGridView)sender, e.ColumnIndex, e.RowIndex);
            textEditCell = null;
            if (showing)
            {
                e.Cancel = true;
                return;
            }
            ActiveCell = cell;
            if (cell.effectiveStyle() != ColumnStyle.Edit || !cell.editable())
            {
                e.Cancel = true;
                return;
            }
            if (BeforeEnterEditMode != null)
            {
                CancelEventArgs args = new CancelEventArgs();
                BeforeEnterEditMode(this, args);
                e.Cancel = args.Cancel;
            }
            textEditCell = e.Cancel ? null : cell;
        }

        /// <summary>
        /// A typed text is the cell's change, committed as the user leaves the cell.
        /// </summary>
        private void block_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView view = (DataGridView)sender;
            UltraGridCell cell = cellAt(view, e.ColumnIndex, e.RowIndex);
            if (cell == null || cell != textEditCell)
                return;
            textEditCell = null;
            object shown = view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            string text = shown == null ? "" : shown.ToString();
            if (text == cell.Text)
                return;
            edit(cell, text, text);
            commitEdit(cell.Row);
        }

        private void block_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (BeforeCellDeactivate != null)
            {
                CancelEventArgs args = new CancelEventArgs();
                BeforeCellDeactivate(this, args);
                e.Cancel = args.Cancel;
            }
        }

        private void block_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Only data cells and column headers raise these, unlike Infragistics, which raises
            // MouseEnterElement and MouseLeaveElement for every element of the grid, row selectors
            // and scroll bars included.
            if (MouseEnterElement == null || e.ColumnIndex < 0)
                return;
            DataGridView view = (DataGridView)sender;
            Rectangle rect = view.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            rect.Offset(view.Location);
            if (e.RowIndex < 0)
            {
                MouseEnterElement(this, new UIElementEventArgs(new HeaderUIElement(rect, ((BandGrid)view).Band.Columns[view.Columns[e.ColumnIndex].Name])));
                return;
            }
            MouseEnterElement(this, new UIElementEventArgs(new CellUIElement(rect, cellAt(view, e.ColumnIndex, e.RowIndex))));
        }

        private void block_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (MouseLeaveElement == null || e.ColumnIndex < 0)
                return;
            DataGridView view = (DataGridView)sender;
            Rectangle rect = view.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            rect.Offset(view.Location);
            if (e.RowIndex < 0)
                MouseLeaveElement(this, new UIElementEventArgs(new HeaderUIElement(rect, ((BandGrid)view).Band.Columns[view.Columns[e.ColumnIndex].Name])));
            else
                MouseLeaveElement(this, new UIElementEventArgs(new CellUIElement(rect, cellAt(view, e.ColumnIndex, e.RowIndex))));
        }

        /// <summary>
        /// Draws a cell's appearance image left of its text.
        /// </summary>
        private void block_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            UltraGridCell cell = cellAt((DataGridView)sender, e.ColumnIndex, e.RowIndex);
            if (cell == null || !(cell.Appearance.Image is Image))
                return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
            Image image = (Image)cell.Appearance.Image;
            e.Graphics.DrawImage(image, e.CellBounds.Left + 1, e.CellBounds.Top + (e.CellBounds.Height - image.Height) / 2);
            e.Handled = true;
        }

        private void block_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            BandGrid block = (BandGrid)sender;
            block.Band.Columns[e.Column.Name].Width = e.Column.Width;
        }
    }

    /// <summary>
    /// A combo box with a grid layout for its list; the designer shows it as a read-only sample.
    /// </summary>
    public class UltraCombo : ComboBox, ISupportInitialize
    {
        /// <summary>
        /// Kept but never used: the list is the combo box's own items, unlike Infragistics, whose
        /// UltraCombo drops down a grid laid out by this DisplayLayout.
        /// </summary>
        private UltraGridLayout layout = new UltraGridLayout();
        private AppearanceHolder appearance;

        public UltraGridLayout DisplayLayout { get { return layout; } }
        public Appearance Appearance { get { return holder().get(); } set { holder().set(value); } }
        public UIElementBorderStyle BorderStyle { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        /// <summary>
        /// Kept but not applied, unlike Infragistics, where CharacterCasing changes the case of the
        /// text as it is typed.
        /// </summary>
        public CharacterCasing CharacterCasing { get; set; }
        public bool ReadOnly { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // ReadOnly swallows typed characters and closes the list as it opens, but arrow keys
            // still change the selected item, unlike a read-only Infragistics UltraCombo, whose
            // value the user cannot change.
            e.Handled = ReadOnly;
            base.OnKeyPress(e);
        }

        protected override void OnDropDown(EventArgs e)
        {
            if (ReadOnly)
                DroppedDown = false;
            base.OnDropDown(e);
        }

        private AppearanceHolder holder()
        {
            return appearance ?? (appearance = new AppearanceHolder(this));
        }
    }
}
