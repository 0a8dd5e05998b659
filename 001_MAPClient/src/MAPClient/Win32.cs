using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MAPClient
{
    /// <summary>
    /// The few GDI calls TextTab paints with, drawn through System.Drawing on the graphics behind
    /// the device context. Pens and brushes are handles to GDI+ objects; a DC starts with a black
    /// pen and a white brush selected, as in GDI.
    /// </summary>
    public class Win32
    {
        public const int PS_SOLID = 0;

        private static readonly IntPtr stockPen = (IntPtr)1;
        private static readonly IntPtr stockBrush = (IntPtr)2;
        private static int lastHandle = 2;
        private static Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        // hdc -> { selected pen, selected brush }
        private static Dictionary<IntPtr, IntPtr[]> selected = new Dictionary<IntPtr, IntPtr[]>();

        static Win32()
        {
            objects[stockPen] = Pens.Black;
            objects[stockBrush] = Brushes.White;
        }

        /// <summary>
        /// The colour as 0x00RRGGBB; read back as a COLORREF (0x00BBGGRR) red and blue trade
        /// places, which is why callers pass colours with R and B swapped.
        /// </summary>
        public static int RGB(Color c)
        {
            return c.ToArgb() & 0xFFFFFF;
        }

        private static Color fromColorRef(uint colorref)
        {
            return Color.FromArgb((int)(colorref & 0xFF), (int)((colorref >> 8) & 0xFF), (int)((colorref >> 16) & 0xFF));
        }

        private static IntPtr add(object gdiObject)
        {
            IntPtr handle = (IntPtr)(++lastHandle);
            objects[handle] = gdiObject;
            return handle;
        }

        public static IntPtr CreatePen(int style, int width, uint colorref)
        {
            return add(new Pen(fromColorRef(colorref), width));
        }

        public static IntPtr CreateSolidBrush(uint colorref)
        {
            return add(new SolidBrush(fromColorRef(colorref)));
        }

        /// <summary>
        /// Selects a pen or a brush into the DC and returns the one of the same kind it replaces.
        /// </summary>
        public static IntPtr SelectObject(IntPtr hdc, IntPtr gdiObject)
        {
            IntPtr[] sel;
            if (!selected.TryGetValue(hdc, out sel))
            {
                sel = new IntPtr[] { stockPen, stockBrush };
                selected[hdc] = sel;
            }
            int kind = (objects[gdiObject] is Pen) ? 0 : 1;
            IntPtr old = sel[kind];
            sel[kind] = gdiObject;
            if (sel[0] == stockPen && sel[1] == stockBrush)
                selected.Remove(hdc);
            return old;
        }

        /// <summary>
        /// Fills with the selected brush and outlines with the selected pen a rectangle whose
        /// corners are quarters of a width x height ellipse.
        /// </summary>
        public static bool RoundRect(IntPtr hdc, int left, int top, int right, int bottom, int width, int height)
        {
            IntPtr[] sel;
            if (!selected.TryGetValue(hdc, out sel))
                sel = new IntPtr[] { stockPen, stockBrush };
            width = Math.Max(1, Math.Min(width, right - left));
            height = Math.Max(1, Math.Min(height, bottom - top));
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(left, top, width, height, 180, 90);
                path.AddArc(right - width - 1, top, width, height, 270, 90);
                path.AddArc(right - width - 1, bottom - height - 1, width, height, 0, 90);
                path.AddArc(left, bottom - height - 1, width, height, 90, 90);
                path.CloseFigure();
                using (Graphics g = Graphics.FromHdc(hdc))
                {
                    g.FillPath((Brush)objects[sel[1]], path);
                    g.DrawPath((Pen)objects[sel[0]], path);
                }
            }
            return true;
        }

        /// <summary>
        /// Stock objects are never deleted.
        /// </summary>
        public static bool DeleteObject(IntPtr gdiObject)
        {
            if (gdiObject == stockPen || gdiObject == stockBrush || !objects.ContainsKey(gdiObject))
                return false;
            ((IDisposable)objects[gdiObject]).Dispose();
            objects.Remove(gdiObject);
            return true;
        }
    }
}
