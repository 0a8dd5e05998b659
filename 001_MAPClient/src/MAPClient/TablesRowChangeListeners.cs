/*
 * Keeps one TableRowChangeListeners per table name, keyed case-sensitively by the dictionary's
 * default comparer.
 */
using System;
using System.Collections.Generic;

namespace MAPClient
{
        public class TablesRowChangeListeners 
        {
            Dictionary<String, TableRowChangeListeners> listeners;
            public TablesRowChangeListeners()
            {
                this.listeners = new Dictionary<String, TableRowChangeListeners>();
            }

            public void addTableListeners(String tablename, TableRowChangeListeners listener)
            {
                // The indexer replaces any listeners already stored for the table.
                this.listeners[tablename]= listener;
            }

            public void removeTableListeners(String tablename)
            {
                // Removing a table that has no entry is a no-op.
                this.listeners.Remove(tablename);
            }

            /// <summary>
            /// With create false, an unknown table gives null. With create true, a new empty set is
            /// stored and returned, so later calls get the same object.
            /// </summary>
            public TableRowChangeListeners getChangeListenersForTable(String tablename, Boolean create )
            {
                TableRowChangeListeners ret = null;
                this.listeners.TryGetValue(tablename, out ret);
                if (ret == null && create )
                {
                    ret = new TableRowChangeListeners();
                    this.listeners[tablename] = ret;
                }
                return ret;
            }

            public void clear()
            {
                if (this.listeners != null)
                {
                    this.listeners.Clear();
                }
            }
        }
}
