/*
 * Models the "data" chunk of a RIFF wave stream. Loading records where the chunk starts, reads its
 * declared length and skips the payload. BeginWrite and BeginRead place the shared stream inside
 * the payload, just past the 8-byte tag-and-length header. EndWrite then goes back to fill in the
 * tag and the measured length, and returns to the position it saved.
 */
using System;
using System.Text;

namespace BelmeRia.Multimedia.Audio
{
    /// <summary>
    /// Data chunk
    /// </summary>
    class DataChunk : _RiffChunk
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DataChunk(System.IO.Stream st)
            : base(new FourCC('d', 'a', 't', 'a'), st)
        {
        }

        /// <summary>
        /// Gets size
        /// </summary>
        /// <returns>Size</returns>
        public override int GetSize()
        {
            // Total size is the header size from the base plus the payload length.
            return base.GetSize()+ m_nSize;
        }

        public override void LoadFromStream(System.IO.Stream st)
        {
            // The caller has already read the tag, so the chunk start is four bytes back.
            this.m_posStart = st.Position-4;
            byte[] len = new byte[4];
            st.Read(len, 0, 4);
            this.m_nSize = BitConverter.ToInt32(len, 0);
            // Skipping the payload leaves the stream at the next chunk.
            st.Position += m_nSize;
        }

        public override void EndWrite()
        {
            // The header is rewritten only when writing has reached the end of the stream.
            if (m_str.Position >= m_str.Length)
            {
                // Example: a start of 36 and an end position of 1044 give 1044 - 36 - 8 = 1000
                // payload bytes.
                m_nSize = (int)(m_str.Position - this.m_posStart) - 8;
                m_str.Position = this.m_posStart;
                this.Write(BitConverter.GetBytes((int)m_fourCC));
                m_str.Write(BitConverter.GetBytes(this.m_nSize), 0, 4);
                m_str.Position = m_posCurrent;
            }
        }


        public System.IO.Stream BeginWrite(long startPos)
        {
            m_posCurrent = m_str.Position;
            // The offset 8 steps over the tag and length fields, and startPos is an offset inside
            // the payload.
            m_str.Position = m_posStart + 8 + startPos;
            return m_str;
        }

        public System.IO.Stream BeginRead(long startPos)
        {
            m_posCurrent = m_str.Position + startPos;
            m_str.Position = m_posStart + 8 + startPos;
            return m_str;
        }

        /// <summary>
        /// Size of the data
        /// </summary>
        public int DataSize
        {
            get { return m_nSize; }
        }

    }
}
