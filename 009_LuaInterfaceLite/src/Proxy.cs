/*
 * Converts values between CLR objects and the Lua stack for the metatable callbacks that derive
 * from it. PushValue maps null, strings, the numeric types listed in IsNumber, and booleans to Lua
 * scalars. Anything else becomes a fresh table holding its public fields and method proxies, plus
 * a metatable when the type has properties, and the object is passed to lua.AddObjectID.
 * ConvertValue goes the other way: it checks that the Lua value's type fits the target CLR type
 * and turns tables back into objects through their __clr_id__ number.
 */
using System;
using System.Reflection;
using System.Globalization;
using Lua511;
using System.Windows.Forms;

namespace LuaInterfaceLite {

    internal abstract class Proxy {

	    /// <summary>
	    /// The owning interpreter, used to look up objects by id, register new ones and push method
	    /// proxies and the shared metatable.
	    /// </summary>
	    protected readonly Lua lua;

	    protected Proxy(Lua lua) {
		    this.lua = lua;
	    }

        /// <summary>
        /// Pushes exactly one Lua value for any input and returns 1, the count a Lua callback
        /// reports.
        /// </summary>
        public int PushValue(IntPtr luaState, object value) {
            if (value == null) {
                LuaDLL.lua_pushnil(luaState);
                return 1;
            }

            var valueType = value.GetType();

            if (valueType == typeof(string)) {
                LuaDLL.lua_pushstring(luaState, (string)value);
                return 1;
            }
            else if (IsNumber(valueType)) {
                // Every listed numeric type is widened to double, the only number type Lua has
                // here; byte, sbyte and char are not in IsNumber and take the table path.
                LuaDLL.lua_pushnumber(luaState, (double)Convert.ChangeType(value, typeof(double), CultureInfo.InvariantCulture));
                return 1;
            }
            else if (valueType == typeof(bool)) {
                LuaDLL.lua_pushboolean(luaState, (bool)value);
                return 1;
            }

            // The new table stays on top of the stack while it is filled, so each raw set below
            // targets it at -3.
            LuaDLL.lua_newtable(luaState);

            if (valueType != typeof(IndexedList)) {
                var fields = valueType.GetFields();
                foreach (var field in fields) {
                    // Skipping static fields of the object's own type prevents PushValue from
                    // recursing into itself, since each field value is pushed by a nested
                    // PushValue call.
                    if (field.IsStatic && field.FieldType == valueType) {
                        continue;
                    }
                    AddFieldToTable(luaState, field, value);
                }

                var properties = valueType.GetProperties();
                // Properties are not copied into the table; a type with at least one public
                // property only gets the metatable.
                if (properties.Length > 0) {
                    AddMetaTableToTable(luaState);
                }

                // Property accessors, event accessors and the listed common methods are left out;
                // overloads share a name, so a later raw set replaces the earlier entry under that
                // key.
                var methods = valueType.GetMethods();
                foreach (var method in methods) {
                    if (
                        method.Name != "ToString" &&
                        method.Name != "GetType" &&
                        method.Name != "GetHashCode" &&
                        method.Name != "Equals" &&
                        method.Name != "ToString" &&
                        method.Name != "Clone" &&
                        method.Name != "Dispose" &&
                        method.Name != "GetEnumerator" &&
                        method.Name != "CopyTo" &&
                        !method.Name.StartsWith("get_", StringComparison.Ordinal) &&
                        !method.Name.StartsWith("set_", StringComparison.Ordinal) &&
                        !method.Name.StartsWith("add_", StringComparison.Ordinal) &&
                        !method.Name.StartsWith("remove_", StringComparison.Ordinal)
                    ) {
                        AddMethodToTable(luaState, method, value);
                    }
                }
            }
            else {
                AddMetaTableToTable(luaState);
            }

            // Registration happens after the table is complete and still on top of the stack.
            lua.AddObjectID(value);

            return 1;
        }

        public void AddFieldToTable(IntPtr luaState, FieldInfo field, Object obj) {
            LuaDLL.lua_pushstring(luaState, field.Name);
            PushValue(luaState, field.GetValue(obj));
            // A raw set avoids any metamethod, which matters once a metatable is attached and
            // methods are still being added.
            LuaDLL.lua_rawset(luaState, -3);
        }

        protected void AddMethodToTable(IntPtr luaState, MethodInfo methodInfo, object obj) {
            LuaDLL.lua_pushstring(luaState, methodInfo.Name);
            lua.PushMethodProxy(obj, methodInfo);
            LuaDLL.lua_rawset(luaState, -3);
        }

        protected void AddMetaTableToTable(IntPtr luaState) {
            lua.PushMetatable();
            // The metatable pushed by lua.PushMetatable is attached to the table just below it and
            // popped, leaving the table on top.
            LuaDLL.lua_setmetatable(luaState, -2);
        }

        /// <summary>
        /// Lua nil becomes null for every target type; otherwise the Lua type must match the target
        /// exactly, with no coercion between strings and numbers.
        /// </summary>
        protected Object ConvertValue(IntPtr luaState, int i, LuaTypes luaType, Type ptype) {
            if (luaType == LuaTypes.LUA_TNIL) {
                return null;
            }
            if (ptype == typeof(string)) {
                if (luaType == LuaTypes.LUA_TSTRING) {
                    return LuaDLL.lua_tostring(luaState, i);
                }
                throw new LuaException(String.Format("Invalid parameter type: cannot convert {0} to string", luaType));
            }
            else if (IsNumber(ptype)) {
                if (luaType == LuaTypes.LUA_TNUMBER) {
                    // Convert.ChangeType rounds when the target is integral, so 2.6 becomes 3 for
                    // an int parameter.
                    return Convert.ChangeType(LuaDLL.lua_tonumber(luaState, i), ptype, CultureInfo.InvariantCulture);
                }
                throw new LuaException(String.Format("Invalid parameter type: cannot convert {0} to {1}", luaType, ptype));
            }
            else if (ptype == typeof(bool)) {
                if (luaType == LuaTypes.LUA_TBOOLEAN) {
                    return LuaDLL.lua_toboolean(luaState, i);
                }
                throw new LuaException(String.Format("Invalid parameter type: cannot convert {0} to bool", luaType));
            }
            if (luaType == LuaTypes.LUA_TTABLE) {	// Other clr types
                LuaDLL.lua_pushstring(luaState, "__clr_id__");
                // Pushing the lookup string moves a negative index down by one, so -1 becomes -2;
                // a positive index does not move.
                LuaDLL.lua_rawget(luaState, i < 0 ? i - 1 : i);
                var id = (Int32)LuaDLL.lua_tonumber(luaState, -1);
                LuaDLL.lua_pop(luaState, 1);

                var value = lua.GetObject(id);
                // The object found by id is returned only if it can be assigned to the target
                // type; otherwise a LuaException names both types.
                if (ptype.IsAssignableFrom(value.GetType())) {
                    return value;
                }
                else {
                    throw new LuaException(String.Format("Invalid parameter type: cannot convert {0} to {1}", value.GetType(), ptype));
                }
            }
            throw new LuaException(String.Format("Unsupported LUA type: {0}", luaType));
        }

        protected static bool IsNumber(Type type) {
            return (type == typeof(int) ||
                    type == typeof(uint) ||
                    type == typeof(short) ||
                    type == typeof(ushort) ||
                    type == typeof(long) ||
                    type == typeof(ulong) ||
                    type == typeof(decimal) ||
                    type == typeof(double) ||
                    type == typeof(float));
        }
    }
}
