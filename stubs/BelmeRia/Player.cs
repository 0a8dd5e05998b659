// Stand-in for the BelmeRia sample's Player (waveOut playback of a wave file). This device has
// no sound output: playing runs through the file's data at the format's byte rate, with the
// sample's position, pause, restart and end events.
using System;
using System.IO;
using System.Windows.Forms;
using BelmeRia.Win32;

namespace BelmeRia.Multimedia.Audio
{
    public class Player
    {
        public event WaveDoneHandler DonePlaying;
        public event WaveCloseHandler WaveClose;

        private Stream stream;
        private int bytesPerSec;
        private long dataSize;
        private long startPos;
        private DateTime started;
        private Timer timer;
        private int volume;

        public int Volume
        {
            get { return volume; }
            set { volume = value; }
        }

        public void Play(Stream st, long pos)
        {
            stream = st;
            st.Position = 0;
            MMChunk.FromStream(st);
            ListChunk wave = (ListChunk)MMChunk.FromStream(st);
            foreach (MMChunk ck in wave.m_chunkList) {
                if (ck is FmtChunk) {
                    bytesPerSec = ((FmtChunk)ck).WaveFormat.nAvgBytesPerSec;
                } else if (ck is DataChunk) {
                    dataSize = ((DataChunk)ck).DataSize;
                }
            }
            RestartAt(pos);
        }

        public void RestartAt(long pos)
        {
            startPos = pos;
            started = DateTime.Now;
            if (timer == null) {
                timer = new Timer();
                timer.Interval = 100;
                timer.Tick += new EventHandler(timer_Tick);
            }
            timer.Enabled = true;
        }

        public void Pause()
        {
            startPos = Position();
            timer.Enabled = false;
        }

        public void Stop()
        {
            close();
        }

        // Bytes of wave data played so far.
        public long Position()
        {
            if (timer == null || !timer.Enabled) {
                return startPos;
            }
            return Math.Min(dataSize, startPos + (long)((DateTime.Now - started).TotalSeconds * bytesPerSec));
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (Position() >= dataSize) {
                if (DonePlaying != null) {
                    DonePlaying(this, IntPtr.Zero, IntPtr.Zero);
                }
                close();
            }
        }

        private void close()
        {
            if (timer != null) {
                startPos = Position();
                timer.Enabled = false;
            }
            if (stream != null) {
                stream.Close();
                stream = null;
            }
            if (WaveClose != null) {
                WaveClose(this);
            }
        }
    }
}
