/*
 * Exception type for the Lua extended debugger, derived from ApplicationException with the
 * standard empty, message, and message-plus-inner-exception constructors.
 */
using System;
using LuaInterfaceLite;
using LuaInterfaceLite.Debugger;

namespace LuaInterfaceLite.Debugger
{
    public class LuaExtendedDebuggerException : ApplicationException
    {
        public LuaExtendedDebuggerException()
        {
        }

        public LuaExtendedDebuggerException(string message) : base(message)
        {
        }

        public LuaExtendedDebuggerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
