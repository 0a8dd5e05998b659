using System;
using System.Runtime.InteropServices;

namespace LuaInterfaceLite.Debugger
{
    /// <summary>
    /// Lua 5.1's lua_Debug record (an activation record filled by lua_getstack and lua_getinfo).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LuaDebug
    {
        public int eventCode;
        public IntPtr name;
        public IntPtr namewhat;
        public IntPtr what;
        public IntPtr source;
        public int currentline;
        public int nups;
        public int linedefined;
        public int lastlinedefined;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] shortsrc;
        private int i_ci;
    }
}
