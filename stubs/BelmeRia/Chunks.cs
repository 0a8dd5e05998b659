// Stand-in for the BelmeRia sample's RIFF chunk base classes (MMChunk, _RiffChunk, FourCC) that
// the tree's chunk classes (RiffChunk, WaveChunk, FmtChunk, FactChunk, DataChunk, ListChunk) build on.
using System;
using System.Collections.Generic;
using System.IO;

namespace BelmeRia.Multimedia.Audio
{
    public struct FourCC
    {
        private int value;

        public FourCC(char a, char b, char c, char d)
        {
            value = (byte)a | ((byte)b << 8) | ((byte)c << 16) | ((byte)d << 24);
        }

        public static explicit operator int(FourCC fourCC)
        {
            return fourCC.value;
        }
    }

    /// <summary>
    /// A chunk of a RIFF stream: its tag, where it starts in the stream, its size and its sub-chunks.
    /// A list (WAVE) has a 4-byte header, the tag; any other chunk 8 bytes, the tag and the size.
    /// </summary>
    abstract class MMChunk
    {
        protected FourCC m_fourCC;
        protected Stream m_str;
        protected long m_posStart;
        protected long m_posCurrent;
        protected int m_nSize;
        internal ChunkType m_ckType = ChunkType.Riff;
        protected internal List<MMChunk> m_chunkList = new List<MMChunk>();

        protected MMChunk(FourCC fourCC, Stream st)
        {
            m_fourCC = fourCC;
            m_str = st;
        }

        public virtual int GetSize()
        {
            return m_ckType == ChunkType.List ? 4 : 8;
        }

        public void SetStart(long pos)
        {
            m_posStart = pos;
        }

        public void Write(byte[] data)
        {
            m_str.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Adds a chunk of the given tag after the sub-chunks already listed.
        /// </summary>
        public virtual MMChunk CreateSubChunk(FourCC fourCC, Stream st)
        {
            long pos = m_posStart + (m_ckType == ChunkType.List ? 4 : 8);
            foreach (MMChunk ck in m_chunkList) {
                pos += ck.GetSize();
            }
            MMChunk ckNew = create((int)fourCC, st);
            ckNew.SetStart(pos);
            m_chunkList.Add(ckNew);
            return ckNew;
        }

        /// <summary>
        /// Reads the next chunk from the stream, with its sub-chunks; null at the end of the stream.
        /// </summary>
        public static MMChunk FromStream(Stream st)
        {
            byte[] tag = new byte[4];
            if (st.Read(tag, 0, 4) < 4) {
                return null;
            }
            MMChunk ck = create(BitConverter.ToInt32(tag, 0), st);
            if (ck is ListChunk) {
                ck.m_posStart = st.Position - 4;
                ((ListChunk)ck).LoadFromStream(st);
            } else {
                ((_RiffChunk)ck).LoadFromStream(st);
            }
            return ck;
        }

        private static MMChunk create(int tag, Stream st)
        {
            if (tag == (int)new FourCC('R', 'I', 'F', 'F')) {
                return new RiffChunk(st);
            } else if (tag == (int)new FourCC('W', 'A', 'V', 'E')) {
                return new WaveChunk(st);
            } else if (tag == (int)new FourCC('f', 'm', 't', ' ')) {
                return new FmtChunk(st, new BelmeRia.Win32.WaveFormatEx());
            } else if (tag == (int)new FourCC('f', 'a', 'c', 't')) {
                return new FactChunk(st);
            } else if (tag == (int)new FourCC('d', 'a', 't', 'a')) {
                return new DataChunk(st);
            }
            return new _RiffChunk(new FourCC((char)(tag & 0xff), (char)((tag >> 8) & 0xff), (char)((tag >> 16) & 0xff), (char)((tag >> 24) & 0xff)), st);
        }
    }

    /// <summary>
    /// A chunk with a size field. Read from a stream, it takes its size and moves past its body;
    /// the RIFF chunk's body, the WAVE list, is read next.
    /// </summary>
    class _RiffChunk : MMChunk
    {
        public _RiffChunk(FourCC fourCC, Stream st)
            : base(fourCC, st)
        {
        }

        public override int GetSize()
        {
            int nSize = base.GetSize();
            foreach (MMChunk ck in m_chunkList) {
                nSize += ck.GetSize();
            }
            return nSize;
        }

        public virtual void LoadFromStream(Stream st)
        {
            m_posStart = st.Position - 4;
            byte[] len = new byte[4];
            st.Read(len, 0, 4);
            m_nSize = BitConverter.ToInt32(len, 0);
            if (!(this is RiffChunk)) {
                st.Position = m_posStart + 8 + m_nSize;
            }
        }

        /// <summary>
        /// Writes the tag and the size at the chunk's start and goes back where writing was.
        /// </summary>
        public virtual void EndWrite()
        {
            long pos = m_str.Position;
            m_str.Position = m_posStart;
            Write(BitConverter.GetBytes((int)m_fourCC));
            Write(BitConverter.GetBytes(GetSize() - 8));
            m_str.Position = pos;
        }
    }
}
