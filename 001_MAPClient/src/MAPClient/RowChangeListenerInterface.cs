using System;

namespace MAPClient
{
    /// <summary>
    /// Told when a field of a row it listens to changes (see Listeners). A null data field means
    /// the listener wants every field and the row's deletion.
    /// </summary>
    public interface RowChangeListenerInterface
    {
        String getDataField();
        void RowFieldChanging(BravinixDataRow row, String fieldChanged, RowChangeListeners.ListenTypes type);
        void RowFieldsChangesComplete(BravinixDataRow row);
    }

    /// <summary>
    /// Told when rows of a table were changed; parentPkValue names the parent row whose detail
    /// rows changed, or is null for the table itself.
    /// </summary>
    public interface TableChangeListenerInterface
    {
        void TableChanged(String table, String parentPkValue);
    }
}
