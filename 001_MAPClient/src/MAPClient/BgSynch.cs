using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Bravinix.ProjectObjectModel;
using Bravinix.TalroVik;

namespace MAPClient
{
    /// <summary>
    /// Runs in the background once a second: each application's timer script every timerscriptinterval minutes, the
    /// project's timed synch rules every synchsecs seconds while the client is in the foreground or background as
    /// the rule's settings allow, and its cradle rules when the device is cradled (the desktop peer PPP_Peer is
    /// reachable by name).
    /// </summary>
    public class BgSynch
    {
        private const int TICK = 1000;
        private System.Threading.Timer timer;
        private Dictionary<String, AppData> timerScriptApps = new Dictionary<String, AppData>();
        private Dictionary<String, long> nextTimerScript = new Dictionary<String, long>();
        private Dictionary<AppDataRuleNamePair, long> nextRule = new Dictionary<AppDataRuleNamePair, long>();
        private bool cradled = false;
        private int busy = 0;

        public BgSynch()
        {
            timer = new System.Threading.Timer(new TimerCallback(tick), null, TICK, TICK);
        }

        /// <summary>
        /// Runs the application's timer script, if it has one, every timerscriptinterval minutes from now on.
        /// </summary>
        public void addTimerScript(AppData appData)
        {
            mapApplication app = appData.getMapApp();
            if (app.timer == null || app.timer.script == null || app.timerscriptinterval_int <= 0)
                return;
            lock (timerScriptApps)
            {
                timerScriptApps[appData.getName()] = appData;
                nextTimerScript[appData.getName()] = Utils.javaTimeNow() + app.timerscriptinterval_int * 60000L;
            }
        }

        private void tick(object state)
        {
            // A tick still running (a slow name lookup) makes the next one skip.
            if (Interlocked.Exchange(ref busy, 1) == 1)
                return;
            try
            {
                if (MapApp.project != null)
                {
                    long now = Utils.javaTimeNow();
                    runTimerScripts(now);
                    runTimedRules(now);
                    runCradleRules();
                }
            }
            catch (Exception e)
            {
                Logger.log("background synch " + e.Message);
            }
            finally
            {
                busy = 0;
            }
        }

        private void runTimerScripts(long now)
        {
            List<AppData> due = new List<AppData>();
            lock (timerScriptApps)
            {
                foreach (AppData appData in timerScriptApps.Values)
                {
                    if (nextTimerScript[appData.getName()] > now || appData.getAppData() == null)
                        continue;
                    nextTimerScript[appData.getName()] = now + appData.getMapApp().timerscriptinterval_int * 60000L;
                    due.Add(appData);
                }
            }
            // Run on the main form's thread, outside the lock that addTimerScript takes there.
            foreach (AppData appData in due)
            {
                String name = appData.getName();
                TalroVik script = new TalroVik(appData.getMapApp().timer, "timer");
                MapApp.getApp().InvokeLater(new Action(delegate
                {
                    script.runScriptMenu(new ActionData(null, null, AppInstance.getAppInstanceByName(name), null, null));
                }));
            }
        }

        private void runTimedRules(long now)
        {
            List<AppDataRuleNamePair> rules = MapApp.project.getBGSynchRuleDefs();
            if (rules == null)
                return;
            foreach (AppDataRuleNamePair rule in rules)
            {
                mapSynchPolicySettings settings = rule.getAppData().getSynchPolicySettings(rule.getRuleName());
                long next;
                if (!nextRule.TryGetValue(rule, out next))
                {
                    // The first run of a rule comes one period after it is seen.
                    nextRule[rule] = now + settings.getSynchSecs() * 1000L;
                    continue;
                }
                if (next > now)
                    continue;
                nextRule[rule] = now + settings.getSynchSecs() * 1000L;
                if (MapApp.getApp().isForeground() ? settings.fg_poll : settings.bg_poll)
                    rule.getAppData().runSynch(rule.getRuleName());
            }
        }

        /// <summary>
        /// The cradle rules run once each time the device becomes cradled.
        /// </summary>
        private void runCradleRules()
        {
            List<AppDataRuleNamePair> rules = MapApp.project.getCradleSynchRuleDefs();
            if (rules == null || rules.Count == 0)
                return;
            bool wasCradled = cradled;
            try
            {
                Dns.GetHostEntry("PPP_Peer");
                cradled = true;
            }
            catch (Exception)
            {
                cradled = false;
            }
            if (cradled && !wasCradled)
            {
                foreach (AppDataRuleNamePair rule in rules)
                    rule.getAppData().runSynch(rule.getRuleName());
            }
        }
    }
}
