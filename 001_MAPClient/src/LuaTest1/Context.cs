/*
 * Exposes a PersonList and a greeting callback to Lua through LuaBindable: a lookup by name
 * resolves only "persons", a lookup by integer always gives null, and getMethods publishes
 * WriteGreeting by reflection.
 */
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using LuaInterfaceLite;

namespace LuaTest1
{
	public class Context : LuaBindable
	{
		private PersonList personList;

		public PersonList persons 
		{
			get {
				return personList;
			}
		}
		
		public Context(IEnumerable<Person> person) 
		{
			personList = new PersonList(person);
		}
		
		#region Callbacks
		
		public void WriteGreeting(string who)
		{
			MessageBox.Show(string.Format("Hello, {0}!", who), "WriteGreeting");
		}
		
		public object getLuaIndexedValue(Lua lua, string name) {
			switch(name) {
				case "persons":
					return this.persons;
			}
			return null;
		}
		
		public object getLuaIndexedValue(Lua lua, int index) {
			return null;
		}
		
		public List<MethodInfo> getMethods() {
			List<MethodInfo> lstMethods = new List<MethodInfo>();
			// GetMethod finds the method by its name string, so renaming WriteGreeting would put a
			// null entry in the list.
			lstMethods.Add(typeof(Context).GetMethod("WriteGreeting"));			
			return lstMethods;
		}		
		
		#endregion
	}
}
