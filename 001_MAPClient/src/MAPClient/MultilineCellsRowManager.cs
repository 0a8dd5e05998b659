/*
 * Manages one data row of a grid as two lists of cells: a top row drawn side by side, and detail
 * cells drawn only for the focus row or in horizontal mode. addCell places each cell and grows the
 * row's width and detail height. paint fills the background and draws the cells and borders. On
 * the first paint after a data change, paint also hands the row triggers to the application.
 * Row-change callbacks push new values into cells found by field name, and Lua scripts reach cell
 * values, colors and selection through the LuaBindable members.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Bravinix.ProjectObjectModel;
using System.Threading;
using LuaInterfaceLite;


/**
This class handles manages one row of a multiline grid.
 * The main grid controls are held in a GridMainManager
 <br>"Focus" is also missexpeled - focus equates to visibility on multiline - highly confusing  
 * 
 */
namespace MAPClient 
{
    public class MultilineCellsRowManager : LuaBindable, RowChangeListenerInterface
    {
        private const int COLUMN_GAP = 2;
        private Bravinix.ProjectObjectModel.mapColorsCType cellsColors;

        /// <summary>
        /// The row width in pixels. It is the sum of the top-row cell widths, raised in horizontal
        /// mode to the right edge of any cell further right.
        /// </summary>
        private int totalColumnWidth = 0;
        /// <summary>
        /// detailHeight is the row height when the row is the focus row or the grid is horizontal;
        /// height applies otherwise. Both come from the constructor, and addCell can enlarge
        /// detailHeight.
        /// </summary>
        private int detailHeight = 15;
        private int height = 15;
        private List<GridCell> topRow;
        private List<GridCell> detailRow;
        int rowindex; 
        private GridCell pkCell = null;

        /// <summary>
        /// Maps a field name to its cell. Only the first cell added for a name is stored, so
        /// lookups and change updates go to that cell.
        /// </summary>
        Dictionary<string, GridCell> fieldHash = new Dictionary<string, GridCell>();
        bool border;
        BravinixDataRow dataRow = null;
        GridMainManager gridrowmanager;
        bool horiz;
        int rowOffset = 0;

        ActionData actionData = null;
        System.Drawing.Point screenPos;


        #region LUA 
        /// <summary>
        /// Shared by all instances and filled on the first getMethods call.
        /// </summary>
        private static List<System.Reflection.MethodInfo> luaMethods = null;
        #endregion
        /// <summary>
        /// Prefers the raw value when it differs from the displayed text; for example, a raw 42
        /// shown as "0042" gives "42". Otherwise it returns the text. It returns null when no
        /// primary-key cell was added.
        /// </summary>
        public string getPKValue() {
            if (pkCell != null) {
                if(pkCell.getRawValue() != null && pkCell.getText() != pkCell.getRawValue().ToString()){
                    return pkCell.getRawValue().ToString();
                } else {
                    return pkCell.getText(); 
                }
            } else {
                return null;
            }
        }

        public int getRowOffset() {
            return rowOffset;
        }

        public void addRowOffset(int offset) {
            rowOffset += offset;
        }

        public System.Drawing.Point getScreenPos() {
            return screenPos;
        }

        public void setScreenPos(System.Drawing.Point pos) {
            screenPos = pos;
        }

        /// <summary>
        /// Off the UI thread, the repaint request is marshalled through Control.Invoke, which waits
        /// until the UI thread has run it.
        /// </summary>
        public void invalidate(Rectangle invalidRec, bool mainThread) {
            
            Control gridControl = gridrowmanager as Control;
            if(!mainThread) {
                gridControl.Invoke(new System.Threading.ThreadStart(delegate {
                                                                    gridControl.Invalidate(invalidRec);
                                    }));
            } else {
                gridControl.Invalidate(invalidRec);
            }
        }

