/*
 * Moves values between the CLR and a Lua stack for subclasses bound to one Lua instance. PushValue
 * turns null, strings, IsNumber types and booleans into Lua primitives. Any other object must be a
 * LuaBindable: it becomes a new table with the shared metatable and one entry per exported method,
 * and is then passed to AddObjectID. ConvertValue works the other way, reading one stack slot for
 * a parameter type and mapping a table back to its object through the table's "__clr_id__" entry.
 * The Add*ToTable helpers expect the target table on top of the stack.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;
using Lua511;

namespace LuaInterfaceLite {
    public abstract class Proxy {
        protected readonly Lua lua;

        protected Proxy(Lua lua) {
            this.lua = lua;
        }

        public int PushValue(IntPtr luaState, object value) {
            if(value == null) {
                LuaDLL.lua_pushnil(luaState);
                return 1;
            }

            Type type = value.GetType();

            if(type == typeof(string)) {
                LuaDLL.lua_pushstring(luaState, (string)value);
                return 1;
            } else if(IsNumber(type)) {
                // Every numeric type becomes a Lua double, so a long above 2^53 loses its low
                // bits.
                double num = (double)Convert.ChangeType(
                    value, typeof(double), CultureInfo.InvariantCulture
                    );
                LuaDLL.lua_pushnumber(luaState, num);
                return 1;
            } else if(type == typeof(bool)) {
                LuaDLL.lua_pushboolean(luaState, (bool)value);
                return 1;
            }

            // The new table is on top here. AddMetaTableToTable pushes the metatable above it and
            // then reaches the table at -2.
            LuaDLL.lua_newtable(luaState);

            AddMetaTableToTable(luaState);

            //在添加所有的lua函数
            LuaBindable luaBindableObj = (value as LuaBindable);

            if(luaBindableObj != null) {
                //在添加导出的函数
                if(luaBindableObj.getMethods() != null) {
                    // Methods are stored by name, so overloads sharing a name overwrite each other
                    // and the last one wins.
                    foreach(MethodInfo method in luaBindableObj.getMethods()) {
                        Debug.Assert(null != method);
                        AddMethodToTable(luaState, method, value);
                    }
                }
            } else {
                Debug.Assert(true);
                throw new LuaBridgeException("object wrong type ");
            }

            lua.AddObjectID(value);

            return 1;
        }

        /// <summary>
        /// Pushing the key and then the value leaves the table at -3 for rawset, which skips
        /// metamethods. The field value goes through PushValue, so an object that is not a
        /// LuaBindable throws.
        /// </summary>
        public void AddFieldToTable(
            IntPtr luaState, FieldInfo field, object obj
            ) {
            Debug.WriteLine("Proxy.AddFieldToTable " + field.ToString());
            LuaDLL.lua_pushstring(luaState, field.Name);
            PushValue(luaState, field.GetValue(obj));
            LuaDLL.lua_rawset(luaState, -3);
        }

        protected void AddMethodToTable(
            IntPtr luaState, MethodInfo methodInfo, object obj
            ) {
            Debug.WriteLine("Proxy.AddMethodToTable " + methodInfo.ToString());
            LuaDLL.lua_pushstring(luaState, methodInfo.Name);
            // The proxy is built for obj, tying the Lua function to this instance.
            lua.PushMethodProxy(obj, methodInfo);
            LuaDLL.lua_rawset(luaState, -3);
        }

        protected void AddMetaTableToTable(IntPtr luaState) {
            Debug.WriteLine("Proxy.AddMetaTableToTable ");
            lua.PushMetatable();
            LuaDLL.lua_setmetatable(luaState, -2);
        }

        protected object ConvertValue(
            IntPtr luaState, int i, LuaTypes luaType, Type paramtype
            ) {
            // Nil becomes null even for value-type parameters.
            if(luaType == LuaTypes.LUA_TNIL)
                return null;

            if(paramtype == typeof(string)) {
                return LuaDLL.lua_tostring(luaState, i);
            }

            if(IsNumber(paramtype)) {
                if(luaType == LuaTypes.LUA_TNUMBER) {
                    object ret = LuaDLL.lua_tonumber(luaState, i);
                    // Convert rounds to even: 2.5 gives 2 and 3.5 gives 4 for int. An out-of-range
                    // value such as -1 for uint throws OverflowException.
                    return Convert.ChangeType(
                        ret, paramtype, CultureInfo.InvariantCulture
                        );
                }

                throw new LuaException(string.Format(
                    "Invalid parameter type: cannot convert {0} to {1}",
                    luaType, paramtype
                    ));
            }

            if(paramtype == typeof(bool)) {
                if(luaType == LuaTypes.LUA_TBOOLEAN) {
                    return LuaDLL.lua_toboolean(luaState, i);
                }

                throw new LuaException(string.Format(
                    "Invalid parameter type: cannot convert {0} to bool", luaType
                    ));
            }

            if(luaType == LuaTypes.LUA_TTABLE) {
                LuaDLL.lua_pushstring(luaState, "__clr_id__");
                // Pushing the key moves relative indices down by one, so i = -1 must become -2.
                // Positive indices do not move.
                LuaDLL.lua_rawget(luaState, i < 0 ? i - 1 : i);

                int obj_id = (int)LuaDLL.lua_tonumber(luaState, -1);
                LuaDLL.lua_pop(luaState, 1);

                object param = lua.GetObject(obj_id);

                if(paramtype.IsAssignableFrom(param.GetType())) {
                    return param;
                } else {
                    throw new LuaException(string.Format(
                        "Invalid parameter type: cannot convert {0} to {1}",
                        param.GetType(), paramtype
                        ));
                }
            }

            if(paramtype == typeof(object)) {
                // Beyond the table case above, an object parameter accepts only strings, so
                // numbers and booleans throw.
                if(luaType == LuaTypes.LUA_TSTRING)
                    return LuaDLL.lua_tostring(luaState, i);

                throw new LuaException(string.Format(
                    "Invalid parameter type: cannot convert object", paramtype
                    ));
            }

            throw new LuaException(string.Format(
                "Unsupported LUA type: {0}", luaType
                ));
        }

        /// <summary>
        /// Only these nine types count. byte, sbyte and char are left out, so PushValue sends them
        /// down the table path, where they throw.
        /// </summary>
        protected static bool IsNumber(Type type) {
            return type == typeof(int) ||
                type == typeof(uint) ||
                type == typeof(short) ||
                type == typeof(ushort) ||
                type == typeof(long) ||
                type == typeof(ulong) ||
                type == typeof(decimal) ||
                type == typeof(double) ||
                type == typeof(float);
        }
    }// class Proxy {
}// namespace LuaInterfaceLite {
