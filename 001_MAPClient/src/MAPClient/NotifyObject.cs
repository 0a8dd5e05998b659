using System;

namespace MAPClient
{
    /// <summary>
    /// One listener told of a change to a row during a transaction (a save or a synch). When the
    /// transaction ends, Listeners.notifyChangesComplete calls notifyComplete on each, and keeps
    /// the parent row key used for the table notification.
    /// </summary>
    public class NotifyObject
    {
        public BravinixDataRow row;
        private RowChangeListenerInterface listener;
        private String parentPkValue;

        public NotifyObject(BravinixDataRow row, RowChangeListenerInterface listener)
        {
            this.row = row;
            this.listener = listener;
        }

        public void notifyComplete()
        {
            listener.RowFieldsChangesComplete(row);
        }

        public String getParentPkValue()
        {
            return parentPkValue;
        }

        public void setParentPkValue(String parentPkValue)
        {
            this.parentPkValue = parentPkValue;
        }
    }
}
