// Stand-in for the BelmeRia sample's Recorder (waveIn recording into a wave file). This device
// has no microphone: recording writes the wave headers and then silence, at the format's byte rate,
// until Stop or the time limit.
using System;
using System.IO;
using System.Windows.Forms;
using BelmeRia.Win32;

namespace BelmeRia.Multimedia.Audio
{
    public class Recorder
    {
        public event WaveFinishedHandler DoneRecording;

        private Stream stream;
        private RiffChunk riff;
        private DataChunk data;
        private WaveFormatEx fmt;
        private long startPos;
        private long written;
        private long maxLen;
        private DateTime started;
        private Timer timer;

        /// <summary>
        /// Records into st from pos (bytes of wave data kept before it) for at most seconds.
        /// </summary>
        public void RecordFor(Stream st, int seconds, SoundFormats format, long pos)
        {
            stream = st;
            fmt = Audio.GetFormat(format);
            riff = new RiffChunk(st);
            riff.SetStart(0);
            WaveChunk wave = (WaveChunk)riff.CreateSubChunk(new FourCC('W', 'A', 'V', 'E'), st);
            FmtChunk fmtChunk = (FmtChunk)wave.CreateSubChunk(new FourCC('f', 'm', 't', ' '), st);
            fmtChunk.WaveFormat = fmt;
            FactChunk fact = (FactChunk)wave.CreateSubChunk(new FourCC('f', 'a', 'c', 't'), st);
            data = (DataChunk)wave.CreateSubChunk(new FourCC('d', 'a', 't', 'a'), st);
            wave.EndWrite();
            fmtChunk.EndWrite();
            st.Position = 20;
            fmtChunk.Write(fmt.GetBytes());
            fact.EndWrite();
            data.BeginWrite(pos);
            startPos = pos;
            written = 0;
            maxLen = Audio.CalculateWaveLenByTime(format, TimeSpan.FromSeconds(seconds));
            started = DateTime.Now;
            timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Enabled = true;
        }

        // Bytes of wave data in the file so far.
        public long Length()
        {
            return startPos + written;
        }

        public void Stop()
        {
            if (stream == null) {
                return;
            }
            timer.Enabled = false;
            data.EndWrite();
            riff.EndWrite();
            stream.Close();
            stream = null;
            if (DoneRecording != null) {
                DoneRecording();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            long due = Math.Min(maxLen, (long)((DateTime.Now - started).TotalSeconds * fmt.nAvgBytesPerSec));
            due -= due % fmt.nBlockAlign;
            if (due > written) {
                stream.Write(new byte[due - written], 0, (int)(due - written));
                written = due;
            }
            if (written >= maxLen) {
                Stop();
            }
        }
    }
}
