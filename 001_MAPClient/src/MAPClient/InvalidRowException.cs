/*
 * Exception whose string constructor keeps the text in its own field, read by getMsg rather than
 * Message.
 */
using System;

namespace MAPClient
{
    public class InvalidRowException : Exception
    {
        private string msg;
        public InvalidRowException() { }

        public InvalidRowException(string s)
        {
            this.msg = s;
        }

        public string getMsg() { return this.msg; }
    }
}
