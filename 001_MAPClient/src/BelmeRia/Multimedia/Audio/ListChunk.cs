/*
 * Models a container chunk whose children are kept in m_chunkList. Its size is the base size plus
 * the sum of the children's sizes. New sub-chunks are placed after the existing ones. Loading
 * reads chunks until MMChunk.FromStream returns null. BeginWrite and EndWrite bracket writing the
 * children and then restamp the tag.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BelmeRia.Multimedia.Audio
{
    /// <summary>
    /// List Chunk
    /// </summary>
    class ListChunk : MMChunk
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fourCC">FourCC</param>
        public ListChunk(FourCC fourCC, System.IO.Stream st)
            : base(fourCC, st)
        {
            // Initialize
            m_ckType = ChunkType.List;
        }

        public override MMChunk CreateSubChunk(FourCC fourCC, System.IO.Stream st)
        {
            // ckNew may already be in m_chunkList, so the loop leaves it out and counts only the
            // other children.
            MMChunk ckNew = base.CreateSubChunk(fourCC, st);
            int nSize = 0;
            foreach (MMChunk ck in m_chunkList)
            {
                if (ck != ckNew)
                    nSize += ck.GetSize();
            }
            // Example: a list starting at 12 with children of 24 and 1008 bytes places the new
            // chunk at 12 + 4 + 1032 = 1048.
            ckNew.SetStart(m_posStart + 4 + nSize);
            return ckNew;
        }

        /// <summary>
        /// Gets size
        /// </summary>
        /// <returns>Size</returns>
        public override int GetSize()
        {
            // Call base method
            int nSize = base.GetSize();

            foreach (MMChunk ck in m_chunkList)
            {
                nSize += ck.GetSize();
            }
            return nSize;
        }

        public virtual void LoadFromStream(System.IO.Stream st)
        {
            while (true)
            {
                // A null result ends the loop; every chunk read before it is kept.
                MMChunk ck = MMChunk.FromStream(st);
                if (ck == null)
                {
                    break;
                }

                m_chunkList.Add(ck);
            }
        }

        public System.IO.Stream BeginWrite()
        {
            m_posCurrent = m_str.Position;
            // Children are written just after the 4-byte tag.
            m_str.Position = m_posStart + 4;
            return m_str;
        }

        public void EndWrite()
        {
            long pos = m_str.Position;
            m_str.Position = m_posStart;
            // Only the tag is rewritten, and the position found on entry is restored, not
            // m_posCurrent.
            m_str.Write(BitConverter.GetBytes((int)m_fourCC), 0, 4);
            m_str.Position = pos;
        }
    }
}