        public BravinixDataRow getSDR() {
            return dataRow;
        }
        /// <summary>
        /// True means the row triggers still have to run. paint clears the flag and
        /// RowFieldsChangesComplete sets it again.
        /// </summary>
        private bool runOndisplays = true;
        /// <summary>
        /// A named field updates only its own cell and repaints the grid, and fields with no cell
        /// are ignored. A null field name reloads every cell but leaves the repaint to
        /// RowFieldsChangesComplete.
        /// </summary>
        public void RowFieldChanging(BravinixDataRow row, string fieldChanged, RowChangeListeners.ListenTypes type) {
            if(fieldChanged != null) {
                string strLookup = fieldChanged as string;
                GridCell cell;
                fieldHash.TryGetValue(strLookup, out cell);
                if(cell != null) {
                    cell.setValue(row);
                    (gridrowmanager.getGrid() as Control).Invalidate();
                }
            } else {
                foreach(string key in fieldHash.Keys) {
                    GridCell cell = fieldHash[key];
                    cell.setValue(row);
                }
            }
        }

        public void RowFieldsChangesComplete(BravinixDataRow row) {
            runOndisplays = true;
            (gridrowmanager.getGrid() as Control).Invalidate();
        }
        public List<GridCell> getTopRowOfCells()
        {
            return topRow;
        }

        public GridCell PkCell {
            get { return pkCell; }
            set { this.pkCell = value; }
        }

        public MultilineCellsRowManager(int rowindex, GridMainManager gridrowmanager, Bravinix.ProjectObjectModel.mapColorsCType cellsColors,BravinixDataRow row, bool horiz, int detailHeight, int rowheight)
        {
            this.cellsColors = cellsColors.clone();
            this.dataRow = row;
            topRow = new List<GridCell>();
            detailRow = new List<GridCell>();
            this.rowindex = rowindex;
            this.gridrowmanager = gridrowmanager;
            this.detailHeight = detailHeight;
            this.height = rowheight;
            this.horiz = horiz;
        }

        /// <summary>
        /// Cells whose column has ypos 0 get an empty label; others take the column's data label,
        /// or an empty one if that is null. A column's own font and colors override the grid font
        /// and the row colors.
        /// </summary>
        public GridCell makeGridCell(Font gridFont, ColumnDef coldef, Bravinix.ProjectObjectModel.mapGrid mapgrid, BravinixDataRow row, bool expanded, int cellheight)
        {
            String label = "";
            if (coldef.mapColumn.ypos_int != 0)
            {
                label = coldef.getDataLabel();
            }
            if (label == null)
            {
                label = "";
        }
            
            GridCell gridCell = new GridCell(row, coldef, label, cellheight, this, expanded, (coldef.getCellFont() != null ? coldef.getCellFont() : gridFont), horiz);
            if (coldef.getCellColors() != null)
            {
                gridCell.setColors(coldef.getCellColors());
            }
            else
            {
                gridCell.setColors(cellsColors);
            }
            return gridCell;
        }

        /// <summary>
        /// The focus row reports detailHeight, so focusing a row changes its layout height. Other
        /// rows report the collapsed height.
        /// </summary>
        public int getHeight()
        {
            if (isRowFocus())
            {
                return detailHeight;
            }
            return height;
        }

        /**
         * gets the height of the non detailed part of the grid
         */
        public int getNonDetailHeight()
        {
            return height;
        }

        public int getDetailHeight()
        {
            return detailHeight;
        }

        public int getWidth()
        {
            return totalColumnWidth;
        }

        public bool getBorder()
        {
            return this.border;
        }

        public void setBorder(bool border)
        {
            this.border = border;
        }

        public void setDetailHeight(int height)
        {
            detailHeight = height;
        }

