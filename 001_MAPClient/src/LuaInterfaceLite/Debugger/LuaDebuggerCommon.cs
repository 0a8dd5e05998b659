using System;
using System.Collections.Generic;

namespace LuaInterfaceLite.Debugger
{
    /// <summary>
    /// Represents a lua variable (local or upvalue), and (optionally) its value.
    /// Created by `GetLocals' and (via 'GetCallStackEntry.Upvalues') `GetUpvalues'.
    /// </summary>
    public struct LuaVar
    {
        /// <summary>
        /// The index of the lua variable in the Local or Upvalues array.
        /// </summary>
        public int Index { get { return m_Index; } }
        /// <summary>
        /// The name of the lua variable.
        /// </summary>
        public String Name { get { return m_Name; } }
        /// <summary>
        /// The value of the lua variable (or null).
        /// </summary>
        public Object Value { get { return m_Value; } internal set { m_Value = value; } }

        /// <summary>
        /// Create a new lua variable.
        /// </summary>
        internal LuaVar(int index, String name, Object value)
        {
            // default(LuaVar) has Index 0, Name null and Value null, so a zero index does not by
            // itself mean the variable came from this constructor.
            m_Index = index;
            m_Name = name;
            m_Value = value;
        }
        /// <summary>
        /// The index of the lua variable in the Local or Upvalues array.
        /// </summary>
        private int m_Index;
        /// <summary>
        /// The name of the lua variable.
        /// </summary>
        private String m_Name;
        /// <summary>
        /// The value of the lua variable (or null).
        /// </summary>
        private Object m_Value;
    }

    /// <summary>
    /// Represents an entry in the Lua Call Stack at a break point.
    /// Created by `GetCallStackEntry'.
    /// </summary>
    public struct CallStackEntry
    {
        /// <summary>
        /// Return the lua 'Debug' record that initialised the CallStackEntry record.
        /// </summary>
        public LuaDebug LuaDebug { get { return m_LuaDebug; } }
        /// <summary>
        /// The name of the function containing the break point.
        /// </summary>
        public String FunctionName
        {
            // The name is converted from the record on every read and not cached, so each call
            // creates a new string.
            get
            {
                return AnsiMarshal.StringFromIntPtr(m_LuaDebug.name);
            }
        }
        /// <summary>
        /// The shortened/relative-to-product-dir file name of the break point.
        /// </summary>
        public String FileName
        {
            // Converted from the record on every read, in the same way as FunctionName.
            get
            {
                return AnsiMarshal.AnsiFromUnicode(m_LuaDebug.shortsrc);
            }
        }
        /// <summary>
        /// The line number of the of the break point.
        /// </summary>
        public int Line { get { return m_LuaDebug.currentline; } }

        /// <summary>
        /// Create a call stack entry based on the given lua_Debug
        /// </summary>
        internal CallStackEntry(LuaDebug luaDebug)
        {
            // The whole record is kept, and FunctionName, FileName and Line are all read from it
            // on demand.
            m_LuaDebug = luaDebug;
        }

        /// <summary>
        /// This is the only stored state; every public property is derived from it.
        /// </summary>
        private LuaDebug m_LuaDebug;
    }

    /// <summary>
    /// Event Arguments passed to the Stopped Event.
    /// </summary>
    public class StoppingEventArgs : System.EventArgs
    {
        /// <summary>
        /// A 'Debug' record that caused the DebugLuaProduct to stop.
        /// </summary>
        public LuaDebug LuaDebug { get; private set; }
        /// <summary>
        /// The product relative file name where the break caused by DebugLuaProduct to stop.
        /// </summary>
        public String FileName { get; private set; }
        /// <summary>
        /// The line number where the break caused by DebugLuaProduct to stop.
        /// </summary>
        public int Line { get; private set; }
        /// <summary>
        /// The Action that was being performed when the break caused by DebugLuaProduct to stop was reached.
        /// </summary>
        public DebuggerActions Action { get; private set; }

        /// <summary>
        /// Create EventArgs for Stopping Event.
        /// </summary>
        public StoppingEventArgs(LuaDebug luaDebug, String fileName, int line, DebuggerActions action)
        {
            // The setters are private, so these values are fixed once created. FileName and Line
            // are passed in separately from luaDebug, so the caller must keep them consistent with
            // it.
            LuaDebug = luaDebug;
            FileName = fileName;
            Line = line;
            Action = action;
        }
    }
}
