/*
 * Keeps a running Adler-32 checksum. reset sets the packed value to 1 and the length to 0. Each
 * update folds bytes into the two 16-bit sums held in value and adds to length. getByteArray
 * returns the value big-endian.
 */
namespace MAPClient
{
	/// <summary> Computes an Adler-32 checksum over a stream of bytes.
    /// </summary>
    public class Adler32
    {
        protected long value;
        protected long length;

        public Adler32()
        {
            reset();
        }

        public void reset()
        {
            value = 1;
            length = 0;
        }

        public void update(byte[] bytes)
        {
            update(bytes, 0, bytes.Length);
        }

        public void update(byte[] buffer, int offset, int len)
        {
            // Unpack the low sum s1 and the high sum s2. From reset, one byte 0x01 gives s1 = 2
            // and s2 = 2, so value becomes (2 << 16) | 2 = 131074.
            long s1 = value & 0xffff;
            long s2 = (value >> 16) & 0x0000ffff;
            for (int index = offset; index < len + offset; index++)
            {
                s1 = (s1 + (buffer[index] & 0xff)) % BASE;
                s2 = (s2 + s1) % BASE;
            }
            value = (s2 << 16) | s1;
            length += (len);
        }

        public void update(byte b)
        {
            update(new byte[] { b }, 0, 1);
        }

        public void update(int b)
        {
            update((byte)(b & 0xff));
        }

        public byte[] getByteArray()
        {
            long val = getValue();
            // Most significant byte first: 131074 becomes 00 02 00 02.
            byte[] outRenamed = new byte[] { (byte)((val >> 24) & 0x000000ff), (byte)((val >> 16) & 0x000000ff), (byte)((val >> 8) & 0x000000ff), (byte)((val) & 0x000000ff) };
            return outRenamed;
        }

        public long getValue()
        {
            return value;
        }

        public long getLength()
        {
            return length;
        }

        private static long BASE = 65521L; /* largest prime smaller than 65536 */

    }
}
