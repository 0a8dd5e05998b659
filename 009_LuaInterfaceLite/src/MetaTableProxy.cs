/*
 * Implements the index and newindex callbacks for Lua tables that stand for CLR objects. Each call
 * reads the number stored under __clr_id__ in the table with a raw get and resolves it to the
 * object through lua.GetObject. A string key that names a public property is read or written by
 * reflection on that property. Any other key goes to the type's default indexer. Values cross back
 * and forth through the inherited PushValue and ConvertValue.
 */
using System;
using System.Reflection;
using Lua511;

namespace LuaInterfaceLite {
    

    internal class MetaTableProxy : Proxy {

        public MetaTableProxy(Lua lua) : base(lua) { }

        /// <summary>
        /// Expects the stack as table then key, so after pushing the lookup string the table sits
        /// at -3; returns the count PushValue reports, which is always one.
        /// </summary>
        public int Index(IntPtr luaState) {
            LuaDLL.lua_gettop(luaState);

            var keyType = LuaDLL.lua_type(luaState, -1);
            LuaDLL.lua_pushstring(luaState, "__clr_id__");
            LuaDLL.lua_rawget(luaState, -3);
            // The number is truncated to Int32 and popped at once, leaving table and key as before
            // so later code can keep reading the key at -1.
            Int32 id = (Int32)LuaDLL.lua_tonumber(luaState, -1);
            LuaDLL.lua_pop(luaState, 1);

            var obj = lua.GetObject(id);

            // Objects of type IndexedList skip property lookup entirely; the key must be a Lua
            // string, because ConvertValue throws for any other non-nil type when the target is
            // string.
            if (obj is IndexedList) {
                var did = ConvertValue(luaState, -1, keyType, typeof(string));
                var il = (IndexedList)obj;

                Object vm = il.get(did.ToString());
                return PushValue(luaState, vm);
            }
            if (keyType == LuaTypes.LUA_TSTRING) {
                string key = LuaDLL.lua_tostring(luaState, -1);
                // GetProperty matches only public properties by exact, case-sensitive name, so a
                // key such as "count" misses a property named Count and falls through to the
                // indexer.
                PropertyInfo property = obj.GetType().GetProperty(key);
                if (property == null) {	// not a prop
                    return GetDefaultIndexerValue(luaState, keyType, obj);
                }
                else {
                    var val = property.GetValue(obj, null);
                    return PushValue(luaState, val);
                }
            }
            return GetDefaultIndexerValue(luaState, keyType, obj);
        }

        private int GetDefaultIndexerValue(IntPtr luaState, LuaTypes keyType, Object obj) {
            // The attribute is looked up with inheritance, and exactly one match is required; a
            // type with none reaches the final throw.
            Object[] attributes = obj.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true);
            if (attributes.Length == 1) {	// obj has a default property
                var name = ((DefaultMemberAttribute)attributes[0]).MemberName;

                var property = GetIndexer(obj.GetType(), name, keyType);

                if (property != null) {	// may not be public so it's possible that prop would be null
                    ParameterInfo[] parameters = property.GetIndexParameters();
                    // Only the first index parameter is used, and only int or string parameters
                    // are accepted here; any other type throws.
                    var param = parameters[0];
                    if (param.ParameterType == typeof(int)) {
                        // A Lua number is rounded, not truncated, by Convert.ChangeType, so a key
                        // of 3.7 reaches the indexer as 4.
                        var key = ConvertValue(luaState, -1, keyType, param.ParameterType);

                        var val = property.GetValue(obj, new Object[] { key });

                        return PushValue(luaState, val);
                    }
                    if (param.ParameterType == typeof(string)) {
                        var key = ConvertValue(luaState, -1, keyType, typeof(string));
                        var val = property.GetValue(obj, new Object[] { key });

                        return PushValue(luaState, val);
                    }
                    throw new LuaException("Failed to get default property of object");
                }
                else {
                    throw new LuaException("Failed to get default property of object");
                }
            }
            throw new LuaException("The object has no default property");
        }

        /// <summary>
        /// A type with overloaded indexers makes GetProperty(name) throw AmbiguousMatchException,
        /// so the retry asks for the int overload when the Lua key is a number and for the string
        /// overload in every other case.
        /// </summary>
        private static PropertyInfo GetIndexer(Type type, string name, LuaTypes keyType) {
            try {
                return type.GetProperty(name);
            }
            catch (AmbiguousMatchException) {
                // Overloaded indexers: pick the one whose parameter matches the Lua key type.
                return type.GetProperty(name, new Type[] { keyType == LuaTypes.LUA_TNUMBER ? typeof(int) : typeof(string) });
            }
        }

        /// <summary>
        /// Expects table, key, value on the stack, so the table is at -4 once the lookup string is
        /// pushed, and key and value stay at -2 and -1 after the pop; returns zero results to Lua.
        /// </summary>
        public int NewIndex(IntPtr luaState) {
            LuaDLL.lua_gettop(luaState);

            LuaDLL.lua_pushstring(luaState, "__clr_id__");
            LuaDLL.lua_rawget(luaState, -4);
            Int32 id = (Int32)LuaDLL.lua_tonumber(luaState, -1);
            LuaDLL.lua_pop(luaState, 1);

            var obj = lua.GetObject(id);

            var keyType = LuaDLL.lua_type(luaState, -2);
            var valueType = LuaDLL.lua_type(luaState, -1);

            if (keyType == LuaTypes.LUA_TSTRING) {
                string key = LuaDLL.lua_tostring(luaState, -2);
                var property = obj.GetType().GetProperty(key);
                if (property == null) { // the key is not a property
                    return SetDefaultIndexerValue(luaState, keyType, valueType, obj);
                }
                else {
                    // The Lua value must match the property's type in ConvertValue's terms, for
                    // example a Lua number for an int property, or a LuaException is thrown before
                    // anything is set.
                    var val = ConvertValue(luaState, -1, valueType, property.PropertyType);
                    property.SetValue(obj, val, null);
                    return 0;
                }
            }
            return SetDefaultIndexerValue(luaState, keyType, valueType, obj);
        }

        private int SetDefaultIndexerValue(IntPtr luaState, LuaTypes keyType, LuaTypes valueType, Object obj) {
            Object[] attributes = obj.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true);
            if (attributes.Length == 1) {	// obj has a default property
                var name = ((DefaultMemberAttribute)attributes[0]).MemberName;

                var property = GetIndexer(obj.GetType(), name, keyType);
                if (property != null) {	// may not be public so it's possible that prop would be null
                    ParameterInfo[] parameters = property.GetIndexParameters();
                    var param = parameters[0];

                    // Unlike the read path, the key converts to whatever the first index
                    // parameter's type is, so the parameter type is not restricted to int or
                    // string here.
                    var key = ConvertValue(luaState, -2, keyType, param.ParameterType);
                    var val = ConvertValue(luaState, -1, valueType, property.PropertyType);

                    property.SetValue(obj, val, new Object[] { key });
                    return 0;
                }
                else {
                    throw new LuaException("Failed to get default property of object");
                }
            }
            throw new LuaException("The object has no default property");
        }
    }
}
