// Stand-in for the device camera capture component (CameraCapture with its ImageCapture and the
// ImageCaptured event). This device's camera is the control itself: clicking it takes a
// Width x Height picture of what it shows (the time of the shot) and stores it as a JPEG named
// FileName in InitialDirectory, a device path kept under the temporary folder; FileName then
// holds the full path of the picture.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace CECamera
{
    public class ImageCapture
    {
        public event CameraCapture.CameraImageCapture ImageCaptured;

        internal void captured(object sender)
        {
            if (ImageCaptured != null) {
                ImageCaptured(sender, EventArgs.Empty);
            }
        }
    }

    public class CameraCapture : Control
    {
        public delegate void CameraImageCapture(object sender, EventArgs e);

        private ImageCapture imageCapture = new ImageCapture();
        private string fileName;
        private string initialDirectory;

        public ImageCapture ImageCapture
        {
            get { return imageCapture; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string InitialDirectory
        {
            get { return initialDirectory; }
            set { initialDirectory = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.DimGray);
            e.Graphics.DrawString("Click to take a picture", Font, Brushes.White, 4, 4);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            string dir = Path.Combine(Path.GetTempPath(), (initialDirectory ?? "").Trim('\\').Replace('\\', '/'));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, String.IsNullOrEmpty(fileName) ? "picture.jpg" : Path.GetFileName(fileName.Replace('\\', '/')));
            using (Bitmap picture = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1))) {
                using (Graphics g = Graphics.FromImage(picture)) {
                    g.Clear(Color.DimGray);
                    g.DrawString(DateTime.Now.ToString(), Font, Brushes.White, 4, 4);
                }
                picture.Save(path, ImageFormat.Jpeg);
            }
            fileName = path;
            imageCapture.captured(this);
        }
    }
}
