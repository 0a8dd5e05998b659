using System;
using System.Text;

namespace BelmeRia.Multimedia.Audio
{
    /// <summary>
    /// Format chunk
    /// </summary>
    class FmtChunk : _RiffChunk
    {
        /// <summary>
        /// Format
        /// </summary>
        private BelmeRia.Win32.WaveFormatEx m_fmt;

        /// <summary>
        /// Property of wave format
        /// </summary>
        public BelmeRia.Win32.WaveFormatEx WaveFormat
        {
            get { return m_fmt; }
            set { m_fmt = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fmt">Format</param>
        public FmtChunk(System.IO.Stream st,BelmeRia.Win32.WaveFormatEx fmt)
            :base(new FourCC('f', 'm', 't', ' '),st)
        {
            m_fmt = fmt;
        }

        /// <summary>
        /// Gets size
        /// </summary>
        /// <returns>Size</returns>
        public override int GetSize()
        {
            return base.GetSize() + m_fmt.GetBytes().Length;
        }

        /// <summary>
        /// Expects the stream to sit just past the 4-byte tag, hence the start four bytes back.
        /// </summary>
        public override void LoadFromStream(System.IO.Stream st)
        {
            this.m_posStart = st.Position-4;
            byte[] len = new byte[4];
            st.Read(len, 0, 4);
            this.m_nSize = BitConverter.ToInt32(len, 0);
            len = new byte[this.m_nSize];
            
            // At most 20 bytes are read; with a larger declared size, the rest of the buffer stays
            // zero.
            st.Read(len, 0, Math.Min(20,m_nSize));
            m_fmt = new BelmeRia.Win32.WaveFormatEx(len);
            // Moves past the 8-byte header and the declared size, however much was read.
            st.Position = m_posStart + 8 + m_nSize;
        }

    }
}
