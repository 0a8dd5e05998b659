/*
 * Paints a small error badge: a filled circle in the project's error colour crossed by a white X,
 * drawn only when enabled. Hiding it shrinks the control to zero size so it takes no space, and
 * showing it restores the stored size.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MAPClient
{
    class ValidationIconControl : Control
    {
        /// <summary>
        /// The size restored when the icon is shown, set to 10 by 10 in the constructor.
        /// </summary>
        public Size drawSize = new Size();
        public ValidationIconControl(int height)
        {
            Size = new Size(10, 10);
            drawSize = Size;
        }
        public bool drawIcon = false;


        static Pen errorPen = new Pen(Color.White);
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (drawIcon)
            {
                Graphics g = e.Graphics;
                Brush circleBrush = new SolidBrush(MapApp.project.getErrorIconBGColor());
                // The circle and both diagonals span the whole control, so the badge scales with
                // its size.
                g.FillEllipse(circleBrush, 0, 0, Width, Height);
                circleBrush.Dispose();
                circleBrush = null;
                g.DrawLine(errorPen, 0, 0, Width, Height);
                g.DrawLine(errorPen, 0, Height, Width, 0);

            }

        }

        public void setDrawIcon(bool draw)
        {
            drawIcon = draw;
            if (draw)
            {
                Size = drawSize;
            }
            else
            {
                // Zero size keeps the hidden icon from covering its neighbours.
                Size = new Size(0, 0);
            }
            Invalidate();
        }
    }
}
