/*
 * Defines the private DataSyncRule record inside SynchQueue, which holds one named sync rule set
 * for an AppData along with its start and fatal-error flags. runRule walks the rules sorted under
 * that name, creates a DataSync for each table of type 4 or 5 and adds it to the caller's list. It
 * then processes that table, and the first processing failure stops the walk. When the walk
 * finishes, the progress screen is completed in every case, and synchCompleted is queued on the UI
 * thread for every collected DataSync unless the walk ended early.
 */
using System;
using System.Collections.Generic;

namespace MAPClient
{
    public partial class SynchQueue
    {
        private class DataSyncRule
        {
            /// <summary>
            /// Stays -1 when built with the find-data constructor; only the second constructor sets
            /// it.
            /// </summary>
            public long synchtime = -1;
            bool started = false;
            String rulename;
            AppData appdata;
            String findData;
            Boolean noAlerts;
            /// <summary>
            /// Persists across runRule calls: once set it stays true until setFatalError resets it.
            /// </summary>
            Boolean fatalerror = false;

            public DataSyncRule(String rulename, AppData appdata, String findData, Boolean noAlerts)
            {
                this.rulename = rulename;
                this.appdata = appdata;
                this.findData = findData;
                this.noAlerts = noAlerts;
            }

            public DataSyncRule(String rulename, AppData appdata, long synchtime)
            {
                this.rulename = rulename;
                this.appdata = appdata;
                this.synchtime = synchtime;
            }

            public String getName()
            {
                return this.rulename;
            }

            public Boolean hasStarted()
            {
                return this.started;
            }

            public void setStarted(Boolean val)
            {
                this.started = val;
            }

            public bool runRule(List<BravinixDataTable> tablesToUpdate, List<BravinixDataRow> rowsToUpdate, List<DataSync> datasyncs)
            {
                
                ProgressScreen.setString("Rule " + this.rulename + " schedule start " + DateTime.Now.ToString());

                List<SynchRule> rules = this.appdata.getRulesSorted(rulename);

                try
                {
                    for (int i = 0; i < rules.Count; i++)
                    {
                        SynchRule rule = (SynchRule)rules[i];

                        if (rule.getDoSynch())
                        {
                            String tableName = rule.getTableName();

                            BravinixDataTable dataTable = this.appdata.getDataTable(tableName);
                            int ttype = dataTable.getDescriptor().getTableType();

                            // Only table types 4 and 5 get a DataSync; other tables still reach
                            // the last-synch update below.
                            if (ttype == 4 || ttype == 5)
                            {

                                DataSync sync = dataTable.getDataSynchObject(this.appdata, findData, noAlerts);
                                datasyncs.Add(sync);

                                if (!sync.processMainTable(this.appdata, dataTable, rule, tablesToUpdate, rowsToUpdate))
                                {
                                    // A failure on a rule marked fatal sets the record's fatal
                                    // flag; the return value is then false whatever the polling
                                    // policy.
                                    if (rule.isFatalError())
                                    {
                                        fatalerror = true;
                                    }
                                    Bravinix.ProjectObjectModel.mapSynchPolicySettings policy = this.appdata.getSynchPolicySettings(rule.getName());
                                    // The early return yields true only when the rule is not fatal
                                    // and its policy has neither background nor foreground
                                    // polling; in every other case it yields false. The finally
                                    // block still runs, but the synchCompleted callbacks below are
                                    // skipped.
                                    if (policy.bg_poll || policy.fg_poll)
                                    {
                                        if (!fatalerror)
                                        {
                                            return false;
                                        }
                                    }
                                    return !fatalerror;

                                }

                            }
                            // The last-synch time is updated on the policy named after the whole
                            // rule set, not on the individual rule, once for each rule that has
                            // doSynch set.
                            Bravinix.ProjectObjectModel.mapSynchPolicySettings fullPolicy = this.appdata.getSynchPolicySettings(this.rulename);

                            fullPolicy.updateLastSynch();

                        }
                    }
                }
                catch (UserMessageException e)
                {
                    // Exceptions are reported or logged and not rethrown, so execution continues
                    // to the completion callbacks and the method returns true.
                    ProgressScreen.setResultsReceived(false);
                    MapApp.getApp().MessageBoxShowThreaded("error loading data into grid " + e.Message);
                }
                catch (Exception ge)
                {
                    Logger.error("error in synch Queue: ", ge);
                }
                finally
                {
                    ProgressScreen.setAllComplete();
                    ProgressScreen.closeIfNoError();
                }

                // Every DataSync in the caller's list gets synchCompleted on the UI thread,
                // including any that were already in the list before this call.
                MapApp.getApp().InvokeLater(new Action(delegate()
                {
                    for (int i = 0; i < datasyncs.Count; i++)
                    {
                        DataSync dataSync = (DataSync)datasyncs[i];
                        dataSync.synchCompleted();
                    }
                }));

                return true;
            }

            public Boolean isFatalError()
            {
                return fatalerror;
            }

            public void setFatalError(Boolean b)
            {
                fatalerror = b;
            }
        }
    }
}
