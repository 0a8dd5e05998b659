/*
 * Builds a design-time preview of a mapGrid model object as a WinForms control inside a
 * MapEditPanel, and lets the user delete it through a context menu or the Delete key. Init throws
 * away the child controls, takes fonts and row height from the model, and builds one ColumnDef per
 * model column. For the vertical layout it also builds a header row. populateGrid then stacks row
 * panels of GridCell controls. Percentage widths are converted against the parent's width. Without
 * a row count, rows are fitted into the parent height left below earlier siblings. The columns
 * array, header cells and model columns share indices.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Infragistics.Win.UltraWinExplorerBar;

#endregion
namespace Bravinix.AppBuilder.Library
{
    public class MapGridControl : MapControl
    {
        /// <summary>
        /// One entry per model column, at the same index as _mapGrid.columns and as the header
        /// cells, so index i links all three.
        /// </summary>
        MapGridControl.ColumnDef[] columns;
        HeaderRowManager header;
        /// <summary>
        /// Width last passed to layout; the grid layout compares its computed width against it to
        /// decide on scrolling.
        /// </summary>
        int screenwidth = 0;
        /// <summary>
        /// Y offset where row panels start: the header's bottom in the vertical layout, 0
        /// otherwise.
        /// </summary>
        int gridtop = 0;
        /// <summary>
        /// Height of a single-line cell, derived from the grid font in setLookFeel; used whenever a
        /// column's height_int is 0.
        /// </summary>
        protected int defaultcellHeight;
        /// <summary>
        /// Row count parsed from the model's rows text, or computed to fit the parent when that
        /// gives 0; it drives the final Height.
        /// </summary>
        int maxRows = 0;
        Font gridFont;
        Font cellsFont;
        mapGrid _mapGrid;
        protected mapColorsCType headerColors = new mapColorsCType();
        MapEditPanel _mapEditPanel;
        /// <summary>
        /// Lowest bottom edge (ypos plus height) of any column, i.e. the height of the multi-line
        /// detail row.
        /// </summary>
        int detailHeight = 0;
        /// <summary>
        /// Set only by the two-argument constructor; it selects the Height formula at the end of
        /// populateGrid that leaves out the header.
        /// </summary>
        bool isDetail = false;

        public MapGridControl()
        {
            InitializeComponent();
            AutoScroll = true;
        }

        /// <summary>
        /// Chains to the three-argument constructor with width 0, then records whether the model
        /// grid is a detail grid.
        /// </summary>
        public MapGridControl(mapGrid mapGrid, MapEditPanel mainAppControl)
            : this(mainAppControl, mapGrid, 0)
        {
            isDetail = mapGrid.isDetail();
            DeleteField = new ToolStripMenuItem();
        }
        
        /// <summary>
        /// Links control and model both ways (the model's mapControl points back here), wires drag
        /// and resize handlers, and builds the one-item context menu.
        /// </summary>
        public MapGridControl(MapEditPanel mainAppControl,mapObject mapObj, int width)
            : this()
        {
            _mapEditPanel = mainAppControl;
            SuspendLayout();
            _mapGrid = (mapGrid)mapObj;
            _mapGrid.mapControl = this;
            ResumeLayout(false);
            this.DragEnter += new DragEventHandler(MapGridControl_DragEnter);
            this.DragLeave += new EventHandler(MapGridControl_DragLeave);
            this.DragOver += new DragEventHandler(MapGridControl_DragOver);
            BorderStyle = BorderStyle.FixedSingle;
            this.Resize += new EventHandler(MapGridControl_Resize);
            // Mouse presses on the grid body go straight to the edit panel's handler, so clicking
            // the grid behaves like clicking the panel.
            this.MouseDown += new MouseEventHandler(_mapEditPanel._UserControl_MouseDown);

            DeleteField = new ToolStripMenuItem();
            MapField_ContextMenu.SuspendLayout();
            MapField_ContextMenu.Items.AddRange(new ToolStripItem[] { DeleteField });
            MapField_ContextMenu.Name = "MapGridControl_ContextMenu";
            MapField_ContextMenu.Size = new System.Drawing.Size(142, 26);
            // 
            // DeleteField
            // 
            DeleteField.Image = Pictures.remove;
            DeleteField.Name = "DeleteField";
            DeleteField.Size = new System.Drawing.Size(141, 22);
            DeleteField.Text = "Delete Field";
            DeleteField.Click += new EventHandler(DeleteField_Click);
            MapField_ContextMenu.ResumeLayout(false);
            this.ContextMenuStrip = MapField_ContextMenu;


        }
        void MapGridControl_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the whole preview from the model. It reads Parent sizes, so the control must
        /// already be parented.
        /// </summary>
        public override void Init()
        {
            // Disposing a child removes it from Controls, so this loop ends once every old row and
            // header is gone.
            while (Controls.Count > 0)
                Controls[0].Dispose();
            Controls.Clear();
            gridtop = 0;
            detailHeight = 0;

            columns = new MapGridControl.ColumnDef[_mapGrid.columns.Length];
            SuspendLayout();
            // Must run before the header is built, since it sets defaultcellHeight, which the
            // header constructor uses.
            setLookFeel(_mapGrid);
            header = new HeaderRowManager(defaultcellHeight);
            header.BorderStyle = BorderStyle.FixedSingle;
            header.Top = gridtop;
            // Only the vertical layout shows a header control; the grid layout only builds
            // ColumnDefs, and its populateGrid branch never reads header cells.
            if (_mapGrid.layout == mapGridLayout.vert)
            {
                Controls.Add(header);
                setHeaderVert(_mapGrid);
                gridtop = header.Bottom;
            }
            else
            {
                setHeaderHoriz(_mapGrid);
            }
            // Needs columns and, for the vertical layout, the header cells already filled, because
            // it writes computed widths into them.
            populateGrid();
            ColorsChanged();
            FontChanged();
            ResumeLayout(false);

        }

        /// <summary>
        /// A width change triggers a full Init, because cell widths and row counts are fixed when
        /// rows are built. The header is then resized to the new width with room for a 3-pixel
        /// border.
        /// </summary>
        public override void layout(int width, int height)
        {
            if (Width != width)
            {
                Width = width;
                Init();
            }
            screenwidth = width;
            header.Width = Width;
            header.Height = defaultcellHeight + 3;
            header.layout();
        }
        void MapGridControl_DragOver(object sender, DragEventArgs e)
        {

        }
        void MapGridControl_DragLeave(object sender, EventArgs e)
        {

        }

        void MapGridControl_DragEnter(object sender, DragEventArgs e)
        {
            e.Data.GetData(typeof(UltraExplorerBarItem));
            e.Effect = DragDropEffects.Move;
        }
        public void ColorsChanged()
        {
        }
        public void FontChanged()
        {
            Refresh();
        }
        /// <summary>
        /// Any property edit rebuilds the preview, but only when the control has a parent, since
        /// Init measures against Parent.
        /// </summary>
        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            if (Parent != null)
            {
                Init();
            }
        }
        void PassThrough_Click(object sender, EventArgs e)
        {
            OnClick(e); //Raised class's event
        }
        void PassThrough_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        public mapGrid mapGridObject 
        {
            get { return _mapGrid; }
            set { _mapGrid = value; }
        }
        public override mapObject GetMapObject()
        {
            return _mapGrid;
        }
        public override mapObject GetMapObjectParent()
        {
            return _mapGrid.mParent;
        }

        public override void setSelected(bool sel)
        {
        }
        /// <summary>
        /// Resets maxRows so populateGrid recomputes it. When both color sets exist, hdrcolor wins
        /// because it is assigned last. The cell height is font height plus padding on both sides,
        /// plus 1. For example, a font height of 11.5 and padding 2 give (int)15.5 + 1 = 16.
        /// </summary>
        private void setLookFeel(mapGrid mapgrid)
        {
            maxRows = 0;
            if (mapgrid.cellscolor != null)
            {
                this.headerColors = mapgrid.cellscolor;
            }
            if (mapgrid.hdrcolor != null)
            {
                this.headerColors = mapgrid.hdrcolor;
            }
            if (mapgrid.cellsfont != null)
            {
                gridFont = mapgrid.cellsfont.getFont("Arial Narrow");
            }
            else
                gridFont = new Font("Arial Narrow", 7.0f, FontStyle.Regular);

            defaultcellHeight = (int)(gridFont.GetHeight() + MapGlobal.textPadding * 2) + 1;
            cellsFont = gridFont;
        }

        /// <summary>
        /// Creates a ColumnDef and a header cell for every column and grows detailHeight to the
        /// lowest column bottom. For example, ypos 20 with height 0 and a default of 16 gives 36. A
        /// missing label resource falls back to the field name.
        /// </summary>
        private void setHeaderVert(mapGrid mapgrid)
        {
            int height = Parent.Width;
            Font hdrFont = this.gridFont;
            if (mapgrid.hdrfont != null)
            {
                hdrFont = mapgrid.hdrfont.getFont("Arial Narrow");
            }
            for (int j = 0; j < mapgrid.columns.Length; j++)
            {
                mapColumn c = mapgrid.columns[j];
                int i = c.ypos_int;
                int h = i + (c.height_int == 0 ? defaultcellHeight : c.height_int);
                if (h > detailHeight)
                    detailHeight = h;
                string text = c.getResourceString(c.label);
                text = text == null ? c.field.ToString() : text;
                ColumnDef colDef = new ColumnDef(c);
                columns[j] = colDef;
                HeaderCell hc = new HeaderCell(text, true, hdrFont);
                hc.Height = defaultcellHeight + 3;
                hc.setColors(headerColors);
                // Columns placed below the first line of the detail block get a hidden header
                // cell, so the header shows only first-line columns while keeping indices aligned.
                if (c.ypos_int != 0)
                    hc.Visible = false;
                header.add(hc, true);
            }
            return;
        }
        /// <summary>
        /// Grid-layout counterpart of setHeaderVert. It makes the control 10 pixels narrower than
        /// the parent (or than itself when the parent reports 0), and fills columns and
        /// detailHeight without creating header cells.
        /// </summary>
        private void setHeaderHoriz(mapGrid mapgrid)
        {
            int width = Parent.Width;
            if (width == 0)
            {
                width = Width;
            }
            Width = width - 10;
            int left = 0;
            for (int j = 0; j < mapgrid.columns.Length; j++)
            {
                mapColumn c = mapgrid.columns[j];
                int i = c.ypos_int;
                int h = i + (c.height_int == 0 ? defaultcellHeight : c.height_int);
                if (h > detailHeight)
                    detailHeight = h;
                int w = c.width_int;
                int k = c.ypos_int;
                int x = c.xpos_int;
                char wc = c.getWidthUnits();
                if (wc == '%')
                {
                    // Percentage widths become pixels against the chosen width; for example, 25%
                    // of 400 is 100.
                    w = width * w / 100;
                }
                if (x == 0 && k == 0)
                {
                    x = left;
                }
                left = x + w;
                ColumnDef colDef = new ColumnDef(c);
                columns[j] = colDef;
                continue;
            }
            return;
        }
        /// <summary>
        /// Walks the columns in order and returns the bottom edge of the last column whose bottom
        /// is at least the current detailHeight. If none reaches it, the result is 0.
        /// </summary>
        private int getDetailHeight()
        {
            int res = 0;
            foreach (mapColumn c in _mapGrid.columns)
            {
                int i = c.ypos_int;
                int h = i + (c.height_int == 0 ? defaultcellHeight : c.height_int);
                if(h >= this.detailHeight)
                    res = h;
            }
            return res;
        }
        /// <summary>
        /// Lays out the row panels and sizes the control. The vertical layout packs first-line
        /// columns left to right under the header. The grid layout places every column at its own x
        /// and may repeat records side by side. Both end by deriving Height from maxRows and
        /// detailHeight.
        /// </summary>
        protected void populateGrid()
        {
            bool isGrid = _mapGrid.layout == mapGridLayout.grid;
            int left = 0;
            int max = Parent.Width-20;
            int totalWidth = 0;
            if (max == 0)
            {
                max = Width;
            }
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i].hasdata = false;
            }
            detailHeight = this.getDetailHeight();

            int cellHeight = 0;
            // Vertical layout: first total the widths of first-line columns, split into
            // fixed-pixel widths (od) and percentage points (pd).
            if (!isGrid)
            {
                int od = 0;
                int pd = 0;
                for (int i = 0; i < columns.Length; i++)
                {
                    ColumnDef def = columns[i];
                    mapColumn column = def.mapColumn;
                    def.setVisible(true);
                    if (column.ypos_int == 0)
                    {
                        header.getHeaderCell(i).isVisible = true;
                        if (column.getWidthUnits() != '%')
                        {
                            od = od + column.width_int;
                        }
                        else
                        {
                            pd = pd + column.width_int;
                        }
                    }
                    else
                    {
                        def.setVisible(true);
                    }
                }
                // Fixed widths win over percentages when sizing. If the fixed total exceeds the
                // available width, that total becomes max. Only with no fixed widths does max come
                // from pd: a 600-pixel parent with pd 50 gives 300.
                if (od != 0)
                {
                    if (od > max)
                    {
                        max = od;
                    }
                }
                else
                {
                    if (pd != 0)
                    {
                        max = this.Parent.Width * pd / 100;
                    }
                }
                int totalTableWidth = 0;
                Width = Parent.Width;
                if (Parent != null)
                {
                    // A table wider than the parent minus a 20-pixel margin, or with no width at
                    // all, is clamped to that margin.
                    if ( max > Parent.Width - 20  ||  max == 0)
                    {
                        Width = Parent.Width - 20;
                    }
                }
                for (int i = 0; i < columns.Length; i++)
                {
                    ColumnDef def = columns[i];
                    mapColumn column = def.mapColumn;
                    int x = column.xpos_int;
                    int y = column.ypos_int;
                    if (y == 0)
                    {
                        if (def.getVisible())
                        {
                            if (column.getWidthUnits() == '%' && pd != 0)
                            {
                                // A first-line percentage column takes its share of the parent
                                // width; for example, 20% of 600 is 120.
                                def.setCalcWidth((Parent.Width * column.width_int) / 100);
                            }
                            else
                            {
                                def.setCalcWidth(column.width_int);
                            }
                            if (column.ypos_int == 0)
                            {
                                // Packs first-line columns edge to edge by writing the running
                                // left offset back into the model column's xpos_int. The matching
                                // header cell gets the same width.
                                column.xpos_int = left;
                                header.getCell(i).setWidth(def.getCalcWidth());
                            }
                            left += def.getCalcWidth();
                            totalTableWidth += def.getCalcWidth();
                            int hh = column.height_int;
                            if (hh > cellHeight)
                            {
                                cellHeight = hh;
                            }
                        }
                    }
                    else
                    {
                        if (column.getWidthUnits() == '%' && pd != 0)
                        {
                            // A lower-line percentage column takes its part of max relative to the
                            // first-line percent total. For example, max 300, pd 50 and width 20
                            // give 120.
                            def.setCalcWidth(max * column.width_int / pd);
                        }
                    }
                }
                // The control ends up exactly as wide as the packed first line.
                Width = totalTableWidth;
            }
            maxRows = 0;
            // A missing or non-numeric rows value leaves maxRows at 0, which makes the branches
            // below fit the row count to the available height.
            int.TryParse(_mapGrid.rows, out maxRows);
            if (isGrid)
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    ColumnDef def = columns[i];
                    mapColumn column = def.mapColumn;
                    int x = column.xpos_int;
                    // Grid layout: both the x position and the width may be percentages of the
                    // parent width and are converted here.
                    if (column.getXposUnits() == '%')
                        x = Parent.Width * x / 100;
                    int y = column.ypos_int;
                    int w = column.width_int;
                    if (column.getWidthUnits() == '%')
                        w = Parent.Width * column.width_int / 100;
                    left += w + x;
                    columns[i].setCalcWidth(w);
                    // The right edge uses the converted w.
                    int r = x + w;
                    // totalWidth becomes the rightmost column edge, which is the width of one
                    // record panel.
                    if (r > totalWidth)
                        totalWidth = r;
                    int hh = column.height_int;
                    if (hh > cellHeight)
                    {
                        cellHeight = hh;
                    }
                }
                Width = totalWidth;

                if (cellHeight == 0)
                    cellHeight = this.defaultcellHeight;

                int cw = Parent.Width;
                if (cw == 0)
                    cw = this.Width;
                int top = gridtop;
                int left1 = 0;
                int numRows = maxRows;
                if (maxRows == 0)
                {
                    int total_height = 0;
                    // Sums the heights of the parent's children that come before this control in
                    // its Controls collection, i.e. the space they take up.
                    for (int idx = 0; idx < Parent.Controls.Count; idx++)
                    {
                        if (this == Parent.Controls[idx])
                            break;
                        total_height += Parent.Controls[idx].Height;
                    }
                    int controlMaxHeight = 0;
                    // If less than one detail row would fit below those siblings, the full parent
                    // height is used instead.
                    if (this.Parent.Height - total_height < detailHeight)
                    {
                        controlMaxHeight = Parent.Height;
                    }
                    else
                        controlMaxHeight = Parent.Height - total_height;
                    // Whole detail rows that fit, for example 300 / 40 = 7. With a zero
                    // detailHeight it falls back to 8 rows.
                    if (detailHeight != 0)
                        numRows = controlMaxHeight / detailHeight;
                    else
                        numRows = 8;
                    maxRows = numRows;
                }
                int maxCols = 1;
                // horizspan gives how many records sit side by side per row; an unparsable value
                // means one.
                if (!int.TryParse(_mapGrid.horizspan, out maxCols))
                    maxCols = 1;
                bool detail = true;
                // Each row places record panels left to right until the span count is reached or
                // the next panel would start past the control's width. Only the very first panel
                // gets the detail styling.
                for (int nc = 0; nc < numRows; nc++)
                {
                    int nct = 0;
                    while (left1 < Width && nct++ < maxCols)
                    {
                        Panel p = makeRow(detail);
                        detail = false;
                        Controls.Add(p);
                        p.Top = top;
                        p.Left = left1;
                        p.Width = totalWidth;
                        p.Height = detailHeight;
                        left1 = p.Right;
                    }
                    top += detailHeight;
                    left1 = 0;
                }
                if (Width > screenwidth)
                    AutoScroll = true;
            }
            else
            {
                // Vertical layout: the first row is the full-height detail row and the rest are
                // single-line rows, each followed by a 1-pixel gap.
                if (cellHeight == 0)
                {
                    cellHeight = this.defaultcellHeight;
                }
                int numRows = maxRows;
                if (maxRows == 0)
                {
                    int total_height = 0;
                    for (int idx = 0; idx < Parent.Controls.Count; idx++)
                    {
                        if (this == Parent.Controls[idx])
                            break;
                        total_height += Parent.Controls[idx].Height;
                    }
                    int r = 0;
                    int pc = 0;
                    if (total_height > Parent.Height)
                    {
                        // This is total_height modulo Parent.Height; for example, 950 and 400 give
                        // 150.
                        int delta = total_height - total_height / Parent.Height * Parent.Height;
                        pc = delta;
                    }
                    if (Parent.Height - total_height - header.Height - detailHeight < defaultcellHeight + 1)
                    {
                        r = Parent.Height - header.Height - detailHeight - pc;
                    }
                    else
                        r = Parent.Height - total_height - header.Height - detailHeight;

                    // Counts the single-line rows (each cell height plus a 1-pixel gap) that fit
                    // after the header and detail row, plus the detail row itself. For example, r
                    // = 240 with a cell height of 15 gives 240 / 16 + 1 = 16.
                    numRows = (r) / (defaultcellHeight + 1) + 1;
                    maxRows = numRows;
                }
                int w = this.Parent.Width;
                if (w > left)
                    left = w;
                int top = gridtop;
                for (int nc = 0; nc < numRows; nc++)
                {
                    int height = 0;
                    Panel p = null;
                    if (nc == 0)
                    {
                        height = this.detailHeight;
                        p = makeRow(true);
                    }
                    else
                    {
                        height = defaultcellHeight;
                        p = makeRow(false);
                    }
                    Controls.Add(p);
                    p.Top = top;
                    top += height + 1;
                    p.Width = Width;
                    p.Height = height;
                }
            }
            if (header != null)
            {
                header.Width = Width;
                header.Height = defaultcellHeight + 3;
                header.layout();
            }
            // Final height: one detail row plus maxRows - 1 single-line rows. Non-detail vertical
            // grids also add the header and one pixel per row. For example, 16 rows, cell 15,
            // detail 40 and header 20 give 225 + 76 = 301.
            if (isDetail)
            {
                if (_mapGrid.layout == mapGridLayout.vert)
                {
                    Height = (maxRows - 1) * defaultcellHeight + this.detailHeight;
                }
                else
                {
                    Height = maxRows * this.detailHeight;
                }
            }
            else
            {
                if (_mapGrid.layout == mapGridLayout.vert)
                {
                    if (maxRows > 0)
                    {
                        Height = (maxRows - 1) * defaultcellHeight + (this.detailHeight + header.Height + maxRows);
                    }
                    else
                    {
                        Height = Parent.Height;
                    }
                }
                else
                {
                    if (maxRows > 0)
                    {
                        Height = ( maxRows * this.detailHeight);
                    }
                    else
                    {
                        Height = Parent.Height;
                    }
                }
            }
            // Heights under 10 pixels are replaced by 100 so the control stays visible and
            // clickable in the editor.
            if (Height < 10)
                Height = 100;
            Invalidate();
        }
        /// <summary>
        /// Per-column layout state paired with its model column: the computed pixel width and a
        /// visibility flag set during populateGrid.
        /// </summary>
        public class ColumnDef
        {
            public string colname;
            public mapColumn mapColumn;
            public bool hasdata = false;
            private bool visible = false;
            private int calcwidth;
            private char widthType;
            public ColumnDef(mapColumn mapColumn)
            {
                this.colname = mapColumn.field;
                this.mapColumn = mapColumn;
            }
            public void setCalcWidth(int value)
            {
                this.calcwidth = value;
            }
            /// <summary>
            /// A stored width of 0 counts as unset and falls back to the model's width_int, so a
            /// computed zero width cannot be kept.
            /// </summary>
            public int getCalcWidth()
            {
                if (this.calcwidth != 0)
                {
                    return calcwidth;
                }
                return this.mapColumn.width_int;
            }
            public bool getVisible()
            {
                return visible;
            }
            public void setVisible(bool value)
            {
                this.visible = value;
            }
        }

        /// <summary>
        /// Builds one record panel. Non-detail rows of the vertical layout only hold first-line
        /// columns; detail rows and the grid layout hold every column. Detail cells use the
        /// column's FocusColor as background, the others its BackColor.
        /// </summary>
        private Panel makeRow(bool isDetail)
        {
            Panel p = new Panel();
            for (int i = 0; i < columns.Length; i++)
            {
                ColumnDef def = columns[i];
                mapColumn column = def.mapColumn;
                Color clr = mapColorConvert.mapColorToColor(column.ForeColor);
                Color backColor = mapColorConvert.mapColorToColor(isDetail ? column.FocusColor : column.BackColor);
                int x = column.xpos_int;
                int y = column.ypos_int;
                if (y == 0 || isDetail || _mapGrid.layout != mapGridLayout.vert)
                {
                    GridCell cell = new GridCell(column, isDetail);
                    String font = "Arial Narrow";
                    if (column.ypos_int != 0 || _mapGrid.layout == mapGridLayout.grid)
                    {
                        // Cells on lower lines or in the grid layout treat an empty label resource
                        // like a missing one and show the field name. First-line vertical cells
                        // fall back only on null.
                        String s2 = _mapGrid.getResourceString(column.label);
                        cell.Text = s2;
                        if (cell.Text == null || cell.Text == "")
                            cell.Text = column.field;
                        cell.ForeColor = clr;
                    }
                    else
                    {
                        String lbl = _mapGrid.getResourceString(column.label);
                        cell.Text = lbl == null ? column.field : lbl;
                        cell.ForeColor = clr;
                        font = "Arial Narrow";
                    }
                    Font gridFont = this.gridFont;
                    if (column.cellfont != null)
                    {
                        gridFont = column.cellfont.getFont(font);
                    }
                    cell.Font = gridFont;
                    // Cells keep the model's x and y relative to their panel, so the placement
                    // done in populateGrid decides where they appear.
                    cell.Left = column.xpos_int;
                    cell.Top = column.ypos_int;
                    cell.Width = def.getCalcWidth();
                    cell.BackColor = backColor;
                    cell.Height = column.height_int==0 ? defaultcellHeight : column.height_int;
                    // Cells and panels pass their mouse presses on as this control's MouseDown,
                    // which the constructor routes to the edit panel.
                    cell.MouseDown += new MouseEventHandler(PassThrough_MouseDown);
                    p.Controls.Add(cell);
                }
            }
            p.MouseDown += new MouseEventHandler(PassThrough_MouseDown);
            return p;
        }

        ToolStripMenuItem DeleteField;
        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip MapField_ContextMenu;
        private Label label1;

        /// <summary>
        /// Inside a MapTabFieldsControl the parent handles the deletion. Otherwise the user
        /// confirms, the grid is removed from its parent mapFields items, and the panel's focus and
        /// property selection are cleared before the panel is notified.
        /// </summary>
        void DeleteField_Click(object sender, EventArgs e)
        {
            if (this.Parent is MapTabFieldsControl)
            {
                MapTabFieldsControl fieldCtrl = (MapTabFieldsControl)Parent;
                fieldCtrl.DeleteField_Click(this, GetMapObject());
            }
            else
            {
                DialogResult dr = MessageBox.Show("Are you sure you want to delete this field?", "Delete Confirmation",
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // The cast requires the grid's parent model object to be a mapFields.
                    mapFields map = (mapFields)_mapGrid.mParent;
                    mapArrays.RemoveItemObject(map.Items, _mapGrid);
                    _mapEditPanel.mapControlFocus = null;
                    _mapEditPanel.setPropertyObject(null, null);
                    _mapEditPanel.fieldDeleted(GetMapObject());
                }
            }
        }
        protected override bool ProcessKeyPreview(ref Message m)
        {
            KeyEventArgs keyArgs = new KeyEventArgs((Keys)(Int32)m.WParam | ModifierKeys);
            // 0x0100 is the Win32 WM_KEYDOWN message, so only key-down of Delete starts deletion.
            // The base call still runs so normal key handling continues.
            if (m.Msg == 0x0100 && keyArgs.KeyCode == Keys.Delete)
            {
                DeleteField_Click(this, null);
            }
            return base.ProcessKeyPreview(ref m);
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns the context menu built in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MapField_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // MapField_ContextMenu
            // 
            this.MapField_ContextMenu.Name = "MapField_ContextMenu";
            this.MapField_ContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Image = global::Bravinix.AppBuilder.Library.Pictures.TableDefn;
            this.label1.Location = new System.Drawing.Point( 6, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 48);
            this.label1.TabIndex = 6;
            // 
            // MapGridControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ContextMenuStrip = this.MapField_ContextMenu;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MapGridControl";
            this.Size = new System.Drawing.Size(303, 214);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
