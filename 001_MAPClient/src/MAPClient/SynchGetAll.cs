/*
 * Runs a "Get All" synchronisation on a thread of its own. It walks the app's rules in sorted
 * order and hands each enabled rule whose table has type 4 or 5 to that table's DataSync. After
 * every table is processed it stamps the collected tables and rows with the start time, updates
 * each sync policy's last-sync time, closes the progress screen and tells each DataSync the sync
 * is complete. Whichever way the run ends, the finally block marks progress complete and calls
 * getsetSynchIsRunning(true, false) on the shared SynchQueue.
 */
using System;
using System.Collections.Generic;
using System.Threading;


namespace MAPClient
{
    public class SynchGetAll
    {

        ProgressScreen progressScreen;
        DataSync datasync;
        long timestamp;
        AppInstance appInst;

        /// <summary>
        /// Private, so instances come only from the static startThread.
        /// </summary>
        private SynchGetAll(ProgressScreen progressScreen, MapApp mapAppContext, AppInstance appInst)
        {
            this.progressScreen = progressScreen;
            this.appInst = appInst;
            datasync = new DataSync(appInst.getAppData(), null, true);
            timestamp = Utils.javaTimeNow();
        }
        /// <summary>
        /// Collects every DataSync used in this run, so that synchCompleted is called on each one
        /// only after all rules have been processed.
        /// </summary>
        List<DataSync> datasyncs = new List<DataSync>();
        /// <summary>
        /// Returns true as soon as the thread has started, without waiting, so the result says
        /// nothing about whether the sync succeeded.
        /// </summary>
        public static bool startThread(ProgressScreen progressScreen, MapApp tormenoApp, AppInstance appInst)
        {
            SynchGetAll SynchGetAll = new SynchGetAll(progressScreen, tormenoApp,
                appInst);
            SynchGetAll.startThread();
            return true;
        }

        void startThread()
        {
            Thread t = new Thread(new ThreadStart(this.ThreadProc));
            t.Start();
        }

        /// <summary>
        /// Any exception other than UserMessageException is not caught here and leaves the thread
        /// after the finally block has run.
        /// </summary>
        public void ThreadProc()
        {
            Logger.monitor("DoSynchThreadAll");

            try
            {
                // Read before any rule runs, so every table and row is stamped with the time the
                // sync began, not the time it ended.
                long now = Utils.javaTimeNow();
                ProgressScreen.setString("Rule Get All");
                List<SynchRule> rules = appInst.getAppData().getRulesSorted("Get All");
                List<BravinixDataTable> bravinixTables = new List<BravinixDataTable>();
                List<BravinixDataRow> bravinixRows = new List<BravinixDataRow>();
                foreach (SynchRule rule in rules)
                {
                    if (rule.getDoSynch())
                    {
                        String tableName = rule.getTableName();

                        BravinixDataTable sdtTable = appInst.getDataTable(tableName);

                        int ttype = sdtTable.getDescriptor().getTableType();
                        // Tables of any other type are skipped, and no DataSync is made for them.
                        if (ttype == 4 || ttype == 5)
                        {
                            DataSync datasync1 = sdtTable.getDataSynchObject(appInst.getAppData(), null, true);
                            datasyncs.Add(datasync1);
                            // A false result ends the whole run at once. The remaining rules, the
                            // sync-time stamping, the policy updates and synchCompleted are all
                            // skipped, and only the finally block runs.
                            if (!datasync1.processMainTable(appInst.getAppData(), sdtTable, rule, bravinixTables,
                                    bravinixRows))
                            {
                                return;
                            }
                        }

                    }
                }

                SynchQueue.updateSyncTime(bravinixTables, bravinixRows, now);

                Bravinix.ProjectObjectModel.mapSynchPolicySettings[] settings = appInst.getAppData()
                        .getSynchPolicySettings();
                // A null settings array means no policies, and the loop is skipped.
                if (settings != null)
                {
                    foreach (Bravinix.ProjectObjectModel.mapSynchPolicySettings synchPolicySettings in settings)
                    {
                        synchPolicySettings.updateLastSynch();
                    }
                }
                ProgressScreen.closeIfNoError();
                foreach (DataSync datasync1 in datasyncs)
                {
                    datasync1.synchCompleted();
                }

            }
            catch (UserMessageException e)
            {
                // Records the run as not received and shows the exception's message on the app's
                // message box from this thread.
                ProgressScreen.setResultsReceived(false);
                MapApp.getApp().MessageBoxShowThreaded(e.Message);
            }


            finally
            {
                // These calls run after success, an early return or any exception alike.
                ProgressScreen.setAllComplete();
                ProgressScreen.closeIfNoError();
                SynchQueue.getSynchQueue().getsetSynchIsRunning(true, false);
            }
        }


    }
}
