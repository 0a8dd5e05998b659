/*
 * Exception type with no members of its own; it only carries an optional message.
 */
using System;
namespace MAPClient
{
    public class UserMessageException : Exception
    {
        public UserMessageException()
        {
        }
        public UserMessageException(String msg)
            : base(msg)
        {
        }
    }
}
