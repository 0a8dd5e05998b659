using System;
using System.Collections.Generic;
using System.Reflection;
using Lua511;

namespace LuaInterfaceLite {
    /// <summary>
    /// One Lua state. Objects reach scripts as tables whose "__clr_id__" field names the object
    /// here; their methods are C functions, and reads and writes of other keys go through one
    /// shared metatable.
    /// </summary>
    public class Lua : IDisposable {
        /// <summary>
        /// A C function called from managed code can't raise a Lua error (the jump would cross
        /// managed frames), so it returns the marker and the message, and the Lua function that
        /// wraps it raises the error at the script's line (level 3: check, then the wrapper it
        /// replaced by a tail call).
        /// </summary>
        private const string WRAPPER =
            "local marker, select, error = {}, select, error\n" +
            "local function check(...)\n" +
            "  if select('#', ...) == 2 and (...) == marker then error(select(2, ...), 3) end\n" +
            "  return ...\n" +
            "end\n" +
            "return marker, function(f) return function(...) return check(f(...)) end end\n";

        /// <summary>
        /// Chunk name of the binding's own Lua code, which the debugger doesn't stop in.
        /// </summary>
        internal const string WRAPPER_NAME = "LuaInterfaceLite";

        internal IntPtr luaState;
        private MetaTableProxy metaTableProxy;
        private Dictionary<int, object> objects = new Dictionary<int, object>();
        private int lastObjectId;
        private int markerReference;
        private int wrapReference;
        private int metatableReference;
        // Kept here so the collector doesn't free the delegates Lua calls.
        private LuaCSFunction callFunction;
        private LuaCSFunction indexFunction;
        private LuaCSFunction newIndexFunction;

        public Lua() {
            luaState = LuaDLL.luaL_newstate();
            LuaDLL.luaL_openlibs(luaState);
            metaTableProxy = new MetaTableProxy(this);
            callFunction = new LuaCSFunction(callMethod);
            indexFunction = new LuaCSFunction(index);
            newIndexFunction = new LuaCSFunction(newIndex);

            load(WRAPPER, WRAPPER_NAME);
            LuaDLL.lua_call(luaState, 0, 2);
            wrapReference = LuaDLL.luaL_ref(luaState, LuaDLL.LUA_REGISTRYINDEX);
            markerReference = LuaDLL.luaL_ref(luaState, LuaDLL.LUA_REGISTRYINDEX);

            LuaDLL.lua_newtable(luaState);
            pushFunction(indexFunction, 0);
            LuaDLL.lua_setfield(luaState, -2, "__index");
            pushFunction(newIndexFunction, 0);
            LuaDLL.lua_setfield(luaState, -2, "__newindex");
            metatableReference = LuaDLL.luaL_ref(luaState, LuaDLL.LUA_REGISTRYINDEX);
        }

        /// <summary>
        /// The chunk name shows in error messages and is the file name the debugger stops in.
        /// </summary>
        public void ExecuteScript(string script, string chunkName) {
            load(script, chunkName);
            if(LuaDLL.lua_pcall(luaState, 0, 0, 0) != 0) {
                string message = LuaDLL.lua_tostring(luaState, -1);
                LuaDLL.lua_pop(luaState, 1);
                throw new LuaException(message);
            }
        }

        private void load(string script, string chunkName) {
            // "=" makes the chunk name the source name as given, without [string "..."].
            if(LuaDLL.luaL_loadbuffer(luaState, script, "=" + chunkName) != 0) {
                string message = LuaDLL.lua_tostring(luaState, -1);
                LuaDLL.lua_pop(luaState, 1);
                throw new LuaException(message);
            }
        }

        public void registerGlobalObject(string name, LuaBindable obj) {
            metaTableProxy.PushValue(luaState, obj);
            LuaDLL.lua_setfield(luaState, LuaDLL.LUA_GLOBALSINDEX, name);
        }

        public void RegisterGlobalFunction(string name, object target, MethodInfo function) {
            PushMethodProxy(target, function);
            LuaDLL.lua_setfield(luaState, LuaDLL.LUA_GLOBALSINDEX, name);
        }

        /// <summary>
        /// Global variable, e.g. lua["_G"]: tables come as LuaTable, functions as LuaFunction.
        /// </summary>
        public object this[string name] {
            get {
                LuaDLL.lua_getfield(luaState, LuaDLL.LUA_GLOBALSINDEX, name);
                object value = getValue(-1);
                LuaDLL.lua_pop(luaState, 1);
                return value;
            }
        }

        /// <summary>
        /// Registers the object for the table on top of the stack.
        /// </summary>
        public void AddObjectID(object obj) {
            LuaDLL.lua_pushstring(luaState, "__clr_id__");
            LuaDLL.lua_pushnumber(luaState, addObject(obj));
            LuaDLL.lua_rawset(luaState, -3);
        }

        private int addObject(object obj) {
            objects.Add(++lastObjectId, obj);
            return lastObjectId;
        }