        /// <summary>
        /// With ypos 0 the cell joins the top row. Its width is added to the row width, and any
        /// excess of cell height over text height is added to detailHeight; for example, a cell 30
        /// high with text 18 high adds 12. Any other ypos makes it a detail cell, and detailHeight
        /// grows to reach that cell's bottom; for example, ypos 40 with height 20 needs at least
        /// 60.
        /// </summary>
        public void addCell(GridCell cell, int ypos, bool ispk)
        {
            if (!fieldHash.ContainsKey(cell.getFieldName()))
            {
                fieldHash.Add(cell.getFieldName(), cell);
            }
            if (ypos == 0)
            {
                topRow.Add(cell);
                totalColumnWidth += cell.getWidth();
                if (cell.getCellHeight() > cell.getTextHeight())
                {
                    detailHeight += (cell.getCellHeight() - cell.getTextHeight());
                }
            }
            else
            {
                detailRow.Add(cell);
                if (horiz)
                {
                    int newTotalWidth = cell.getXPos() + cell.getWidth();
                    if (newTotalWidth > totalColumnWidth)
                    {
                        totalColumnWidth = newTotalWidth;
                    }
                }
                if (detailHeight < ypos + cell.getCellHeight())
                {
                    detailHeight = ypos + cell.getCellHeight();
                }
            }
            // In horizontal mode the width follows the rightmost cell edge: a cell at x 300 that
            // is 80 wide raises the width to 380. This check also covers top-row cells.
            if ((horiz) && (totalColumnWidth < (cell.getXPos() + cell.getWidth())))
            {
                totalColumnWidth = cell.getXPos() + cell.getWidth();
            }
            // A later primary-key cell replaces an earlier one.
            if (ispk)
            {
                pkCell = cell;
            }
        }

        /// <summary>
        /// x and y are the row's origin in the graphics. Each cell paints at its own position
        /// offset by that origin.
        /// </summary>
        public void paint(Graphics graphics, int x, int y)
        {
            try
            {
                // The flag is cleared before the trigger work is handed to the app's InvokeLater,
                // so the triggers are queued once per data change, not on every repaint.
                if (runOndisplays && dataRow != null)
                {
                    runOndisplays = false;
                    MapApp app = MapApp.getApp();
                    app.InvokeLater(new Action(delegate
                    {
                        BravinixGrid grid = this.gridrowmanager.getGrid();
                        // ActionData is built on the first trigger run and reused on later runs.
                        if (actionData == null)
                        {
                            actionData = new ActionData(grid, this.dataRow, grid.getAppInstance(), grid.getFieldList(), grid.getScreenInterface());
                        }
                        Bravinix.ProjectObjectModel.mapFieldAction[] actions = grid.getMapGrid().rowactions;

                        BravinixTrigger.runGridRowTriggers(this.dataRow, this, actions, actionData);
                    }));

                }
                // Detail cells are drawn only for the focus row or in horizontal mode.
                bool horizDisplay = isRowFocus() || horiz;
                Brush backgroundBrush;
                // FocusColor fills the row only while it is the focus row and the grid control has
                // input focus. In every other case the row is filled with BackColor.
                if(isRowFocus() && gridFocussed()) {
                    backgroundBrush = new SolidBrush(mapColorConvert.mapColorToColor(cellsColors.FocusColor));
                } else {
                    backgroundBrush = new SolidBrush(mapColorConvert.mapColorToColor(cellsColors.BackColor));
                }
                // The background uses detailHeight when the row is the focus row and has detail
                // cells, or in horizontal mode; otherwise it uses height. A focused row with no
                // detail cells therefore keeps the short fill.
                graphics.FillRectangle(backgroundBrush, x, y, totalColumnWidth, ((isRowFocus() && detailRow.Count > 0) || horiz ? detailHeight : height));
                if (horizDisplay)
                {
                    for (int i = 0; i < topRow.Count; i++)
                    {
                        GridCell cell = topRow[i];
                        cell.paint(graphics, (cell.getXPos() + x), (cell.getYPos() + y));
                    }
                    for (int i = 0; i < detailRow.Count; i++)
                    {
                        GridCell gridCell = detailRow[i];
                        gridCell.paint(graphics, x + gridCell.getXPos(), y + gridCell.getYPos());
                    }
                    // A focused, non-horizontal row with detail cells gets left, bottom and right
                    // lines around its expanded area. Otherwise a rectangle is drawn only when the
                    // border flag is set.
                    if ((!horiz) && (detailRow.Count > 0))
                    {
                        Pen p = new Pen(mapColorConvert.mapColorToColor(cellsColors.BorderColor));
                        graphics.DrawLine(p, x, y, x, y + detailHeight);
                        graphics.DrawLine(p, x, y + detailHeight - 1, x + totalColumnWidth, y + detailHeight - 1);
                        graphics.DrawLine(p, x + totalColumnWidth - 1, y, x + totalColumnWidth - 1, y + detailHeight - 1);
                    }
                    else if (this.border)
                    {
                        Pen p = new Pen(mapColorConvert.mapColorToColor(cellsColors.BorderColor));
                        Rectangle r = new Rectangle(x, y, totalColumnWidth, (isRowFocus() ? detailHeight : height));
                        graphics.DrawRectangle(p, r);
                    }

                }
                else
                {
                    // Collapsed rows draw only their top-row cells. The first column draws a left
                    // line at x 0 unless its cellborder turns leftborder off; a missing cellborder
                    // counts as on.
                    for (int i = 0; i < topRow.Count; i++)
                    {
                        GridCell gridCell = topRow[i];
                        gridCell.paint(graphics, (gridCell.getXPos() + x), (gridCell.getYPos() + y));
                        if (i == 0)
                        {
                            mapCellBorder cborder = gridCell.getColumDef().mapColumn.cellborder;
                            if (cborder == null || cborder.leftborder)
                            {
                                Pen p = new Pen(mapColorConvert.mapColorToColor(cellsColors.BorderColor));
                                graphics.DrawLine(p, 0, y, 0, (y + height - 1));
                            }
                        }
                    }
                }
                    // Each row gets a bottom line across its width. It is at detailHeight - 1 for
                    // the focus row or in horizontal mode, and at height - 1 otherwise.
                    Pen p1 = new Pen(mapColorConvert.mapColorToColor(cellsColors.BorderColor));
                    graphics.DrawLine(p1, 0, (isRowFocus() || horiz ? y + detailHeight - 1 : y + height - 1), totalColumnWidth, (isRowFocus() || horiz ? y + detailHeight - 1 : y + height - 1));
            }
            catch (Exception e)
            {
                // Painting errors are logged and not rethrown, so the caller's paint continues.
                Logger.error("MultiCellsRowManager.onPaint", e);
            }
        }


