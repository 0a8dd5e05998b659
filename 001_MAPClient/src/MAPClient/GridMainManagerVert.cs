/*
 * Shows a list of multiline row managers stacked vertically, paints only the rows in view, turns
 * clicks and drags into row focus changes and horizontal scrolling, and tracks one focused row.
 * Rows arrive through add, which fixes the row pitch from the first row and indexes rows by PK
 * value. OnPaint stores each visible row's paint position, and getRowFromXY uses those positions
 * to map mouse points to row indices. Focus changes go through setFocusRow and rowChanged, which
 * scroll cellContainer, report the new PK to the owning grid and run its focus actions. doScroll
 * moves cellContainer and the grid header together.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class GridMainManagerVert : UserControl, GridMainManager
    {
        /// <summary>
        /// Horizontal step, in pixels after FontUtilities scaling, that one doScroll call moves;
        /// near either edge a shorter step is used so the view stops exactly at the edge.
        /// </summary>
        private static int maxScrollSize = FontUtilities.resizeWidth_X(10);

        /// <summary>
        /// Rows in display order; an index into this list is the row index used by focus,
        /// hit-testing and painting.
        /// </summary>
        List<MultilineCellsRowManager> rows = new List<MultilineCellsRowManager>();
        int maxRows;
        /// <summary>
        /// Stays -1 until the first add, then holds the first row's non-detail height, used as a
        /// fixed pitch to work out which rows are in view.
        /// </summary>
        int rowHeight = -1;
        /// <summary>
        /// Extra height allowed below a focused row when setFocusRow decides whether to scroll
        /// down.
        /// </summary>
        int detailHeight;
        int maxGridWidth;
        /// <summary>
        /// Grid width minus the primary screen's working width; when the grid is no wider than the
        /// screen this is zero or negative and doScroll never scrolls right.
        /// </summary>
        int maxScrollRight;

        /// <summary>
        /// Index of the focused row, or -1 for none; the focus getters treat -1 as no focus.
        /// </summary>
        int curfocusRow = -1;
        public mapColorsCType colors=new mapColorsCType();
        private GridCellContainer cellContainer;
        /// <summary>
        /// PK value to row manager, filled by add alongside rows so getGridRow(String) can find a
        /// row without scanning.
        /// </summary>
        Dictionary<String, MultilineCellsRowManager> rowHash = new Dictionary<string, MultilineCellsRowManager>();

        WeakReference wrGrid;
        /// <summary>
        /// The owning grid is held weakly so this control does not keep it alive; getGrid returns
        /// its Target, which is null once the grid has been collected.
        /// </summary>
        WeakReference wrfGrid;

        /// <summary>
        /// Press and latest move points, used by OnMouseUp and OnClick to tell a tap from a drag
        /// with a 20-pixel threshold on each axis.
        /// </summary>
        Point mouseDownPos;
        Point lastMouseMovePos;

        public GridMainManagerVert(BravinixGrid grid,int _maxRows, System.Drawing.Font gridFont, int detailHeight, int maxGridWidth, int rowHeight)
            : base() 
        {
            this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            this.detailHeight = detailHeight;
            this.maxGridWidth = maxGridWidth;
            this.maxScrollRight = maxGridWidth - System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            this.maxRows = _maxRows;

            this.BackColor = mapColorConvert.mapColorToColor(grid.cellsColors.BackColor);
            // The scrollable container whose AutoScrollPosition decides which rows are painted and
            // hit-tested.
            this.cellContainer = new GridCellContainer(this);

            this.TabStop = false;
            this.ContextMenu = new ContextMenu();
            // Popup events of this control's context menu are handled by the grid.
            this.ContextMenu.Popup += new EventHandler(grid.contextmenu_Popup);
            this.wrfGrid=new WeakReference(grid);
        }


        public BravinixGrid getGrid()
        {
            return (BravinixGrid)wrfGrid.Target;
        }

        public ScrollableControl getContainer()
        {
            return this.cellContainer;
        }


        #region event handling
        /// <summary>
        /// Only left-button presses start a gesture; capturing the mouse keeps move and release
        /// events coming here even when the pointer leaves the control, so the drag distance in
        /// OnMouseUp is complete.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                lastMouseMovePos = new Point(e.X, e.Y);
                mouseDownPos = new Point(e.X, e.Y);
                this.Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            lastMouseMovePos = new Point(e.X, e.Y);
        }

        /// <summary>
        /// A release more than 20 pixels from the press on either axis counts as a drag: the
        /// content scrolls opposite the horizontal motion and focus moves by the row distance to
        /// the row under the release point. Example: press at (300,50), release at (200,55) gives
        /// dx -100, so doScroll(100, ...) steps right.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.Capture = false;
            int dx=e.X-mouseDownPos.X;
            int dy=e.Y-mouseDownPos.Y;

            if (Math.Abs(dx) > 20 || Math.Abs(dy) > 20)
            {
                int targetRow=getRowFromXY(e.X,e.Y);

                doScroll(-dx, targetRow - curfocusRow);

            }

        }

        #region focus control
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }
        #endregion

        /// <summary>
        /// The click acts on the row under the press point, not the release point.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // WinForms reports AutoScrollPosition as negative offsets but takes positive ones when
            // set, so setting the absolute values re-applies the current position rather than
            // moving it.
            Point p=this.cellContainer.AutoScrollPosition;
            this.cellContainer.AutoScrollPosition=new Point(Math.Abs(p.X),Math.Abs(p.Y));

            BravinixGrid grid = getGrid();

            // Any focused header cell is cleared before row focus is handled.
            grid.getHeader().focusHeaderCell = null;
            int row = getRowFromXY(mouseDownPos.X, mouseDownPos.Y);
            if (row == -1)
            {
                return;
            }


            int dx = lastMouseMovePos.X - mouseDownPos.X;
            int dy = lastMouseMovePos.Y - mouseDownPos.Y;



            // A tap with under 20 pixels of movement on the row that already has focus goes to the
            // grid's navigationClick instead of refocusing.
            if (curfocusRow == row && Math.Abs(dx) < 20 && Math.Abs(dy) < 20)
            {

                grid.navigationClick(null, null);
                return;
            }





            if (row != curfocusRow)
            {
                this.rowChanged(row);
            }

            this.Focus();
            this.Invalidate();
        }

        /// <summary>
        /// Returns the index of the row at the given position, or -1.
        /// A partial row is added to the number of visible rows for scrolling.
        /// </summary>
        private int getRowFromXY(int x, int y)
        {
            // Example: a scroll Y of -45 with rowHeight 20 gives firstrow 2; a container height of
            // 110 gives 110/20+1 = 6 candidates, rows 2 to 7. Each is compared against the
            // position OnPaint last stored, so hit-testing follows the most recent paint.
            Point p = this.cellContainer.AutoScrollPosition;
            int firstrow = Math.Abs(p.Y) / this.rowHeight;

            int numvisiblerows = this.cellContainer.Height / this.rowHeight+1;
            if (rows.Count < numvisiblerows)
            {
                numvisiblerows = rows.Count;
            }
            
            for (int i = firstrow; i < firstrow + numvisiblerows && i < rows.Count; i++)
            {
                MultilineCellsRowManager rowmgr =rows[i];
                int height=rowmgr.getHeight();
                int screenpos=rowmgr.getScreenPos().Y;

                if (y >= screenpos && y < screenpos + height)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region scrolling
        /// <summary>
        /// Returns false without scrolling while the grid header has focus; otherwise returns true
        /// if the grid scrolled, or if the scroll attempt left the header with focus.
        /// </summary>
        protected bool navigationMovement(int dx, int dy, int status, int time)
        {
            BravinixGrid grid = getGrid();
            if (grid.gridHeaderHasFocus())
            {
                return false;
            }
            if (!grid.doScroll(dx, dy) && !grid.gridHeaderHasFocus())
            {
                return false;
            }
            return true;
        }
        #endregion

        #region get/set gridrow/row
        #region add to grid
        /// <summary>
        /// Rows must be added in display order with unique PK values: Dictionary.Add throws
        /// ArgumentException on a duplicate key, after the row has already been appended to rows.
        /// </summary>
        public void add(MultilineCellsRowManager field)
        {
            this.rows.Add(field);
            if (this.rowHeight == -1)
            {
                this.rowHeight = field.getNonDetailHeight();
            }
            this.rowHash.Add(field.getPKValue(), field);
        }
        #endregion

        #region current focus row get/set
        # region get
        public String getFocusRowPKValue()
        {
            if (curfocusRow > -1 && curfocusRow < rows.Count)
            {
                MultilineCellsRowManager rowmgr = (MultilineCellsRowManager)rows[curfocusRow];

                return rowmgr.getPKValue();
            }
            return null;
        }

        public int getFocusRowIndex()
        {
            return this.curfocusRow;
        }

        /// <summary>
        /// Scans all rows and compares the data row's PK with string equality, skipping rows
        /// without a data row; if several rows match, each is focused in turn and the last one
        /// keeps focus.
        /// </summary>
        public void setFocusRow(String pkValue)
        {
            for (int i = 0; i < this.rows.Count; i++)
            {
                MultilineCellsRowManager grMgr = (MultilineCellsRowManager)this.rows[i];
                if (grMgr.getSDR() != null && grMgr.getSDR().getPKValue() == pkValue)
                {
                    this.setFocusRow(i, true);
                }
            }
        }

        public MultilineCellsRowManager getFocusRowManager()
        {
            if (curfocusRow < 0)
            {
                return null;
            }

            return (MultilineCellsRowManager)this.rows[curfocusRow];
        }

        /// <summary>
        /// Replaces the row list and PK map and clears focus; rowHeight keeps the value measured
        /// from the first row ever added.
        /// </summary>
        public void reset()
        {
            rows=new List<MultilineCellsRowManager>();
            rowHash = new Dictionary<string, MultilineCellsRowManager>();
            curfocusRow=-1;
        }
        #endregion
        #region set
        public BravinixDataRow getFocusRow()
        {
            if (curfocusRow > -1 && curfocusRow < rows.Count)
            {
                MultilineCellsRowManager rowmgr = (MultilineCellsRowManager)rows[curfocusRow];

                return rowmgr.getSDR();
            }
            return null;
        }
        #endregion

        #region set
        /// <summary>
        /// Ignores targets below -1, above rows.Count, or equal to the current focus. For a real
        /// row it scrolls by at most one row height: down when the row's top plus detailHeight
        /// passes the bottom of the view, up when its top is above the view. Example: rowHeight 20,
        /// detailHeight 60, view height 200, scroll 0, target 8: 160+60-200 = 20 &gt; 0, so the
        /// view moves to 20.
        /// </summary>
        public void setFocusRow(int targetRow, bool down)
        {
            if (targetRow < -1 || targetRow > rows.Count || targetRow == curfocusRow)
            {
                return;
            }

            if (targetRow >= 0 && this.rows.Count > 0)
            {
                MultilineCellsRowManager rowmgr = (MultilineCellsRowManager)rows[targetRow];

                int rowHeight = rowmgr.getHeight();
                Point p = this.cellContainer.AutoScrollPosition;
                if (targetRow*rowHeight + detailHeight - this.cellContainer.Height > Math.Abs(p.Y))
                {
                    this.cellContainer.AutoScrollPosition = new Point(Math.Abs(p.X), Math.Abs(p.Y) + rowHeight);
                }
                else
                    if (targetRow*rowHeight < Math.Abs(p.Y))
                    {
                        this.cellContainer.AutoScrollPosition = new Point(Math.Abs(p.X), Math.Abs(p.Y) - rowHeight);
                    }

            }



            // A target of -1 also passes this check, which clears focus and reports a null PK to
            // the grid.
            if (targetRow < rows.Count && curfocusRow!= targetRow)
            {
                this.rowChanged(targetRow);
            }

            this.Invalidate();
        }

        /// <summary>
        /// The index is stored first so that getFocusRowPKValue and getFocusRow in the following
        /// calls see the new row.
        /// </summary>
        private void rowChanged(int row)
        {
            curfocusRow = row;

            this.getGrid().setLastFocusRowPk(getFocusRowPKValue());
            execOnFocusActions();
                
        }

        /// <summary>
        /// Runs the grid's focus actions against the newly focused row; a failing trigger is logged
        /// and swallowed, so the focus change still stands.
        /// </summary>
        private void execOnFocusActions()
        {
            mapFieldAction[] focusactions = this.getGrid().getMapGrid().focusactions;

            if (focusactions != null)
            {

                BravinixDataRow dataRow = this.getFocusRow();
                if (dataRow != null)
                {
                    ActionData ad = new ActionData(this.getGrid(), dataRow,
                                                   this.getGrid().getAppInstance(),
                                                   this.getGrid().getScreenInterface().getFieldList(),
                this.getGrid().getScreenInterface());
                    try
                    {
                        // The row manager is looked up by PK through getGridRow(String).
                        BravinixTrigger.runGridRowTriggers(dataRow, this.getGridRow(dataRow.getPKValue()), focusactions, ad);
                    }
                    catch (Exception e)
                    {
                        Logger.error("runOnFocusAction failed:" + e);
                    }
                }
            }
        }
        #endregion
        #endregion
        #endregion
        /// <summary>
        /// Horizontal movement is tried first when |dy| is under 2; only when the view is already
        /// at that edge does the call fall through to vertical focus movement. Example: a scroll X
        /// of 4 with a step of 10 moving left uses 4 and lands at 0, and the header is moved to the
        /// same X so its columns stay aligned.
        /// </summary>
        public bool doScroll(int dx, int dy)
        {
            int targetRow=this.curfocusRow+dy;
            if (dx < 0 && Math.Abs(dy) < 2)
            {
                Point p = this.cellContainer.AutoScrollPosition;
                int curX = Math.Abs(p.X);
                if (curX > 0)
                {
                    int dxVal = maxScrollSize;
                    if (curX < maxScrollSize)
                    {
                        dxVal = curX;
                    }
                    this.cellContainer.AutoScrollPosition =
                        new Point(curX - dxVal, Math.Abs(p.Y));
                    getGrid().getHeader().setDisplayedXPos(curX - dxVal);
                    return true;
                }

            }
            else if (dx > 0 && Math.Abs(dy) < 2)
            {
                Point p = this.cellContainer.AutoScrollPosition;
                int curX = Math.Abs(p.X);
                if (curX < maxScrollRight)
                {
                    int dxVal = maxScrollSize;
                    if (curX + dxVal > maxScrollRight)
                    {
                        dxVal = maxScrollRight - curX;
                    }
                    this.cellContainer.AutoScrollPosition =
                        new Point(curX + dxVal, Math.Abs(p.Y));
                    getGrid().getHeader().setDisplayedXPos(curX + dxVal);
                    return true;
                }
            }
            // dy of 0 lands in the else branch: setFocusRow with the current index returns at
            // once, and the result is true unless focus is -1.
            if (dy > 0)
            {
                // A false result tells the caller no row movement happened; moving above the first
                // row also clears focus.
                if (targetRow > rows.Count - 1)
                {
                    return false;
                }
                this.setFocusRow(targetRow,true);
                return true;
            }
            else
            {
                if (targetRow < 0)
                {
                    this.setFocusRow(-1,false);
                    return false;
                }
                this.setFocusRow(targetRow,false);

                return true;
            }
        }

        public void setColors(mapColorsCType color)
        {
            this.colors = color;
        }


        /// <summary>
        /// Paints only the rows in view, starting at y = firstrow*rowHeight and stacking each row's
        /// own height, and stores each row's paint position for getRowFromXY.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            try
            {
                Point p = this.cellContainer.AutoScrollPosition;
                int firstrow = Math.Abs(p.Y) / this.rowHeight;

                int numvisiblerows = this.cellContainer.Height / this.rowHeight+1;
                if (rows.Count < numvisiblerows)
                {
                    numvisiblerows = rows.Count;
                }

                int y = firstrow * this.rowHeight;
                for (int i = firstrow; i < firstrow + numvisiblerows && i < rows.Count; i++)
                {
                    MultilineCellsRowManager rowManager =this.rows[i];
                    int rowHeight = rowManager.getHeight();
                    rowManager.paint(g, 0, y);
                    rowManager.setScreenPos(new Point(0, y));
                    y += rowHeight;
                }
            }
            catch (Exception ex)
            {
            }
        }



        /// <summary>
        /// Runs the grid's table-level field actions with no data row.
        /// </summary>
        public void runTableChangeTriggers(MultilineCellsRowManager rowmgr)
        {
            BravinixGrid grid=getGrid();
            ActionData ad=new ActionData(grid,null,grid.getAppInstance(),grid.getScreenInterface().getFieldList(),
                grid.getScreenInterface());

            BravinixTrigger.executeFieldActions(grid.getMapGrid().fieldactions,null,ad,false);
        }

        public int getHeight()
        {
            return this.Height;
        }

        public int getNumRows()
        {
            return rows.Count;
        }

        #region is at end checks
        /// <summary>
        /// With no focus (-1), hasNextRow is true whenever rows exist and hasPrevRow is false.
        /// </summary>
        public bool hasNextRow()
        {
            return this.curfocusRow < rows.Count - 1;
        }

        public bool hasPrevRow()
        {
            return this.curfocusRow > 0;
        }
        #endregion

        #region advance + setfocus support
        /// <summary>
        /// Moves focus one row down unless it is already on the last row, then returns the focused
        /// row's PK; on the last row the same PK is returned again.
        /// </summary>
        public String moveNextRow()
        {
            if (this.curfocusRow < rows.Count - 1)
            {
                this.setFocusRow(this.curfocusRow + 1, false);
            }

            MultilineCellsRowManager rowmgr = (MultilineCellsRowManager)this.rows[curfocusRow];
            return rowmgr.getPKValue();
        }

        public String movePrevRow()
        {
            if (this.curfocusRow > 0)
            {
                this.setFocusRow(this.curfocusRow - 1, true);
            }
            MultilineCellsRowManager rowmgr = (MultilineCellsRowManager)this.rows[curfocusRow];
            return rowmgr.getPKValue();
        }
        #endregion

        #region row access/count
        /// <summary>
        /// An index outside the list gives null.
        /// </summary>
        public MultilineCellsRowManager getGridRow(Int32 index)
        {
            if (index < 0 || index >= rows.Count)
            {
                return null;
            }
            MultilineCellsRowManager gridrow =
            (MultilineCellsRowManager)this.rows[index];
            return gridrow;
        }

        /// <summary>
        /// When both collections exist, the lookup goes straight to rowHash; otherwise rowHash is
        /// rebuilt from rows during the search, and a later row overwrites an earlier one with the
        /// same PK.
        /// </summary>
        public MultilineCellsRowManager getGridRow(String pkvalue)
        {
            if (this.rows != null && this.rowHash != null)
            {
                return (MultilineCellsRowManager)this.rowHash[pkvalue];
            }
            this.rowHash = new Dictionary<string, MultilineCellsRowManager>();
            MultilineCellsRowManager at = null;

            for (int i = 0; i < this.rows.Count; i++)
            {
                MultilineCellsRowManager row = (MultilineCellsRowManager)this.rows[i];
                String pk = row.getPKValue();
                this.rowHash[pk] = row;
                if (pk == pkvalue)
                {
                    at = row;
                }
            }
            return at;
        }
        public Int32 getRowCount()
        {
            return this.rows.Count;
        }

        #endregion


        /// <summary>
        /// Calls unListen on each row manager.
        /// </summary>
        public void removeListeners()
        {
            for (int i = 0; i < rows.Count; i++)
            {
                MultilineCellsRowManager rowmgr =rows[i];
                rowmgr.unListen();
            }
        }



    }
}
