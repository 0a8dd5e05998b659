// Stand-in for the BelmeRia sample's WaveFormatEx: the Win32 WAVEFORMATEX header, with the
// extra bytes some formats (GSM 6.10) carry after it.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelmeRia.Win32
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public class WaveFormatEx
    {
        public short wFormatTag;
        public short nChannels;
        public int nSamplesPerSec;
        public int nAvgBytesPerSec;
        public short nBlockAlign;
        public short wBitsPerSample;
        public short cbSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] extra = new byte[32];

        public WaveFormatEx()
        {
        }

        // Reads the header from its bytes as stored in a "fmt " chunk.
        public WaveFormatEx(byte[] bytes)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(bytes));
            wFormatTag = r.ReadInt16();
            nChannels = r.ReadInt16();
            nSamplesPerSec = r.ReadInt32();
            nAvgBytesPerSec = r.ReadInt32();
            nBlockAlign = r.ReadInt16();
            wBitsPerSample = r.ReadInt16();
            if (bytes.Length >= 18) {
                cbSize = r.ReadInt16();
                Array.Copy(bytes, 18, extra, 0, Math.Min(Math.Min((int)cbSize, extra.Length), bytes.Length - 18));
            }
        }

        public byte[] GetBytes()
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write(wFormatTag);
            w.Write(nChannels);
            w.Write(nSamplesPerSec);
            w.Write(nAvgBytesPerSec);
            w.Write(nBlockAlign);
            w.Write(wBitsPerSample);
            w.Write(cbSize);
            w.Write(extra, 0, cbSize);
            return m.ToArray();
        }
    }
}
