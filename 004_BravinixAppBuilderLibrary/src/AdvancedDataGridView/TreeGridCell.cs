/*
 * Draws the tree column's cell of a TreeGridNode row. Paint widens the left padding so the base
 * text starts after the indent slot and the optional image, then draws the image and, for nodes
 * with children, a plus or minus box in the slot. A mouse press inside the slot toggles the node
 * through Expand or Collapse.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AdvancedDataGridView
{
    /// <summary>
    /// The cell of a TreeGridColumn: its text is indented by the node's level, after a box that
    /// expands or collapses the node when clicked (shown only for nodes with children), and the
    /// column's DefaultNodeImage when it has one.
    /// </summary>
    public class TreeGridCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Width of one tree level and of the slot that holds the box; a level 3 node's slot starts
        /// at (3 - 1) * 16 = 32 pixels.
        /// </summary>
        private const int INDENT_WIDTH = 16;
        /// <summary>
        /// The box is centered in its slot, so it sits (16 - 8) / 2 = 4 pixels in from the slot's
        /// left edge.
        /// </summary>
        private const int GLYPH_SIZE = 8;

        private TreeGridNode Node
        {
            // Null when the row is not a TreeGridNode, such as a plain row added to Rows; such a
            // cell gets no box or image, and clicks on it do nothing.
            get { return this.OwningRow as TreeGridNode; }
        }

        private Image NodeImage
        {
            get
            {
                TreeGridColumn column = this.OwningColumn as TreeGridColumn;
                return column == null ? null : column._defaultNodeImage;
            }
        }

        private int GlyphLeft
        {
            // Top-level nodes are level 1, so their slot starts at the cell's left edge.
            get { return Node == null ? 0 : (Node.Level - 1) * INDENT_WIDTH; }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            TreeGridNode node = Node;
            Image image = NodeImage;
            // For example, a level 2 node with a 16-pixel image gives 16 + 16 + 16 + 2 = 50 pixels
            // before the text.
            int textLeft = GlyphLeft + INDENT_WIDTH + (image == null ? 0 : image.Width + 2);
            // The padding must be set before base.Paint, because the base draws the text inside
            // it.
            cellStyle.Padding = new Padding(textLeft, cellStyle.Padding.Top, cellStyle.Padding.Right, cellStyle.Padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            if (node == null)
                return;
            if (image != null)
                graphics.DrawImage(image, cellBounds.Left + GlyphLeft + INDENT_WIDTH, cellBounds.Top + (cellBounds.Height - image.Height) / 2);
            if (node.Nodes.Count > 0)
            {
                Rectangle glyph = new Rectangle(cellBounds.Left + GlyphLeft + (INDENT_WIDTH - GLYPH_SIZE) / 2, cellBounds.Top + (cellBounds.Height - GLYPH_SIZE) / 2, GLYPH_SIZE, GLYPH_SIZE);
                graphics.FillRectangle(Brushes.White, glyph);
                graphics.DrawRectangle(Pens.Gray, glyph);
                int middleY = glyph.Top + GLYPH_SIZE / 2;
                graphics.DrawLine(Pens.Black, glyph.Left + 2, middleY, glyph.Right - 2, middleY);
                // A collapsed node also gets the vertical stroke, which turns the minus into a
                // plus.
                if (!node._isExpanded)
                {
                    int middleX = glyph.Left + GLYPH_SIZE / 2;
                    graphics.DrawLine(Pens.Black, middleX, glyph.Top + 2, middleX, glyph.Bottom - 2);
                }
            }
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseDown(e);
            TreeGridNode node = Node;
            // e.X is relative to the cell, and the whole 16-pixel slot counts as the hit area, not
            // only the 8-pixel box.
            if (node == null || node.Nodes.Count == 0 || e.X < GlyphLeft || e.X >= GlyphLeft + INDENT_WIDTH)
                return;
            if (node._isExpanded)
                node.Collapse();
            else
                node.Expand();
        }
    }
}
