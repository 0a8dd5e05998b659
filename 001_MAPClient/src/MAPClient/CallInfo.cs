/*
 * Exposes a call's phone number and name to Lua scripts as readable properties, with no callable
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LuaInterfaceLite;

namespace MAPClient
{
    public class CallInfo : LuaBindable
    {
		// Start LuaBindable methods
		public object getLuaIndexedValue(Lua lua, string name)
        {
            switch(name)
            {
                case "PhoneNumber": return PhoneNumber;
                case "Name": return Name;
                                
            }
		    // Any other property name throws LuaException instead of returning null.
		    throw new LuaException("Unknown method or property \"" + name + "\" in CallInfo");
        }
        // End LuaBindable methods

        private string m_PhoneNumber;
        public string PhoneNumber
        {
            get { return m_PhoneNumber; }
        }
        private string m_name;
        public string Name
        {
            get { return m_name; }
        }

        private List<MethodInfo> luaMethods = null;
        public object getLuaIndexedValue(Lua lua, int index)
        {
            // Integer indexing is not supported and always throws.
            throw new NotSupportedException();
        }

        public List<MethodInfo> getMethods()
        {
            // The list stays empty, so scripts see no methods.
            if (luaMethods == null)
            {
                luaMethods = new List<MethodInfo>();
            }
            return luaMethods;
        }
	}
}
