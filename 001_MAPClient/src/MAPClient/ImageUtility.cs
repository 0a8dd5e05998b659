/*
 * Turns images held by the native imaging COM library into managed System.Drawing bitmaps, and
 * offers a few sizing and colour helpers. One factory object decodes byte buffers and converts
 * images; it is created on first use and kept in a static field. createImageFromBytes and
 * GetBitmapFromIImage both pass their converted native bitmap to BitmapFromIBitmaptImage, which
 * locks its pixels and copies them row by row into a new Bitmap. Intermediate COM objects are
 * released with FinalReleaseComObject once copied, while images passed in or handed back to the
 * caller stay alive. GetImageSize and GetDominantColor work only on sizes and managed bitmaps and
 * do not touch the factory.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MAPClient
{
    public class ImageUtility
    {
        /// <summary>
        /// Shared by every caller. It stays null until getFactory succeeds, so a failed creation is
        /// tried again on the next call.
        /// </summary>
        private static IImagingFactory factory = null;

        /// <summary>
        /// Creates the factory from its class id on the first call and returns the cached instance
        /// afterwards; if creation throws, the error is logged and null is returned.
        /// </summary>
        public static IImagingFactory getFactory()
        {
            if (factory == null)
            {
                try
                {
                    factory = (IImagingFactory)Activator.CreateInstance(
                           Type.GetTypeFromCLSID(CLSID.Clsid_IImageFactory));

                }
                catch (Exception e)
                {
                    Logger.error("Failed to create image factory", e);
                }
            }
            return factory;
        }

        /// <summary>
        /// Decodes an encoded image buffer, shrinks it by the factor ImageUtils.getScalingFactor
        /// gives for the box w by h, and returns it as a 32-bit RGB Bitmap. The decoded full-size
        /// image comes back through imgPtr and is not released here, so the caller owns it. Null is
        /// returned when decoding yields no image.
        /// </summary>
        public static Image createImageFromBytes(byte[] imageByteArray, out IImage imgPtr, int w, int h)
        {
            // getFactory is called here first, which fills the factory field that the bitmap
            // conversion below reads directly.
            uint result = getFactory().CreateImageFromBuffer(
                          imageByteArray,
                          (uint)imageByteArray.Length,
                          BufferDisposalFlag.BufferDisposalFlagNone, out imgPtr);
            if ((result < 0) || (imgPtr == null))
            {
                Logger.error("failed to create image");
                return null;
            }

            ImageInfo info;
            imgPtr.GetImageInfo(out info);

            
            // Both sides are divided by the same factor, so the aspect ratio holds; for example a
            // factor of 4 turns a 1600 by 1200 image into 400 by 300, with any fraction truncated.
            double scale = ImageUtils.getScalingFactor((int)info.Width, (int)info.Height, w,h);
            int tw = (int)(info.Width / scale);
            int th = (int)(info.Height / scale);

            IImage tmpimgPtr = null;
            // The thumbnail at the reduced size is what gets converted and copied, not the full
            // image held in imgPtr.
            imgPtr.GetThumbnail((uint)tw, (uint)th, out tmpimgPtr);

            IBitmapImage imgBitmap;
            // Converts to the same 32bpp RGB format that BitmapFromIBitmaptImage is told to lock
            // with below.
            factory.CreateBitmapFromImage(tmpimgPtr, (uint)tw, (uint)th, PixelFormatID.PixelFormat32bppRGB, InterpolationHint.InterpolationHintBicubic, out imgBitmap);

            Rectangle rect;
            rect = new Rectangle(0, 0, tw, th);
            Image im = ImageUtility.BitmapFromIBitmaptImage(ref rect, ImageLockMode.ImageLockModeRead, PixelFormatID.PixelFormat32bppRGB, imgBitmap);
            // The thumbnail and the converted bitmap are only intermediates; once their pixels are
            // in the managed Image they are released.
            if (tmpimgPtr != null)
            {
                Marshal.FinalReleaseComObject(tmpimgPtr);
            }
            tmpimgPtr = null;

            if (imgBitmap != null)
            {
                Marshal.FinalReleaseComObject(imgBitmap);
            }
            imgBitmap = null;

            return im;
        }

        

        /// <summary>
        /// Returns a size inside targetWidth by targetHeight with the original's width-to-height
        /// ratio. A wide image starts from the full target width and lowers the height one pixel at
        /// a time until it fits, recomputing the width at each step; a tall image does the same
        /// with the roles swapped. For example, 400 by 200 into 100 by 40 gives ratio 2 and height
        /// 50, which steps down to 40 with width 80. A square original returns the target size
        /// unchanged.
        /// </summary>
        public static Size GetImageSize(Size originalSize, int targetWidth, int targetHeight)
        {
            int height = targetHeight;
            int width = targetWidth;


            double ratio = (double)originalSize.Width / (double)originalSize.Height;

            //if picture shape is horizontal
            if (ratio > 1)
            {
                height = (int)(width / ratio);
                while (height > targetHeight)
                {
                    height--;
                    width = (int)(height * ratio);
                }
            }
            //if picture shape is vertical
            else if (ratio < 1)
            {
                // Tall case: 200 by 400 into 100 by 100 gives ratio 0.5 and width 50, which
                // already fits, so the result is 50 by 100.
                width = (int)(height * ratio);
                while (width > targetWidth)
                {
                    width--;
                    height = (int)(width / ratio);
                }
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Converts an imaging-library image into a 24-bit RGB Bitmap at the image's own size as
        /// reported by GetImageInfo. Returns null for a null image; the caller keeps ownership of
        /// tmpimgPtr.
        /// </summary>
        public static Bitmap GetBitmapFromIImage(IImage tmpimgPtr, int width, int height)
        {
            
            if (tmpimgPtr == null)
            {
                return null;
            }
            IBitmapImage bmp = null;

            ImageInfo inf = new ImageInfo();
            tmpimgPtr.GetImageInfo(out inf);

            try
            {             
                bmp = null;

                ImageUtility.getFactory().CreateBitmapFromImage(tmpimgPtr, inf.Width, inf.Height, PixelFormatID.PixelFormat24bppRGB, InterpolationHint.InterpolationHintBicubic, out bmp);

                Size si = Size.Empty;
                // The size is read back from the converted bitmap so that the lock rectangle
                // matches what was actually created.
                bmp.GetSize(out si);

                Bitmap b = null;
                Rectangle rect = new Rectangle(0, 0, si.Width, si.Height);
                b = ImageUtility.BitmapFromIBitmaptImage(ref rect, ImageLockMode.ImageLockModeRead, PixelFormatID.PixelFormat24bppRGB, bmp);
                return b;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Runs whether the copy returned or threw, so the intermediate COM bitmap is
                // released on every path.
                if (bmp != null)
                {
                    Marshal.FinalReleaseComObject(bmp);
                    bmp = null;
                }
            }
        }

        /// <summary>
        /// Locks the pixels of a native bitmap and copies them into a new managed Bitmap of the
        /// rectangle's size and the locked pixel format. It returns null when the managed bitmap
        /// cannot be allocated. Copy or unlock errors are logged, but the Bitmap is still returned.
        /// </summary>
        public static Bitmap BitmapFromIBitmaptImage(ref Rectangle rect, ImageLockMode locks, PixelFormatID pixels, IBitmapImage bmpImage)
        {
            BitmapData bitmap = new BitmapData();
            // The stride is bytes per row, taken from the pixel format's bit depth, and both
            // lock-mode branches use the same table. For example, a 100-pixel-wide 24bpp row is
            // 300 bytes, and a 1bpp row is 100 / 8 = 12 with integer division. Unlisted formats
            // are treated as 3 bytes per pixel.
            switch (locks)
            {
                case ImageLockMode.ImageLockModeUserInputBuf:
                    switch (pixels)
                    {
                        case PixelFormatID.PixelFormat16bppRGB555:
                        case PixelFormatID.PixelFormat16bppRGB565:
                            bitmap.Stride = rect.Width * 2; break;
                        case PixelFormatID.PixelFormat1bppIndexed:
                            bitmap.Stride = rect.Width / 8; break;
                        case PixelFormatID.PixelFormat24bppRGB:
                            bitmap.Stride = rect.Width * 3; break;
                        case PixelFormatID.PixelFormat32bppRGB:
                        case PixelFormatID.PixelFormat32bppARGB:
                        case PixelFormatID.PixelFormat32bppPARGB:
                            bitmap.Stride = rect.Width * 4; break;
                        case PixelFormatID.PixelFormat4bppIndexed:
                            bitmap.Stride = rect.Width / 2; break;
                        case PixelFormatID.PixelFormat16bppARGB1555:
                            bitmap.Stride = rect.Width * 2; break;
                        case PixelFormatID.PixelFormat48bppRGB:
                            bitmap.Stride = rect.Width * 6; break;
                        case PixelFormatID.PixelFormat8bppIndexed:
                            bitmap.Stride = rect.Width; break;
                        default:
                            bitmap.Stride = rect.Width * 3; break;
                    }
                    break;
                default:
                    switch (pixels)
                    {
                        case PixelFormatID.PixelFormat16bppRGB555:
                        case PixelFormatID.PixelFormat16bppRGB565:
                            bitmap.Stride = rect.Width * 2; break;
                        case PixelFormatID.PixelFormat1bppIndexed:
                            bitmap.Stride = rect.Width / 8; break;
                        case PixelFormatID.PixelFormat24bppRGB:
                            bitmap.Stride = rect.Width * 3; break;
                        case PixelFormatID.PixelFormat32bppRGB:
                        case PixelFormatID.PixelFormat32bppARGB:
                        case PixelFormatID.PixelFormat32bppPARGB:
                            bitmap.Stride = rect.Width * 4; break;
                        case PixelFormatID.PixelFormat4bppIndexed:
                            bitmap.Stride = rect.Width / 2; break;
                        case PixelFormatID.PixelFormat16bppARGB1555:
                            bitmap.Stride = rect.Width * 2; break;
                        case PixelFormatID.PixelFormat48bppRGB:
                            bitmap.Stride = rect.Width * 6; break;
                        case PixelFormatID.PixelFormat8bppIndexed:
                            bitmap.Stride = rect.Width; break;
                        default:
                            bitmap.Stride = rect.Width * 3; break;
                    }
                    break;
            }

            if (bitmap.Stride > 0)
            {
                int _height = rect.Height;
                bitmap.Scan0 = Marshal.AllocHGlobal(4);
            }
            else
            {
                int _height = rect.Height;
                int _width = rect.Width;
                bitmap.Scan0 = Marshal.AllocHGlobal(4);
            }
            System.Threading.Thread.Sleep(100);
            // bitmap is an out argument, so LockBits replaces the stride, height, pixel format and
            // Scan0 set up above with the values describing the locked buffer.
            uint ret = bmpImage.LockBits(ref rect, locks, pixels, out bitmap);
            if (ret >= 0)
            {
                Bitmap img = null;
                try
                {
                    // The cast passes the numeric format code returned by the lock straight to
                    // System.Drawing as its pixel format.
                    img = new Bitmap(rect.Width, rect.Height, (System.Drawing.Imaging.PixelFormat)bitmap.PixelFormat);
                }
                catch (OutOfMemoryException)
                {
                    Logger.error("Picture is too big to load");
                    return null;
                }

                System.Threading.Thread.Sleep(100);
                System.Drawing.Imaging.BitmapData _bmpData = img.LockBits(new Rectangle(0, 0, img.Width, img.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, (System.Drawing.Imaging.PixelFormat)bitmap.PixelFormat);
                // Keeps the start of the locked buffer, because the copy loop below moves
                // bitmap.Scan0 forward one row at a time.
                IntPtr _p1 = new IntPtr(bitmap.Scan0.ToInt32());

                try
                {
                    int stride = bitmap.Stride;
                    byte[] row = new byte[stride];
                    unsafe
                    {
                        byte* pNewImagePixel = (byte*)_bmpData.Scan0.ToPointer(); 
                        // Each pass copies one stride-long row from the locked buffer through a
                        // managed array into the destination, then advances both the source and
                        // destination pointers by that stride.
                        for (int i = 0; i < bitmap.Height; i++)
                        {
                            Marshal.Copy(bitmap.Scan0, row, 0, stride);
                            Marshal.Copy(row, 0, (IntPtr)pNewImagePixel, row.Length);
                            
                            pNewImagePixel += stride;
                            bitmap.Scan0 = new System.IntPtr(stride + bitmap.Scan0.ToInt32());
                            bitmap.Scan0 = new System.IntPtr((bitmap.Stride - stride) + bitmap.Scan0.ToInt32());
                        }
                    }
                    row = null;

                    img.UnlockBits(_bmpData);
                }
                catch (Exception ee)
                {
                    Logger.error("Error in imageutils.bmpfrombmpimage",ee);
                }

                try
                {
                    System.Threading.Thread.Sleep(10);
                    // Scan0 is set back to the address LockBits returned before unlocking, since
                    // the loop left it past the last row.
                    bitmap.Scan0 = _p1;
                    bmpImage.UnlockBits(ref bitmap);
                }
                catch (Exception e)
                {
                    Logger.error("Error in imageutils.bmpfrombmpimage1", e);
                }
                return img;
            }

            return null;
        }

        /// <summary>
        /// Averages each channel over every pixel, then tints each average by adding 128 and
        /// subtracting the sum from 255. The bitmap is locked as 32bpp ARGB. An image with no
        /// pixels leaves dataSize at 0 and throws DivideByZeroException at the first division.
        /// </summary>
        public static Color GetDominantColor(Bitmap bmp, bool includeAlpha)
        {
            System.Drawing.Imaging.BitmapData lockedData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            
            int stride;
            IntPtr ptr;
            int bytesToEdge;
            unsafe
            {
                //set a pointer to the first data byte of the image;
                stride = lockedData.Stride;
                ptr = lockedData.Scan0;
            }

            int rGrandTotal = 0, gGrandTotal = 0, bGrandTotal = 0, aGrandTotal = 0;
            int dataSize = 0;


            unsafe
            {
                byte* p = (byte*)(void*)ptr;
                // bytesToEdge is the row padding past the last pixel; it is skipped at the end of
                // each row so p starts the next row at its first pixel.
                bytesToEdge = stride - (bmp.Width * 4);
                int Width = bmp.Width;

                for (int y = 0; y < bmp.Height; y++)
                {
                    for (int x = 0; x < Width; x++)
                    {
                        // In Format32bppArgb memory each pixel lies in blue, green, red, alpha
                        // byte order, so rGrandTotal collects blue here and bGrandTotal collects
                        // red.
                        rGrandTotal += *(p);
                        p += 1;
                        gGrandTotal += *(p);
                        p += 1;
                        bGrandTotal += *(p);
                        p += 1;
                        aGrandTotal += *(p);
                        p += 1;
                        dataSize++;
                    }
                    //go to the next line;
                    p += bytesToEdge;
                }
            }
            bmp.UnlockBits(lockedData);

            // image tinting
            int percentage = 128;
            rGrandTotal /= dataSize;
            gGrandTotal /= dataSize;
            bGrandTotal /= dataSize;
            aGrandTotal /= dataSize;

            aGrandTotal = aGrandTotal + percentage;
            bGrandTotal = bGrandTotal + percentage;
            gGrandTotal = gGrandTotal + percentage;
            rGrandTotal = rGrandTotal + percentage;

            // For example, an average of 100 becomes 228 and then 27. An average above 127 gives a
            // negative number, and the byte cast below keeps only its low eight bits, so -73
            // becomes 183.
            aGrandTotal = 255-aGrandTotal;
            bGrandTotal = 255-bGrandTotal;
            rGrandTotal = 255-rGrandTotal;
            gGrandTotal = 255-gGrandTotal;

            // BitConverter on a little-endian machine makes bytes[0] the low byte, which
            // Color.FromArgb reads as blue. That byte holds the blue total, so each channel lands
            // back on its own colour, and the last byte becomes alpha.
            byte[] bytes = new byte[4] { (byte)rGrandTotal, (byte)gGrandTotal, (byte)bGrandTotal, (byte)aGrandTotal };
            int myInt = BitConverter.ToInt32(bytes, 0);

            Color dominataColor = Color.FromArgb(myInt);

            return dominataColor;
        }
    }
}
