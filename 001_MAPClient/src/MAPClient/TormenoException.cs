/*
 * An application exception type that adds nothing to System.Exception beyond its two constructors.
 */
using System;

namespace MAPClient
{
    public class TormenoException : System.Exception
    {
        public TormenoException()
            : base()
        {
        }

        public TormenoException(String msg)
            : base(msg)
        {
        }
    }
}
