// Stand-in for the BelmeRia sample's Audio helper: wave formats and the time <-> length sums.
using System;
using BelmeRia.Win32;

namespace BelmeRia.Multimedia.Audio
{
    public class Audio
    {
        internal static WaveFormatEx GetFormat(SoundFormats format)
        {
            WaveFormatEx fmt = new WaveFormatEx();
            if (format == SoundFormats.GSM8kHz) {
                // GSM 6.10: 320 samples in each 65-byte block
                fmt.wFormatTag = 0x31;
                fmt.nChannels = 1;
                fmt.nSamplesPerSec = 8000;
                fmt.nAvgBytesPerSec = 1625;
                fmt.nBlockAlign = 65;
                fmt.cbSize = 2;
                fmt.extra[0] = 320 & 0xff;
                fmt.extra[1] = 320 >> 8;
                return fmt;
            }
            int n = (int)format;
            int rate = n < 16 ? 11025 : n < 256 ? 22050 : 44100;
            if (n >= 16) n /= 16;
            if (n >= 16) n /= 16;
            fmt.wFormatTag = 1;
            fmt.nChannels = (short)((n == 2 || n == 8) ? 2 : 1);
            fmt.wBitsPerSample = (short)(n >= 4 ? 16 : 8);
            fmt.nSamplesPerSec = rate;
            fmt.nBlockAlign = (short)(fmt.nChannels * fmt.wBitsPerSample / 8);
            fmt.nAvgBytesPerSec = rate * fmt.nBlockAlign;
            return fmt;
        }

        public static TimeSpan CalculateWaveTimeByLen(SoundFormats format, long len)
        {
            return TimeSpan.FromMilliseconds(len * 1000.0 / GetFormat(format).nAvgBytesPerSec);
        }

        // Whole blocks only.
        public static long CalculateWaveLenByTime(SoundFormats format, TimeSpan time)
        {
            WaveFormatEx fmt = GetFormat(format);
            long len = (long)(time.TotalSeconds * fmt.nAvgBytesPerSec);
            return len - len % fmt.nBlockAlign;
        }
    }
}
