/*
 * Two LuaBindable adapters expose lookups to Lua scripts. MapFieldActionWrapper turns field action
 * names into the integer values of mapActionTypes, and MapAppsWrapper hands name lookups to
 * AppInstance.getAppInstanceByName. Both return null for integer indexing.
 */
using System;
using System.Collections.Generic;
using LuaInterfaceLite;
using Bravinix.ProjectObjectModel;
using System.Reflection;
namespace MAPClient
{
	public class MapFieldActionWrapper : LuaBindable
	{
        private List<MethodInfo> methods ;
        public Object getLuaIndexedValue(Lua lua, String name)
        {

            // Names must match exactly, including case. Any other name throws LuaBridgeException
            // instead of returning null.
            switch (name)
            {

  
                case "GPS_GetLocation":
                    return (int)mapActionTypes.GPS_GetLocation;
                case "GPS_ShowLocation":
                    return (int)mapActionTypes.GPS_ShowLocation;
      
                case "Image_Camera":
                    return (int)mapActionTypes.Image_Camera;
                case "Image_FromFile":
                    return (int)mapActionTypes.Image_FromFile;
     
                case "Media_Record":
                    return (int)mapActionTypes.Media_Record;
                  case "Media_Append":
                    return (int)mapActionTypes.Media_Append;
                    case "Media_Play":
                    return (int)mapActionTypes.Media_Play;
                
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
            // Created empty on first call, after which the same list instance is returned every
            // time.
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

            // Whatever getAppInstanceByName returns for the name is passed to Lua unchanged.
            return AppInstance.getAppInstanceByName(name); }

        public Object getLuaIndexedValue(Lua lua, Int32 index)
        {
            return null;
        }

        public List<MethodInfo> getMethods()
        {
            // Unlike MapFieldActionWrapper, this returns null rather than an empty list.
            return null;
        }
    }
}
