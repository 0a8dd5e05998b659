/*
 * Carries the outcome of one table synch: keys of received and deleted records, plus updated and
 * newly added rows.
 */
using System;
using System.Collections.Generic;
using Bravinix.DataRecordModel;

namespace MAPClient
{
    /// <summary>
    /// What one synch of a table brought: the keys of the records received and of those deleted, and the rows
    /// updated and added.
    /// </summary>
    public class SynchResults
    {
        private List<String> recordsReceived = new List<String>();
        /// <summary>
        /// Unlike the lists, this stays null until a setter is called.
        /// </summary>
        private String[] deletedRecords;
        private List<BravinixDataRow> updatedRecords = new List<BravinixDataRow>();
        private List<BravinixDataRow> newRecords = new List<BravinixDataRow>();

        public List<String> getRecordsReceived()
        {
            return recordsReceived;
        }

        public void setRecordsReceived(List<String> value)
        {
            recordsReceived = value;
        }

        public String[] getDeletedRecords()
        {
            return deletedRecords;
        }

        public void setDeletedRecords(String[] value)
        {
            deletedRecords = value;
        }

        public void setDeletedRecords(mappk[] pks)
        {
            // The array is sized to the key array, so three mappk entries give three key strings
            // in the same order.
            deletedRecords = new String[pks.Length];
            for (int i = 0; i < pks.Length; i++)
                deletedRecords[i] = pks[i].value;
        }

        public List<BravinixDataRow> getUpdatedRecords()
        {
            return updatedRecords;
        }

        public void setUpdatedRecords(List<BravinixDataRow> value)
        {
            updatedRecords = value;
        }

        public List<BravinixDataRow> getNewRecords()
        {
            return newRecords;
        }

        public void setNewRecords(List<BravinixDataRow> value)
        {
            newRecords = value;
        }
    }
}
