using System;
using System.Collections.Generic;
using System.Reflection;
using LuaInterfaceLite;

namespace MAPClient
{
    /// <summary>
    /// The "map" (or "client") global of the Lua scripts.
    /// </summary>
    public class MapEnv : LuaBindable
    {
        public object getLuaIndexedValue(Lua lua, String name)
        {
            return null;
        }

        public object getLuaIndexedValue(Lua lua, int index)
        {
            return null;
        }

        public List<MethodInfo> getMethods()
        {
            return null;
        }
    }
}
