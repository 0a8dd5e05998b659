/*
 * A popup control that shows a thumbnail with a zoom rectangle drawn over it, plus a column of
 * buttons. The buttons zoom in, zoom out, reset to full size and step through image rows of a
 * table. Mouse drags, right clicks, double clicks and arrow keys move or zoom the rectangle, and
 * every change raises OnZoomRegionChanged with the rectangle and factor. A four-second timer hides
 * the control once input stops. setImage must run before zooming or dragging, because those read
 * the thumbnail's Image. setTable and setColumnName must run before stepping between rows, and the
 * control's Parent must be a PreviewImage.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;

namespace MAPClient
{
	/// <summary>
	///   Summary description for ThumbnailViewer.
	/// </summary>
	public class ThumbnailViewer : Control
	{
		// Our delegate we use to register
		// and initiate to update all
		// the coordinates
        public delegate void OnZoomRegionChangedEventHandler(Rectangle rect, double zoomFactor);
        /// <summary>
        /// Raised by CalculateZoomFactor, mouse down, a drag step and every hooked key-down, each
        /// time with the current zoomrect and zoomFactor.
        /// </summary>
        public event OnZoomRegionChangedEventHandler OnZoomRegionChanged;

		// Timer that hides the popup when idle
		private System.Windows.Forms.Timer timer;

		// The original zoomed rectangle
		private System.Drawing.Rectangle zoomrect; 

		// Wheter we are moving it
		private bool m_bCapture; 

		// The capture point of the
		// zoom rect to move
		private System.Drawing.Point m_CapturePoint;

		System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBoxThumbNail;
		private System.Windows.Forms.PictureBox pictureBoxZoomIn;
		private System.Windows.Forms.PictureBox pictureBoxZoomOut;
		private System.Windows.Forms.PictureBox pictureBoxViewFullSize;
		private System.Windows.Forms.PictureBox pictureBoxNextImage;
		private System.Windows.Forms.PictureBox pictureBoxPreviousImage;

        private BravinixDataTable table;
        private int index;
        private string columnName;
        /// <summary>
        /// Width added beside the thumbnail in the constructor so the button column fits.
        /// </summary>
        public static int BUTTONSPACE = 35;
		// The marking color
		private System.Drawing.Color m_ColorMark; 
		/// <summary>
		/// Starts at 0. The first zoom call moves it into the range 1 to 6, and later calls keep it
		/// there.
		/// </summary>
		private double zoomFactor;

		public ThumbnailViewer()
		{
			timer = new System.Windows.Forms.Timer();
			zoomrect = Rectangle.Empty;
			m_CapturePoint = Point.Empty;
			m_ColorMark = Color.Green;
			InitializeComponent();
            
            zoomrect = new Rectangle();
			// We need to get all keyboard and
			// mouse events.

            WndProcHooker.HookWndProc(this, WndProcCallback, WndProcHooker.WM_KEYDOWN);
            // WM_KEYDOWN is hooked on both this control and the thumbnail box, so arrow keys reach
            // WndProcCallback whichever one has focus.
            WndProcHooker.HookWndProc(pictureBoxThumbNail, WndProcCallback, WndProcHooker.WM_KEYDOWN);
			timer.Interval = 4000;
			timer.Tick += new EventHandler(timer_Tick);
            this.SuspendLayout();
            pictureBoxThumbNail.Location = new Point(5, 5);
            // A third of the primary screen's working area. For a 1024x768 area this gives
            // 341x256.
            pictureBoxThumbNail.Size = new Size(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width / 3, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height / 3);
            int height = pictureBoxThumbNail.Size.Height + 10;
            // Keeps the control tall enough for the previous-image button, whose bottom is 129. A
            // 300-pixel working height gives a 100-pixel thumbnail, so height 110 is raised to
            // 130.
            if (height < pictureBoxPreviousImage.Bottom)
                height = pictureBoxPreviousImage.Bottom + 1;
            this.Size = new Size(pictureBoxThumbNail.Size.Width + BUTTONSPACE, height);
            // Moves every button into a column just right of the thumbnail's width.
            pictureBoxZoomIn.Left = pictureBoxThumbNail.Width + 5;
            pictureBoxZoomOut.Left = pictureBoxThumbNail.Width + 5;
            pictureBoxViewFullSize.Left = pictureBoxThumbNail.Width + 5;
            pictureBoxNextImage.Left = pictureBoxThumbNail.Width + 5;
            pictureBoxPreviousImage.Left = pictureBoxThumbNail.Width + 5;
            this.ResumeLayout();

		}

        /// <summary>
        /// The next button appears only when there is more than one row. The previous button stays
        /// hidden until moveToNextImage reaches index 1.
        /// </summary>
        public void setTable(BravinixDataTable table)
        {
            this.table = table;
            if (this.table.getAllRows().Count > 1)
            {
                Controls.Add(pictureBoxNextImage);
            }
            index = 0; 
        }
        public void setColumnName(string columnName)
        {
            this.columnName = columnName;
        }

		// Sets the image to be shown in the thumbnail
		public void setImage(Bitmap img)
		{
			// The mark colour comes from ImageUtility for this image, and setting it invalidates
			// the thumbnail.
			MarkColor = ImageUtility.GetDominantColor(img, false);
			// zoomrect below is in image pixels, inset one pixel on each side so the border stays
			// visible.
			pictureBoxThumbNail.Image = img;

			// We set the initial rectangle
			// Adjust borders of 2 pixels
			zoomrect = new Rectangle(1, 1, pictureBoxThumbNail.Image.Width - 2, pictureBoxThumbNail.Image.Height - 2);
		}


		/// <summary>
		/// Turning the timer off makes each showing hide only once.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			timer.Enabled = false;
			Hide();
		}

		public double ZoomFactor
		{
			get { return zoomFactor; }
		}

		/// <summary>
		///   Size of the thumbnail area
		/// </summary>
		public Size WindowSize
		{
			get
			{
				return pictureBoxThumbNail.Size;
			}
		}

		// Marking color
		public Color MarkColor
		{
			get
			{
				return m_ColorMark;
			}

			set
			{
				m_ColorMark = value;
				// We need to invalidate
				// it for repaint
				pictureBoxThumbNail.Invalidate();
			}
		}


        public void pictureBoxViewFullSizeClick(object sender, EventArgs e)
        {  
            CalculateZoomFactor(0);
        }


        private void pictureBoxZoomInClick(object sender, EventArgs e)
        {
            CalculateZoomFactor(1);
        }


        private void pictureBoxZoomOutClick(object sender, EventArgs e)
        {
            CalculateZoomFactor(-1);
        }

        private void pictureBoxNextImageClick(object sender, EventArgs e)
        {
            moveToNextImage();
        }

        private void pictureBoxPreviousImageClick(object sender, EventArgs e)
        {
            moveToPrevImage();
        }
        // Custom zoom method
        // Just a simple algo for this sample
        public void CalculateZoomFactor(int zoomMode)
        {
            // Mode 0 resets to factor 1, mode 1 zooms in up to 6, and mode -1 zooms out down to 1.
            // The timer is stopped here and restarted at the end, so the popup stays up four
            // seconds after the change.
            timer.Enabled = false;
            timer.Interval = 4000;
			int width;
			int height;
			int x;
			int y;
			switch(zoomMode)
			{
			case 0:
				zoomFactor = 1;
				break;
			case 1:
				if(zoomFactor < 6)
					zoomFactor += 1;
				break;
			case -1:
				if(zoomFactor > 1 )
					zoomFactor -= 1;
				else
					zoomFactor = 1;
				break;
			}
			// At factor 1 the rectangle covers the whole thumbnail box from the origin.
			if(zoomFactor==1)
			{
				// Needed so dont have the wrong
				// aspec ratio for some images
				zoomrect.Width = pictureBoxThumbNail.Width;
				zoomrect.Height = pictureBoxThumbNail.Height;
				zoomrect.X = 0;
				zoomrect.Y = 0;
			}
            else if (zoomrect == Rectangle.Empty || zoomrect.Width == 0 || zoomrect.Height == 0)
            {
                // For an empty rectangle the new one is centred on the image without clamping.
                zoomrect.Width = (int)(pictureBoxThumbNail.Width / zoomFactor);
                zoomrect.Height = (int)(pictureBoxThumbNail.Height / zoomFactor);
                zoomrect.X = (pictureBoxThumbNail.Image.Width - zoomrect.Width) / 2;
                zoomrect.Y = (pictureBoxThumbNail.Image.Height - zoomrect.Height) / 2;
            }
            else
            {
                width = (int)(pictureBoxThumbNail.Width / zoomFactor);
                height = (int)(pictureBoxThumbNail.Height / zoomFactor);
                if (width > pictureBoxThumbNail.Width || height > pictureBoxThumbNail.Height)
                {
                    // Subtracting 2 and then recursing with mode 1 gives a net step back of one
                    // level.
                    zoomFactor -= 2;
                    CalculateZoomFactor(1);
                    return;
                }
                x = (pictureBoxThumbNail.Image.Width - width) / 2;
                y = (pictureBoxThumbNail.Image.Height - height) / 2; 
                // With a 300x200 box and factor 2 the size is 150x100. On a 600x400 image that
                // centres at (225, 150). Negative origins, which occur when the image is smaller
                // than the rectangle, are clamped to 0.
                zoomrect.Location = new Point(x < 0 ? 0 : x, y < 0 ? 0 : y);
                zoomrect.Size = new Size(width, height);
            }

            pictureBoxThumbNail.Invalidate();
            // Something changed
            if (OnZoomRegionChanged != null)
            {
                OnZoomRegionChanged(zoomrect, zoomFactor);
            }

            timer.Enabled = true;
           
        }

        /// <summary>
        /// The index stays in range only because the next button is removed at the last row. The
        /// cell bytes of columnName are decoded at the parent's size and handed to
        /// PreviewImage.loadImage. If that returns false the parent is disposed. Exceptions are
        /// logged, and the finally block restores the cursor in every case.
        /// </summary>
        private void moveToNextImage()
        {
            if (table == null)
                return;
            index++;
            if (index == 1)
            {
                Controls.Add(pictureBoxPreviousImage);
            }
            if (index == table.getAllRows().Count - 1)
            {
                Controls.Remove(pictureBoxNextImage);
            }
            byte[] bytes = table.getDataRow(index).getCellDataBytes(columnName);
            PreviewImage pv = (PreviewImage)Parent;
            IImage image = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ImageUtility.createImageFromBytes(bytes, out image, pv.Width, pv.Height);
                if (!pv.loadImage(image))
                {
                    pv.Dispose();
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.error("Failed loading image", ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// The next button is re-added before the decrement while still at the last row. The
        /// previous button is removed on reaching row 0. Loading then follows the same steps as
        /// moveToNextImage.
        /// </summary>
        private void moveToPrevImage()
        {
            if (table == null)
                return;
            if (index == table.getAllRows().Count - 1)
            {
                Controls.Add(pictureBoxNextImage);
            }
            index--;
            if (index == 0)
            {
                Controls.Remove(pictureBoxPreviousImage);
            }
            byte[] bytes = table.getDataRow(index).getCellDataBytes(columnName);
            PreviewImage pv = (PreviewImage)Parent;
            IImage image = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ImageUtility.createImageFromBytes(bytes, out image, pv.Width, pv.Height);
                if (!pv.loadImage(image))
                {
                    pv.Dispose();
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.error("Failed loading image", ex);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
		private void ThumbnailBoxMouseDown(object sender, MouseEventArgs e)
		{
			// A right click zooms in, which raises the event, and the event is raised again below.
			// Any other button starts a drag from this point.
			if(e.Button == MouseButtons.Right)
			{
				// Zoom in one step
				CalculateZoomFactor(1);

			}
			else
			{
				// We start capturing for mouse moves
				if(m_bCapture==false)
					m_bCapture = true;
				// The initial capture point
				m_CapturePoint = new Point(e.X,e.Y);
			}
            // Something changed
            if (OnZoomRegionChanged != null)
            {
                OnZoomRegionChanged(zoomrect, zoomFactor);
            }

		}

		private void ThumbnailMouseUp(object sender, MouseEventArgs e)
		{
			// Stop capturing
			if(m_bCapture)
				m_bCapture=false; 
			m_CapturePoint = Point.Empty; 
		}

		/// <summary>
		/// Every mouse move restarts the four-second timer, even without a drag. During a drag the
		/// rectangle moves by the change since the last point, clamped to the image.
		/// </summary>
		private void ThumbnailMouseMove(object sender, MouseEventArgs e)
		{
			timer.Enabled = false;
			

			if(m_bCapture)
			{
				// Get the movement
				int dx = e.X - m_CapturePoint.X; 
				int dy = e.Y - m_CapturePoint.Y;

				// Set the coordinates
				// Note we always need to check
				// whether the ZoomRectangle
				// still fits into the thumbnail
				// image canvas
				if(dx > 0)
				{
					// With image width 600, X 400 and width 150 (Right 550), a dx of 60 reaches
					// 610. X then becomes 600 - 150 - 1 = 449.
					if(zoomrect.Right + dx < pictureBoxThumbNail.Image.Width)
						zoomrect.X = zoomrect.Location.X + dx; 
					else
						zoomrect.X = pictureBoxThumbNail.Image.Width - zoomrect.Width -1; 
				}
				else
				{
					if(zoomrect.Left + dx > 0)
						zoomrect.X = zoomrect.X + dx;
					else
						zoomrect.X = 0; 
				}

				if(dy > 0)
				{
					if(zoomrect.Bottom + dy < pictureBoxThumbNail.Image.Height)
						zoomrect.Y = zoomrect.Location.Y + dy; 
					else
						zoomrect.Y = pictureBoxThumbNail.Image.Height - zoomrect.Height -1; 
				}
				else
				{
					if(zoomrect.Location.Y + dy > 0)
						zoomrect.Y = zoomrect.Location.Y + dy; 
					else
						zoomrect.Y = 0; 
				}
				// Its repaint time
				pictureBoxThumbNail.Invalidate();
				// Set the new capture point
				m_CapturePoint = new Point(e.X,e.Y);

				// Touchscreen normalize:
				// Don't scroll out further than the edge
				if (zoomrect.X < 0)
					zoomrect.X = 0;
				// The capture point was just updated, so the next move measures only the new
				// motion.
				if (zoomrect.Y < 0)
					zoomrect.Y = 0;


				// Something changed
				if(OnZoomRegionChanged != null)
				{
					OnZoomRegionChanged(zoomrect, zoomFactor);
				}
				// This repaints the control itself; the thumbnail box was invalidated above.
				Invalidate();
			}
			timer.Interval = 4000;
			timer.Enabled = true;
		}


        private void pictureBoxThumbNail_Paint(object sender, PaintEventArgs e)
        {


			// The rectangle's coordinates are drawn straight onto the thumbnail box with a 2-pixel
			// pen in MarkColor.
			if(zoomrect != Rectangle.Empty)
			{
				Pen pen = new Pen(MarkColor,2);
				e.Graphics.DrawRectangle
					(
					pen,
					zoomrect
					);

				pen.Dispose();
			}
        }

		/// <summary>
		///   Notifies us about keypresses from our main
		///   application.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="wParam"></param>
		/// <param name="lParam"></param>
        private int WndProcCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{
			// wParam is read as a key code. Arrow keys move the rectangle one pixel, bounded by
			// the thumbnail box size rather than the image size. Any other key still raises the
			// event and restarts the timer. The method returns 0 and leaves handled unchanged.
			timer.Enabled = false;
			switch((Keys)wParam)
			{
			case Keys.Up:
				if(zoomrect.Y > 0)
					zoomrect.Y -= 1;
				break;
			case Keys.Down:
				if(zoomrect.Y + zoomrect.Height < pictureBoxThumbNail.Height)
					zoomrect.Y +=1;
				break;
			case Keys.Right:
				if(zoomrect.X + zoomrect.Width < pictureBoxThumbNail.Width)
					zoomrect.X +=1;
				break;
			case Keys.Left:
				if(zoomrect.X > 0)
					zoomrect.X -=1;
				break;
			}
			// Capture point for Mouse drag
            m_CapturePoint = new Point(zoomrect.X, zoomrect.Y);				
			// The capture point was set to the rectangle's origin above, for the next mouse drag.
			timer.Interval = 4000;
			pictureBoxThumbNail.Invalidate();
            
			if(OnZoomRegionChanged != null)
			{
                OnZoomRegionChanged(zoomrect, zoomFactor);
			}
			timer.Enabled = true;
            return 0;
		}

        private void pictureBoxThumbNail_DoubleClick(object sender, EventArgs e)
        {
            CalculateZoomFactor(1);
        }

        public void ShowPopup()
        {
            Show();
            timer.Interval = 4000;
            timer.Enabled = true;
            // Focus is taken so the hooked key-down messages arrive while the popup shows.
            base.Focus();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds all six picture boxes but adds only four. setTable and the row-stepping methods
        /// add and remove the next and previous buttons. The constructor later overrides the sizes
        /// and positions set here.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ThumbnailViewer));
            this.pictureBoxThumbNail = new PictureBox();
            this.pictureBoxZoomIn = new PictureBox();
            this.pictureBoxZoomOut = new PictureBox();
            this.pictureBoxViewFullSize = new PictureBox();
            this.pictureBoxNextImage = new PictureBox();
            this.pictureBoxPreviousImage = new PictureBox();
            this.SuspendLayout();
            // 
            // pictureBoxThumbNail
            // 
            this.pictureBoxThumbNail.BackColor = Color.White;
            this.pictureBoxThumbNail.Location = new Point(0, 0);
            this.pictureBoxThumbNail.Name = "pictureBoxThumbNail";
            this.pictureBoxThumbNail.Size = new Size(84, 108);
            this.pictureBoxThumbNail.DoubleClick += new EventHandler(this.pictureBoxThumbNail_DoubleClick);
            this.pictureBoxThumbNail.MouseMove += new MouseEventHandler(this.ThumbnailMouseMove);
            this.pictureBoxThumbNail.MouseDown += new MouseEventHandler(this.ThumbnailBoxMouseDown);
            this.pictureBoxThumbNail.Paint += new PaintEventHandler(this.pictureBoxThumbNail_Paint);
            this.pictureBoxThumbNail.MouseUp += new MouseEventHandler(this.ThumbnailMouseUp);
            // 
            // pictureBoxZoomIn
            // 
            this.pictureBoxZoomIn.Image = ((Image)(resources.GetObject("pictureBoxZoomIn.Image")));
            this.pictureBoxZoomIn.Location = new Point(85, 5);
            this.pictureBoxZoomIn.Name = "pictureBoxZoomIn";
            this.pictureBoxZoomIn.Size = new Size(24, 24);
            this.pictureBoxZoomIn.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxZoomIn.Click += new EventHandler(this.pictureBoxZoomInClick);
            // 
            // pictureBoxZoomOut
            // 
            this.pictureBoxZoomOut.Image = ((Image)(resources.GetObject("pictureBoxZoomOut.Image")));
            this.pictureBoxZoomOut.Location = new Point(85, 30);
            this.pictureBoxZoomOut.Name = "pictureBoxZoomOut";
            this.pictureBoxZoomOut.Size = new Size(24, 24);
            this.pictureBoxZoomOut.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxZoomOut.Click += new EventHandler(this.pictureBoxZoomOutClick);
            // 
            // pictureBoxViewFullSize
            // 
            this.pictureBoxViewFullSize.Image = ((Image)(resources.GetObject("pictureBoxViewFullSize.Image")));
            this.pictureBoxViewFullSize.Location = new Point(85, 55);
            this.pictureBoxViewFullSize.Name = "pictureBoxViewFullSize";
            this.pictureBoxViewFullSize.Size = new Size(24, 24);
            this.pictureBoxViewFullSize.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxViewFullSize.Click += new EventHandler(this.pictureBoxViewFullSizeClick);
            // 
            // pictureBoxNextImage
            // 
            this.pictureBoxNextImage.Image = ((Image)(resources.GetObject("pictureBoxNextImage.Image")));
            this.pictureBoxNextImage.Location = new Point(85, 80);
            this.pictureBoxNextImage.Name = "pictureBoxNextImage";
            this.pictureBoxNextImage.Size = new Size(24, 24);
            this.pictureBoxNextImage.Click += new EventHandler(this.pictureBoxNextImageClick);
            // 
            // pictureBoxPreviousImage
            // 
            this.pictureBoxPreviousImage.Image = ((Image)(resources.GetObject("pictureBoxPreviousImage.Image")));
            this.pictureBoxPreviousImage.Location = new Point(85, 105);
            this.pictureBoxPreviousImage.Name = "pictureBoxPreviousImage";
            this.pictureBoxPreviousImage.Size = new Size(24, 24);
            this.pictureBoxPreviousImage.Click += new EventHandler(this.pictureBoxPreviousImageClick);
            // 
            // ThumbnailViewer
            // 
            this.BackColor = Color.Beige;
            this.Controls.Add(this.pictureBoxViewFullSize);
            this.Controls.Add(this.pictureBoxZoomOut);
            this.Controls.Add(this.pictureBoxZoomIn);
            this.Controls.Add(this.pictureBoxThumbNail);
            this.Size = new Size(110, 85);
            this.ResumeLayout(false);

        }
	}
}
