/*
 * Draws an optional one-unit black frame around a single hosted child control, or hosts a
 * validation icon that can be shown or hidden. The first constructor wraps a given control and
 * offsets it by the scaled border size. The second hosts a ValidationIconControl; only that form
 * supports setDrawValidationIcon. On each resize the child is shrunk to fit inside the frame.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class BorderField : Control
    {
        mapColorsCType colors;
        /// <summary>
        /// Border thickness is one unit scaled for the device, so the same frame looks alike at
        /// different screen resolutions.
        /// </summary>
        static int borderWidth = FontUtilities.resizeWidth_X(1);
        static int borderHeight = FontUtilities.resizeHeight_X(1);

        Control field;
        public BorderField(Control field, int height, int width)
        {
            Height = height;
            Width = width;
            Name = field.Name + "Border";
            this.field = field;
            field.Location = new Point(BorderField.borderWidth, BorderField.borderHeight);
            Controls.Add(field);
            TabStop = false;
        }
        ValidationIconControl validationIconControl;
        public FixedWidthField fixedfield;
        /// <summary>
        /// Icon form: the control is 10 wide, and the icon control becomes the hosted child, so
        /// resizing and painting act on it.
        /// </summary>
        public BorderField(int height)
        {
            Size = new Size(10, height);
            validationIconControl = new ValidationIconControl(height);
            field = validationIconControl;
            Controls.Add(validationIconControl);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (field != null)
            {
                // Leaves the border on both sides plus one pixel and keeps any existing top
                // offset. For example, Width 100 with borderWidth 1 gives a child 97 wide; Height
                // 20 with Top 1 gives 20-2-1-1 = 16.
                field.Size = new Size(Width - (BorderField.borderWidth * 2) - 1, Height - (BorderField.borderHeight * 2) - field.Top - 1);
                field.Location = new Point(BorderField.borderWidth, field.Top == 0 ? BorderField.borderHeight : field.Top);
            }


        }

        public void setColors(mapColorsCType colors)
        {
            this.colors = colors;
        }
        private bool hasBorder = false;
        public bool Border
        {
            set
            {
                hasBorder = value;
            }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (hasBorder)
            {

                // The frame is painted by filling the whole area black and then covering the
                // interior with the child's back color, which leaves a black rim of border width.
                Brush blackb = new SolidBrush(Color.Black);
                e.Graphics.FillRectangle(blackb, ClientRectangle);
                Brush b = new SolidBrush(field.BackColor);
                e.Graphics.FillRectangle(b, new Rectangle(BorderField.borderWidth, BorderField.borderHeight, Width - (BorderField.borderWidth * 2), Height - (BorderField.borderHeight * 2)));
                blackb.Dispose();
            }
            else
            {
                // In the icon form, no background clear is done here.
                if (validationIconControl == null)
                {
                    e.Graphics.Clear(field.BackColor);
                }
            }
        }

        /// <summary>
        /// Needs the icon constructor, because validationIconControl is only set there. Showing the
        /// icon raises this control above its siblings, and hiding it sends it behind them.
        /// </summary>
        public void setDrawValidationIcon(bool draw)
        {
            validationIconControl.setDrawIcon(draw);
            if (draw)
            {
                BringToFront();
            }
            else
            {
                SendToBack();
            }
            Refresh();
        }
    }

}
