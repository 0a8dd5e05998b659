using System;

namespace MAPClient
{
    /// <summary>
    /// Thrown when an entry of a received bundle does not match its Adler-32 checksum.
    /// </summary>
    public class CrcException : Exception
    {
        public CrcException(String msg) : base(msg) { }
    }
}
