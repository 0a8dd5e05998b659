/*
 * Hands Lua tables and functions to managed code as registry references that Lua.getValue creates
 * with luaL_ref; Lua.pushValue puts them back on the stack through the same reference. Keys walks
 * the table with lua_next, and the indexer looks up one key raw. Both leave the stack as they
 * found it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lua511;

namespace LuaInterfaceLite {
    /// <summary>
    /// A Lua table held in the registry. Keys and values read raw, with no metamethods.
    /// </summary>
    public class LuaTable {
        private Lua lua;
        internal readonly int reference;

        internal LuaTable(Lua lua, int reference) {
            this.lua = lua;
            this.reference = reference;
        }

        public ICollection Keys {
            get {
                List<object> keys = new List<object>();
                IntPtr luaState = lua.luaState;
                lua.pushValue(this);
                LuaDLL.lua_pushnil(luaState);
                // lua_next pops the key and pushes the next key and its value; popping only the
                // value leaves the key for the next call.
                while(LuaDLL.lua_next(luaState, -2) != 0) {
                    keys.Add(lua.getValue(-2));
                    LuaDLL.lua_pop(luaState, 1);
                }
                // Pops the table pushed above once lua_next reports the end.
                LuaDLL.lua_pop(luaState, 1);
                return keys;
            }
        }

        public object this[object key] {
            get {
                IntPtr luaState = lua.luaState;
                lua.pushValue(this);
                lua.pushValue(key);
                LuaDLL.lua_rawget(luaState, -2);
                object value = lua.getValue(-1);
                // Pops the looked-up value and the table.
                LuaDLL.lua_pop(luaState, 2);
                return value;
            }
        }
    }

    /// <summary>
    /// A Lua function held in the registry.
    /// </summary>
    public class LuaFunction {
        internal readonly int reference;

        internal LuaFunction(int reference) {
            this.reference = reference;
        }
    }
}
