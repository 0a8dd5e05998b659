/*
 * Exposes one maprecord to Lua: the `pkValue` and `pkValueSent` indexes read the record's pk and
 * origpk, and getColumnValue is the only callable method.
 */
using System;
using System.Collections.Generic;
using Bravinix.DataRecordModel;
using LuaInterfaceLite;
using System.Reflection;
using Bravinix.TalroVik;

namespace MAPClient
{
    public class MapDataRecordWrapper : LuaBindable 
    {
        private maprecord record;
        private List<MethodInfo> methods;
         
        public MapDataRecordWrapper(maprecord record) {
            this.record = record;
        }

        public object getLuaIndexedValue(Lua lua, String name) {
            if (name == "pkValueSent") {
                return record.origpk;
            }
            else if (name == "pkValue") {
                return record.pk;
            }
            // Any other index name gives null rather than an error.
            return null;
        }

        public object getLuaIndexedValue(Lua lua, int index) {
            return null;
        }

        public List<MethodInfo> getMethods() {
            if (this.methods == null) 
            {
                this.methods = new List<MethodInfo>();
                this.methods.Add(typeof(MapDataRecordWrapper).GetMethod("getColumnValue"));
            }
            return this.methods;
        }

        /// <summary>
        /// A record with no fields gives null, but a missing name in a non-empty field list throws.
        /// When names repeat, the first match wins.
        /// </summary>
        public Object getColumnValue(String key) {
            if (record.fields == null) {
                return null;
            }
            foreach (mapfield each in record.fields) {
                if (each.name == key) {
                    return each.value;
                }
            }
            throw new LuaBridgeException("field not found " + key);
        }
    }
}
