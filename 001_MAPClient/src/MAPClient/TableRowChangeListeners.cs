/*
 * Keeps one RowChangeListeners per primary-key string. Listener sets are created on request,
 * removed one at a time, or all dropped by replacing the dictionary.
 */
using System.Collections.Generic;

namespace MAPClient
{
    public class TableRowChangeListeners
    {
        private Dictionary<string, RowChangeListeners> listeners;

        public TableRowChangeListeners()
        {
            listeners = new Dictionary<string, RowChangeListeners>();
        }

        public void removeListenersForRow(string pkvalue)
        {
            listeners.Remove(pkvalue);
        }

        public void removeAllRowListeners()
        {
            // Replaces the dictionary instead of clearing it; any other holder of the old one
            // keeps its contents.
            listeners = new Dictionary<string, RowChangeListeners>();
        }

        public RowChangeListeners getRowChangeListenersForRow(string pkvalue, bool create)
        {
            RowChangeListeners rcl = null;
            // When the key is missing, TryGetValue leaves rcl null, which drives the create
            // branch.
            listeners.TryGetValue(pkvalue, out rcl);
            if (rcl == null)
            {
                if(create)
                {
                    rcl = new RowChangeListeners();
                    listeners[pkvalue] = rcl;
                }
            }
            // Returns null when no listeners exist and create is false.
            return rcl;
        }
    }
}