        public object GetObject(int id) {
            return objects[id];
        }

        public void PushMetatable() {
            LuaDLL.lua_rawgeti(luaState, LuaDLL.LUA_REGISTRYINDEX, metatableReference);
        }

        public void PushMethodProxy(object obj, MethodInfo method) {
            pushFunction(callFunction, addObject(new MethodProxy(this, obj, method)));
        }

        /// <summary>
        /// Pushes the C function wrapped by the Lua function that raises its errors; the id is
        /// the function's upvalue.
        /// </summary>
        private void pushFunction(LuaCSFunction function, int id) {
            LuaDLL.lua_rawgeti(luaState, LuaDLL.LUA_REGISTRYINDEX, wrapReference);
            LuaDLL.lua_pushnumber(luaState, id);
            LuaDLL.lua_pushcclosure(luaState, function, 1);
            LuaDLL.lua_call(luaState, 1, 1);
        }

        private int callMethod(IntPtr luaState) {
            try {
                // The proxy's id is upvalue 1 (pseudo-index LUA_GLOBALSINDEX - 1).
                MethodProxy proxy = (MethodProxy)GetObject((int)LuaDLL.lua_tonumber(luaState, LuaDLL.LUA_GLOBALSINDEX - 1));
                return proxy.Call(luaState);
            } catch(Exception e) {
                return pushError(luaState, e);
            }
        }

        /// <summary>
        /// __index: a LuaBindable answers through getLuaIndexedValue, a number key through its
        /// int form where the object has one.
        /// </summary>
        private int index(IntPtr luaState) {
            try {
                LuaDLL.lua_pushstring(luaState, "__clr_id__");
                LuaDLL.lua_rawget(luaState, 1);
                object obj = GetObject((int)LuaDLL.lua_tonumber(luaState, -1));
                LuaDLL.lua_pop(luaState, 1);

                LuaBindable bindable = obj as LuaBindable;
                if(bindable == null)
                    return metaTableProxy.Index(luaState);
                if(LuaDLL.lua_type(luaState, 2) == LuaTypes.LUA_TNUMBER) {
                    MethodInfo byIndex = obj.GetType().GetMethod("getLuaIndexedValue", new Type[] { typeof(Lua), typeof(int) });
                    if(byIndex != null)
                        return metaTableProxy.PushValue(luaState, byIndex.Invoke(obj, new object[] { this, (int)LuaDLL.lua_tonumber(luaState, 2) }));
                }
                return metaTableProxy.PushValue(luaState, bindable.getLuaIndexedValue(this, LuaDLL.lua_tostring(luaState, 2)));
            } catch(Exception e) {
                return pushError(luaState, e);
            }
        }

        private int newIndex(IntPtr luaState) {
            try {
                return metaTableProxy.NewIndex(luaState);
            } catch(Exception e) {
                return pushError(luaState, e);
            }
        }

        private int pushError(IntPtr luaState, Exception e) {
            if(e is TargetInvocationException)
                e = e.InnerException;
            LuaDLL.lua_rawgeti(luaState, LuaDLL.LUA_REGISTRYINDEX, markerReference);
            LuaDLL.lua_pushstring(luaState, e.Message);
            return 2;
        }

        /// <summary>
        /// The value at the index as a CLR value: string, double, bool, LuaTable, LuaFunction, or
        /// null for nil and the other types.
        /// </summary>
        internal object getValue(int index) {
            switch(LuaDLL.lua_type(luaState, index)) {
                case LuaTypes.LUA_TSTRING:
                    return LuaDLL.lua_tostring(luaState, index);
                case LuaTypes.LUA_TNUMBER:
                    return LuaDLL.lua_tonumber(luaState, index);
                case LuaTypes.LUA_TBOOLEAN:
                    return LuaDLL.lua_toboolean(luaState, index);
                case LuaTypes.LUA_TTABLE:
                    LuaDLL.lua_pushvalue(luaState, index);
                    return new LuaTable(this, LuaDLL.luaL_ref(luaState, LuaDLL.LUA_REGISTRYINDEX));
                case LuaTypes.LUA_TFUNCTION:
                    LuaDLL.lua_pushvalue(luaState, index);
                    return new LuaFunction(LuaDLL.luaL_ref(luaState, LuaDLL.LUA_REGISTRYINDEX));
            }
            return null;
        }

        internal void pushValue(object value) {
            if(value is LuaTable)
                LuaDLL.lua_rawgeti(luaState, LuaDLL.LUA_REGISTRYINDEX, ((LuaTable)value).reference);
            else if(value is LuaFunction)
                LuaDLL.lua_rawgeti(luaState, LuaDLL.LUA_REGISTRYINDEX, ((LuaFunction)value).reference);
            else
                metaTableProxy.PushValue(luaState, value);
        }

        public void Dispose() {
            if(luaState != IntPtr.Zero) {
                LuaDLL.lua_close(luaState);
                luaState = IntPtr.Zero;
            }
        }
    }
}
