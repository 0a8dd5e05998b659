/*
 * Sets up a Lua interpreter for client scripts and runs them with the triggering event available.
 * The constructor picks either a debugger-backed interpreter or a plain Lua instance, then
 * registers the client wrapper objects as globals. runScript pushes an event wrapper onto the
 * shared MapEventStack, exposes it to the script as mapevent and clientevent, executes the script
 * and pops the event afterwards.
 */
using System;
using System.Windows.Forms;
using LuaInterfaceLite;
using System.Net;
using System.Net.Sockets;
using LuaInterfaceLite.Debugger;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public class LuaWorkSpace
    {
        private bool isGlobal;

        private Lua lua;
        private LuaExtendedDebugger luadebugger;

        public LuaWorkSpace()
        {
            // The debugger is chosen once, when the workspace is built; the debug path in
            // runScript relies on luadebugger having been created here.
            if (MapApp.project.getScriptDebug())
            {
                luadebugger = new LuaExtendedDebugger();
                String hostIP = null;
                try
                {
                    hostIP = Dns.GetHostEntry("PPP_Peer").AddressList[0].ToString();
                }
                catch (SocketException)
                {
                    // If the peer name cannot be resolved the user is told, and init still runs
                    // with a null host address.
                    MessageBox.Show("Cannot connect to debugger: ensure device is cradled and connected");
                }
                lua = luadebugger.init(MapApp.getApp(), hostIP);
                
            }
            else
            {
                lua = new Lua();
            }
  

            try
            {
                MapEnv map = new MapEnv();
                MapAppsWrapper mapapps = new MapAppsWrapper();
                MapColorWrapper mapcolor = new MapColorWrapper();
                MapFieldActionWrapper mapfieldaction = new MapFieldActionWrapper();
                MapProjectWrapper mapproject = new MapProjectWrapper();
                // Each wrapper is registered under two names bound to the same instance, so
                // scripts using either name see the same object; failures are logged, not
                // rethrown.
                lua.registerGlobalObject("map", map);
                lua.registerGlobalObject("client", map);
                lua.registerGlobalObject("mapapps", mapapps);
                lua.registerGlobalObject("clientapps", mapapps);
                lua.registerGlobalObject("mapproject", mapproject);
                lua.registerGlobalObject("project", mapproject);
                lua.registerGlobalObject("mapcolor", mapcolor);
                lua.registerGlobalObject("color", mapcolor);
                lua.registerGlobalObject("mapfieldaction", mapfieldaction);
                lua.registerGlobalObject("fieldaction", mapfieldaction);
            }
            catch (Exception e)
            {
                Logger.error("lua init " + e.Message);
            }
        }



        public bool runScript(mapScript script, ActionData actiondata, string scriptname)
        {
            MapEventStack mapevents = new MapEventStack();
            mapevents.push(new MapEventWrapper(actiondata, script.title));

            try
            {
                // Debugging needs both the project-wide flag and the script's own debug flag;
                // otherwise the script runs through the plain interpreter.
                if(MapApp.project.getScriptDebug() && script.debug)
                {
                    lua.registerGlobalObject("mapevent", mapevents);
                    lua.registerGlobalObject("clientevent", mapevents);
                    luadebugger.doScript(script.script, script.title);
                }
                else
                {
                    lua.registerGlobalObject("mapevent", mapevents);
                    lua.registerGlobalObject("clientevent", mapevents);
                    
                    // Only scripts without compiled content are executed here; when compiled is
                    // set nothing runs, yet the method still returns true. The chunk name is the
                    // title, or scriptname when the title is null.
                    if (script.compiled == null)
                    {
                        if (script.title == null)
                        {
                            lua.ExecuteScript(script.script, scriptname);
                        }
                        else
                        {
                            lua.ExecuteScript(script.script, script.title);
                        }
                    }
                }

                mapevents.pop();
                return true;
            }
            catch (Exception e)
            {
                Logger.error("runScript " + script.title + " " + e.Message);
                return false;
            }
        }
    }
}
