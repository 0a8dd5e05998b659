/*
 * Exception type whose optional message is passed to the base Exception.
 */
using System;

namespace MAPClient
{
    public class HttpBlockException : Exception
    {
        public HttpBlockException() : base() { }
        public HttpBlockException(String msg) : base(msg) { }
    }
}
