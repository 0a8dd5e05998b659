/*
 * Shows an image-valued screen field as a picture box, optionally under a full-width title label.
 * The image is kept both as raw bytes (imageByteArray) and as a native COM image (imgPtr) built
 * from them. Values arrive through setValue: directly, from a data row whose listener re-reads the
 * cell on change, or from the field's base64 default when none is given. A tap opens a click menu
 * and a tap-and-hold opens the field context menu. Menu actions load an image from a file or the
 * camera, view it or remove it, and report the new value through the stored change listener.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class BravinixBitmapField : UserControlContainer, ScreenFieldInterface, RowChangeListenerInterface
    {
        /// <summary>
        /// Camera dialog kept between uses. A new one, with size, file name and title applied, is
        /// made only when this is null or already disposed.
        /// </summary>
        CECamera.CameraForm cameraForm;
        /// <summary>
        /// Encoded bytes of the current image, or null when there is none. The View and Remove
        /// Image menu items appear only when it is set.
        /// </summary>
        byte[] imageByteArray;


        PictureBox editField;
        private Size holdSize;
		/// <summary>
		/// Set through setChangeListener and called with (this, null) after a camera or file image
		/// is accepted.
		/// </summary>
		EventHandler changelistener=null;
        private ContextMenu contextMenu1;
        /// <summary>
        /// Default picture height in pixels, used when the field's height_int is 0.
        /// </summary>
        private static int BMPHEIGHT = 160;
        /// <summary>
        /// Passed to CameraForm as text; values that don't parse as integers are ignored there.
        /// </summary>
        private string cameraWidth = "100";
        private string cameraHeight = "100";
        private string filename = "picture1";
        private string title = "Title";
	    /// <summary>
	    /// Kept for the tap-and-hold menu and refilled by ShowMenu on each hold.
	    /// </summary>
	    ContextMenu contextmenu = new ContextMenu();
        /// <summary>
        /// Native image that ImageUtility builds from the current bytes. It is released with
        /// FinalReleaseComObject before being replaced or cleared.
        /// </summary>
        private IImage imgPtr;

        /// <summary>
        /// Windows CE shell call that tests whether a stylus press at a point becomes a
        /// tap-and-hold.
        /// </summary>
        [DllImport("aygshell", EntryPoint = "SHRecognizeGesture")]
        private static extern int SHRecognizeGesture(ref SHRGINFO shr);

        public static BravinixBitmapField Create(mapField n, ScreenInterface bravinixScreen, int containerWidth)
        {
            return new BravinixBitmapField(n, bravinixScreen, containerWidth);
        }

        private BravinixBitmapField(mapField n, ScreenInterface bravinixScreen, int containerWidth)
            : base(bravinixScreen, containerWidth, n)
        {
            this.Width = mapfield.getWidth(containerWidth);
            // A height_int of 0 means the 160-pixel default; otherwise the stored height is
            // rescaled through FontUtilities.
            int height = mapfield.height_int==0?BMPHEIGHT:FontUtilities.resizeHeight_X(mapfield.height_int);
            Font font = new Font(ApplicationGlobals.defaultFont.Name, (float)n.fontsize_int, ApplicationGlobals.defaultFont.Style);

            // create label if on left or right
            int y = 0;
            // Any positive title width becomes the full control width, so the label sits above the
            // picture rather than beside it.
            int titleWidth = (mapfield.getTitleWidth(containerWidth)>0?this.Width:0);
            // Example: with a height of 160 and a 20-pixel label, the control is 180 pixels high
            // and the picture starts at y = 20.
            if (!mapObject.IsEmpty(mapfield.title) && titleWidth > 0)
            {
                labelField = new FixedWidthLabelField(mapfield.title, n.visible, titleWidth, font);
                labelField.TextAlign = mapfield.align == mapAlign.center ? ContentAlignment.TopCenter : (mapfield.align == mapAlign.right ? ContentAlignment.TopRight : ContentAlignment.TopLeft);
                this.Height = height + labelField.Height;
                y = labelField.Bottom;
                Controls.Add(labelField);
            }
            else
            {
				// Without a label, a base64 default is decoded here so the control and picture box
				// take the height of the image made for Width by height. That image is disposed at
				// once, and setValue later builds the one shown.
				if (getMapField().value != null)
				{
					byte[] buffer = Convert.FromBase64String(getMapField().value);
					IImage image = null;
                    Image img = ImageUtility.createImageFromBytes(buffer, out image, Width, height);
                    height = img.Height;
                    this.Height = height;
                    
					img.Dispose();
					buffer = null;
				}
				else
				{
					this.Height = height;
				}

            }
            
            // Placed at y, which is below the label when there is one. Its height excludes the
            // label.
            editField = new MAPClient.bravinixUI.imagefield.BravinixPictureBox();

            editField.Image = null;
            editField.Size = new Size(this.Width, height);
            editField.Click += new EventHandler(BravinixBitmapField_Click);
            editField.Top = y;

	        // A disabled picture box gets no clicks or presses, so a non-focusable field opens no
	        // menus.
	        editField.Enabled = mapfield.focusable;
            BorderStyle = (n.border == true) ? BorderStyle.FixedSingle : BorderStyle.None;
            // Back-reference from the picture box to its owning field.
            editField.Tag = this;

            Controls.Add(editField);
            TabStop = false;

	        editField.MouseDown += new MouseEventHandler(editField_MouseDown);
        }


	    private void editField_MouseDown(object sender, MouseEventArgs e)
	    {
		    ShowMenu(e.X, e.Y);
	    }

		public override void setColors(mapColorsCType fieldcolors, mapColorsCType labelColor)
		{
			// The picture and control backgrounds both take labelColor's BackColor, which is
			// stored in colors.
			colors = labelColor;
			if(labelField!=null)
			{
				labelField.setColors(labelColor);
			}
			editField.BackColor = mapColorConvert.mapColorToColor(colors.BackColor);
			BackColor = mapColorConvert.mapColorToColor(colors.BackColor);
		}

		/// <summary>
		/// Empty, so the call from resetField changes nothing.
		/// </summary>
		public override void setEditable(bool editable)
		{
		}


		/// <summary>
		/// This field has no text form; its value is the byte array returned by getValue.
		/// </summary>
		public string getText()
		{
			return null;
		}
		public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
		{
			// Size.Empty is also holdSize's default, so the size changes only if holdSize was
			// given a value.
			if (holdSize != Size.Empty)
			{
				this.Size = holdSize;
			}
			mgr.Add(this);
			this.associatedManager = mgr;
			editField.GotFocus += focusListener;
			setChangeListener(changelistener);
		}

		/// <summary>
		/// Shows the field's current imgPtr in a modal PreviewImage. If loading returns false or
		/// throws, no dialog is shown.
		/// </summary>
		public void menuViewImage()
		{
			PreviewImage preview = new PreviewImage();
			IImage imgPtr = null;

			try
			{
				// The wait cursor covers only the load; the finally restores it before the dialog
				// opens.
				Cursor.Current = Cursors.WaitCursor;
				if (!preview.loadImage(this.imgPtr))
				{
					preview.Dispose();
					return;
				}
			}
			catch (Exception e)
			{
				Logger.error("Failed loading image", e);
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			preview.ShowDialog();
			preview.Dispose();
			if (imgPtr != null)
			{
				System.Runtime.InteropServices.Marshal.FinalReleaseComObject(imgPtr);
			}
		}



	    public enum menuids
	    {
		    View,
		    Remove,
		    Select,
            Camera
	    }

        /// <summary>
        /// Opens the camera dialog modally and, once it closes, offers to import the captured file.
        /// The file is deleted whether or not it is imported. The finally disposes the dialog, so
        /// the next call builds a fresh one with the current settings.
        /// </summary>
        public void menuCamera()
        {
            if(cameraForm==null || cameraForm.IsDisposed)
            {
                cameraForm = new CECamera.CameraForm();

                cameraForm.setCameraHeight(cameraHeight);
                cameraForm.setCameraWidth(cameraWidth);
                cameraForm.setFilename(filename);
                cameraForm.setTitle(title);
            }
            cameraForm.StartCamera();

            string capFilename;

            try
            {
                // A null or empty FileName means nothing was captured, and no prompt is shown.
                capFilename = cameraForm.CameraCapture.FileName;

                if (!String.IsNullOrEmpty(capFilename))
                {
                    String msg = "The image has been successfully captured. Import into application?";

                    DialogResult result = MessageBox.Show(msg, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        byte[] photoBytes = Utils.ReadFullyFile(capFilename);
                        // setValue rebuilds the picture from the bytes before the change listener
                        // is told.
                        setValue(photoBytes);
                        changelistener(this, null);
                    }

                    File.Delete(capFilename);
                }

            }
            catch (Exception ex)
            {
                // Failures in reading, importing or deleting are logged and not rethrown.
                Logger.log("bravinixbitmapfield " + ex.Message);
            }
            finally
            {

                if (!cameraForm.IsDisposed)
                {
                    cameraForm.Dispose();
                }
            }

        }

        /// <summary>
        /// Stores a chosen JPEG, PNG or BMP file's bytes as they are, without re-encoding. If
        /// reading returns null, the field stays unchanged.
        /// </summary>
        public void menuSelect()
        {

            FileDialog dialog = new OpenFileDialog();
            dialog.Filter = "JPEG (*.jpg; *.jpeg)|*.jpg;*.jpeg|PNG (*.png)|*.png|Bitmap (*.bmp)|*.bmp";
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                byte[] imgData = Utils.ReadFullyFile(dialog.FileName);
                if (imgData != null)
                {
                    setValue(imgData);
                    changelistener(this, null);
                }
                    
            }

        }

        /// <summary>
        /// Fills the given menu: View and Remove Image only when an image is held, and New Image
        /// from file and Camera every time. The result is always null; the menu argument carries
        /// the items.
        /// </summary>
        BravinixMenuItem getClickMenu(Menu menu)
        {
            if (imageByteArray != null)
            {
                BravinixMenuItem viewMenu = new BravinixMenuItem("View", false);
                viewMenu.Click += new EventHandler(delegate(object senderx, EventArgs ev)
                {
                    menuViewImage();
                });
                menu.MenuItems.Add(viewMenu);
            }

            {
                BravinixMenuItem fileMenu = new BravinixMenuItem("New Image from file", false);
                fileMenu.Click += new EventHandler(delegate(object senderx, EventArgs ev)
                {
                    try
                    {
                        OpenFileDialog dialog = new OpenFileDialog();
                        dialog.Filter = "Image files (jpg/gif/bmp/png)|*.jpg;*.gif;*.bmp;*.png" +
                            "|All files|*.*";

                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // The file is decoded as a Bitmap and re-encoded as JPEG, so GIF, PNG
                            // and BMP files are all stored as JPEG bytes. setValue then replaces
                            // the shown Bitmap with an image built from those bytes, after which
                            // the Bitmap can be disposed.
                            Bitmap bmp = new Bitmap(dialog.FileName);
                            editField.Image = bmp;
                            convertBitmapToBytes(bmp);
                            setValue(imageByteArray);
                            bmp.Dispose();
                            changelistener(this, null);
                        }

                        dialog.Dispose();
                    }
                    catch (Exception e)
                    {
                        Logger.error("Failed loading image", e);
                    }
                });
                menu.MenuItems.Add(fileMenu);
            }

            {
                BravinixMenuItem cameraMenu = new BravinixMenuItem("Camera", false);
                // Same flow as menuCamera, except that the dialog is not disposed here and stays
                // for reuse.
                cameraMenu.Click += new EventHandler(delegate(object senderx, EventArgs ev)
                {
                    
                    if (cameraForm == null || cameraForm.IsDisposed)
                    {
                        cameraForm = new CECamera.CameraForm();

                        cameraForm.setCameraHeight(cameraHeight);
                        cameraForm.setCameraWidth(cameraWidth);
                        cameraForm.setFilename(filename);
                        cameraForm.setTitle(title);
                    }
                    cameraForm.StartCamera();

                    string capFilename;

                    try
                    {
                        capFilename = cameraForm.CameraCapture.FileName;

                        if (!String.IsNullOrEmpty(capFilename))
                        {
                            String msg = "The image has been successfully captured. Import into application?";

                            DialogResult result = MessageBox.Show(msg, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            if (result == DialogResult.Yes)
                            {
                                byte[] photoBytes = Utils.ReadFullyFile(capFilename);
                                setValue(photoBytes);
                                changelistener(this, null);
                            }

                            File.Delete(capFilename);
                        }

                    }
                    catch (Exception ex)
                    {
                        Logger.log("bravinixbitmapfield " + ex.Message);
                    }


                });
                menu.MenuItems.Add(cameraMenu);
            }
            if (imageByteArray != null)
            {
                BravinixMenuItem clearMenu = new BravinixMenuItem("Remove Image", false);
                clearMenu.Click += new EventHandler(delegate(object senderx, EventArgs ev)
                {
                    // setValue(null) falls back to the base64 default when the field has one, so
                    // removal can show the default image.
                    setValue(null);
                });
                menu.MenuItems.Add(clearMenu);
            }
            return null;
        }

		/// <summary>
		/// Builds a fresh menu on each tap. It is shown at the control's origin only when
		/// getClickMenu(menu, 0, 0) returns true.
		/// </summary>
		void BravinixBitmapField_Click(object sender, EventArgs e)
		{
			Logger.monitor("BM_navclick");
			ContextMenu menu = new ContextMenu();
			if (getClickMenu(menu, 0, 0))
			{
				BravinixMenuItem.doTheMenu(this, 0, 0, menu);
			}
		}


        /// <summary>
        /// Encodes as JPEG whatever the source format and stores the result in imageByteArray.
        /// </summary>
        private void convertBitmapToBytes(Bitmap tmp)
        {
            System.IO.MemoryStream str = new System.IO.MemoryStream();
            tmp.Save(str, System.Drawing.Imaging.ImageFormat.Jpeg);
            imageByteArray = str.ToArray();
        }

        /// <summary>
        /// Returns null when no image is held. A string passed to setValue leaves these bytes
        /// unchanged.
        /// </summary>
        public override object getValue()
        {
			return imageByteArray;
        }

        /// <summary>
        /// A cell that isn't a byte array becomes null and so falls back to the default image. The
        /// row is then listened to, so later changes re-enter through RowFieldChanging.
        /// </summary>
        public void setValue(BravinixDataRow row, bool resetRequired)
        {
            if (resetRequired)
            {
                resetField();
            }

            if (row != null)
            {
                object val = row.getCellData(getDataField());
                setValue(val as byte[]);
            }
            addRowListener(row);
        }

        /// <summary>
        /// Releases the old COM image first. Bytes are stored and decoded to the picture-box size.
        /// A string is shown as an icon and leaves imageByteArray as it was. Null falls back to the
        /// base64 default, and clears the field if there is none. Any other type is only logged.
        /// </summary>
        public override void setValue(object value)
        {
			if (imgPtr != null)
			{
				System.Runtime.InteropServices.Marshal.FinalReleaseComObject(imgPtr);
			}
			imgPtr = null;
            if (value != null)
            {
                if (value is byte[])
                {
                    imageByteArray = (byte[])value;
                    editField.Image = ImageUtility.createImageFromBytes(imageByteArray, out imgPtr, editField.Width, editField.Height);
                }
                else if (value is String)
                {
                    editField.Image = Utils.getIcon((String)value);
                }
                else
                {
                    Logger.error("invalid value type in bitmap");
                }
            }
            else if (getMapField().value != null)
            {
                imageByteArray = Convert.FromBase64String(getMapField().value);
                editField.Image = ImageUtility.createImageFromBytes(imageByteArray, out imgPtr, editField.Width, editField.Height);

            }
            else
            {
                imageByteArray = null;
                editField.Image = null;
            }
            // Placement uses the image's own width. With Width 200 and a 120-pixel image, center
            // puts the picture box at 40 and right puts it at 80.
            if (editField.Image != null)
			{
				switch (mapfield.align)
				{
					case mapAlign.center:
						editField.Left = (Width - editField.Image.Width) / 2;
						break;
					case mapAlign.left:
						editField.Left = 0;
						break;
					case mapAlign.right:
						editField.Left = Width - editField.Image.Width;
						break;
					default:
						editField.Left = 0;
						break;
				}
			}
        }
        /// <summary>
        /// Clears the image and bytes, then setValue(null) reloads the base64 default if there is
        /// one, so a reset field may still show an image.
        /// </summary>
        public override void resetField()
        {
			if (imgPtr != null)
			{
				System.Runtime.InteropServices.Marshal.FinalReleaseComObject(imgPtr);
			}
			imgPtr = null;
            imageByteArray = null;
            editField.Image = null;
            setValue((object)null);
            setEditable(!getMapField().@readonly);
        }

        /// <summary>
        /// Detaches this field from currentRow's listeners when there is a current row.
        /// </summary>
        public void onUndisplay()
        {
            if (currentRow != null)
                currentRow.removeListener(this);
	    }

        /// <summary>
        /// Any change to the row, whichever field changed, re-reads this field's cell without a
        /// reset.
        /// </summary>
        public override void RowFieldChanging(BravinixDataRow row, string fieldChanged, RowChangeListeners.ListenTypes type)
        {
            setValue(row, false);
        }

        /// <summary>
        /// After a batch of row changes, tells the parent screen's field list that this field
        /// changed.
        /// </summary>
        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
            getParent().getFieldList().processFieldChanged(this);
        }

	    public override void setChangeListener(EventHandler listener)
	    {
		    changelistener = listener;
	    }

        private void InitializeComponent()
        {
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.ContextMenu = contextMenu1;
            this.SuspendLayout();
            this.contextMenu1.Popup += new System.EventHandler(this.contextmenu_Popup);
            this.ResumeLayout(false);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "BravinixBitmapField";
        }

	    /// <summary>
	    /// Asks the shell whether the press at (x, y) is a tap-and-hold. SHRG_RETURNCMD makes the
	    /// result come back as the return value, and only 1000 opens the menu at the press point.
	    /// </summary>
	    private void ShowMenu(int x, int y)
	    {
		    SHRGINFO info = new SHRGINFO();
		    // The native call reads cbSize as the size of the struct it was given.
		    info.cbSize = Marshal.SizeOf(typeof(SHRGINFO));
		    info.dwFlags = SHRGFLags.SHRG_RETURNCMD;
		    info.ptDownX = x;
		    info.ptDownY = y;
		    info.hwndClient = this.Handle;

		    int rec = SHRecognizeGesture(ref info);
		    if (rec == 1000)
		    {
				// The kept menu is filled anew on every hold, so it is cleared first.
				contextmenu.MenuItems.Clear();
				getBravinixFieldContextMenu(contextmenu);
				contextmenu.Show(this, new Point(x, y));
		    }
	    }

        /// <summary>
        /// Bits for SHRGINFO.dwFlags; only SHRG_RETURNCMD is used here.
        /// </summary>
        [Flags]
        internal enum SHRGFLags
        {
            SHRG_RETURNCMD = 1,
            SHRG_NOTIFYPARENT = 2,
            SHRG_LONGDELAY = 8,
            SHRG_NOANIMATION = 16
        }

        /// <summary>
        /// Marshalled in declaration order, so the field order must match the native struct.
        /// </summary>
        internal struct SHRGINFO
        {
            public int cbSize;
            public IntPtr hwndClient;
            public int ptDownX;
            public int ptDownY;
            public SHRGFLags dwFlags;
        }
    }

    /// <summary>
    /// Filled by IBitmapImage.LockBits. Stride is the byte distance between rows and Scan0 points
    /// at the first locked row. The field order must match the native layout.
    /// </summary>
    public struct BitmapData
    {
        public uint Width;
        public uint Height;
        public int Stride;
        public PixelFormatID PixelFormat;
        public IntPtr Scan0;
        public IntPtr Reserved;
    }
    public enum DateTimeFormat 
    {
	    Long = 0,

	    Medium = 1,

	    Short = 2,

	    Full = 3,

	    DateTime = 4,

	    Time = 5,

        Custom = 6
    }

    public interface BarCodeClientInterface
    {
        void setBarcode(String aBarCodeTS);
    }

    /// <summary>
    /// Contract for a choice field: choices by index, selection by index or value, colors, and
    /// change notification by index.
    /// </summary>
    public interface CustomChoiceFieldInterface
    {
	    SimpleObjectChoiceField getField();
	    void setChoices(Object[] choices);
	    Object getChoice(int index);
	    int getSelectedIndex();
	    void setSelectedIndex(int x);
	    void setSelectedIndex(Object val);
	    int getSize();
	    void setColors(mapColorsCType colors);

	    void fieldChangeNotify(int x);
	    void doClick();
    }

	/// <summary>
	/// The fields of a screen (BravinixPanelScreen): lets a field reach its sibling fields by name,
	/// read the current data row and report a change.
	/// </summary>
	public interface ScreenFieldList
	{
		ScreenFieldInterface getBravinixField(string fieldName);
		BravinixDataRow getDataRow();
		bool getAnyFieldChanged();
		void setFieldschanged(bool val);
		void addElement(ScreenFieldInterface field, String name);
		ScreenFieldInterface fieldAt(int i);
		void fieldChanged(Control field, int context);
		AppInstance getAppInstance();
		ScreenFieldInterface getField(String name);
		BravinixGrid getParentGrid();
		BravinixDataRow getParentGridRow();
		void processFieldChanged(ScreenFieldInterface bravinixField);
		bool saveRecord();
		void setInhibitFieldChanges(bool val);
	}

}