        /// <summary>
        /// Updates this row's color set and every cell, then repaints the whole grid control.
        /// </summary>
        public void setForeColor(mapColors color) {
            this.cellsColors.forecolor = color;
            for (int i = 0; i < topRow.Count; i++) {
                GridCell cell = topRow[i];
                cell.setForeColor(color);
            }
            for (int i = 0; i < detailRow.Count; i++) {
                GridCell cell = detailRow[i];
                cell.setForeColor(color);
            }

            (gridrowmanager as Control).Invalidate();
        }

        /// <summary>
        /// Both backcolor and BackColor are set here, and paint reads BackColor for the background
        /// fill.
        /// </summary>
        public void setBackColor(mapColors color) {
            this.cellsColors.backcolor = color;
            this.cellsColors.BackColor = color;
            for (int i = 0; i < topRow.Count; i++) {
                GridCell cell = topRow[i];
                cell.setBackColor(color);
            }
            for (int i = 0; i < detailRow.Count; i++) {
                GridCell cell = detailRow[i];
                cell.setBackColor(color);
            }
            (gridrowmanager as Control).Invalidate();
        }

        public void setFocusColor(mapColors color) {
            this.cellsColors.focuscolor = color;
            for (int i = 0; i < topRow.Count; i++) {
                GridCell cell = topRow[i];
                cell.setFocusColor(color);
            }
            for (int i = 0; i < detailRow.Count; i++) {
                GridCell cell = detailRow[i];
                cell.setFocusColor(color);
            }
            (gridrowmanager as Control).Invalidate();
        }

        public GridCell findCellByName(string name) {
            GridCell mapCell = null;
            if(fieldHash.TryGetValue(name, out mapCell)) {
                return mapCell;
            } else {
                return null;
            }
        }

        public string getDataField() {
            return null;
        }
        
        

