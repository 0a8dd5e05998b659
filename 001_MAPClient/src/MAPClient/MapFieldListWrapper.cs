using System;
using System.Collections.Generic;
using System.Reflection;
using LuaInterfaceLite;

namespace MAPClient
{
    /// <summary>
    /// The "fields" of a screen for Lua: screen.fields.F0 gives the field with id F0 wrapped in a
    /// MapFieldWrapper; an unknown id is a script error.
    /// </summary>
    public class MapFieldListWrapper : LuaBindable
    {
        private BravinixPanelScreen screen;

        public MapFieldListWrapper(BravinixPanelScreen screen)
        {
            this.screen = screen;
        }

        public Object getLuaIndexedValue(Lua lua, String name)
        {
            ScreenFieldInterface field = screen.getField(name);
            if (field == null)
            {
                throw new LuaBridgeException("Field not found: " + name);
            }
            return new MapFieldWrapper(field);
        }

        public Object getLuaIndexedValue(Lua lua, Int32 index)
        {
            return null;
        }

        public List<MethodInfo> getMethods()
        {
            return null;
        }
    }
}
