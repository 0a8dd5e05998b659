using System;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// Makes the table object for a descriptor: the device's contacts and calendar tables read Pocket Outlook, every
    /// other table keeps its own rows (in the onboard database when it is oversized).
    /// </summary>
    public class TableFactory
    {
        public static BravinixDataTable createDataTable(BravinixDataTableDescriptor descriptor, String tableName)
        {
            return createDataTable(descriptor, tableName, null, null);
        }

        public static BravinixDataTable createDataTable(BravinixDataTableDescriptor descriptor, String tableName, BravinixDataRow parentRow)
        {
            return createDataTable(descriptor, tableName, parentRow, null);
        }

        public static BravinixDataTable createDataTable(BravinixDataTableDescriptor descriptor, String tableName, BravinixDataRow parentRow, String linkValue)
        {
            if (descriptor.TableLocation == mapTableLocation.Contacts)
                return new ContactsTable(descriptor, tableName);
            if (descriptor.TableLocation == mapTableLocation.Calendar)
                return new CalendarTable(descriptor, tableName);
            return new BravinixDataTable(descriptor, tableName, parentRow, linkValue);
        }
    }
}
