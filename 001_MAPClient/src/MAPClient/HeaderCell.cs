/*
 * Draws and manages one clickable column header in a grid. It paints borders, a divider, an
 * optional filter dot and sort triangle, and the column title, and it reports focus and clicks to
 * its containers. The parent must be a HeaderRowManager, and the focus and click handlers keep its
 * focusHeaderCell pointing at the active cell. The grandparent must be a BravinixGrid, which is
 * asked to show the header menu on click. setColors must run before the first paint, because it
 * alone builds the pen and brush the painter uses.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class HeaderCell : Control
    {
        protected string strFullText;
        protected int preferredWidth;
        protected Font font;
        protected int height;
        protected long style;
        /// <summary>
        /// Sort direction: true paints the upward triangle. It only matters while m_isSorted is
        /// set.
        /// </summary>
        private bool sortasc = true;
        public string field;
        protected Bravinix.ProjectObjectModel.mapColorsCType colors = new Bravinix.ProjectObjectModel.mapColorsCType();
        protected bool m_isFiltered;
        protected bool m_isSorted;
        private bool hasFocus = false;
        private bool visible = false;
        private const int CONTROLL_TEXT_BORDER = 1;

        private bool m_isFirstHeaderCell = false;
        private BravinixGrid grid;
        private Bravinix.ProjectObjectModel.mapColumn column;

        Color foreColor;
        Pen borderPen;
        SolidBrush foreColorBrush;

        int textX;
        StringFormat format = new StringFormat();

        /// <summary>
        /// Enabled follows allowFocus, so a header built with false takes neither focus nor clicks.
        /// TabStop is off, so keyboard tabbing skips headers. The context menu's Popup is handed to
        /// the grid's contextmenu_Popup.
        /// </summary>
        public HeaderCell(string text, bool allowFocus, Font gridFont, BravinixGrid grid, Bravinix.ProjectObjectModel.mapColumn column)
        {
            this.Text = text;
            this.TabStop = false;
            this.column = column;
            this.font = gridFont;
            this.Enabled = allowFocus;
            this.grid = grid;

            this.ContextMenu = new ContextMenu();
            this.ContextMenu.Popup += new EventHandler(grid.contextmenu_Popup);

            // Single-line, horizontally centred text; drawing supplies the layout rectangle.
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Alignment = System.Drawing.StringAlignment.Center;
        }

        protected override void OnClick(EventArgs e)
        {
            // The casts throw InvalidCastException if the cell sits in any other container. The
            // manager is pointed here explicitly before the grid is asked for the header menu.
            this.Focus();
            HeaderRowManager manager = (HeaderRowManager)this.Parent;
            manager.focusHeaderCell = this;
            ((BravinixGrid)this.Parent.Parent).showHeaderMenu(true);

        }

        public bool addMenuItems(BravinixGrid grid, System.Windows.Forms.ContextMenu menu, string currentFilter, bool isClickMenu)
        {
            Bravinix.ProjectObjectModel.mapMenuItem[] items = null;
            // Click menus come from the column's menuitems, and right-click menus come from
            // contextmenus.
            if(isClickMenu)
                items = this.column.menuitems;
            else
                items = this.column.contextmenus;

            // A column without items leaves the menu untouched and reports false.
            if(items == null)
                return false;

            // A single ActionData, built from the grid's current row, app instance and field list,
            // is shared by every item created below.
            ActionData data = new ActionData(grid, grid.getDataRow(), grid.getAppInstance(), grid.getScreenInterface().getFieldList(), grid.getScreenInterface());
            for(int i = 0; i < items.Length; i++)
            {
                Bravinix.ProjectObjectModel.mapMenuItem item = items[i];
                MenuItem mi = BravinixTrigger.createMenuItem(item, data);

                menu.MenuItems.Add(mi);

            }

            return true;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Logger.log("hc lost focus " + this.Text);
            HasFocus = false;
            HeaderRowManager manager = (HeaderRowManager)this.Parent;
            // The pointer is cleared only if it still names this cell, because another header may
            // already have claimed it.
            if (manager.focusHeaderCell == this)
            {
                manager.focusHeaderCell = null;
            }
            this.Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            Logger.log("hc got focus " + this.Text);
            HasFocus = true;
            HeaderRowManager manager = (HeaderRowManager)this.Parent;
            manager.focusHeaderCell = this;

            this.Invalidate();
        }

        public int getPreferredWidth()
        {
            // Returns the current Width, so painting spans the real control width.
            return this.Width;
        }

        public void setWidth(int value)
        {
            this.Width = value;
        }

        public void setColors(Bravinix.ProjectObjectModel.mapColorsCType color)
        {
            colors = color;
            // Rebuilds the pen and brush that drawing needs; until this runs they are null.
            setDrawingComponents();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Focused chooses FocusColor over BackColor; the HasFocus flag is not consulted.
            drawing(e.Graphics, this.Focused ? colors.FocusColor : colors.BackColor);
        }

        private void setDrawingComponents()
        {
            foreColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(colors.ForeColor);
            borderPen = new Pen(Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(colors.BorderColor));
            foreColorBrush = new SolidBrush(foreColor);
        }

        Point[] ascTrianglePts;
        Point[] desTrianglePts;
        Point[] drawingTrianglePts;

        private void drawing(Graphics graphics, Bravinix.ProjectObjectModel.mapColors backColor)
        {
            // The last drawable pixel row and column are Height-1 and Width-1.
            int height = this.Height - 1;
            int width = getPreferredWidth() - 1;

            Color cBackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(backColor);
            // Default skips the fill, leaving the control's own background showing.
            if (backColor != mapColors.Default)
                graphics.FillRectangle(new SolidBrush(cBackColor), 0, 1, width, height);

            // this is the top border
            graphics.DrawLine(borderPen, 0, 0, width, 0);

            // this is the bottom border
            graphics.DrawLine(borderPen, 0, height, width, height);

            // this is the left border if it's the first headercell
            if (this.isFirstHeadercell)
                graphics.DrawLine(borderPen, 0, 1, 0, height);

            // draw the divider line between the headercells
            graphics.DrawLine(borderPen, width - 1, 3, width - 1, height - 4);
            // A white line one pixel right of the dark divider pairs with it along the same
            // vertical span.
            Pen pp = new Pen(Color.White);
            graphics.DrawLine(pp, width, 3, width, height - 4);

            if (m_isFiltered)
            {
                // The filter dot sits in the lower-left quarter. With Height 21, height is 20 and
                // the circle is 10 by 10 at (0,10).
                Rectangle rect = new Rectangle(0, height / 2, height / 2, height / 2);
                graphics.FillEllipse(foreColorBrush, rect);
            }

            if (m_isSorted)
            {
                // The points are computed once, from the height at the first sorted paint, and
                // reused after that.
                if (ascTrianglePts == null || desTrianglePts == null)
                {
                    // With height 20, ascending is (0,10),(10,10),(5,0), apex up. Descending is
                    // flipped, with its apex at (5,10).
                    ascTrianglePts = new Point[] { new Point(0, height / 2), new Point(height / 2, height / 2), new Point(height / 4, 0) };
                    desTrianglePts = new Point[] { new Point(0, 0), new Point(height / 2, 0), new Point(height / 4, (height / 2)) };
                }

                if (sortasc) drawingTrianglePts = ascTrianglePts;
                else drawingTrianglePts = desTrianglePts;

                graphics.FillPolygon(foreColorBrush, drawingTrianglePts);
            }

            textX = 0;
            // The text shifts right by half the control height to clear the dot or triangle. For
            // example, Height 21 gives textX 10 and a layout width of width minus 10.
            if (m_isFiltered || m_isSorted)
                textX += this.Height / 2;

            SizeF textSize = graphics.MeasureString(Text, font);
            RectangleF layoutRect = new RectangleF(textX, 0, width - textX, height);

            graphics.DrawString(Text, font, foreColorBrush, layoutRect, format);
        }

        public void setField(string field)
        {
            this.field = field;
        }

        public string getField()
        {
            return field;
        }

        public void setFiltered(bool filtered)
        {
            m_isFiltered = filtered;
        }

        /// <summary>
        /// These only set flags; the change shows at the next paint.
        /// </summary>
        public void setSorted(bool sorted, bool asc)
        {
            m_isSorted = sorted;
            sortasc = asc;
        }

        public bool isFirstHeadercell
        {
            get { return m_isFirstHeaderCell; }
            set { m_isFirstHeaderCell = value; }
        }

        public bool isSorted()
        {
            return m_isSorted;
        }

        public bool getSortDir()
        {
            return sortasc;
        }

        public Font getFont()
        {
            return font;
        }

        public int getPreferredHeight()
        {
            // The font size is truncated, then 4 pixels are added: 8.25pt gives 12.
            return ((int)(this.font.Size)) + 4;
        }

        public bool setVisible
        {
            // Only stores a flag; Control.Visible is unaffected.
            get { return this.visible; }
            set { visible = value; }
        }

        protected bool HasFocus
        {
            set { this.hasFocus = value; }
            get { return this.hasFocus; }
        }
    }
}
