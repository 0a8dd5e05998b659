/*
 * Gives Lua scripts read access to the outcome of a synchronisation. The constructor takes the
 * deleted primary keys and received records from SynchResults; scripts read newRecordsCount by
 * name and call deletedPks or newRows for string iterators. The nested enumerators advance an
 * underlying enumerator and return null once it is exhausted, which marks the end for the caller.
 * SynchRowWrapper exposes the columns of one maprecord.
 */
using System;
using System.Collections.Generic;
using LuaInterfaceLite;
using Bravinix.DataRecordModel;

namespace MAPClient
{
    public class MapSynchResultWrapper : LuaInterfaceLite.LuaBindable
    {
        List<string> newrecords;
        String[] pksDeleted;
        private static List<System.Reflection.MethodInfo> luaMethods;
        public MapSynchResultWrapper(SynchResults recs)
        {
            this.pksDeleted = recs.getDeletedRecords();
            this.newrecords = recs.getRecordsReceived();
        }

        public List<string> getRecordsReceived()
        {
            return this.newrecords;
        }

        public object getLuaIndexedValue(Lua lua, string name)
        {
            switch (name)
            {
                case "newRecordsCount":
                    // A missing list counts as zero; any other name yields null.
                    return (this.newrecords == null) ? 0 : this.newrecords.Count;

            }
            return null;
        }

        public object getLuaIndexedValue(Lua lua, int index)
        {
            return null;
        }

        public List<System.Reflection.MethodInfo> getMethods()
        {
            // The method list is static, so it is built once and shared by all instances.
            if (luaMethods == null)
            {
                luaMethods = new List<System.Reflection.MethodInfo>();
                luaMethods.Add(typeof(MapSynchResultWrapper).GetMethod("deletedPks"));
                luaMethods.Add(typeof(MapSynchResultWrapper).GetMethod("newRows"));
            }
            return luaMethods;
        }

        public StringIteratorWrapper deletedPks()
        {
            return new PkEnumerator(pksDeleted.GetEnumerator());
        }

        /// <summary>
        /// Iterates the received records through PkEnumerator, so each item comes back as its
        /// ToString text rather than as a SynchRowWrapper.
        /// </summary>
        public StringIteratorWrapper newRows()
        {
            return new PkEnumerator(this.newrecords.GetEnumerator());
        }

        public class PkEnumerator : StringIteratorWrapper
        {
            public PkEnumerator(System.Collections.IEnumerator enumer) : base(enumer) { }
            public override string next()
            {
                if (enumer.MoveNext())
                {
                    // Every element is turned into a string with ToString; for example a list of
                    // three IDs yields them in order, then null.
                    return enumer.Current.ToString();
                }
                return null;
            }
        }

        public class RowEnumerator : IteratorWrapper
        {
            public RowEnumerator(System.Collections.IEnumerator enumer) : base(enumer) { }
            public override LuaBindable next()
            {
                if (enumer.MoveNext())
                {
                    // Each element must be a maprecord, otherwise the cast throws
                    // InvalidCastException.
                    return new SynchRowWrapper((maprecord)enumer.Current);
                }
                return null;
            }
        }

        public class SynchRowWrapper : LuaBindable
        {
            private maprecord record;
            private static List<System.Reflection.MethodInfo> methods;
            public SynchRowWrapper(maprecord record)
            {
                this.record = record;
            }

            public object getLuaIndexedValue(Lua lua, string name)
            {
                return null;
            }

            public object getLuaIndexedValue(Lua lua, int index)
            {
                return null;
            }

            public List<System.Reflection.MethodInfo> getMethods()
            {
                if (methods == null)
                {
                    methods = new List<System.Reflection.MethodInfo>();
                    // Only getColumnValue is listed as callable.
                    methods.Add(typeof(SynchRowWrapper).GetMethod("getColumnValue"));
                }
                return methods;
            }

            public string pkValue
            {
                get { return record.getFieldValue("pk???"); }
            }

            public string pkValueSent
            {
                get { return record.origpk; }
            }

            public object getColumnValue(string col)
            {
                object val = record.getFieldValue(col);
                // Non-string field values, including null, are returned as null, so callers only
                // ever receive text or null.
                if (val is string)
                {
                    return (string)val;
                }
                return null;
            }
        }
    }
}
