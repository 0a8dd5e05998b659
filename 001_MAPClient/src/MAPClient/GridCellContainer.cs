/*
 * Provides a scrollable container that holds one control. It copies that control's size and back
 * color, and clears its own background to that color on every paint.
 */
using System.Windows.Forms;

namespace MAPClient
{
    class GridCellContainer : ScrollableControl
    {
        public GridCellContainer(Control gridMainManager)
            : base()
        {
            this.Width = gridMainManager.Width;
            this.Height = gridMainManager.Height;
            this.BackColor = gridMainManager.BackColor;
            this.TabStop = false;
            this.Controls.Add(gridMainManager);
                    
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.Clear(this.BackColor);
        }
    }
}
