/*
 * Shows a chart field on a map design surface as a caption and a placeholder picture, and builds
 * header cells and column definitions from the columns of the mapGrid it wraps. The constructors
 * link the grid back to this control, hook drag, mouse and resize events, and add a Delete Field
 * item to the context menu. Init rebuilds the children: setLookFeel sets the font and cell height
 * first, then a header method fills the columns array that populateGrid reads. Init is rerun when
 * layout gets a new width and, while the control has a parent, when a property changes. Deletion
 * starts from the context menu or the Delete key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Resources.Tools;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapChartControl : MapControl
    {
        /// <summary>
        /// The grid model this control shows; the main constructor also sets the grid's mapControl
        /// back to this control.
        /// </summary>
        private mapGrid _mapGrid;
        private MapEditPanel _mapEditPanel = null;
        private bool isDetail = false;
        private ToolStripMenuItem DeleteField;
        /// <summary>
        /// One entry per column of _mapGrid, in the same order; the array is created empty in Init
        /// and filled by setHeaderVert or setHeaderHoriz.
        /// </summary>
        ColumnDef[] columns;
        HeaderRowManager header;
        int screenwidth;
        int gridtop;
        /// <summary>
        /// Row height in pixels taken from the grid font in setLookFeel; a column with height 0
        /// uses it.
        /// </summary>
        protected int defaultcellHeight;
        int maxRows = 0;
        Font gridFont;
        Font cellsFont;
        /// <summary>
        /// Largest column bottom (ypos plus height) seen by the header methods; Init does not reset
        /// it, so it keeps the largest value from earlier rebuilds.
        /// </summary>
        int detailHeight = 0;
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        /// <summary>
        /// Colors given to header cells; setLookFeel replaces it with the grid's cell or header
        /// colors when those are set.
        /// </summary>
        protected mapColorsCType headerColors = new mapColorsCType();

        public MapChartControl()
            : base()
        {
            InitializeComponent();
            this.AutoScroll = true;
        }
        /// <summary>
        /// Delegates to the three-argument constructor with width 0, then records whether the grid
        /// is a detail grid.
        /// </summary>
        public MapChartControl(mapGrid mapGrid, MapEditPanel mainAppControl)
            : this(mainAppControl, mapGrid, 0)
        {
            isDetail = mapGrid.isDetail();
            this.DeleteField = new ToolStripMenuItem();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent has already created
        /// pictureBox1, the context menu and the resource manager that this body uses.
        /// </summary>
        public MapChartControl(MapEditPanel mainAppControl, mapObject mapObj, int width)
            : this()
        {
            this._mapEditPanel = mainAppControl;
            SuspendLayout();
            // The cast throws InvalidCastException unless mapObj is a mapGrid.
            _mapGrid = (mapGrid)mapObj;
            _mapGrid.mapControl = this;
            ResumeLayout(false);

            DragEnter += new DragEventHandler(MapChartControl_DragEnter);
            DragLeave += new EventHandler(MapChartControl_DragLeave);
            DragOver += new DragEventHandler(MapChartControl_DragOver);
            this.BorderStyle = BorderStyle.FixedSingle;

            Resize += new EventHandler(MapChartControl_Resize);
            // Mouse-down on the control goes to the edit panel's handler, so mainAppControl must
            // not be null.
            MouseDown += new MouseEventHandler(this._mapEditPanel._UserControl_MouseDown);
            // Clicks on the placeholder picture are passed to the edit panel with this control as
            // sender, so the picture doesn't hide the control from selection.
            pictureBox1.MouseClick += new MouseEventHandler(pictureClick);
            pictureBox1.Enabled = true;
            this.DeleteField = new ToolStripMenuItem();

            // Adds the Delete Field item to the menu built in InitializeComponent and makes that
            // menu this control's context menu.
            this.MapField_ContextMenu.SuspendLayout();
            this.MapField_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
             this.DeleteField});
            this.MapField_ContextMenu.Name = "MapGridControl_ContextMenu";
            this.MapField_ContextMenu.Size = new System.Drawing.Size(142, 26);
            this.DeleteField.Image = Pictures.remove;
            this.DeleteField.Name = "DeleteField";
            this.DeleteField.Size = new System.Drawing.Size(141, 22);
            this.DeleteField.Text = "Delete Field";
            this.DeleteField.Click += new System.EventHandler(this.DeleteField_Click);
            this.MapField_ContextMenu.ResumeLayout(false);

            this.ContextMenuStrip = this.MapField_ContextMenu;
        }

        private void MapChartControl_Resize(object sender, EventArgs e)
        {
        }

        // initializes the grid
        public override void Init()
        {

            // Clearing also removes label1 and pictureBox1; populateGrid adds them back.
            Controls.Clear();
            gridtop = 0;

            // The entries stay null until a header method fills them, and populateGrid fails on
            // null entries, so this order must hold.
            columns = new ColumnDef[_mapGrid.columns.Length];

            SuspendLayout();
            setLookFeel(_mapGrid);
            header = new HeaderRowManager(defaultcellHeight);
            header.BorderStyle = BorderStyle.FixedSingle;
            header.Top = gridtop;
            // In vertical layout the header is shown and the grid starts below it. In horizontal
            // layout no header is added, and setHeaderHoriz only computes the column definitions.
            if (_mapGrid.layout == mapGridLayout.vertical)
            {
                Controls.Add(header);
                setHeaderVert(_mapGrid);
                gridtop = header.Bottom;
            }
            else
            {
                setHeaderHoriz(_mapGrid);
            }

            populateGrid();

            ColorsChanged();
            FontChanged();
            ResumeLayout(false);
        }
        /// <summary>
        /// Rebuilds only when the width actually changes. Otherwise it reuses the header from an
        /// earlier Init, so Init must have run before.
        /// </summary>
        public override void layout(int width, int height)
        {
            if (Width != width)
            {
                Width = width;
                this.Init();
            }
            screenwidth = width;
            header.Width = Width;
            // Three pixels taller than a cell, the same height setHeaderVert gives each header
            // cell.
            header.Height = defaultcellHeight + 3;
            header.layout();
        }

        private void MapChartControl_DragOver(object sender, DragEventArgs e)
        {
        }

        private void MapChartControl_DragLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Accepts every drag as a move whatever data it carries.
        /// </summary>
        private void MapChartControl_DragEnter(object sender, DragEventArgs e)
        {
            object data = e.Data.GetData(typeof(Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem));
            e.Effect = DragDropEffects.Move;
        }

        // changes the grid to reflect a possible change in color
        public void ColorsChanged()
        {
        }

        // changes the grid to reflect a possible change in font
        public void FontChanged()
        {
            this.Refresh();
        }

        /// <summary>
        /// Rebuilds only with a parent, because the header methods and populateGrid read
        /// Parent.Width.
        /// </summary>
        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            if (Parent != null)
                Init();
        }

        /// <summary>
        /// Raises the click on this control so that clicks on child cells count as clicks on the
        /// chart.
        /// </summary>
        private void PassThrough_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        /// <summary>
        /// Attached to each cell and row panel made in makeRow, so a mouse-down on them reaches
        /// this control's MouseDown handlers.
        /// </summary>
        private void PassThrough_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        // the associated grid object
        public mapGrid mapGridObject
        {
            get { return _mapGrid; }
            set { _mapGrid = value; }
        }

        // the associated map object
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

        // sets look and feel to reflect changes in colors, fonts and row margins
        private void setLookFeel(mapGrid mapgrid)
        {
            maxRows = 0;
            if (mapgrid.cellscolor != null)
                headerColors = mapgrid.cellscolor;
            if (mapgrid.hdrcolor != null)
                headerColors = mapgrid.hdrcolor;

            if (mapgrid.cellsfont != null)
            {
                gridFont = mapgrid.cellsfont.getFont("Arial Narrow");
            }
            else
            {
                gridFont = new Font("Arial Narrow", 7.0f, FontStyle.Regular);
            }
            defaultcellHeight = (int)(gridFont.GetHeight() + MapGlobal.textPadding * 2) + 1;
            this.cellsFont = gridFont;
        }

        // sets header column look feel for vertical layout
        private void setHeaderVert(mapGrid mapgrid)
        {
            // Needs a parent; Parent.Width throws when the control has none.
            int w = Parent.Width;
            Font f = this.gridFont;
            if (mapgrid.hdrfont != null)
            {
                f = mapgrid.hdrfont.getFont("Arial Narrow");
            }

            int index = 0;
            foreach (mapColumn c in mapgrid.columns)
            {
                int y = c.ypos_int;
                int d = y + (c.height_int == 0 ? this.defaultcellHeight : c.height_int);
                if (d > this.detailHeight)
                {
                    this.detailHeight = d;
                }
                // Uses the field name when the label has no resource string.
                string l = c.getResourceString(c.label);
                l = l == null ? c.field.ToString() : l;
                ColumnDef colDef = new ColumnDef(c);

                columns[index] = colDef;
                index++;
                HeaderCell cell = new HeaderCell(l, true, f);
                cell.Height = defaultcellHeight + 3;
                cell.setColors(headerColors);
                // Only columns in the top row (ypos 0) show a header cell; the others are added
                // hidden so the header keeps one cell per column.
                if (c.ypos_int != 0)
                {
                    cell.Visible = false;
                }
                header.add(cell, true);
            }
        }

        // sets header column look and feel for horizontal layout
        private void setHeaderHoriz(mapGrid mapgrid)
        {
            // Uses the parent's width, or the control's own width when the parent's is 0, and then
            // narrows the control to 10 pixels less than that.
            int w = Parent.Width;
            if (w == 0)
            {
                w = Width;
            }
            Width = w - 10;
            int right = 0;
            int index = 0;
            foreach (mapColumn c in mapgrid.columns)
            {
                int y = c.ypos_int;
                int d = y + (c.height_int == 0 ? this.defaultcellHeight : c.height_int);
                if (d > this.detailHeight)
                {
                    this.detailHeight = d;
                }
                int calcwidth = c.width_int;
                int yy = c.ypos_int;
                int xpos = c.xpos_int;
                char which = c.getWidthUnits();
                // Percentage widths are relative to w: with w 400 and a width of 25%, calcwidth is
                // 100.
                if (which == '%')
                {
                    calcwidth = (int)((w * calcwidth) / 100);
                }
                // A column at 0,0 is placed after the previous column's right edge. With widths
                // 100 and 50, both at 0,0, the first starts at 0 and the second at 100, and right
                // ends at 150.
                if (xpos == 0 && yy == 0)
                {
                    xpos = right;
                }
                right = xpos + calcwidth;

                ColumnDef colDef = new ColumnDef(c);
                columns[index] = colDef;
                index++;
            }

        }

        // returns the graphical height of the detail
        private int getDetailHeight()
        {
            mapColumn[] cols = _mapGrid.columns;
            int maxHeight = 0;
            foreach (mapColumn mc in cols)
            {
                int c2ypos = mc.ypos_int;
                int labelHeight = c2ypos + (mc.height_int == 0 ? this.defaultcellHeight : mc.height_int);
                if (labelHeight >= this.detailHeight)
                {
                    maxHeight = labelHeight;
                }
            }
            return maxHeight;
        }

        // internal population of grid
        protected  void populateGrid()
        {
            mapColumn[] cols = this._mapGrid.columns;
            int w = Parent.Width - 20;
            if (w == 0)
            {
                w = Width;
            }

            // mark all cells as not having data
            for (int i = 0; i < cols.Length; i++)
            {
                // Every entry must already exist, so a header method has to run first in Init.
                columns[i].hasdata = false;
            }

            detailHeight = getDetailHeight();
            String resource = "LineChartControl";
            String type = "Line Chart";
            // Line chart is the default; bar and pie choose their own image resource and caption.
            if (mapGridObject.charttype == mapChartType.bar)
            {
                resource = "BarChartControl";
                type = "Bar Chart";
            }
            else if (mapGridObject.charttype == mapChartType.pie)
            {
                resource = "PieChartControl";
                type = "Pie Chart";
            }
            this.label1.Image = null;
            // The caption is half the control's width, centered at the top.
            this.label1.Size = new System.Drawing.Size(this.Width / 2, 20);
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.Location = new System.Drawing.Point((Width - label1.Width) / 2, 0);
            this.label1.Text = type;
            // The image comes from the resource manager created in InitializeComponent. GetObject
            // gives null for a missing key, and img.Size would then throw, so each chart resource
            // must exist.
            Image img = ((System.Drawing.Image)(resources.GetObject(resource)));

            this.pictureBox1.Image = img;
            this.pictureBox1.Size = img.Size;
            // Centers the picture in the control's current size.
            this.pictureBox1.Location = new System.Drawing.Point(( Width - this.pictureBox1.Width) / 2, ( Height - this.pictureBox1.Height) / 2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);

            if (header != null)
            {
                header.Width = this.Width; ;
                header.Height = defaultcellHeight + 3;
                header.layout();
            }
            // A control shorter than 10 pixels is raised to 100 so the placeholder stays visible.
            if (Height < 10)
                Height = 100;
            Invalidate();

        }
        private void pictureClick(object sender, MouseEventArgs args)
        {
            _mapEditPanel._UserControl_MouseDown(this, args);
        }

        // makes one row of grid
        private Panel makeRow(bool isDetail)
        {
            Panel p = new Panel();

            for (int i = 0; i < columns.Length; i++)
            {
                ColumnDef c = columns[i];
                mapColumn mapColumn = c.mapColumn;
                Color fg = mapColorConvert.mapColorToColor(mapColumn.ForeColor);
                Color bg = mapColorConvert.mapColorToColor(isDetail ? mapColumn.FocusColor : mapColumn.BackColor);
                int xpos = mapColumn.xpos_int;
                int ypos = mapColumn.ypos_int;
                if (ypos == 0 || isDetail || _mapGrid.layout != mapGridLayout.vertical)
                {
                    GridCell cell = new GridCell(mapColumn, isDetail);

                    string annotationFontDefault = "Arial Narrow";

                    if (mapColumn.ypos_int != 0 || _mapGrid.layout == mapGridLayout.horizontal)
                    {
                        string s = _mapGrid.getResourceString(mapColumn.label);
                        cell.Text = s;
                        // An empty or missing label falls back to the field name.
                        if (cell.Text == null || cell.Text == "")
                            cell.Text = mapColumn.field;

                        cell.ForeColor = fg;

                    }
                    else
                    {
                        string s = _mapGrid.getResourceString(mapColumn.label);
                        cell.Text = s == null ? mapColumn.field : s;
                        cell.ForeColor = fg;
                        annotationFontDefault = "Arial Narrow";
                    }
                    Font f = this.gridFont;
                    if (mapColumn.cellfont != null)
                    {
                        f = mapColumn.cellfont.getFont(annotationFontDefault);
                    }
                    cell.Font = f;

                    cell.Left = mapColumn.xpos_int;
                    cell.Top = mapColumn.ypos_int;
                    // Uses the width stored in the ColumnDef, or the column's own width when none
                    // was stored.
                    cell.Width = c.getCalcWidth();
                    cell.BackColor = bg;
                    cell.Height = mapColumn.height_int == 0 ? this.defaultcellHeight : mapColumn.height_int;
                    cell.MouseDown += new MouseEventHandler(PassThrough_MouseDown);
                    p.Controls.Add(cell);
                }
            }
            p.MouseDown += new MouseEventHandler(PassThrough_MouseDown);

            return p;
        }
        private void DeleteField_Click(object sender, EventArgs e)
        {
            // A MapTabFieldsControl parent handles the deletion itself. Any other parent gets a
            // confirmation dialog, and the grid's mParent must be a mapFields or the cast throws.
            if (this.Parent is MapTabFieldsControl)
            {
                MapTabFieldsControl fieldsControl = (MapTabFieldsControl)this.Parent;
                fieldsControl.DeleteField_Click(this, GetMapObject());
            }
            else
            {
                DialogResult dialogResult = MessageBox.Show("Are you sure you want to delete this field?", "Delete Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    mapFields fields = (mapFields)this._mapGrid.mParent;
                    // After removing the grid from its parent's items, clears the focus and the
                    // property view so neither keeps pointing at the deleted field, then tells the
                    // panel.
                    mapArrays.RemoveItemObject(fields.Items, this._mapGrid);
                    _mapEditPanel.mapControlFocus = null;
                    _mapEditPanel.setPropertyObject(null, null);
                    _mapEditPanel.fieldDeleted(GetMapObject());
                }
            }
        }


        protected override bool ProcessKeyPreview(ref Message m)
        {
            // 0x0100 is the Win32 WM_KEYDOWN message. Because this is a key preview, Delete
            // pressed in a child control also starts the delete, and the base call still passes
            // the key on.
            KeyEventArgs e = new KeyEventArgs((Keys)(int)m.WParam | ModifierKeys);
            if (m.Msg == 0x0100 && e.KeyCode == Keys.Delete)
            {
                this.DeleteField_Click(this, null);
            }
            return base.ProcessKeyPreview(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the context menu created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the resource manager keyed on this type, which populateGrid uses to load chart
        /// images. Only pictureBox1 is added here; label1 is added by populateGrid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.resources = new System.ComponentModel.ComponentResourceManager(typeof(MapChartControl));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MapField_ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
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
            this.label1.Image = Pictures.TableDefn;
            this.label1.Location = new System.Drawing.Point(6, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 48);
            this.label1.TabIndex = 6;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(label1.Left, label1.Height);
            this.pictureBox1.Name = "Initial Graphic";

            // 
            // MapChartControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.MapField_ContextMenu;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MapChartControl";
            this.Size = new System.Drawing.Size(303, 214);
            this.Controls.Add(this.pictureBox1);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected System.ComponentModel.ComponentResourceManager resources;
        private ContextMenuStrip MapField_ContextMenu;
        private Label label1;

        /// <summary>
        /// Pairs a mapColumn with its field name, a has-data flag and an optional computed width
        /// that overrides the column's own.
        /// </summary>
        public class ColumnDef
        {
            public String colname;
            public mapColumn mapColumn;
            public bool hasdata;
            bool visible = false;
            int calcwidth;
            char widthType;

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
            /// A stored width of 0 counts as unset: after setCalcWidth(0), a column with width_int
            /// 80 gives 80.
            /// </summary>
            public int getCalcWidth()
            {
                if (this.calcwidth != 0)
                    return this.calcwidth;
                else
                    return mapColumn.width_int;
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
    }
}
