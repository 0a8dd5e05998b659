using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// A grid of the rows of a table: a header of column cells on top and, below it, the rows
    /// held by a GridMainManagerVert (a list) or GridMainManagerHoriz (tiles). The rows shown are
    /// the table's rows, filtered by one column and sorted by one column; they are built again on
    /// each dataBind_grid. The sub-forms of the grid (mapGrid.forms) are made with it and show its
    /// selected row.
    /// </summary>
    public abstract class BravinixGrid : UserControlContainer, ScreenFieldInterface, TableChangeListenerInterface, BarCodeClientInterface
    {
        public BravinixDataTable dataTable;
        protected BravinixDataTableDescriptor tableDescriptor;
        protected mapGrid mapgrid;
        protected HeaderRowManager header;
        protected EventHandler changeListenerHandler;
        protected EventHandler FocusListener;
        public mapColorsCType cellsColors = new mapColorsCType();

        private AppInstance appinst;
        private ScreenInterface screen;
        private string pk;
        private List<ColumnDef> columns = new List<ColumnDef>();
        private ColumnDef pkColumn;
        private Dictionary<string, BravinixPanelScreen> detailForms = new Dictionary<string, BravinixPanelScreen>();
        private GridMainManager mainManager;
        private Font gridFont;
        private bool horiz;
        private int rowHeight;
        private int detailHeight;
        private int gridWidth;

        private string lastFocusRowPk;
        private string sortField;
        private bool sortAsc = true;
        private string filterBy;
        private string filterValue;
        private string filterOperator;
        private bool filterDates;
        private long filterFrom;
        private long filterTo;
        private string barcodeField;

        protected BravinixGrid(AppInstance appinst, ScreenInterface screen, mapGrid mapgrid)
            : base(screen, Screen.PrimaryScreen.WorkingArea.Width, mapgrid)
        {
            this.appinst = appinst;
            this.screen = screen;
            this.mapgrid = mapgrid;
            TabStop = true;
        }

        public abstract void TableChanged(String table, String parentPkValue);

        public virtual BravinixDataTableDescriptor getDetailDescriptor(string tablename)
        {
            return null;
        }

        /// <summary>
        /// Builds the header and the column definitions from the grid's columns, takes the first
        /// sort from the column with the lowest sortorder above 0, and makes the grid's sub-forms.
        /// Columns with no width are neither shown nor headed.
        /// </summary>
        protected void configGrid(ScreenInterface screen, string pk, mapGrid mapgrid, bool isDetail, BravinixDataTableDescriptor descriptor)
        {
            this.pk = pk;
            this.mapgrid = mapgrid;
            this.tableDescriptor = descriptor;
            if (mapgrid.columns == null)
            {
                throw new SetupException("grid " + mapgrid.id + " has no columns");
            }
            if (mapgrid.cellscolor != null)
            {
                cellsColors = mapgrid.cellscolor;
            }
            gridFont = (mapgrid.cellsfont != null ? mapgrid.cellsfont.getFont() : ApplicationGlobals.defaultGridFont);
            Font hdrFont = (mapgrid.hdrfont != null ? mapgrid.hdrfont.getFont() : gridFont);
            horiz = (mapgrid.layout == mapGridLayout.horiz);
            BackColor = mapColorConvert.mapColorToColor(cellsColors.BackColor);

            rowHeight = FontUtilities.resizeHeight_X((int)Math.Round(gridFont.Size) + 4) + 2 * MapGlobal.textPadding;
            detailHeight = rowHeight;
            int sortorder = 0;
            header = new HeaderRowManager(FontUtilities.resizeHeight_X((int)Math.Round(hdrFont.Size) + 4) + 2 * MapGlobal.textPadding);
            foreach (mapColumn column in mapgrid.columns)
            {
                ColumnDef coldef = new ColumnDef(column);
                coldef.setTableColumnType(descriptor.getColumnType(column.field));
                if (column.getWidthUnits() == '%')
                {
                    coldef.setCalcWidth(containerWidth * column.width_int / 100);
                }
                coldef.setVisible(coldef.getCalcWidth() > 0);
                columns.Add(coldef);
                if (column.field == pk)
                {
                    pkColumn = coldef;
                }
                int cellheight = (column.height_int > 0 ? column.height_int : rowHeight);
                if (column.ypos_int == 0 && !horiz)
                {
                    // the first line's cells sit side by side under their header cells
                    column.xpos_int = gridWidth;
                    gridWidth += coldef.getCalcWidth();
                }
                else if (column.ypos_int + cellheight > detailHeight)
                {
                    detailHeight = column.ypos_int + cellheight;
                }
                if (horiz && column.xpos_int + coldef.getCalcWidth() > gridWidth)
                {
                    gridWidth = column.xpos_int + coldef.getCalcWidth();
                }
                if (column.sortorder_int > 0 && (sortorder == 0 || column.sortorder_int < sortorder))
                {
                    sortorder = column.sortorder_int;
                    sortField = column.field;
                    sortAsc = column.sortasc;
                }

                HeaderCell cell = new HeaderCell(column.label, true, hdrFont, this, column);
                cell.setField(column.field);
                cell.setWidth(coldef.getCalcWidth());
                cell.setColors(mapgrid.hdrcolor != null ? mapgrid.hdrcolor : cellsColors);
                cell.setVisible = coldef.getVisible();
                cell.GotFocus += new EventHandler(header.headerCell_GotFocus);
                cell.LostFocus += new EventHandler(header.headerCell_LostFocus);
                header.add(cell, column.ypos_int == 0 && coldef.getVisible() && !horiz);
            }
            if (pkColumn == null)
            {
                // the rows are known by their key, so a grid not showing it keeps it in a cell of no width
                mapColumn column = new mapColumn();
                column.field = pk;
                column.width = "0";
                pkColumn = new ColumnDef(column);
                pkColumn.setTableColumnType(descriptor.getColumnType(pk));
            }
            header.Width = Math.Max(gridWidth, containerWidth);
            header.Visible = !horiz;
            header.layout();
            Controls.Add(header);
            showSort();

            if (mapgrid.forms != null)
            {
                foreach (mapOption form in mapgrid.forms)
                {
                    BravinixPanelScreen detailForm = new BravinixPanelScreen(appinst);
                    detailForm.setMapOption(form, this);
                    detailForms[form.id] = detailForm;
                    appinst.addFormToAllFormsHash(form.id, detailForm);
                }
            }
        }

        protected void setDataTable(BravinixDataTable table)
        {
            dataTable = table;
        }

        public BravinixDataTableDescriptor getGridDescriptor()
        {
            return tableDescriptor;
        }

        /// <summary>
        /// Builds the rows again from the table, filtered and sorted, in a new row manager, and
        /// keeps the focus on the row that had it when that row is still shown.
        /// </summary>
        public void dataBind_grid()
        {
            if (header == null)
            {
                return;
            }
            if (mainManager != null)
            {
                mainManager.removeListeners();
                Controls.Remove(mainManager.getContainer());
                mainManager.getContainer().Dispose();
            }
            int maxRows = (mapgrid.rows_int > 0 ? mapgrid.rows_int : mapGrid.MAXROWS);
            if (horiz)
            {
                mainManager = new GridMainManagerHoriz(this, maxRows, gridFont, detailHeight, gridWidth, gridWidth);
            }
            else
            {
                mainManager = new GridMainManagerVert(this, maxRows, gridFont, detailHeight, gridWidth, rowHeight);
            }
            Control managerControl = (Control)mainManager;
            managerControl.Width = Math.Max(gridWidth, containerWidth);

            BravinixDataRow[] rows = getGridRows();
            int maxDetailHeight = detailHeight;
            bool focusRowShown = false;
            for (int i = 0; i < rows.Length; i++)
            {
                BravinixDataRow row = rows[i];
                focusRowShown |= (row.getPKValue() == lastFocusRowPk);
                MultilineCellsRowManager rowmgr = new MultilineCellsRowManager(i, mainManager, cellsColors, row, horiz, rowHeight, rowHeight);
                foreach (ColumnDef coldef in columns)
                {
                    int cellheight = (coldef.mapColumn.height_int > 0 ? coldef.mapColumn.height_int : rowHeight);
                    GridCell cell = rowmgr.makeGridCell(gridFont, coldef, mapgrid, row, false, cellheight);
                    rowmgr.addCell(cell, coldef.mapColumn.ypos_int, coldef == pkColumn);
                }
                if (!columns.Contains(pkColumn))
                {
                    rowmgr.PkCell = rowmgr.makeGridCell(gridFont, pkColumn, mapgrid, row, false, rowHeight);
                }
                rowmgr.setBorder(mapgrid.vertcellborder);
                Listeners.addRowChangeListener(row.getTablename(), row.getPKValue(), rowmgr);
                mainManager.add(rowmgr);
                maxDetailHeight = Math.Max(maxDetailHeight, rowmgr.getDetailHeight());
            }
            if (!horiz)
            {
                managerControl.Height = rows.Length * rowHeight + (maxDetailHeight - rowHeight);
            }
            ScrollableControl container = mainManager.getContainer();
            container.AutoScroll = true;
            container.Top = (horiz ? 0 : header.Height);
            container.Width = Math.Max(containerWidth, 1);
            container.Height = Math.Max(Math.Min(managerControl.Height, (horiz ? maxRows * detailHeight : maxRows * rowHeight + maxDetailHeight - rowHeight)), rowHeight);
            Controls.Add(container);
            Width = container.Width;
            Height = container.Bottom;
            // The fields under the grid move with its height, so the tab can still scroll to them.
            if (Parent != null && Parent.Parent is DataFieldManager)
            {
                ((DataFieldManager)Parent.Parent).layout();
            }
            if (focusRowShown)
            {
                mainManager.setFocusRow(lastFocusRowPk);
            }
            else
            {
                lastFocusRowPk = null;
            }
            Invalidate();
        }

        private BravinixDataRow[] getGridRows()
        {
            if (dataTable == null)
            {
                return new BravinixDataRow[0];
            }
            BravinixDataRow[] rows;
            if (filterBy == null)
            {
                rows = dataTable.getRows();
            }
            else if (filterDates)
            {
                rows = dataTable.getRowsFiltered(filterBy, Utils.javaDataTicksToDateTime(filterFrom), Utils.javaDataTicksToDateTime(filterTo), sortField);
            }
            else
            {
                rows = dataTable.getRowsFiltered(filterBy, filterValue, filterOperator, sortField);
            }
            if (sortField != null)
            {
                rows = dataTable.getRowsSorted(rows, sortField, sortAsc, new string[0], new int[0], new mapFieldDefType[] { tableDescriptor.getColumnType(sortField) });
            }
            return rows;
        }

        private void showSort()
        {
            for (int i = 0; i < header.getFieldCount(); i++)
            {
                HeaderCell cell = header.getHeaderCell(i);
                cell.setSorted(cell.getField() == sortField, sortAsc);
                cell.setFiltered(cell.getField() == filterBy);
                cell.Invalidate();
            }
        }

        #region sort and filter
        /// <summary>
        /// Sorting again by the same column turns the order round; another column sorts ascending.
        /// </summary>
        public void setSort(string field)
        {
            if (field == sortField)
            {
                sortAsc = !sortAsc;
            }
            else
            {
                sortField = field;
                sortAsc = true;
            }
            showSort();
            dataBind_grid();
        }

        /// <summary>
        /// A filter of "%" (what an empty filter text gives) takes the filter off. With no operator
        /// a row is kept when its value starts with the filter text or equals it.
        /// </summary>
        public void setFilter(string field, string value, string op)
        {
            if (value == null || value == "%")
            {
                filterBy = null;
            }
            else
            {
                filterBy = field;
                filterValue = value;
                filterOperator = (op == "None" ? null : op);
            }
            filterDates = false;
            showSort();
            dataBind_grid();
        }

        /// <summary>
        /// Keeps the rows whose date in field lies from..to (Java milliseconds), both included.
        /// </summary>
        public void setFilter(string field, long from, long to)
        {
            filterBy = field;
            filterDates = true;
            filterFrom = from;
            filterTo = to;
            showSort();
            dataBind_grid();
        }

        public string getFilterBy()
        {
            return filterBy;
        }

        /// <summary>
        /// field is "grid:column". Offers the column's values to pick from.
        /// </summary>
        public void doGridColumn_FilterAction(string field, mapAction action, ActionData actiondata)
        {
            if (field == null || !field.StartsWith("grid:"))
            {
                Logger.error("invalid field");
                return;
            }
            string column = field.Substring(5);
            object[] values = (dataTable == null ? new object[0] : dataTable.getDistinctArrayData(column, true, true));
            DateTime from = (filterDates ? Utils.javaDataTicksToDateTime(filterFrom) : DateTime.MinValue);
            DateTime to = (filterDates ? Utils.javaDataTicksToDateTime(filterTo) : DateTime.MinValue);
            FilterPopupScreen popup = new FilterPopupScreen(values, "", this, (filterBy == null || filterDates ? "%" : filterValue), column, from, to);
            popup.ShowDialog();
            popup.Dispose();
        }

        public void doGridColumn_ClearFilterAction(string field, mapAction action, ActionData actiondata)
        {
            setFilter(field, "%", null);
        }

        public void setBarCodeField(string field)
        {
            barcodeField = field;
        }

        /// <summary>
        /// True when a column of the grid holds barcodes; a scan then filters the grid.
        /// </summary>
        public bool hasBarcode()
        {
            return getBarcodeColumn() != null;
        }

        private string getBarcodeColumn()
        {
            if (barcodeField != null)
            {
                return barcodeField;
            }
            foreach (ColumnDef coldef in columns)
            {
                if (coldef.getTableColumnType() == mapFieldDefType.barcode)
                {
                    return coldef.colname;
                }
            }
            return null;
        }

        public void filterBarcode(string barcode)
        {
            string column = getBarcodeColumn();
            if (column == null)
            {
                Logger.error("grid " + mapgrid.id + " has no barcode column");
                return;
            }
            setFilter(column, barcode, "is");
        }

        public void setBarcode(string barcode)
        {
            filterBarcode(barcode);
        }
        #endregion

        #region rows and navigation
        public BravinixDataRow getDataRow()
        {
            if (mainManager == null || mainManager.getFocusRowManager() == null)
            {
                return null;
            }
            return mainManager.getFocusRowManager().getSDR();
        }

        /// <summary>
        /// The row of the grid's label table that belongs to row: the one whose
        /// labelparentvaluefield holds row's labelselectrowfield value. Null when the grid names no
        /// label table.
        /// </summary>
        public BravinixDataRow getLookupRow(BravinixDataRow row)
        {
            if (row == null || mapgrid.labeltable == null)
            {
                return null;
            }
            BravinixDataTable labelTable = appinst.getDataTable(mapgrid.labeltable);
            object value = row.getCellData(mapgrid.labelselectrowfield);
            if (labelTable == null || value == null)
            {
                return null;
            }
            return labelTable.findRow(mapgrid.labelparentvaluefield, value.ToString());
        }

        /// <summary>
        /// The value of field (table.column) in the selected row, or in its label table row when
        /// the column is not the grid's own. Null when there is no such value.
        /// </summary>
        public string getDynamicString(string field)
        {
            BravinixDataRow row = getDataRow();
            if (row == null)
            {
                return null;
            }
            if (!field.StartsWith(getTableName() + "."))
            {
                row = getLookupRow(row);
                if (row == null)
                {
                    return null;
                }
            }
            object value = row.getCellData(field);
            return (value == null ? null : value.ToString());
        }

        public bool getDynamicBool(string field, bool defaultValue)
        {
            string value = getDynamicString(field);
            if (value == null || value == "")
            {
                return defaultValue;
            }
            return value == "1" || value.ToLower() == "true";
        }

        public bool hasNextRow()
        {
            return mainManager != null && mainManager.hasNextRow();
        }

        public bool hasPrevRow()
        {
            return mainManager != null && mainManager.hasPrevRow();
        }

        public string moveNextRow()
        {
            return mainManager.moveNextRow();
        }

        public string movePrevRow()
        {
            return mainManager.movePrevRow();
        }

        public void setFocusRow(string pkValue)
        {
            lastFocusRowPk = pkValue;
            if (mainManager != null)
            {
                mainManager.setFocusRow(pkValue);
            }
        }

        public void setLastFocusRowPk(string pkValue)
        {
            lastFocusRowPk = pkValue;
        }

        public bool doScroll(int dx, int dy)
        {
            if (mainManager == null)
            {
                return false;
            }
            return mainManager.doScroll(dx, dy);
        }

        /// <summary>
        /// A tap on the selected row: runs the grid's menu actions, or else shows its click menu.
        /// </summary>
        public void navigationClick(object sender, EventArgs e)
        {
            if (mapgrid.menuactions != null)
            {
                BravinixTrigger.executeActions(mapgrid.menuactions, new ActionData(this, getDataRow(), appinst, getFieldList(), screen));
            }
            else
            {
                getClickMenu(new ContextMenu(), 0, header.Height);
            }
        }

        /// <summary>
        /// Arrows move the selection and Enter acts as a tap. Returns false when the key is not
        /// the grid's, so the screen moves between fields.
        /// </summary>
        public bool keyDownHandler(object sender, KeyEventArgs e)
        {
            if (gridHeaderHasFocus() || mainManager == null)
            {
                return false;
            }
            bool handled = false;
            switch (e.KeyCode)
            {
                case Keys.Up: handled = doScroll(0, -1); break;
                case Keys.Down: handled = doScroll(0, 1); break;
                case Keys.Left: handled = doScroll(-1, 0); break;
                case Keys.Right: handled = doScroll(1, 0); break;
                case Keys.Enter:
                    navigationClick(sender, e);
                    handled = true;
                    break;
            }
            e.Handled = handled;
            return handled;
        }

        public bool gridHeaderHasFocus()
        {
            return header != null && header.hasFocus();
        }

        /// <summary>
        /// The menu of the focused header cell; a header cell with no menu of its own sorts by its
        /// column when tapped.
        /// </summary>
        public void showHeaderMenu(bool isClickMenu)
        {
            HeaderCell cell = header.focusHeaderCell;
            if (cell == null)
            {
                return;
            }
            ContextMenu menu = new ContextMenu();
            if (cell.addMenuItems(this, menu, (filterValue == null ? "%" : filterValue), isClickMenu))
            {
                menu.Show(cell, new Point(0, cell.Height));
            }
            else if (isClickMenu)
            {
                setSort(cell.getField());
            }
        }

        /// <summary>
        /// Runs the menu item with id menuid of the grid's menus on the row with key pk.
        /// </summary>
        public override void runMenu(string menuid, string pk)
        {
            if (pk != null)
            {
                setFocusRow(pk);
            }
            foreach (mapMenuItem[] items in new mapMenuItem[][] { mapgrid.menuitems, mapgrid.contextmenus })
            {
                if (items == null)
                {
                    continue;
                }
                foreach (mapMenuItem item in items)
                {
                    if (item.id == menuid)
                    {
                        BravinixTrigger.executeActions(item.menuactions, new ActionData(this, getDataRow(), appinst, getFieldList(), screen));
                        return;
                    }
                }
            }
            Logger.error("grid menu not found " + menuid);
        }

        /// <summary>
        /// The grid's data changed through a screen: shows it again and tells the screen. A
        /// context of 1 (a programmatic change) runs no field actions.
        /// </summary>
        public void fieldChangeNotify(int context)
        {
            dataBind_grid();
            getFieldList().fieldChanged(this, context);
        }

        public void runOnDisplayScript()
        {
            if (mapgrid.onDisplay == null)
            {
                return;
            }
            try
            {
                new Bravinix.TalroVik.TalroVik(mapgrid.onDisplay, "onDisplay").runScriptMenu(new ActionData(this, getDataRow(), appinst, getFieldList(), screen));
            }
            catch (Exception e)
            {
                Logger.error("grid onDisplay script", e);
            }
        }

        /// <summary>
        /// Takes a picture into column of the selected row.
        /// </summary>
        public void setCameraActive(string column)
        {
            BravinixDataRow row = getDataRow();
            if (row == null)
            {
                Logger.error("camera: no row selected");
                return;
            }
            CECamera.CameraForm cameraForm = new CECamera.CameraForm();
            try
            {
                cameraForm.StartCamera();
                string capFilename = cameraForm.CameraCapture.FileName;
                if (!String.IsNullOrEmpty(capFilename))
                {
                    row.setCellData(column, Utils.ReadFullyFile(capFilename), true);
                    File.Delete(capFilename);
                }
            }
            catch (Exception ex)
            {
                Logger.log("grid camera " + ex.Message);
            }
            finally
            {
                cameraForm.Dispose();
            }
        }

        /// <summary>
        /// Shows the grid's sub-form with id formName for the selected row (or a new one).
        /// Returns false when the grid has no such form.
        /// </summary>
        public bool showDetailForm_mapDataBindType(string formName, mapDataBindType databindtype)
        {
            BravinixPanelScreen form;
            if (!detailForms.TryGetValue(formName, out form))
            {
                return false;
            }
            form.showThisScreen(databindtype, getScreenInterface());
            return true;
        }

        public void clear()
        {
            if (mainManager != null)
            {
                mainManager.removeListeners();
            }
            Listeners.removeTableChangeListener(this, getTableName());
            foreach (BravinixPanelScreen form in detailForms.Values)
            {
                form.clear();
            }
            mainManager = null;
            Controls.Clear();
        }
        #endregion

        public string getTableName()
        {
            return mapgrid.table;
        }

        public BravinixDataTable getDataTable()
        {
            return dataTable;
        }

        public mapGrid getMapGrid()
        {
            return mapgrid;
        }

        public HeaderRowManager getHeader()
        {
            return header;
        }

        public AppInstance getAppInstance()
        {
            return appinst;
        }

        public ScreenInterface getScreenInterface()
        {
            return screen;
        }

        public ScreenFieldList getFieldList()
        {
            return screen.getFieldList();
        }
    }
}
