/*
 * Runs data sync rules one at a time on a single background thread, which getSynchQueue creates
 * together with the shared instance. Callers queue rules by name through addSynch or
 * ManualRunRule; a rule whose name is already queued is dropped, and each add signals a
 * ManualResetEvent to wake the thread. The thread runs the head rule, retries it after failures,
 * and removes it after success or once its retries are used up. The tables, rows and DataSync
 * objects collected while rules run are stamped and completed whenever the queue drains.
 * killThread clears the loop flag and wakes the thread, which exits and clears the instance.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;

namespace MAPClient
{
    public partial class SynchQueue
    {
        /// <summary>
        /// Pending rules in run order, guarded by queueLock; the head stays in the list while it
        /// runs.
        /// </summary>
        List<DataSyncRule> synchQueueList = new List<DataSyncRule>();
        private Boolean queueRunning = true;

        object getsetSynchIsRunningLocker = new object();

        /// <summary>
        /// Because the code uses tries++ &lt; 4, a failing rule is retried while the count is 0 to
        /// 3, so it runs at most five times before it is dropped.
        /// </summary>
        private static int MAXTRIES = 4;
        private static SynchQueue instance = null;
        private static Object getSynchQueueLocker = new Object();

        /// <summary>
        /// Static busy flag read by isActive and changed only through getsetSynchIsRunning.
        /// </summary>
        static bool SynchIsRunning = false;

        private object queueLock = new object();
        /// <summary>
        /// Signalled by addSynchrule and killThread to end any of the thread's waits early; it is
        /// reset only after an idle wait on an empty queue.
        /// </summary>
        private ManualResetEvent wait = new ManualResetEvent(false);

        /// <summary>
        /// Pause in milliseconds before trying again after a failure, a lack of coverage, or a busy
        /// flag.
        /// </summary>
        static int sleepTime = 60000;
        /// <summary>
        /// Time the delayed head rule falls due, or -1; while that time is still ahead, the thread
        /// waits only for the remaining milliseconds.
        /// </summary>
        long waitUntil = -1;
        private Thread theThread;

        private string curRuleName = null;
        public SynchQueue() { }

        /// <summary>
        /// Creates the instance and starts its thread under a lock, so concurrent first callers
        /// share one queue and one thread.
        /// </summary>
        public static SynchQueue getSynchQueue()
        {
            lock (getSynchQueueLocker)
            {
                if (instance == null)
                {
                    instance = new SynchQueue();
                    instance.start();
                }
            }
            return instance;
        }

            /// <summary>
            /// Called only from getSynchQueue inside its lock, so each instance starts one thread.
            /// </summary>
            void start()
        {
            theThread = new Thread(ThreadProc);
            theThread.Start();
        }

        public String getCurrentRule()
        {
            return curRuleName;
        }

        public bool isActive()
        {
            return SynchIsRunning;
        }

        /// <summary>
        /// Reads the busy flag and, if asked, sets it under one lock, then returns the previous
        /// value. A call with (true, true) works as a test-and-set: a false result means this
        /// caller now holds the flag. With setVal false the call only reads.
        /// </summary>
        public Boolean getsetSynchIsRunning(Boolean setVal, Boolean runSynch)
        {

            lock (getsetSynchIsRunningLocker)
            {
                Boolean oldValue = SynchIsRunning;
                if (setVal)
                {
                    if (SynchIsRunning != runSynch)
                    {
                        SynchIsRunning = runSynch;
                    }
                }
                return oldValue;
            }
        }

        public static void killThread()
        {
            if (instance != null)
            {
                instance.killThread_priv();
            }
        }
        /// <summary>
        /// Clears the loop flag and wakes the thread so it stops after its current step instead of
        /// after a full wait.
        /// </summary>
        private void killThread_priv()
        {
            queueRunning = false;
            wait.Set();
        }

        public void ThreadProc()
        {
            queueRunning = true;
            Logger.log("synch queue started");
            try
            {
                // Start time of the current batch, stamped onto synced tables and rows when the
                // queue drains.
                long ctmin = Utils.javaTimeNow();
                List<BravinixDataTable> tablesToUpdate = new List<BravinixDataTable>();
                List<BravinixDataRow> rowsToUpdate = new List<BravinixDataRow>();
                List<DataSync> dataSyncs = new List<DataSync>();

                int tries = 0;
                while (queueRunning)
                {

                    DataSyncRule syncRule = null;

                    {
                        Boolean qempty = false;
                        lock (queueLock)
                        {
                            if (synchQueueList.Count == 0)
                            {
                                qempty = true;
                            }
                        }
                        // Whenever the queue is empty, the batch collected since the last drain is
                        // flushed: tables and rows get the ctmin stamp, the DataSync callbacks
                        // run, and the lists are cleared; with nothing collected, these calls
                        // change nothing.
                        if (qempty)
                        {
                            updateSyncTime(tablesToUpdate,
                                rowsToUpdate, ctmin);
                            tablesToUpdate.Clear();
                            rowsToUpdate.Clear();
                            syncComplete(dataSyncs);
                            dataSyncs.Clear();
                        }
                    }

                    if (synchQueueList.Count == 0 || (waitUntil != -1 && waitUntil > Utils.javaTimeNow()))
                    {
                        if (synchQueueList.Count == 0)
                        {
                            wait.WaitOne();
                            // Resetting after waking makes the next empty-queue wait block again
                            // instead of returning at once.
                            wait.Reset();
                            // The next batch starts now: its tables are stamped with the time before
                            // its downloads.
                            ctmin = Utils.javaTimeNow();
                        }
                        else
                        {
                            // Example: a waitUntil 5000 ms ahead gives a 5000 ms timed wait, cut
                            // short if a new rule or killThread signals the event.
                            int msDelay = (int)(waitUntil - Utils.javaTimeNow());
                            wait.WaitOne(msDelay, false);
                        }
                    }

                    lock (queueLock)
                    {
                        if (synchQueueList.Count > 0)
                        {
                            // The head rule is read but not removed; removal happens only after it
                            // finishes.
                            syncRule = (DataSyncRule)synchQueueList[0];
                        }
                    }

                    if (syncRule != null)
                    {
                        // Without coverage nothing runs; the thread sleeps sleepTime and then
                        // tries the same rule again.
                        if (ConnectionUtility.chkCoverage())
                        {
                            // A true result means a sync already holds the flag, so the thread
                            // sleeps and retries later.
                            Boolean wasRunning = getsetSynchIsRunning(true, true);
                            if (!wasRunning)
                            {
                                syncRule.setStarted(true);
                                syncRule.setFatalError(false);
                                curRuleName = syncRule.getName();

                                // A rule whose synchtime is still ahead does not run: its time
                                // goes into waitUntil and the busy flag is released.
                                if (syncRule.synchtime == -1 || syncRule.synchtime <= Utils.javaTimeNow())
                                {
                                    waitUntil = -1;
                                    Boolean success = syncRule.runRule(tablesToUpdate, rowsToUpdate, dataSyncs);
                                    curRuleName = null;
                                    getsetSynchIsRunning(true, false);

                                    if (!success)
                                    {
                                        // Example: failures with tries at 0, 1, 2 and 3 each sleep
                                        // and retry; the fifth failure finds tries at 4, falls
                                        // through, resets the count and removes the rule.
                                        if ((syncRule.isFatalError() || tries++ < MAXTRIES))
                                        {

                                            // A fatal error stops the whole queue: killThread
                                            // clears queueRunning, so continue ends the loop and
                                            // the rule stays in the list.
                                            if (syncRule.isFatalError())
                                            {
                                                killThread();
                                                MapApp.getApp().MessageBoxShowThreaded(WhiteLabel.getAppName() + "Error in synch. Background synching has terminated");
                                                continue;
                                            }
                                            doSleep(sleepTime);
                                            continue;
                                        }

                                    }
                                    tries = 0;
                                    lock (queueLock)
                                    {
                                        synchQueueList.Remove(syncRule);
                                    }
                                }
                                else
                                {
                                    waitUntil = syncRule.synchtime;
                                    getsetSynchIsRunning(true, false);
                                }
                            }
                            else
                            {
                                doSleep(sleepTime);
                            }
                        }
                        else
                        {
                            doSleep(sleepTime);
                        }
                    }
                }
            }
            finally
            {
                Logger.log("synch queue stopped");
                // Clearing the instance lets the next getSynchQueue call create and start a new
                // queue.
                instance = null;
            }
        }

        /// <summary>
        /// Uses a timed wait on the event rather than a plain sleep, so adding a rule or calling
        /// killThread ends the pause early.
        /// </summary>
        private void doSleep(int msecs)
        {
            try
            {
                wait.WaitOne(msecs, false);
            }
            catch (Exception e)
            {
                ;//ignore this
            }
        }
        /// <summary>
        /// Runs synchCompleted on each DataSync through mapApp.InvokeAndWait, then marks the
        /// progress screen complete; an empty list does nothing.
        /// </summary>
        public static void syncComplete(List<DataSync> dataSyncs)
        {
            Action.ActionDelegate actionDelegate = null;
            if (dataSyncs.Count > 0)
            {
                MapApp mapApp = MapApp.getApp();
                if (actionDelegate == null) actionDelegate = delegate() { 
                    for (int i = 0; i < dataSyncs.Count; i++)
                    {
                        DataSync dataSync = (DataSync)dataSyncs[i];
                        dataSync.synchCompleted();
                    }
                };
                mapApp.InvokeAndWait(new Action(actionDelegate), null);
                ProgressScreen.setAllComplete();
            }
        }


        /// <summary>
        /// Rule names are unique in the queue: a second rule with a queued name is dropped with a
        /// progress message, but the event is still signalled.
        /// </summary>
        private void addSynchrule(DataSyncRule synchrule)
        {
           
            lock (queueLock)
            {
                int x = 0;

                for (x = 0; x < this.synchQueueList.Count; x++)
                {
                    DataSyncRule rule = (DataSyncRule)this.synchQueueList[x];
                    if (rule.getName().Equals(synchrule.getName()))
                    {
                        Logger.monitor("rule skipped");
                        ProgressScreen.setString("Rule already in progress, please wait");
                        wait.Set();
                        return;
                    }
                }
                this.synchQueueList.Add(synchrule);
                wait.Set();
            }
        }

        public void addSynch(String ruleName, AppData appdata, String findData, Boolean noAlerts)
        {
            DataSyncRule rule = new DataSyncRule(ruleName, appdata, findData, noAlerts);
            addSynchrule(rule);
        }

        /// <summary>
        /// Example: a delayseconds of 30 sets synchtime to now plus 30000 ms, and the thread holds
        /// the rule at the head until then.
        /// </summary>
        private void addSynch(String rulename, AppData appdata, String findData, Boolean noAlerts, int delayseconds)
        {
            DataSyncRule rule = new DataSyncRule(rulename, appdata, findData, noAlerts);
            rule.synchtime = Utils.javaTimeNow() + (delayseconds*1000);

            addSynchrule(rule);
        }

        public void ManualRunRuleTable(String ruleName, AppData appdata, BravinixDataTable table)
        {

            // Queues the rule with no find data and alerts enabled.
            this.addSynch(ruleName, appdata, null, false);
        }

        public void ManualRunRule(String ruleName, AppData appdata, String find, Boolean noAlerts)
        {
            this.addSynch(ruleName, appdata, find, noAlerts);
        }
        public void ManualRunRule(String ruleName, AppData appdata, String find, Boolean noAlerts, int seconds)
        {
            this.addSynch(ruleName, appdata, find, noAlerts, seconds);
        }

        /// <summary>
        /// Stamps every collected table with syncTime, but stamps a row only when its own
        /// last-updated time is older, so a row updated later keeps its newer time. Example: with
        /// syncTime 1000, a row at 900 becomes 1000 and a row at 1200 stays at 1200.
        /// </summary>
        public static void updateSyncTime(List<BravinixDataTable> tablesToUpdate, List<BravinixDataRow> rowsToUpdate, long syncTime)
        {
            Boolean hasDatabase = MapApp.deviceHasDatabase();

            BravinixDatabase db = null;

            String appName;
            // The database comes from the first table, or else from the first row's parent table,
            // and all stamps run inside one transaction on it; without a database, the stamps are
            // applied with no transaction.
            if (hasDatabase)
            {
                appName = null;
                BravinixDataTable t = null;
                if (tablesToUpdate.Count > 0)
                {
                    t = (BravinixDataTable)tablesToUpdate[0];
                }
                else if (rowsToUpdate.Count > 0)
                {
                    t = ((BravinixDataRow)rowsToUpdate[0]).getParentTable();
                }
                if (t != null)
                {
                    appName = t.getDescriptor().getAppName();
                    db = BravinixDatabase.getInstance(appName);
                }

            }
            try
            {
                if (db != null)
                {
                    db.startTransaction();
                }

                for (int i = 0; i < tablesToUpdate.Count; i++)
                {
                    BravinixDataTable stab = (BravinixDataTable)tablesToUpdate[i];
                    stab.setLastSynch(syncTime);
                }
                for (int i = 0; i < rowsToUpdate.Count; i++)
                {
                    BravinixDataRow stab = (BravinixDataRow)rowsToUpdate[i];
                    long tm = stab.getLastUpdatedTime();
                    if (tm < syncTime)
                    {
                        stab.updateTimeStamp(syncTime);
                    }
                }

                // setTransactionSuccessful is reached only when every stamp completes, while
                // endTransaction always runs in finally.
                if (db != null)
                {
                    db.setTransactionSuccessful();
                }
            }
            finally
            {
                if (db != null)
                {
                    db.endTransaction();
                }
            }
        }
    }
}
