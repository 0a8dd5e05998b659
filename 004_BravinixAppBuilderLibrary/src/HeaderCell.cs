using System;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// used for grid column headers
    /// </summary>
    public class HeaderCell : Label
    {
        public HeaderCell(string text, bool allowFocus, Font gridFont)
        {
            this.Text = text;
            TabStop = true;
            this.Font = gridFont;
            // Disabling the label when focus is not allowed also stops it taking focus, even
            // though TabStop is set.
            this.Enabled = allowFocus;
        }
        public int getPreferredWidth()
        {
            return this.Width;
        }
        public void setWidth(int value)
        {
            this.Width = value;
        }
        /// <summary>
        /// set colors from grid color
        /// </summary>
        /// <param name="color">the grid colors</param>
        public void setColors(mapColorsCType color)
        {
            // The colors must be set before the first paint, since OnPaint draws with these stored
            // colors rather than BackColor and ForeColor.
            colors = color;
            this.BackColor = mapColorConvert.mapColorToColor(color.backcolor);
            this.ForeColor = mapColorConvert.mapColorToColor(color.forecolor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            drawing(e.Graphics, colors.BackColor);
        }
        /// <summary>
        /// draw the column header
        /// </summary>
        /// <param name="graphics">surface to draw on</param>
        /// <param name="backColor">background colour of the header</param>
        private void drawing(Graphics graphics, mapColors backColor)
        {
            // One is taken from each size so the bottom and right border lines fall inside the
            // control.
            int h = this.Height - 1;
            int w = getPreferredWidth() - 1;
            /* fill the backgrounded colour except if colour is none 
             * (used to blend the grid colours) */
            Color tmpColor = mapColorConvert.mapColorToColor(backColor);
            // A none background skips the fill so the grid colour behind shows through.
            if (backColor != mapColors.none)
            {
                graphics.FillRectangle(new SolidBrush(tmpColor),
                    0, 1, w, h);
            }

            // draw the borders
            Pen borderPen = new Pen(mapColorConvert.mapColorToColor(colors.BorderColor));
            graphics.DrawLine(borderPen, 0, h, w, h);
            graphics.DrawLine(borderPen, w, 1, w, h - 1);
            // now draw the column name
            int top2 = MapGlobal.textPadding - 2;
            int width2 = w - MapGlobal.textPadding * 2 + 2;

            // The paint font is always Arial Narrow 8 bold, overwriting the field, so the grid
            // font given to the constructor is not used for drawing. getFont returns this font
            // after the first paint.
            font = new Font("Arial Narrow", 8.0f, FontStyle.Bold);
            SizeF textSize = graphics.MeasureString(Text, font);
            // is string wider then the column
            if (textSize.Width < (Width - top2 - MapGlobal.textPadding))
            {
                //centre it within the column, leaving enough room
                // for cell edit icon.
                top2 = (int)((Width - top2 - textSize.Width) / 2.0f) + top2;
            }

            // For example, with textPadding 4, w 99 and a narrow text, top2 starts at 2, width2 is
            // 93, and the text is centred within Width minus the padding.
            RectangleF rect = new RectangleF(top2,
                MapGlobal.textPadding - 2, width2, h - MapGlobal.textPadding + 2);
            SolidBrush fore = new SolidBrush(mapColorConvert.mapColorToColor(colors.ForeColor));
            StringFormat sf = new StringFormat();
            // NoWrap keeps a long name on one line, clipped by the rectangle.
            sf.FormatFlags = StringFormatFlags.NoWrap;
            graphics.DrawString(Text, font,
                fore, rect, sf);
        }
        /// <summary>
        /// save the field for future processing
        /// </summary>
        /// <param name="field">the field name</param>
        public void setField(string field)
        {
            this.field = field;

        }
        /// <summary>
        /// return the associated field
        /// </summary>
        /// <returns>the field name</returns>
        public string getField() { return field; }

        public Font getFont()
        {
            return font;
        }
        public int getPreferredHeight()
        {
            // For example, a 9 point font gives a preferred height of 13.
            return (int)Font.Size + 4;
        }

        public bool isVisible
        {
            get { return visible; }
            set { visible = value; }
        }



        private const int CONTROLL_TEXT_BORDER = 1;
        protected string strFullText;
        protected int preferredWidth;
        protected int height;
        protected long style;
        protected Font font = new Font("Arial Narrow", 9.0f, FontStyle.Regular);
        protected mapColorsCType colors = new mapColorsCType();
        public String field;
        private bool visible;
    }
}
