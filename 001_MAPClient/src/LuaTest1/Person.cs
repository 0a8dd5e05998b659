/*
 * A Lua-bindable holder for one Name: a lookup by name returns it for "Name", while any other name
 * or any integer index gives null, and no methods are published.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LuaInterfaceLite;

namespace LuaTest1
{
	public class Person : LuaBindable
	{
		private string m_Name;
		private static List<MethodInfo> luamethods;
		
		public Person()
		{
		}
		
		public string Name {
			get { return m_Name; }
			set {
				m_Name = value;
			}
		}
		
		#region LuaBindable interface
		
		public List<MethodInfo> getMethods() {
			// The static list is replaced on every call and is shared by all instances.
			luamethods = new List<MethodInfo>();
			return luamethods;
		}
		
		public object getLuaIndexedValue(Lua lua, string name) {
			if(name.Equals("Name"))
				return this.Name;
			return null;
		}
		public object getLuaIndexedValue(Lua lua, int index) {
			return null;
		}
		#endregion
	}
}
