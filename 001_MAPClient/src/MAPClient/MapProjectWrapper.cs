/*
 * Exposes a project to Lua scripts. Indexing by the name "apps" gives a new MapAppsWrapper. Any
 * other name, any integer index and the method list all give null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Reflection;
using System.Windows.Forms;
using MAPClient;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class MapProjectWrapper : LuaInterfaceLite.LuaBindable
    {
        public object getLuaIndexedValue(LuaInterfaceLite.Lua lua, String name)
        {
            if (name == "apps")
            {
                // A new wrapper is built on every access, so no state carries over between
                // lookups.
                return new MapAppsWrapper();
            }
            return null;
        }

        public object getLuaIndexedValue(LuaInterfaceLite.Lua lua, int index)
        {
            return null;
        }

        public List<MethodInfo> getMethods()
        {
            return null;
        }
    }
}
