/*
 * Loads a sync rule's table from storage on the device instead of the server, and stamps it with
 * the current time. It keeps the base class's rule, table and result fields, so the inherited
 * synchCompleted can report on this load afterwards.
 */
using System;

using Bravinix.ProjectObjectModel;
using System.Collections.Generic;

namespace MAPClient
{
    public class OnboardDataSync : DataSync
    {
        
        public OnboardDataSync(AppData appdata, String findData, bool noAlerts)
            : base(appdata, findData, noAlerts)
        {
        }

        /// <summary>
        /// Replaces the base version entirely: there is no batched upload, no server request and no
        /// save to file. It only loads the table and stamps the time.
        /// </summary>
        public override Boolean processMainTable(AppData appdata, BravinixDataTable tbl, SynchRule synchRule, List<BravinixDataTable> tablesToUpdateIn, List<BravinixDataRow> rowsToUpdateIn)
        {
            String tablename = synchRule.getTableName();
            this.synchRule = synchRule;
            ProgressScreen.setString(tablename.ToLower() + " ");
            dataTable = tbl;
            if (!read())
                return false;

            long currentSynchTime = Utils.javaTimeNow();

            dataTable.setLastSynch(currentSynchTime); // set the time on the datatable, in case we crash before writing descriptor
            ProgressScreen.appendProgressChar("l");
            return true;
        }
        private Boolean read()
        {
            this.synchResult = dataTable.loadOnboardTable(synchRule, listenersNotified);
                                    
            


        return true;
        }
    }
}
