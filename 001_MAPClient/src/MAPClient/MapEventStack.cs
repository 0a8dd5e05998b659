/*
 * Exposes the event currently being handled to Lua scripts. The stack of event wrappers is static,
 * so every MapEventStack instance shares it, and each Lua-facing member reads or writes the
 * wrapper on top.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentAce.Compression.Libs.zlib;
using System.Reflection;
using System.Collections;
using System.Net.Mail;
using System.Net.Sockets;
using Bravinix.ProjectObjectModel;
using LuaInterfaceLite;
using Bravinix.DataRecordModel;

namespace MAPClient
{
    public class MapEventStack : LuaInterfaceLite.LuaBindable  
    {
        private static Stack<MapEventWrapper> mapEventWrappers = new Stack<MapEventWrapper>();

        private List<System.Reflection.MethodInfo> methods;
        public MapEventStack()
        {
        }

        public void push(MapEventWrapper eventwrapper)
        {
            mapEventWrappers.Push(eventwrapper);
        }

        public MapEventWrapper pop()
        {
            return mapEventWrappers.Pop();
        }

        /// <summary>
        /// Peek throws InvalidOperationException when no event has been pushed, so this member,
        /// print and cancel work only between push and pop.
        /// </summary>
        public object getLuaIndexedValue(Lua lua, string name)
        {
            MapEventWrapper curevt = mapEventWrappers.Peek();
            return curevt.getLuaIndexedValue(lua,name);
        }

        public object getLuaIndexedValue(Lua lua, int index)
        {
            return null;
        }

        /// <summary>
        /// Only print is exposed as a callable method; the list is built once per instance.
        /// </summary>
        public List<System.Reflection.MethodInfo> getMethods()
        {
            if (methods == null)
            {
                methods = new List<System.Reflection.MethodInfo>();
                methods.Add(typeof(MapEventStack).GetMethod("print"));
            }
            return methods;
        }

        public void print(string msg)
        {
            MapEventWrapper map = mapEventWrappers.Peek();
            map.print(msg);
        }

        /// <summary>
        /// Write-only: setting cancel from a script forwards the value to the top event.
        /// </summary>
        public bool cancel  { set
    {
            MapEventWrapper map = mapEventWrappers.Peek();
            map.cancel = value;
        } }
    }
}
