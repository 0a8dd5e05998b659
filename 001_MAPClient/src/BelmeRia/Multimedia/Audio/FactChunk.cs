/*
 * Models the "fact" chunk, whose payload is treated as one 4-byte value. Loading reads the length
 * and that value, then jumps to the end of the declared payload. EndWrite rewrites the tag, the
 * length and the value at the chunk start, then returns to m_posCurrent.
 */
using System;
using System.Text;

namespace BelmeRia.Multimedia.Audio
{
    /// <summary>
    /// Fact chunk
    /// </summary>
    class FactChunk : _RiffChunk
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FactChunk(System.IO.Stream st)
            : base(new FourCC('f', 'a', 'c', 't'), st)
        {
        }

        /// <summary>
        /// Gets size
        /// </summary>
        /// <returns>Size</returns>
        public override int GetSize()
        {
            return base.GetSize()+4;
        }

        public override void LoadFromStream(System.IO.Stream st)
        {
            this.m_posStart = st.Position-4;
            byte[] len = new byte[4];
            st.Read(len, 0, 4);
            this.m_nSize = BitConverter.ToInt32(len, 0);
            len = new byte[4];
            st.Read(len, 0, 4);
            //Skip
            st.Position = m_posStart + 8 + m_nSize;
        }

        public virtual void EndWrite()
        {
            // The 8-byte tag-and-length header is left out of the written length.
            int nS = GetSize() - 8;
            m_str.Position = m_posStart;
            this.Write(BitConverter.GetBytes((int)m_fourCC));
            m_str.Write(BitConverter.GetBytes(nS), 0, 4);
            m_str.Write(BitConverter.GetBytes(nS), 0, 4);
            m_str.Position = m_posCurrent;
        }
    }
}
