/*
 * Wraps a CameraCapture object in a form. The setters copy the title, capture size and file name
 * onto it, and StartCamera then shows the form modally. StopCamera disposes the capture object,
 * and the constructor subscribes to its ImageCaptured event.
 */
using System.Windows.Forms;

namespace CECamera
{
    public partial class CameraForm : Form
    {
        public CameraForm()
        {
            InitializeComponent();

            value.ImageCapture.ImageCaptured += new CameraCapture.CameraImageCapture(onImageCaptured);
        }

        public void StartCamera()
        {
            this.ShowDialog();
        }

        public void StopCamera()
        {
            value.Dispose();
        }

        public CameraCapture CameraCapture
        {
            get
            {
                return value;
            }
        }

        public void setTitle(string title)
        {
            Text = title;
        }

        public void setCameraWidth(string width)
        {
            int widthVal;
            // Text that doesn't parse as an integer is ignored, and the capture width stays as it
            // was.
            if (int.TryParse(width, out widthVal))
            {
                value.Width = widthVal;
            }
        }

        public void setCameraHeight(string height)
        {
            int heightVal;
            if (int.TryParse(height, out heightVal))
            {
                value.Height = heightVal;
            }
        }

        public void setFilename(string filename)
        {
            // The directory is reset to \My Documents each time a file name is set.
            value.InitialDirectory = "\\My Documents";
            value.FileName = filename;
        }
    }
}
