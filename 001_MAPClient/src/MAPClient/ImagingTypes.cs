/*
 * Declares interop types for native imaging: enums for buffer disposal and decoder initialization,
 * the COM IBitmapImage interface bound by its GUID, a colour-channel mask, message-filter enums
 * and a FILETIME layout.
 */
using System;
using System.Windows.Forms;
using CECamera;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MAPClient
{
    public enum BufferDisposalFlag
    {
        BufferDisposalFlagNone,
        BufferDisposalFlagGlobalFree,
        BufferDisposalFlagCoTaskMemFree,
        BufferDisposalFlagUnmapView
    }
    /// <summary>
    /// An imported IUnknown-based interface maps its methods to vtable slots in declaration order,
    /// so members must not be reordered or inserted.
    /// </summary>
    [ComImport,
   Guid("327ABDAA-072B-11D3-9D7B-0000F81EF32E"),
   ComVisible(true),
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBitmapImage
    {
        uint GetSize(out Size size);
        uint GetPixelFormatID(out PixelFormatID pixelFormat);

        /// <summary>
        /// Locks a rectangle of pixels in the given format and fills lockedBitmapData. The same
        /// structure is passed back to UnlockBits.
        /// </summary>
        uint LockBits(
            ref Rectangle rect,
            ImageLockMode lockmode,
            PixelFormatID pixelFormat,
            out BitmapData lockedBitmapData);
        uint UnlockBits(ref BitmapData lockedBitmapData);

        uint GetPalette();
        uint SetPalette();
    }

    public enum ChannelID
    {
        ChannelID_Alpha = 1,
        ChannelID_Red = 1 << 1,
        ChannelID_Green = 1 << 2,
        ChannelID_Blue = 1 << 3,
        /// <summary>
        /// Red, green and blue combine to 2|4|8 = 14; All adds alpha for 15.
        /// </summary>
        ChannelID_Color = ChannelID_Red | ChannelID_Green | ChannelID_Blue,
        ChannelID_All = ChannelID_Alpha | ChannelID_Color,
        /// <summary>
        /// 65536, well above the bits used by the channel values.
        /// </summary>
        ChannelID_Intensity = 1024 * 64
    };
    [Flags]
    public enum CSMFlags : short
    {
        NONE = 0,
        EVENT_EN = 0x100,
        POLLED_EVENTS = 0x0001
    }
    [Flags]
    public enum CSMFilterType : byte
    {
        ENABLE_MSG = 0,
        BLOCK_MSG,
        NO_FILTER
    }

    /// <summary>
    /// A 64-bit time split into two 32-bit halves, low half first, laid out sequentially as the
    /// native struct expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct FILETIME
    {
        public int dwLowDateTime;
        public int dwHighDateTime;
    }

    [Flags]
    public enum DecoderInitFlag
    {
        DecoderInitFlagNone = 0,
        DecoderInitFlagNoBlock = 1,
        DecoderInitFlagBuiltIn1st = 2,
    }
}
