using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;

namespace MAPClient.bravinixUI.imagefield
{
    /// <summary>
    /// Draws its image with one colour made transparent: the top-left pixel of the image or the
    /// last BackColor set, whichever was assigned later.
    /// </summary>
    class BravinixPictureBox : PictureBox
    {
        private Color bgColor; // the desired background color

        public BravinixPictureBox()
        {
        }

        public new Color BackColor
        {
            get { return base.BackColor; }

            set
            {
                // Setting BackColor after Image replaces the image's transparent colour with the
                // background colour.
                base.BackColor = value;
                bgColor = base.BackColor;
            }
        }

        public new Image Image
        {
            get { return base.Image; }

            set
            {
                // Reassigning the same image keeps the current key colour and size.
                if (value == base.Image)
                { return; }
                if (value != null)
                {
                    Bitmap bmp = new Bitmap(value);
                    this.bgColor = bmp.GetPixel(0, 0);

                    // The control is resized to the image. A null image keeps the old key colour.
                    Width = value.Width;
                    Height = value.Height;
                }
                base.Image = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);

            //return if there is no image to draw
            if (Image == null)
            {
                return;
            }

            // create an ImageAttributes and set the color key to bgColor.
            ImageAttributes imgAttr = new ImageAttributes();
            // Pixels matching bgColor are skipped, leaving the cleared background visible.
            imgAttr.SetColorKey(bgColor, bgColor);

            // create a destination rectangle the same size as the original image.
            Rectangle destRect = new Rectangle(0, 0, Image.Width, Image.Height);

            // render the image onto our control, using the image attributes.
            e.Graphics.DrawImage(this.Image, destRect, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, imgAttr);
        }
    }
}
