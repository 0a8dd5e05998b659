// Stands in for Lua511.LuaDLL, the native Lua 5.1 binding the Lua scripts run on. It calls
// Debian's liblua5.1.so.0 (package liblua5.1-0) by its file name, which the loader finds in
// the library path on x86 and Arm alike. lua_pop, lua_newtable, lua_tostring and
// lua_pushstring are C macros or take C strings, so they are written over lua_settop,
// lua_createtable, lua_tolstring and lua_pushlstring; strings travel as UTF-8.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Lua511 {
    /// <summary>
    /// Lua 5.1 also reports LUA_TNONE (-1), LUA_TLIGHTUSERDATA (2), LUA_TUSERDATA (7) and
    /// LUA_TTHREAD (8). This stub names none of them, so lua_type returns those codes as LuaTypes
    /// values with no named member, and a switch over the named members does not match them.
    /// </summary>
    public enum LuaTypes {
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int LuaCSFunction(IntPtr luaState);

    public static class LuaDLL {
        public const string LUADLL = "liblua5.1.so.0";
        public const int LUA_REGISTRYINDEX = -10000;
        public const int LUA_GLOBALSINDEX = -10002;

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr luaL_newstate();

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void luaL_openlibs(IntPtr luaState);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_close(IntPtr luaState);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "luaL_loadbuffer")]
        private static extern int loadbuffer(IntPtr luaState, byte[] buff, UIntPtr size, byte[] name);

        public static int luaL_loadbuffer(IntPtr luaState, string buff, string name) {
            byte[] bytes = Encoding.UTF8.GetBytes(buff);
            return loadbuffer(luaState, bytes, (UIntPtr)bytes.Length, Encoding.UTF8.GetBytes(name + "\0"));
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_pcall(IntPtr luaState, int nArgs, int nResults, int errfunc);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_call(IntPtr luaState, int nArgs, int nResults);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_gettop(IntPtr luaState);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_settop(IntPtr luaState, int index);

        public static void lua_pop(IntPtr luaState, int amount) {
            lua_settop(luaState, -(amount) - 1);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushvalue(IntPtr luaState, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern LuaTypes lua_type(IntPtr luaState, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern double lua_tonumber(IntPtr luaState, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool lua_toboolean(IntPtr luaState, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr lua_tolstring(IntPtr luaState, int index, out UIntPtr length);

        /// <summary>
        /// Gives null for a value that is neither a string nor a number; a number is turned into
        /// a string in its stack slot, as lua_tolstring does.
        /// </summary>
        public static string lua_tostring(IntPtr luaState, int index) {
            UIntPtr length;
            IntPtr str = lua_tolstring(luaState, index, out length);
            if(str == IntPtr.Zero)
                return null;
            byte[] bytes = new byte[(int)length];
            Marshal.Copy(str, bytes, 0, bytes.Length);
            return Encoding.UTF8.GetString(bytes);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushnil(IntPtr luaState);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushnumber(IntPtr luaState, double number);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void lua_pushlstring(IntPtr luaState, byte[] str, UIntPtr length);

        public static void lua_pushstring(IntPtr luaState, string str) {
            // A null string throws ArgumentNullException here, where the C lua_pushstring pushes
            // nil for NULL. A string that holds '\0' is pushed whole through lua_pushlstring,
            // where the C lua_pushstring stops at the first zero byte.
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            lua_pushlstring(luaState, bytes, (UIntPtr)bytes.Length);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushboolean(IntPtr luaState, [MarshalAs(UnmanagedType.Bool)] bool value);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushcclosure(IntPtr luaState, LuaCSFunction function, int n);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern void lua_createtable(IntPtr luaState, int narr, int nrec);

        public static void lua_newtable(IntPtr luaState) {
            lua_createtable(luaState, 0, 0);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_getfield(IntPtr luaState, int index, string name);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_setfield(IntPtr luaState, int index, string name);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rawget(IntPtr luaState, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rawset(IntPtr luaState, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rawgeti(IntPtr luaState, int index, int n);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_setmetatable(IntPtr luaState, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_next(IntPtr luaState, int index);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int luaL_ref(IntPtr luaState, int t);
    }
}
