using System;
using System.Reflection;
using Lua511;

namespace LuaInterfaceLite {
    /// <summary>
    /// The C function behind one method of a pushed object: converts the Lua arguments to the
    /// method's parameters, calls it and pushes what it returns.
    /// </summary>
    internal class MethodProxy : Proxy {
        private readonly object target;
        private readonly MethodInfo method;

        public MethodProxy(Lua lua, object target, MethodInfo method) : base(lua) {
            this.target = target;
            this.method = method;
        }

        /// <summary>
        /// Arguments past the method's parameters are ignored. An iterator comes back as its next
        /// method, so a script walks it with "for x in obj.all() do".
        /// </summary>
        public int Call(IntPtr luaState) {
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            for(int i = 0; i < parameters.Length; i++) {
                args[i] = ConvertValue(luaState, i + 1, LuaDLL.lua_type(luaState, i + 1), parameters[i].ParameterType);
            }

            object ret = method.Invoke(target, args);
            if(method.ReturnType == typeof(void))
                return 0;
            if(ret is IteratorWrapper || ret is StringIteratorWrapper) {
                lua.PushMethodProxy(ret, ret.GetType().GetMethod("next"));
                return 1;
            }
            return PushValue(luaState, ret);
        }
    }
}
