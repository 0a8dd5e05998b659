/*
 * Shows a grid's records as fixed-size tiles inside a GridCellContainer, numRecordsPerRow to a
 * visual row, and tracks which record has focus. Records arrive through add, which grows the
 * control's height. OnPaint draws the tiles near the scroll position and stores each one's
 * position, which getRowFromXY later uses to turn a mouse point into a record index. Clicks, drags
 * and doScroll all end in setFocusRow or rowChanged. These update curfocusRow, report the focused
 * key to the owning BravinixGrid and run its focus triggers. reset clears the records, the focus
 * and the key lookup that getGridRow builds lazily.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    class GridMainManagerHoriz : UserControl,GridMainManager
    {
        Font cellfont;
        /// <summary>
        /// Records in display order. Index i sits at visual row i / numRecordsPerRow and column i %
        /// numRecordsPerRow, so record 7 with 5 per row is at row 1, column 2.
        /// </summary>
        List<MultilineCellsRowManager> rows = new List<MultilineCellsRowManager>();
        /// <summary>
        /// Key-to-record cache for getGridRow; null means it has to be rebuilt from rows.
        /// </summary>
        Dictionary<String, MultilineCellsRowManager> rowHash;

        private int m_maxRows = 0;
        /// <summary>
        /// Records per visual row. The constructor replaces it with the grid's horizspan_int, and
        /// every index-to-row conversion divides by it.
        /// </summary>
        private int numRecordsPerRow = 5;

        int firstDisplayedRecord_X = 0;
        int firstDisplayedRecord_Y = 0;
        int displayedXPos = 0;
        int displayedYPos = 0;
        int maxGridWidth;
        int rowWidth;
        int rowHeight;

        /// <summary>
        /// Index into rows of the focused record, or -1 when nothing has focus.
        /// </summary>
        int curfocusRow = -1;
        Color backcolor = Color.White;
        
        GridCellContainer cellContainer;

        /// <summary>
        /// Holds the grid through a WeakReference so this control does not keep it alive; getGrid
        /// returns null once the grid has been collected.
        /// </summary>
        WeakReference wrGrid;

        /// <summary>
        /// Point of the last left press. It is compared with lastMouseMovePos or the release point
        /// to tell a tap from a drag.
        /// </summary>
        Point mouseDownPos;
        bool mouseCaptured;

        Point lastMouseMovePos;
        int height = 300;
        public GridMainManagerHoriz(BravinixGrid grid,int _maxRows,Font gridFont,int detailHeight,int maxGridWidth,int rowWidth)
        {
            this.rowWidth = rowWidth;
            // Copies the grid font's name and size but forces the regular style.
            this.cellfont = new Font(gridFont.Name, gridFont.Size, FontStyle.Regular);
            
            // Starts as wide as the primary screen's working area.
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
            this.rowHeight = detailHeight;
            
            this.maxGridWidth = maxGridWidth;
            
            // Set before anything divides by numRecordsPerRow, so the grid definition's value
            // decides the whole layout.
            numRecordsPerRow = grid.getMapGrid().horizspan_int;
            
            this.m_maxRows = _maxRows;
            
            this.cellContainer = new GridCellContainer(this);


            // A fresh context menu whose Popup event goes to the grid's contextmenu_Popup handler.
            ContextMenu = new ContextMenu();
            ContextMenu.Popup += new EventHandler(grid.contextmenu_Popup);

            wrGrid = new WeakReference(grid);
            
            // Height begins at zero and grows with each record passed to add.
            Height = 0;
        }

        public BravinixGrid getGrid() {
            return (BravinixGrid)wrGrid.Target;
        }

        public ScrollableControl getContainer()
        {
            return cellContainer;
        }
        public new int Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        /// <summary>
        /// Returns false when the grid header has focus or when the grid's doScroll refuses the
        /// move; true means the grid handled it.
        /// </summary>
        protected bool navigationMovement(int dx, int dy, int status, int time)
        {
            BravinixGrid grid = getGrid();

            if (grid.gridHeaderHasFocus()) {
                return false;
            }

            if (!grid.doScroll(dx, dy) && !grid.gridHeaderHasFocus()) {
                return false;
            }

            return true;
        }
    

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // AutoScrollPosition reads back as negative offsets but is set with positive ones.
            // Writing the absolute values after Focus puts the container back where it was, in
            // case focusing scrolled it.
            Point scrollposition = this.cellContainer.AutoScrollPosition;
            
            this.Focus();
            
            this.cellContainer.AutoScrollPosition = new Point(Math.Abs(scrollposition.X), Math.Abs(scrollposition.Y));

            int row =getRowFromXY(this.mouseDownPos.X,this.mouseDownPos.Y);
            
            if (row == -1) {
                return;
            }

            // A tap on the already focused record, moving under 20 pixels on each axis, counts as
            // activation and goes to the grid's navigationClick. Any other click moves focus to
            // the record under the press.
            int dx = lastMouseMovePos.X - mouseDownPos.X;
            int dy = lastMouseMovePos.Y - mouseDownPos.Y;

            if (curfocusRow == row && Math.Abs(dx) < 20 && Math.Abs(dy) < 20)
            {
               
                this.Capture = false;
                getGrid().navigationClick(null, null);
            }
            else {
                rowChanged(row);
                this.Invalidate();
            }
        }


        /// <summary>
        /// Hit-tests only tiles in the visible rows, using the screen positions OnPaint recorded.
        /// Returns the record index, or -1 when the point is over no tile.
        /// </summary>
        public int getRowFromXY(int rx,int ry){
            int firstCol;
            int maxCol;
            int firstRow;

            this.rowInformation(out firstCol, out maxCol, out firstRow);
            
            Point scrollposition = this.cellContainer.AutoScrollPosition;
            
            Point point = new Point(rx,ry);

            // maxCol receives the visible row count from rowInformation, so r covers that many
            // rows starting at firstRow.
            for (int r = firstRow; r < firstRow + maxCol; r++)
            {
                for (int c = firstCol; c < firstCol + numRecordsPerRow; c++) {

                    if (r * numRecordsPerRow + c >= rows.Count) {
                        break;
                    }

                    MultilineCellsRowManager cr = ((MultilineCellsRowManager)rows[r * numRecordsPerRow + c]);
                    
                    
                    Rectangle rect;

                    Point screenPos = cr.getScreenPos();
                
                    // The tile's extent is rowWidth by rowHeight, starting at its recorded screen
                    // position.
                    rect = new Rectangle(screenPos.X,cr.getScreenPos().Y, rowWidth, this.rowHeight);
                
                    if (rect.Contains(new Point(rx, ry)))
                    {
                        return (r * numRecordsPerRow + c);
                    }
                }
            }
            return -1;

        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
          
            this.mouseCaptured = false;

            
            base.OnMouseDown(e);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {   
                this.lastMouseMovePos = new Point(e.X, e.Y);
                this.mouseDownPos = new Point(e.X, e.Y);


                // Capturing the mouse keeps move and release events coming here even if the
                // pointer leaves the control, so OnMouseUp can measure the whole drag.
                this.Capture = true;
                this.mouseCaptured = true;

            }

        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.lastMouseMovePos = new Point(e.X, e.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.mouseCaptured)
            {
                this.Capture = false;
                this.mouseCaptured = false;

                Point scrollposition = this.cellContainer.AutoScrollPosition;
                
                int dx = e.X - this.mouseDownPos.X;
                int dy = e.Y - this.mouseDownPos.Y;

                // Only movement beyond 20 pixels on an axis counts as a drag; smaller movements
                // are left to OnClick.
                if (Math.Abs(dx) > 20 || Math.Abs(dy) > 20)
                {
                    int row = this.getRowFromXY(e.X, e.Y);
                    // Horizontal drag becomes whole records against the drag direction. Vertical
                    // drag becomes the visual-row difference between the record under the release
                    // point and the focused one. With rowWidth 100, a 250-pixel drag to the left
                    // gives dx -250, which means 2 records forward. A release over no tile gives
                    // row -1; integer division makes that visual row 0 when more than one record
                    // fits per row.
                    this.doScroll(-dx / this.rowWidth, row / this.numRecordsPerRow - this.curfocusRow / this.numRecordsPerRow);
                }               
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(EventArgs e)
        {
            
            base.OnLostFocus(e);
            this.Invalidate();
        }


        public void add(MultilineCellsRowManager field)
        {
            rows.Add(field);
            // Height is one rowHeight per started visual row. For example, 12 records at 5 per row
            // with rowHeight 40 give ceil(2.4) = 3 rows, which is 120 pixels.
            this.Height = (int)(this.rowHeight * Math.Ceiling(((double)rows.Count) / ((double)numRecordsPerRow)));
        }
        public string getFocusRowPKValue()
        {
            if (curfocusRow > -1 && curfocusRow < this.rows.Count)
            {
                MultilineCellsRowManager crm = (MultilineCellsRowManager)rows[curfocusRow];
                return crm.getPKValue();
            }
            return null;
        }


        /// <summary>
        /// Direction 1, or any value other than -1, focuses the first record; -1 focuses the last.
        /// </summary>
        protected void onFocus(int direction)
        {
            if (direction == 1)
            {
                setFocusRow(0, true);
            }
            else if (direction == -1)
            {
                setFocusRow(this.rows.Count - 1, false);
            }
            else
            {
                setFocusRow(0, true);
            }
        }
        public int getFocusRowIndex()
        {
           return this.curfocusRow;
        }
        /// <summary>
        /// Compares every record's key with string equality and focuses each match in turn. With
        /// duplicate keys the last match ends up focused, and an unknown key changes nothing.
        /// </summary>
        public void setFocusRow(String pkValue)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                MultilineCellsRowManager crm = (MultilineCellsRowManager)rows[i];
                if (crm.getSDR().getPKValue() == pkValue)
                {
                    setFocusRow(i, true);
                }
            }
        }
        /// <summary>
        /// Returns null when nothing has focus.
        /// </summary>
        public MultilineCellsRowManager getFocusRowManager()
        {
            if (this.curfocusRow < 0)
            {
                return null;
            }
            return (MultilineCellsRowManager)rows[curfocusRow];
        }
        
        public void reset()
        {
            firstDisplayedRecord_X = 0;
            firstDisplayedRecord_Y = 0;

            rows = new List<MultilineCellsRowManager>();
            rowHash = null;
            curfocusRow = -1;
        }
        public BravinixDataRow getFocusRow()
        {
            if (curfocusRow > -1 &&  curfocusRow < this.rows.Count)
            {
                MultilineCellsRowManager crm = (MultilineCellsRowManager)rows[curfocusRow];
                return crm.getSDR();
            }
            return null;
        }

        public virtual void setFocusRow(int targetRow,bool down)
        {

            if (targetRow >= rows.Count)
            {
                targetRow = rows.Count - 1;
            }
            // When m_maxRows is 0, the visible row count comes from the container height; for
            // example, 200 / 40 gives 5 rows.
            int maxRows = m_maxRows;
            if (maxRows == 0)
            {
                maxRows = this.getContainer().Height / rowHeight;
            }


            // With no focus yet, the first displayed record goes back to the top left whichever
            // direction is given.
            if (curfocusRow == -1)
            {
                if (down){
                    firstDisplayedRecord_X = 0;
                    firstDisplayedRecord_Y = 0;
                }else{
                    firstDisplayedRecord_X = 0;
                    firstDisplayedRecord_Y = 0;                
                }
            }
            else
            {

                // Otherwise the target's column becomes the first displayed column. Rows scroll
                // only as far as needed to keep the target's visual row as the last visible one:
                // target 23 at 5 per row with 4 visible rows gives row 4, column 3, and first row
                // 4 - 4 + 1 = 1.
                int newCol = targetRow % this.numRecordsPerRow;
                int newRow = targetRow / this.numRecordsPerRow;
                firstDisplayedRecord_X = newCol;
                if(newRow>=maxRows){
                    firstDisplayedRecord_Y=newRow-maxRows+1;
                }else{
                    firstDisplayedRecord_Y=0;
                }

            }



            // A negative target also passes this test, so setFocusRow(-1, ...) clears the focus.
            // rowChanged then finds no focused row and runs no triggers.
            if (targetRow < this.rows.Count)
            {
                // rowChanged runs only on a real change, so refocusing the same record does not
                // rerun its focus triggers.
                if (curfocusRow != targetRow)
                {
                    this.rowChanged(targetRow);
                }
                curfocusRow = targetRow;

            }
                     
            this.Invalidate();
        }

        /// <summary>
        /// The focus is set first because everything after it reads the focused record through
        /// getFocusRowPKValue and getFocusRow.
        /// </summary>
        private void rowChanged(int row)
        {
            curfocusRow = row;
            // Tells the grid the focused record's key, or null when nothing has focus.
            getGrid().setLastFocusRowPk(getFocusRowPKValue());

            // Runs the grid's focusactions against the newly focused record and its tile. A
            // failing trigger is logged and does not undo the focus change.
            Bravinix.ProjectObjectModel.mapFieldAction[] actions = getGrid().getMapGrid().focusactions;
            if (actions != null)
            {
                BravinixDataRow sdr = this.getFocusRow();
                if (sdr != null)
                {
                    ActionData actdata = new ActionData(this.getGrid(), this.getFocusRow(), getGrid().getAppInstance(), getGrid().getScreenInterface().getFieldList(), getGrid().getScreenInterface());
                    try
                    {
                        BravinixTrigger.runGridRowTriggers(sdr,getGridRow(sdr.getPKValue()), actions, actdata);
                    }
                    catch (Exception ex)
                    {
                        Logger.error("runOnFocusAction failed:" + ex);
                    }
                }
            }

        }

        /// <summary>
        /// dx moves by records and dy by whole visual rows. For example, focus 7, dy 1 at 5 per row
        /// gives 12. A target past the end is clamped to the last record, and false is returned if
        /// focus is already there.
        /// </summary>
        public bool doScroll(int dx, int dy) {

            int newRow = curfocusRow + dx + dy * this.numRecordsPerRow;


            if (newRow > this.rows.Count - 1)
            {
                if (curfocusRow == this.rows.Count - 1) //last row
                {
                    return false;
                }
                newRow = this.rows.Count - 1;
            }


            // When dx is nonzero and the vertical step is under 2, focus is set here. The dy
            // branch below then sets the same target again, taking the direction flag from the
            // sign of dy.
            if (dx < 0 && Math.Abs(dy) < 2)
            {
                setFocusRow(newRow, false);
            }
            else if (dx > 0 && Math.Abs(dy) < 2)
            {
                setFocusRow(newRow, true);
            }

            if (dy > 0)
            { 
                if(newRow> this.rows.Count - 1)
                {
                    return false;
                }
                setFocusRow(newRow, true);
                return true;
            }
            else
            {
                // A target before the first record clears the focus and returns false; for
                // example, focus 2 moved up one row at 5 per row gives 2 - 5 = -3.
                if (newRow < 0)
                {
                    setFocusRow(-1, false);
                    return false;
                }
                setFocusRow(newRow, false);
                return true;
            }               
        }
        public int getPreferredWidth() {
            return this.maxGridWidth;
        }
        public void setVerticalScroll(int v)
        {
        }
        /// <summary>
        /// Derives the visible window from the container's scroll offset. firstCol is the number of
        /// full row widths scrolled horizontally, maxRows the number of tile rows that fit in the
        /// container, and firstRow the number of tile rows scrolled vertically. With rowHeight 40
        /// and a vertical offset of -130, firstRow is 130 / 40 = 3.
        /// </summary>
        private void rowInformation(out int firstCol,out int maxRows,out int firstRow){
            Point ScrollPos = this.cellContainer.AutoScrollPosition;
            firstCol = Math.Abs(ScrollPos.X) / (rowWidth*this.numRecordsPerRow);
            maxRows = (this.getContainer().Height / this.rowHeight);
            firstRow = Math.Abs(ScrollPos.Y)/this.rowHeight;

        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Any exception while drawing is swallowed, so a failure ends this paint pass quietly
            // instead of escaping the paint event.
            try
            {
                Graphics graph = e.Graphics;

                int firstCol;
                int maxRows;
                int firstRow;

                this.rowInformation(out firstCol, out maxRows, out firstRow);

                Rectangle screenRect = new Rectangle(0, 0, Width, this.Height);
               
                // Walks from the first scrolled-past row and draws only tiles whose rectangle
                // overlaps the control's own bounds. The inner loop stops at the last record.
                for (int row = firstRow; row < rows.Count; row++)
                {
                    for (int col = firstCol; col < firstCol + numRecordsPerRow; col++)
                    {
                        if (row * numRecordsPerRow + col >= rows.Count)
                        {
                            break;
                        }
                        MultilineCellsRowManager cr = ((MultilineCellsRowManager)rows[row * numRecordsPerRow + col]);
                        
                        int x = col * this.rowWidth;
                        int y = row * this.rowHeight;
                        Rectangle rect = new Rectangle(x, y, x + this.rowWidth, y + height);
                        
                        Region region = new Region(screenRect);
                        region.Intersect(rect);

                        if (!region.GetBounds(graph).IsEmpty)
                        {
                            // Draws the tile at its layout position less the displayed offset,
                            // then stores the layout position for getRowFromXY. A tile that is not
                            // drawn keeps its previously stored position.
                            cr.paint(graph, x - displayedXPos, y - displayedYPos);
                            cr.setScreenPos(new Point(x, y));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the grid's fieldactions with an ActionData that has no current row.
        /// </summary>
        public void runTableChangeTriggers(MultilineCellsRowManager rowmgr) {

            BravinixGrid grid = getGrid();
            ActionData actdata = new ActionData(grid, null, grid.getAppInstance(), grid.getScreenInterface().getFieldList(), grid.getScreenInterface());

            BravinixTrigger.executeFieldActions(grid.getMapGrid().fieldactions, null, actdata, false);
        }
        public int getHeight()
        {
            return this.Height;
        }


        public int getNumRows()
        {
            return rows.Count;
        }

        /// <summary>
        /// With no focus, hasNextRow is true whenever any record exists, while hasPrevRow is false.
        /// </summary>
        public bool hasNextRow()
        {
            return this.curfocusRow < this.rows.Count - 1;
        }
        public bool hasPrevRow()
        {
            return this.curfocusRow > 0;
        }

        /// <summary>
        /// Moves focus one record on unless it is already at the last record, then returns the
        /// focused record's key.
        /// </summary>
        public String moveNextRow()
        {
            if (this.curfocusRow < this.rows.Count - 1)
            {
                this.setFocusRow(this.curfocusRow + 1,false);
            }

            MultilineCellsRowManager cr = (MultilineCellsRowManager)this.rows[this.curfocusRow];
            return cr.getPKValue();
        }
        public String movePrevRow()
        {
            if (this.curfocusRow > 0)
            {
                this.setFocusRow(this.curfocusRow - 1,true);
            }

            MultilineCellsRowManager cr = (MultilineCellsRowManager)this.rows[this.curfocusRow];
            return cr.getPKValue();
        }

        /// <summary>
        /// An index of -1, meaning no focus, gives null; any other index goes straight to rows.
        /// </summary>
        public MultilineCellsRowManager getGridRow(int index) {

            if (index == -1)
            {
                return null;
            }
            return (MultilineCellsRowManager)this.rows[index];
        }

        /// <summary>
        /// Serves a key from the cache when it is there. On any miss it rebuilds the whole cache
        /// from rows while scanning for the key, so an unknown key costs a full pass each time. A
        /// null key never hits the cache but can match a record whose key is null.
        /// </summary>
        public MultilineCellsRowManager getGridRow(String pkvalue)
        {
            if (this.rowHash != null && pkvalue != null && this.rowHash.ContainsKey(pkvalue))
            {
                MultilineCellsRowManager res = rowHash[pkvalue];
                
                return res;
            }
            
            rowHash = new Dictionary<string, MultilineCellsRowManager>();
            MultilineCellsRowManager result=null;

            List<MultilineCellsRowManager> rm = rows;
            for (int i = 0; i < rm.Count; i++)
            {
                MultilineCellsRowManager row = (MultilineCellsRowManager)rm[i];

                String pk = row.getPKValue();
                
                // Records without a key stay out of the cache. With duplicate keys, the later
                // record wins both in the cache and in result.
                if (pk != null)
                {
                    rowHash[pk] = row;
                }

                if (pk == pkvalue)
                {
                    result = row;
                }
            }

            return result;
        }

        public int getRowCount()
        {
            return this.rows.Count;
        }


        /// <summary>
        /// Calls unListen on every record's row manager.
        /// </summary>
        public void removeListeners()
        {
            for (int row = 0; row < rows.Count; row++)
            {
                MultilineCellsRowManager cr = ((MultilineCellsRowManager)rows[ row ]);
                cr.unListen();
            }
        }


    }


}
