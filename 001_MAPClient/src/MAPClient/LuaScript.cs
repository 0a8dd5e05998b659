using System;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// Runs a Lua script of the project in the shared LuaWorkSpace, which is built on first use
    /// and dropped when the project is rebuilt, so the globals a global script sets stay for the
    /// later scripts.
    /// </summary>
    public class LuaScript
    {
        private static LuaWorkSpace luaWorkSpace = null;
        private mapScript script;
        private String name;

        public LuaScript(mapScript script, String name)
        {
            this.script = script;
            this.name = name;
        }

        private static LuaWorkSpace getLuaWorkSpace()
        {
            if (luaWorkSpace == null)
            {
                luaWorkSpace = new LuaWorkSpace();
            }
            return luaWorkSpace;
        }

        public bool runScript(ActionData actiondata)
        {
            return getLuaWorkSpace().runScript(script, actiondata, name);
        }

        public bool runGlobalScript(ActionData actiondata)
        {
            return runScript(actiondata);
        }

        public static void clearLuaWorkSpace()
        {
            luaWorkSpace = null;
        }
    }
}
