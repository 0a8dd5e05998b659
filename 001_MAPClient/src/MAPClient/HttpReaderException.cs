/*
 * Internal exception type that carries an optional message and adds nothing else to Exception.
 */
using System;



using MAPClient;


namespace MAPClient
{
    class HttpReaderException : Exception
    {
        public HttpReaderException() : base()
        {
        }
        public HttpReaderException(string msg) : base(msg)
        {
        }
    }
}
