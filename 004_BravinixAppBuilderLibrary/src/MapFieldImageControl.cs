/*
 * Shows a field's value as an image inside a field control. The value arrives as Base64 text
 * through mapDataControlText and is decoded into the picture box. layout then scales the image
 * with resizeImage and sizes the control around it, with an optional 20-pixel title label above.
 * The constructor that takes a mapField adds a Save Image item to the field's context menu; the
 * item is enabled on opening only when the field has a value. SaveImage_Click decodes the same
 * value again and writes it to a file the user picks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AESEncryption;
using Infragistics.Win.UltraWinGrid;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    public class MapFieldImageControl : FieldControl
    {
        /// <summary>
        /// Only the picture box takes the background colour, and the property can only be set here.
        /// </summary>
        public override Color mapDataControlBackColor
        {
            set
            {
                mapLabelPic.BackColor = value;
            }
        }
        
        public MapFieldImageControl() :base()
        {
            InitializeComponent();
            // The picture box acts as the base class's data control, so inherited code that sizes
            // or colours the data control works on the image.
            MapDataControl = mapLabelPic;
            MapDataControlAppearance = null;
            mapLabel.Appearance.TextVAlign = Infragistics.Win.VAlign.Top;

            this.mapLabel.SizeChanged += new System.EventHandler(mapLabel_SizeChanged);

		}

        private void mapLabel_SizeChanged(object sender, EventArgs e)
        {
           
        }
        
        /// <summary>
        /// Field setup runs before the menu item is added. A null field skips setup but still gets
        /// the Save Image item.
        /// </summary>
        public MapFieldImageControl(mapField mapFieldPar) : this()
        {
            if (mapFieldPar != null)
            {
                setup(mapFieldPar);
            }

            SaveImage = new ToolStripMenuItem();
            this.SaveImage.Image = global::Bravinix.AppBuilder.Library.Pictures.ImageFileSave;
            this.SaveImage.Name = "SaveImage";
            this.SaveImage.Size = new System.Drawing.Size(141, 22);
            this.SaveImage.Text = "Save Image";
            this.SaveImage.Click += new System.EventHandler(this.SaveImage_Click);

            int count = MapField_ContextMenu.Items.Count;
            var size = MapField_ContextMenu.Size;

            // Per-item height comes from the menu's size and item count before SaveImage is added.
            // For example, 66 pixels over 3 items gives 22.
            int vertheight = size.Height/count;           
            
            
            MapField_ContextMenu.Items.Add(SaveImage);                       
            

            
            // The height is reset to that per-item height times the earlier count, which drops any
            // remainder left by the integer division.
            MapField_ContextMenu.Size = new Size(size.Width, vertheight*count);
            

            MapField_ContextMenu.Opening += new System.ComponentModel.CancelEventHandler(MapField_ContextMenu_Opening);
        }

        /// <summary>
        /// Save Image is enabled only when the field holds a non-empty value, because saving
        /// decodes that value.
        /// </summary>
        void MapField_ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string value = _mapField.value;
            this.SaveImage.Enabled = !String.IsNullOrEmpty(value);
        }

        

        #region Overridden by subclasses

      

        #region resize
        /// <summary>
        /// Reads the field's width and height strings. A missing or unparsable value parses to 0
        /// and counts as unspecified: width then falls back to the data control's width and height
        /// to 160. The image is replaced by a smaller thumbnail, keeping its aspect ratio, when it
        /// exceeds a specified limit or exceeds the fallback width. On return, width and height
        /// hold the image's final size, or the limits when there is no image.
        /// </summary>
        private void resizeImage(out int width, out int height)
        {
            int.TryParse(_mapField.height, out height);
            int.TryParse(_mapField.width, out width);
            Boolean specWidth = true;
            if (width == 0)
            {
                specWidth = false;
                width = this.MapDataControl.Width;
            }
            Boolean specHeight = true;
            if (height == 0)
            {
                specHeight = false;
                height = 160;
            }
            if (mapLabelPic.Image != null)
            {
                Image originalImage = mapLabelPic.Image;
                double widthtoheight = (double)originalImage.Width / (double)originalImage.Height;
                double heighttowidth = (double)originalImage.Height / (double)originalImage.Width;
                int newWidth = 0;
                int newHeight = 0;

                // Example: a 400x200 image with only width 100 specified passes this test, fails
                // the inner height test and becomes 100x50.
                if (originalImage.Width > width && specWidth != false)
                {
                    if (originalImage.Height > height && specHeight != false)
                    {
                        // The image ratio is compared with the bounding box ratio. For example, a
                        // 400x200 image with both limits at 100x100 has ratio 2 against 1, so it
                        // becomes 100x50.
                        if (widthtoheight > (double)width / (double)height)
                        {
                            newWidth = width;
                            newHeight = (int)(width * heighttowidth);
                        }
                        else
                        {
                            newWidth = (int)(height * widthtoheight);
                            newHeight = height;
                        }
                    }
                    else
                    {
                        newWidth = width;
                        newHeight = (int)(width * heighttowidth);
                    }
                }
                else if (originalImage.Height > height && specHeight != false)
                {   
                    newWidth = (int)(height * widthtoheight);
                    newHeight = height;
                }
                else if (originalImage.Width > width)
                {
                    newWidth = width;
                    newHeight = (int)(width * heighttowidth);
                }

                // Zero in either dimension means no branch applied, or truncation reached 0, and
                // the image is left as it is.
                if (newWidth != 0 && newHeight != 0)
                {
                    Image newImage = originalImage.GetThumbnailImage(newWidth, newHeight, null, IntPtr.Zero);
                    mapLabelPic.Image = newImage;
                }
                height = mapLabelPic.Image.Height;
                width = mapLabelPic.Image.Width;
            }
        }
        #endregion

        /// <summary>
        /// Placement of parts of the control
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public override void layout(int width,int height)
        {
            if (Parent != null && _mapField != null )
            {
                mapLabelPic.Width = width;
                mapLabelPic.Left = 0;
            }
            int height2;
            int c;
            // Only the resulting height is used. resizeImage may swap in the scaled image, so it
            // must run before the lines below read the image's height.
            resizeImage(out c, out height2);
            if (mapLabelPic.Image != null)
            {
                mapDataControl.Height = mapLabelPic.Image.Height;
            }

            // Case where the map Field is inside another field or header
            // In this case the field width is set to not be the width of the screen 
            if (_mapField != null && (_mapField.mParent.mParent is mapHeader || _mapField.mParent.mParent is mapField))
            {
                // Fields nested in a header or another field take their width from calcwidth,
                // given the image width or 40 when there is no image.
                int width2 = 40;
                if (mapLabelPic.Image != null)
                {
                    width2 = mapLabelPic.Image.Width;
                }
                int c2 = _mapField.calcwidth(width, width2);
                this.Width = c2;
            }
            else
            {
                this.Width = width;
            }

            // An empty title hides the label, so the control is exactly the image height.
            // Otherwise the image sits 20 pixels down, below a 20-pixel label.
            String title = _mapField.getResourceString(_mapField.title);
            if (mapObject.IsEmpty(title))
            {
                // Don't show label if text is empty           
                mapLabelPic.Top = 0;
                this.mapLabel.Visible = false;
                this.Height = height2;
            }
            else
            {
                this.mapLabel.Visible = true;
                this.mapLabel.Height = 20;
                mapLabel.Left = 0;
                mapLabelPic.Left = 0;
                mapLabelPic.Top = 20;
                this.Height = height2 + 20;
            }
            mapDataControl.Height = this.Height;
        }

        /// <summary>
        /// The control shows an image, so it has no sample text.
        /// </summary>
        protected override string getSampleText()
        {
            return "";
        }

        #region mapDataControlText [Browsable(false)] [Setter]  
        [Browsable(false)]  
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string mapDataControlText
        {
            set
            {
                // Any failure, such as invalid Base64 or unreadable image data, ends in the empty
                // catch, so the previous image stays shown.
                try
                {
                    // Non-empty text is Base64 image data, and the parent is told of the change
                    // only after a successful decode. Null or empty text clears the picture.
                    if (value != null && value != "")
                    {
                        byte[] bytearray = Convert.FromBase64String(value);
                        System.IO.MemoryStream fs = new System.IO.MemoryStream(bytearray);
                       
                        Image img = Image.FromStream(fs);

                        mapLabelPic.Image = img;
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

        
        #endregion
        #endregion

        /// <summary>
        /// Decodes the field value again rather than saving the displayed image, so the file holds
        /// the full-size picture even when resizeImage shrank the display. Cancelling the dialog
        /// does nothing, and decoding or save errors go to ErrorHandler.handleError.
        /// </summary>
        public void SaveImage_Click(object sender, EventArgs e)
        {
            try
            {
                string value = _mapField.value;

                var saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "All Supported Images (*.jpg; *.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp;|JPEG (*.jpg; *.jpeg)|*.jpg;*.jpeg|PNG (*.png)|*.png|Bitmap (*.bmp)|*.bmp";
                var result = saveFileDialog1.ShowDialog();
                if (result == DialogResult.OK)
                {
                    byte[] bytearray = Convert.FromBase64String(value);
                    System.IO.MemoryStream fs = new System.IO.MemoryStream(bytearray);

                    Image img = Image.FromStream(fs);

                    img.Save(saveFileDialog1.FileName);

                }
            }catch(Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        #region Windows Form Designer generated code
        /// <summary> 
  	    /// Clean up any resources being used.
  	    /// </summary>
  	    protected override void Dispose( bool disposing )
  	    {
  		    if( disposing && components != null)
  		    {
  			    components.Dispose();
  		    }
  		    base.Dispose( disposing );
  	    }
             
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mapLabelPic = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // mapLabel
            // 
            this.mapLabel.Location = new System.Drawing.Point(3, 8);
            this.mapLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.mapLabel.Size = new System.Drawing.Size(419, 31);
            // 
            // mapLabelPic
            // 
            this.mapLabelPic.Location = new System.Drawing.Point(8, 46);
            this.mapLabelPic.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mapLabelPic.Name = "mapLabelPic";
            this.mapLabelPic.Size = new System.Drawing.Size(412, 165);
            this.mapLabelPic.TabIndex = 6;
            this.mapLabelPic.Text = "image";
            // 
            // MapFieldImageControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mapLabelPic);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "MapFieldImageControl";
            this.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Size = new System.Drawing.Size(428, 220);
            this.Controls.SetChildIndex(this.mapLabel, 0);
            this.Controls.SetChildIndex(this.mapLabelPic, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Fields
        private System.Windows.Forms.PictureBox mapLabelPic;
        /// <summary>
        /// Created only in the constructor that takes a mapField.
        /// </summary>
        private ToolStripMenuItem SaveImage;
        private System.ComponentModel.IContainer components;
        #endregion

       
    }
}
