using System;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// One synch policy (mapSynchPolicy) of one table: its name and priority, which records it uploads, what the
    /// server is told back, and how the user is alerted when records arrive.
    /// </summary>
    public class SynchRule
    {
        private String tableName;
        private mapSynchPolicy policy;
        private BravinixDataTableDescriptor descriptor;
        private bool alertPushed = false;
        private bool fatalError = false;

        public SynchRule(String tableName, mapSynchPolicy policy, BravinixDataTableDescriptor descriptor)
        {
            this.tableName = tableName;
            this.policy = policy;
            this.descriptor = descriptor;
        }

        public String getName()
        {
            return policy.name;
        }

        public String getTableName()
        {
            return tableName;
        }

        public int getTableType()
        {
            return descriptor.getTableType();
        }

        public int getPriority()
        {
            return policy.priority;
        }

        public bool getDoSynch()
        {
            return policy.included;
        }

        public bool getDeleteAll()
        {
            return policy.deleteall;
        }

        public bool getDeleteAfter()
        {
            return policy.deleteAfter;
        }

        /// <summary>
        /// The keys of the records received are sent back (DataNotifier) when the rule has SQL to run on them.
        /// </summary>
        public bool getDoNotify()
        {
            return policy.whereclause != null && !String.IsNullOrEmpty(policy.whereclause.recordsreceived);
        }

        /// <summary>
        /// The keys of the records removed are sent back when the rule has SQL to run on them.
        /// </summary>
        public bool getNotifyDelete()
        {
            return policy.whereclause != null && !String.IsNullOrEmpty(policy.whereclause.recordsremoved);
        }

        /// <summary>
        /// The server is given every key the device holds when the rule has SQL choosing records to remove from it.
        /// </summary>
        public bool needsKeyList()
        {
            return policy.whereclause != null && !String.IsNullOrEmpty(policy.whereclause.removerecords);
        }

        /// <summary>
        /// The upload bundles of the table's records that this rule sends, at most maxRecords a bundle.
        /// </summary>
        public RecordsToSend[] getRecordsForUpdate(AppData appData, bool timeValidation, int maxRecords)
        {
            BravinixDataTable table = appData.getDataTable(tableName);
            return table.buildXMLDocument(appData, getName(), timeValidation, maxRecords, false);
        }

        /// <summary>
        /// A row is uploaded when any of the rule's conditions holds for it; with no condition, always.
        /// </summary>
        public bool requiresUpdate(BravinixDataRow row)
        {
            mapSynchCondition[] conditions = policy.synchConditions;
            if (conditions == null || conditions.Length == 0)
                return true;
            foreach (mapSynchCondition condition in conditions)
            {
                Object value = row.getCellData(condition.field);
                if (BravinixTrigger.evaluateRule(condition.@operator, value == null ? "" : value.ToString(), condition.value))
                    return true;
            }
            return false;
        }

        public mapScript getNewRecordScript()
        {
            return policy.newrecords;
        }

        public bool getAlertSound()
        {
            return policy.ring;
        }

        public bool getVibrate()
        {
            return policy.vibrate;
        }

        public bool getPopup()
        {
            return policy.popup;
        }

        public bool getFG_AlertSound()
        {
            return policy.fg_ring;
        }

        public bool getFG_Vibrate()
        {
            return policy.fg_vibrate;
        }

        public bool getFG_Popup()
        {
            return policy.fg_popup;
        }

        public String getPopupString()
        {
            return policy.popupstring;
        }

        public int getRepeatSecs()
        {
            return policy.repeatsecs;
        }

        public bool getAlertPushed()
        {
            return alertPushed;
        }

        public void setAlertPushed(bool value)
        {
            alertPushed = value;
        }

        public bool isFatalError()
        {
            return fatalError;
        }

        public void setFatalError(bool value)
        {
            fatalError = value;
        }
    }
}
