/*
 * Shows an image full-window with a ThumbnailViewer overlay in the corner of the screen that
 * chooses which part is shown. loadImage keeps the image, makes a form-sized bitmap for drawing
 * and a smaller thumbnail for the viewer. When the viewer reports a zoom region in its own
 * coordinates, ZoomRegionChanged scales it to bitmap pixels and repaints. OnPaint then copies that
 * region through an off-screen buffer onto the form, and a click on the form shows the viewer or
 * resets its zoom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;



namespace MAPClient
{
	public class PreviewImage : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private ThumbnailViewer thumbnailView;

		/// <summary>
		/// Non-null once an image is loaded; until then OnPaint only fills white.
		/// </summary>
		private IImage imgPtr;
		private Image bmp = null;
		
		/// <summary>
		/// Off-screen bitmap, rebuilt whenever the form size changes.
		/// </summary>
		Bitmap doubleBuffer = null;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.thumbnailView = new ThumbnailViewer();
			this.SuspendLayout();
			// 
			// thumbnailView
			//  
			this.thumbnailView.Location = new System.Drawing.Point(0, 0);
			this.thumbnailView.Name = "imageViewer1";
			this.thumbnailView.TabIndex = 0;
			this.thumbnailView.Visible = false;
			this.thumbnailView.OnZoomRegionChanged += new ThumbnailViewer.OnZoomRegionChangedEventHandler(ZoomRegionChanged);

			// 
			// PreviewImage
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.thumbnailView);
			this.Name = "PreviewImage";
			this.Text = "Preview Image";
			this.Click += new System.EventHandler(PerformZoom);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Source region in bitmap pixels, set by ZoomRegionChanged; it stays empty until the
		/// viewer reports a region.
		/// </summary>
		Rectangle rect = new Rectangle();
		public PreviewImage()
		{
			InitializeComponent();
		
			// Puts the viewer at the bottom-right of the primary screen's working area.
			this.thumbnailView.Left = Screen.PrimaryScreen.WorkingArea.Width - this.thumbnailView.Width;
			this.thumbnailView.Top = Screen.PrimaryScreen.WorkingArea.Height - this.thumbnailView.Height;
		}
		public PreviewImage(BravinixDataTable table,string columnName)
		{
			InitializeComponent();
		
			this.thumbnailView.Left = Screen.PrimaryScreen.WorkingArea.Width - this.thumbnailView.Width;
			this.thumbnailView.Top = Screen.PrimaryScreen.WorkingArea.Height - this.thumbnailView.Height;
			this.thumbnailView.setTable(table);
			this.thumbnailView.setColumnName(columnName);
		}

		/// <summary>
		/// Empty so the background is not erased before OnPaint draws over it.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{

		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			if (imgPtr != null)
			{
				if (bmp != null) 
				{
					SetupDoubleBuffer();
					Graphics h = Graphics.FromImage(doubleBuffer);
					{
						h.Clear(Color.White);
						// At zoom factor 1 the region is drawn at the size GetImageSize returns
						// and the rest stays white; otherwise it is stretched over the whole form.
						if (thumbnailView.ZoomFactor == 1)
						{
							Size size = ImageUtility.GetImageSize(rect.Size, this.Width, this.Height);
							h.DrawImage(bmp,
								new Rectangle(0, 0, size.Width, size.Height),
								rect ,
								GraphicsUnit.Pixel);//w,h
							h.Dispose();
							e.Graphics.DrawImage(doubleBuffer,0,0);
						}
						else 
						{
							h.DrawImage(bmp,
								new Rectangle(0, 0, Width, Height),
								rect ,
								GraphicsUnit.Pixel);//w,h
							h.Dispose();
							e.Graphics.DrawImage(doubleBuffer,0,0);
						}
					}
				}
			}
			else 
			{
				e.Graphics.FillRectangle(new SolidBrush(Color.White),this.ClientRectangle);
			}
		
		}

		public bool loadImage(IImage imgPtr)
		{
			this.imgPtr = imgPtr;
			if (bmp != null) bmp.Dispose();
			bmp = null;
			bmp = ImageUtility.GetBitmapFromIImage(imgPtr, Width, Height);

			IBitmapImage thumbnailImage = null;

			ImageInfo imageInfo;
			//get image info
			imgPtr.GetImageInfo(out imageInfo);

			//get the scaling factor
			double scalingFactor = ImageUtils.getScalingFactor((int)imageInfo.Width, (int)imageInfo.Height,this.thumbnailView.WindowSize.Width- ThumbnailViewer.BUTTONSPACE,this.thumbnailView.WindowSize.Height);

			//get the new width and height
			int imageWidth = (int)(imageInfo.Width / scalingFactor);
			// E.g. a 1600×1200 image with a scaling factor of 8 gives a 200×150 thumbnail.
			int imageHeight = (int)(imageInfo.Height / scalingFactor);

			IImage thumbnail=null;
			//get thumbnail
			imgPtr.GetThumbnail((uint)imageWidth, (uint)imageHeight, out thumbnail);
			//create a scaled down version of the image

			ImageUtility.getFactory().CreateBitmapFromImage(thumbnail,
				(uint)imageWidth, (uint)imageHeight,
				PixelFormatID.PixelFormat32bppRGB,
				InterpolationHint.InterpolationHintBicubic,
				out thumbnailImage);

			// The COM thumbnail objects are released once their pixels have been turned into the
			// viewer's bitmap.
			if (thumbnail != null)
				Marshal.FinalReleaseComObject(thumbnail);

			// This local shadows the rect field, which keeps its value.
			Rectangle rect = new Rectangle( 0,0, imageWidth,imageHeight );
				this.thumbnailView.setImage(ImageUtility.BitmapFromIBitmaptImage(ref rect, 
				ImageLockMode.ImageLockModeRead ,PixelFormatID.PixelFormat32bppRGB, thumbnailImage));

			if (thumbnailImage != null)
				Marshal.FinalReleaseComObject(thumbnailImage);

			this.thumbnailView.pictureBoxViewFullSizeClick(null, null);
			
			this.Invalidate();
			return true;
		}
	
		private void ZoomRegionChanged(Rectangle rect,double zoomFactor)
		{
			if (bmp == null)
				return;
			// The larger of the two bitmap-to-window ratios is used for both axes. E.g. a 480×360
			// bitmap and a 120×80 window give ratios 4 and 4.5, so a region (10,10,40,20) becomes
			// (45,45,180,90).
			float scaleWidth = (float)bmp.Width / (float)this.thumbnailView.WindowSize.Width;
			float scaleHeight = (float)bmp.Height / (float)this.thumbnailView.WindowSize.Height;

			float scale = (scaleHeight > scaleWidth ? scaleHeight : scaleWidth);

			this.rect = rect;
			this.rect.X = (int)(rect.X*scale);
			this.rect.Y= (int)(rect.Y*scale);
			this.rect.Width = (int)(rect.Width *scale);
			this.rect.Height = (int)(rect.Height* scale);
			
			this.Invalidate();
		}

		private void SetupDoubleBuffer() 
		{
			if(doubleBuffer == null || !doubleBuffer.Size.Equals(new Size(Width, Height))) 
			{
				doubleBuffer = new Bitmap(Width, Height);
			}
		}
		private void PerformZoom(object sender, EventArgs e)
		{
			// The first click only shows the hidden viewer; later clicks also reset its zoom
			// factor to 1.
			if (!this.thumbnailView.Visible)
			{
				thumbnailView.ShowPopup();
				return;
			}
			this.thumbnailView.ShowPopup();
			this.thumbnailView.CalculateZoomFactor(1);
		}
	}
}