        /// <summary>
        /// The row counts as focused when the grid manager's focus row index equals this row's
        /// index. That is the row shown expanded.
        /// </summary>
        public bool isRowFocus() {
            return gridrowmanager.getFocusRowIndex() == rowindex;
        }

        public bool gridFocussed() {
            return (gridrowmanager as Control).Focused;
        }

        #region LUA Support

        /// <summary>
        /// Only getCellValue, setCellValue and select are listed for Lua, and this list is built
        /// once.
        /// </summary>
        public List<System.Reflection.MethodInfo> getMethods() {
            if(luaMethods == null) {
                luaMethods = new List<System.Reflection.MethodInfo>();
                luaMethods.Add(typeof(MultilineCellsRowManager).GetMethod("getCellValue"));
                luaMethods.Add(typeof(MultilineCellsRowManager).GetMethod("setCellValue"));
                luaMethods.Add(typeof(MultilineCellsRowManager).GetMethod("select"));
            }
            return luaMethods;
        }

        /// <summary>
        /// Maps Lua property names to the C# members below. Unknown names return null.
        /// </summary>
        public object getLuaIndexedValue(Lua lua, string name) {
            if(name == "deleted") {
                return delete;
            } else if(name == "visible") {
                return visible;
            } else if(name == "forecolor") {
                return forecolor;
            } else if(name == "backcolor") {
                return backcolor;
            } else if(name == "pkValue") {
                return pkValue;
            } else if(name == "tablerow") {
                return dataRow;
            }
            return null;
        }

        public object getLuaIndexedValue(Lua lua, int index) {
            return null;
        }


        public bool select() {
            // Makes this row the focus row, passing false through to setFocusRow.
            gridrowmanager.setFocusRow(rowindex,false);
            return true;
        }

        /// <summary>
        /// Reads and writes the data row's deleted flag. It throws if there is no data row.
        /// </summary>
        public bool delete {
            get {
                return dataRow.isDeleted();
            }
            set {
                dataRow.setDeleted(value);
            }
        }
        
        /// <summary>
        /// Byte arrays are wrapped in a LuaBindableObject before going to Lua; other values pass
        /// through unchanged. An unknown key throws LuaBridgeException.
        /// </summary>
        public Object getCellValue(String key) {
            GridCell mapCell = findCellByName(key);
            if(mapCell == null) {
                throw new LuaBridgeException("key not found " + key);
            }
            if(mapCell.getValue() is byte[]) {
                return new LuaInterfaceLite.LuaBindableObject(mapCell.getValue());
            }
            return mapCell.getValue();
        }

        /// <summary>
        /// The string is written into the data row first, and the cell is then reloaded from the
        /// row, so the cell shows what the row holds.
        /// </summary>
        public void setCellValue(String key, String val) {
            GridCell mapCell = findCellByName(key);
            if(mapCell == null) {
                throw new LuaBridgeException("key not found " + key);
            }
            dataRow.setCellData(key, val, false);
            mapCell.setValue(dataRow);
        }

        /// <summary>
        /// Lua sets colors as ARGB integers, which are converted through Color.FromArgb. The getter
        /// returns 0 whatever the color is.
        /// </summary>
        public int forecolor {
            get {
                return 0;
            }
            set {
                setForeColor(mapColorConvert.colorToMapColor(Color.FromArgb(value)));
            }
        }

        public int backcolor {
            get {
                return 0;
            }
            set {
                setBackColor(mapColorConvert.colorToMapColor(Color.FromArgb(value)));
            }
        }

        public bool visible {
            get {
                return true;
            }
            set {
                
            }
        }

        public string pkValue {
            get {
                return getPKValue();
            }
        }
        #endregion

        
        /// <summary>
        /// Removes this manager from the row-change listeners for its table and primary key. With
        /// no data row, there is nothing to remove.
        /// </summary>
        public void unListen()
        {
            if (this.dataRow != null) 
            {
                Listeners.removeRowChangeListener(dataRow.getTablename(), dataRow.getPKValue(), this);
            }
        }
    }
}
