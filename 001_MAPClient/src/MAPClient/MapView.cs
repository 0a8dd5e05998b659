using System;
using System.Collections.Generic;
using LuaInterfaceLite;
using ScannerNS;
using Bravinix.ProjectObjectModel;
using PDARegistry;
using System.Reflection;
namespace MAPClient
{
	public class MapFieldActionWrapper : LuaBindable
	{
        private List<MethodInfo> methods ;
        public Object getLuaIndexedValue(Lua lua, String name)
        {

            switch (name)
            {

  
                case "GPS_GetLocation":
                    return (int)MapScreenAction.GPS_GetLocation;
                case "GPS_ShowLocation":
                    return (int)MapScreenAction.GPS_ShowLocation;
      
                case "Image_Camera":
                    return (int)MapScreenAction.Image_Camera;
                case "Image_FromFile":
                    return (int)MapScreenAction.Image_FromFile;
     
                case "Media_Record":
                    return (int)MapScreenAction.Media_Record;
                  case "Media_Append":
                    return (int)MapScreenAction.Media_Append;
                    case "Media_Play":
                    return (int)MapScreenAction.Media_Play;
                
                default:
                    throw new LuaBridgeException("Field Action not found: " + name);
            }
        }

        public Object getLuaIndexedValue(Lua lua, Int32 index)
        {
            return null;
        }

        public List<MethodInfo> getMethods()
        {
            if (methods == null)
            {
                methods = new List<MethodInfo>();


            }
            return methods;
        }
    }

    
    public class MapAppsWrapper : LuaBindable

    {

        public Object getLuaIndexedValue(Lua lua, String name) {

            return AppInstance.getAppInstanceByName(name); }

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
