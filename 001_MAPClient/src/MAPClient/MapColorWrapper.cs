/*
 * Lets Lua scripts look up colors by name: a string index returns the ARGB integer that
 * mapColorConvert gives for that name, and a numeric index returns null.
 */
namespace MAPClient
{
	using System.Reflection;
	using System.Collections.Generic;
	using LuaInterfaceLite;
	using Bravinix.ProjectObjectModel;
	
	
	public class MapColorWrapper : LuaInterfaceLite.LuaBindable
	{
		private List<MethodInfo> methods;
		
		public object getLuaIndexedValue(Lua lua, string name) 
		{
			return (mapColorConvert.getColorFromName(name)).ToArgb();
		}
		public object getLuaIndexedValue(Lua lua, int index) 
		{
			return null;
		}
		
		public List<MethodInfo> getMethods()
		{
			if(methods == null)
			{
				methods = new List<MethodInfo>();
			}
			return methods;
		}
}

}
