/*
 * Shows a mapField's value as a picture, with the field title in a label above it when a title is
 * set. The value arrives as Base64 image text through mapDataControlText, which loads it into the
 * PictureBox. layout then calls resizeImage to shrink the picture to the field's width and height
 * limits, and sizes the control around the result. The picture is replaced in place by a smaller
 * thumbnail, so a shrunk image does not grow back if the limits are later raised without a new
 * value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using System.IO;
using Infragistics.Win.UltraWinGrid;
using System.Drawing;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapFieldMapControl : FieldControl
    {
        public MapFieldMapControl()
        {
            InitializeComponent();

            // The PictureBox is the data control. It has no Infragistics Appearance, so none is
            // given to the base.
            MapDataControl = mapLabelPic;
            MapDataControlAppearance = null;

            // Keeps the title text at the top of its label.
            mapLabel.Appearance.TextVAlign = Infragistics.Win.VAlign.Top;

            mapLabel.SizeChanged += new EventHandler(mapLabel_SizeChanged);
        }

        void mapLabel_SizeChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// The back colour is applied to the picture area only.
        /// </summary>
        public override Color mapDataControlBackColor
        {
            set
            {
                mapLabelPic.BackColor = value;
            }

        }

        public MapFieldMapControl(Bravinix.ProjectObjectModel.mapField mapFieldPar)
            : this()
        {            
            // A null field leaves the control unconfigured.
            if (mapFieldPar != null)
            {
                setup(mapFieldPar);              
            }
        }

        /// <summary>
        /// Returns the size the picture will occupy. Width and height are parsed with TryParse, so
        /// blank or non-numeric text becomes 0 and counts as unset. An unset width falls back to
        /// the data control's width, and an unset height falls back to 160. Only limits that were
        /// actually set are enforced in the first two branches.
        /// </summary>
        private void resizeImage(out int width, out int height)
        {                       
            int.TryParse(_mapField.height, out height);            
            int.TryParse(_mapField.width, out width);            

            bool useImageWidth = true;
            if (width == 0)
            {
                useImageWidth = false;
                width = MapDataControl.Width;
            }

            bool useImageHeight = true;
            if (height == 0) 
            {
                useImageHeight = false;
                height = 160;
            }

            if (mapLabelPic.Image != null)
            {
                System.Drawing.Image img = mapLabelPic.Image;
                // ratio is width over height and ratio2 is its inverse. They keep the aspect when
                // one side is fixed.
                double ratio = (double)img.Width / (double)img.Height;
                double ratio2 = (double)img.Height / (double)img.Width;

                int resizedWidth = 0;
                int resizedHeight = 0;
                                
                // Example: with limits of 200 by 100, a 400 by 300 image exceeds both. Its ratio
                // of 1.33 is not above the box ratio of 2, so the height binds and the result is
                // 133 by 100. A 400 by 100 image exceeds only the width and becomes 200 by 50.
                if (img.Width > width && useImageWidth != false )
                {
                    if (img.Height > height && useImageHeight != false)
                    {
                        if (ratio > (double)width / (double)height)
                        {
                            resizedWidth = width;
                            resizedHeight = (int)(width * ratio2);
                        }
                        else
                        {
                            resizedWidth = (int)(height * ratio);
                            resizedHeight = height;
                        }
                    }
                    else
                    {                                                
                        resizedWidth = width;
                        resizedHeight = (int)(width * ratio2);
                        
                    }
                }
                else if (img.Height > height && useImageHeight != false )
                {
                    resizedWidth = (int)(height * ratio);                    
                    resizedHeight = height;
                }
                else if (img.Width > width)
                {                    
                    resizedWidth = width;
                    resizedHeight = (int)(width * ratio2);
                }

                // Zero sizes mean the image already fits or a side rounded down to zero, and in
                // both cases the image is left as it is.
                if (resizedWidth != 0 && resizedHeight != 0)
                {
                    System.Drawing.Image thumb = img.GetThumbnailImage(resizedWidth, resizedHeight, null, IntPtr.Zero);

                    mapLabelPic.Image = thumb;
                }

                // With an image, its final size replaces the limits as the result. Without one,
                // the limits themselves are returned.
                height = mapLabelPic.Image.Height;
                width = mapLabelPic.Image.Width;
            }
        }
        
        public override void layout(int width, int height)
        {
            // The picture takes the full given width only when the control has both a parent and a
            // field.
            if (this.Parent != null && _mapField != null)
            {
                mapLabelPic.Width = width;
                mapLabelPic.Left = 0;                
            }
            int newHeight;
            int newWidth;
            resizeImage(out newWidth, out newHeight);
            
            if (mapLabelPic.Image != null)
            {
                mapDataControl.Height = mapLabelPic.Image.Height;
            }

            // Inside a header or another field, the width comes from calcwidth, using the image
            // width or 40 when there is no image. Elsewhere the control takes the given width.
            if (_mapField != null && (_mapField.mParent.mParent is mapHeader ||
                    _mapField.mParent.mParent is mapField))
            {
                int mapDataWidth = 40;
                if (mapLabelPic.Image != null)
                {
                    mapDataWidth = mapLabelPic.Image.Width;
                }

                int calculatedWidth = _mapField.calcwidth(width, mapDataWidth);

                this.Width = calculatedWidth;
            }
            else
            {
                this.Width = width;
            }

            string title = _mapField.getResourceString(_mapField.title);
            // Without a title, the label is hidden and the picture sits at the top. With a title,
            // a 20-pixel label row sits above the picture, so a 100-pixel image gives a 120-pixel
            // control.
            if (mapObject.IsEmpty(title))
            {
                mapLabelPic.Top = 0;
                mapLabel.Visible = false;
                this.Height = newHeight;
            }
            else
            {
                mapLabel.Visible = true;
                mapLabel.Height = 20;
                mapLabel.Left = 0;

                mapLabelPic.Left = 0;
                mapLabelPic.Top = 20;

                this.Height = newHeight + 20;
            }

            // The data control is finally stretched to the whole control height, replacing the
            // image height set earlier.
            mapDataControl.Height = Height;          
         
        }

        protected override string getSampleText()
        {
            return "";
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string mapDataControlText
        {
            set
            {
                try
                {
                    // A loaded image notifies the parent of a change to valueField, but clearing
                    // with an empty value does not. Bad Base64 or image data is caught and
                    // ignored, leaving the current picture.
                    if (value != null && value != "")
                    {
                        byte[] aa = Convert.FromBase64String(value);
                        MemoryStream ms = new MemoryStream(aa);
                        System.Drawing.Image image = System.Drawing.Image.FromStream(ms);
                        mapLabelPic.Image = image;
                        m_mapParent.notifyChange("valueField");
                    }
                    else
                    {
                        mapLabelPic.Image = null;
                    }
                }
                catch (Exception)
                {

                }
            }
        }
    }
}
