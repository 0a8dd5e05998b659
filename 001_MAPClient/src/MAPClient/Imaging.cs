using System;
using System.Runtime.InteropServices;

namespace MAPClient
{
    // The rest of the Windows CE Imaging API that BravinixBitmapField.cs (IBitmapImage) starts.
    // COM interfaces: each method keeps its native slot, so the slots before the ones called here
    // are held by methods without parameters.

    public static class CLSID
    {
        public static readonly Guid Clsid_IImageFactory = new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E");

        // COM is started before the factory is created. Under Mono this also loads ole32.dll from
        // beside the program, where the runtime's own CoCreateInstance then finds it.
        static CLSID()
        {
            CoInitializeEx(IntPtr.Zero, 0);
        }

        [DllImport("ole32.dll")]
        private static extern int CoInitializeEx(IntPtr reserved, uint coInit);
    }

    public enum PixelFormatID : int
    {
        PixelFormat1bppIndexed = 0x30101,
        PixelFormat4bppIndexed = 0x30402,
        PixelFormat8bppIndexed = 0x30803,
        PixelFormat16bppRGB555 = 0x21005,
        PixelFormat16bppRGB565 = 0x21006,
        PixelFormat16bppARGB1555 = 0x61007,
        PixelFormat24bppRGB = 0x21808,
        PixelFormat32bppRGB = 0x22009,
        PixelFormat32bppARGB = 0x26200A,
        PixelFormat32bppPARGB = 0xE200B,
        PixelFormat48bppRGB = 0x10300C
    }

    public enum ImageLockMode
    {
        ImageLockModeRead = 1,
        ImageLockModeWrite = 2,
        ImageLockModeUserInputBuf = 4
    }

    public enum InterpolationHint
    {
        InterpolationHintBicubic = 4
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ImageInfo
    {
        public Guid RawDataFormat;
        public PixelFormatID PixelFormat;
        public uint Width;
        public uint Height;
        public uint TileWidth;
        public uint TileHeight;
        public double Xdpi;
        public double Ydpi;
        public uint Flags;
    }

    [ComImport,
    Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E"),
    ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImage
    {
        uint GetPhysicalDimension();
        uint GetImageInfo(out ImageInfo info);
        uint SetImageFlags();
        uint Draw();
        uint PushIntoSink();
        uint GetThumbnail(uint thumbWidth, uint thumbHeight, out IImage thumbImage);
    }

    [ComImport,
    Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E"),
    ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImagingFactory
    {
        uint CreateImageFromStream();
        uint CreateImageFromFile();
        uint CreateImageFromBuffer([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, uint size, BufferDisposalFlag disposalFlag, out IImage image);
        uint CreateNewBitmap();
        uint CreateBitmapFromImage(IImage image, uint width, uint height, PixelFormatID pixelFormat, InterpolationHint hints, out IBitmapImage bitmap);
    }

    public class ImageUtils
    {
        /// <summary>
        /// What to divide both sides by so the image fits the box; never below 1, so images are
        /// only made smaller. 800 x 600 into 200 x 200 gives 4.
        /// </summary>
        public static double getScalingFactor(int width, int height, int maxWidth, int maxHeight)
        {
            double scale = Math.Max((double)width / maxWidth, (double)height / maxHeight);
            return Math.Max(1.0, scale);
        }
    }
}
