// Stand-in for ComponentAce zlib.net's ZOutputStream and zlibConst, the members XMLData calls: a stream that writes
// zlib data (2-byte header, deflate, Adler-32 of the plain bytes) when given a level, and otherwise inflates the zlib
// data written to it. It hands on to System.IO.Compression.DeflateStream and the project's Adler32.
using System;
using System.IO;
using System.IO.Compression;
using MAPClient;

namespace ComponentAce.Compression.Libs.zlib
{
    public sealed class zlibConst
    {
        public const int Z_DEFAULT_COMPRESSION = -1;
    }

    public class ZOutputStream : Stream
    {
        private Stream out_Renamed;
        private DeflateStream deflater;
        private MemoryStream compressed;
        private Adler32 adler = new Adler32();

        /// <summary>
        /// Inflates: the zlib data written is kept and inflated into out_Renamed on Close.
        /// </summary>
        public ZOutputStream(Stream out_Renamed)
        {
            this.out_Renamed = out_Renamed;
            compressed = new MemoryStream();
        }

        /// <summary>
        /// Deflates what is written into out_Renamed; the level only chooses deflating (DeflateStream's own level is used).
        /// </summary>
        public ZOutputStream(Stream out_Renamed, int level)
        {
            this.out_Renamed = out_Renamed;
            out_Renamed.WriteByte(0x78);
            out_Renamed.WriteByte(0x9C);
            deflater = new DeflateStream(out_Renamed, CompressionMode.Compress, true);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (deflater != null)
            {
                adler.update(buffer, offset, count);
                deflater.Write(buffer, offset, count);
            }
            else
            {
                compressed.Write(buffer, offset, count);
            }
        }

        public override void Flush()
        {
            out_Renamed.Flush();
        }

        public override void Close()
        {
            if (out_Renamed == null)
                return;
            if (deflater != null)
            {
                deflater.Close();
                out_Renamed.Write(adler.getByteArray(), 0, 4);
            }
            else
            {
                inflate();
            }
            out_Renamed.Close();
            out_Renamed = null;
        }

        private void inflate()
        {
            byte[] data = compressed.ToArray();
            MemoryStream plain = new MemoryStream();
            DeflateStream inflater = new DeflateStream(new MemoryStream(data, 2, data.Length - 2), CompressionMode.Decompress);
            inflater.CopyTo(plain);
            inflater.Close();
            adler.update(plain.ToArray());
            long expected = ((long)data[data.Length - 4] << 24) | ((long)data[data.Length - 3] << 16) | ((long)data[data.Length - 2] << 8) | data[data.Length - 1];
            if (adler.getValue() != expected)
                throw new IOException("incorrect data check");
            plain.WriteTo(out_Renamed);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
