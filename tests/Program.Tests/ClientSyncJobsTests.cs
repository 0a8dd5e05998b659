using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's server-side jobs against the server stand-in: the wipe, lockout and unauthorized replies,
    /// notify, get-all, the background synch queue, find on server, and the card-payment gateway's stand-in.
    /// The queue runs a rule only when the device has coverage (ConnectionUtility.chkCoverage): this host's name must
    /// not resolve to 127.0.0.1 first (where it does, map it to 127.0.1.1 in /etc/hosts).
    /// </summary>
    [Collection("Client")]
    public class ClientSyncJobsTests : ClientServerBase
    {
        public ClientSyncJobsTests() : base("clientsync")
        {
            // The main form's window is made on this thread, as the program's Application.Run does: the synch
            // queue's thread reports to it.
            Assert.NotEqual(IntPtr.Zero, MapApp.getApp().Handle);
            // DEV1 is the device name that start writes first on the line in the server's
            // devices.txt.
            MapApp.project.getServerInfo().setPIN("DEV1");
        }

        public override void Dispose()
        {
            // The queue's thread is stopped before the next test starts its own: a stop that comes while it
            // is between two waits is made again.
            Thread queue = (Thread)typeof(SynchQueue).GetField("theThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SynchQueue.getSynchQueue());
            // Each of up to 200 rounds (about 10 s) calls killThread again and goes on while the
            // thread is alive; a null thread ends the loop after the first call.
            pump(200, () => { SynchQueue.killThread(); return queue != null && queue.IsAlive; });
            // The base class hides the screen, stops the server and deletes the folder, so it runs
            // only after the queue's thread is gone.
            base.Dispose();
        }

        /// <summary>
        /// Builds a text box on one column; its table is the part before the first dot, so
        /// "Pay.Amount" gives the datatable "Pay".
        /// </summary>
        private static mapField field(string id, string datasource)
        {
            mapField f = new mapField();
            f.id = f.title = id;
            f.type = mapFieldType.textbox;
            f.datatable = datasource.Split('.')[0];
            f.datasource = datasource;
            return f;
        }

        /// <summary>
        /// Builds one settings entry per rule name; start adds one for each of the two rules of
        /// Jobs.
        /// </summary>
        private static mapSynchPolicySettings settings(string name)
        {
            mapSynchPolicySettings s = new mapSynchPolicySettings();
            s.name = name;
            s.synchsecs = "0";
            return s;
        }

        /// <summary>
        /// Application Jobs: table Jobs (id, name: text, synchronised) with the rules "Get All" (delete all) and Get
        /// (the keys received are notified); row object Pay with the card fields; form Main with the find field Find
        /// (Jobs.name) and the fields CHARGECREDITCARD reads and writes. The server holds Pump (key 7) and Valve (key 8).
        /// </summary>
        private AppData start(string devices)
        {
            mapTable jobs = new mapTable();
            jobs.name = "Jobs";
            // id is the key, matching the pk attribute of the server's records; name is the only
            // column marked synch.
            jobs.fields = new mapTableField[] { new mapTableField(), new mapTableField() };
            jobs.fields[0].name = "id";
            jobs.fields[0].pk = true;
            jobs.fields[1].name = "name";
            jobs.fields[1].type = mapFieldDefType.text;
            jobs.fields[1].synch = true;
            jobs.synchPolicies = new mapSynchPolicy[] { new mapSynchPolicy(), new mapSynchPolicy() };
            jobs.synchPolicies[0].name = "Get All";
            // With deleteall, Get All drops local rows the server lacks;
            // GetAllReplacesTheTableWithTheServersRecords adds row 3 and expects it gone.
            jobs.synchPolicies[0].deleteall = true;
            jobs.synchPolicies[1].name = "Get";
            jobs.synchPolicies[1].whereclause = new mapWhereclause();
            // This statement is what leads to the line "DEV1 Jobs received 9" in the server's
            // notified.txt, as checked after a Get.
            jobs.synchPolicies[1].whereclause.recordsreceived = "UPDATE jobs SET sent = 1 WHERE <%PK%>";
            // Find is bound to Jobs.name; a find action gets only the server rows whose name
            // matches its value.
            List<object> fields = new List<object> { field("Find", "Jobs.name") };
            mapTable pay = new mapTable();
            pay.name = "Pay";
            pay.fields = new mapTableField[] { new mapTableField() };
            pay.fields[0].name = "id";
            pay.fields[0].pk = true;
            // These fields exist only on the screen and in Pay's row object, whose table holds
            // only id; CHARGECREDITCARD reads Amount to ZipCode and writes ResponseCode,
            // ResponseDescription and RetAmount.
            foreach (string name in new[] { "Amount", "AcctNum", "ExpDate", "CardCode", "Address", "ZipCode", "ResponseCode", "ResponseDescription", "RetAmount" })
                fields.Add(field(name, "Pay." + name));
            mapTab tab = new mapTab();
            tab.name = "Main";
            tab.fields = new mapFields();
            tab.fields.Items = fields.ToArray();
            mapOption main = new mapOption();
            main.id = main.name = "Main";
            main.tabs = new mapTabs();
            main.tabs.tab = new mapTab[] { tab };
            mapApplication app = new mapApplication();
            app.name = "Jobs";
            app.metadata = new mapMetaData();
            // Jobs is a secondary table that the rules synch; Pay is a row object for the card
            // fields.
            app.metadata.secondarytables = new mapTable[] { jobs };
            app.metadata.rowobjects = new mapTable[] { pay };
            // The names match the two synch policies of Jobs, so each rule has its settings.
            app.metadata.synchsettingslist = new mapSynchPolicySettings[] { settings("Get All"), settings("Get") };
            app.forms = new mapOption[] { main };
            app.initialscreen = "Form: Main";
            mapProject p = new mapProject();
            p.name = "P";
            p.applications = new mapApplications();
            p.applications.application = new mapApplication[] { app };
            MemoryStream ms = new MemoryStream();
            XmlUtils.writeXML<mapProject>(p, ms);
            File.WriteAllBytes(Path.Combine(dir, "server", "project.xml"), ms.ToArray());
            // devices is appended to DEV1 on the same line, for example "DEV1 lockout".
            File.WriteAllText(Path.Combine(dir, "server", "devices.txt"), "DEV1" + devices + "\n");
            // ann is the only known user, so LockoutAndUnknownUserRepliesStopTheSynch uses bob to
            // get the unknown-username reply.
            File.WriteAllText(Path.Combine(dir, "server", "users.txt"), "ann secret\n");
            // Both records carry time 1; tests that change a server record stamp it with
            // Utils.javaTimeNow() so that it counts as newer.
            File.WriteAllText(Path.Combine(dir, "server", "tables", "Jobs.xml"), "<table name=\"Jobs\"><records>" +
                "<record pk=\"7\" time=\"1\"><fields><field name=\"Jobs.name\" value=\"Pump\"/></fields></record>" +
                "<record pk=\"8\" time=\"1\"><fields><field name=\"Jobs.name\" value=\"Valve\"/></fields></record></records></table>");
            MapApp.project.buildProject(p, true);
            AppData data = MapApp.project.getAppData("Jobs");
            // Marking the data initialized keeps the start from synching the table before the test
            // does.
            data.setInitialized(true);
            MapApp.getApp().startApp(data, null, null, false, false);
            // Pumps while the queue reports active, for at most 100 × 50 ms = 5 s, so the queue's
            // first run is finished before the test goes on.
            pump(100, () => SynchQueue.getSynchQueue().isActive());
            return data;
        }

        private static BravinixPanelScreen screen()
        {
            return (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
        }

        /// <summary>
        /// Runs one rule at once on the calling thread, with fresh empty lists, and returns what
        /// processMainTable returns: false for the wipe and lockout replies, true after a normal
        /// get.
        /// </summary>
        private static bool get(AppData jobs, string rule)
        {
            BravinixDataTable table = jobs.getDataTable("Jobs");
            return new DataSync(jobs, null, false).processMainTable(jobs, table, table.getDescriptor().getSynchRule(rule), new List<BravinixDataTable>(), new List<BravinixDataRow>());
        }

        /// <summary>
        /// Lets the UI thread serve the synch threads while they are busy, at most times * 50 ms.
        /// </summary>
        private static void pump(int times, Func<bool> busy)
        {
            // busy is checked before each round, so a condition that is already false costs no
            // sleep; 100 rounds wait about 5 s.
            for (int i = 0; i < times && busy(); i++)
            {
                Thread.Sleep(50);
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs the action from the Main screen and waits until the synch queue has run its rule.
        /// </summary>
        private static void queue(mapActionTypes type, string rule, AppData jobs, int count)
        {
            mapAction action = new mapAction();
            action.action = type;
            action.actionstring = rule;
            // Runs the action as the Main screen would, with the screen's application instance.
            BravinixTrigger.executeAction(action, new ActionData(null, null, screen().getAppInstance(), screen(), screen()), false);
            // Pumps while the application has no new records, for at most 300 × 50 ms = 15 s.
            pump(300, () => jobs.getNewRecords() == 0);
            // The queue then reports completion through the UI thread once more before it stops.
            SynchQueue.killThread();
            // Twenty unconditional rounds, about 1 s, let the queue's last report through the UI
            // thread.
            pump(20, () => true);
            Assert.Equal(count, jobs.getDataTable("Jobs").getNumRecords());
        }

        [Fact]
        public void WipeReplyDeletesTheApplicationsData()
        {
            AppData jobs = start(" wipe");
            // The folder is created first so the check below can show that the wipe removed it.
            Directory.CreateDirectory(ApplicationGlobals.tableDataDir);

            // The wipe reply makes the rule fail and takes the application away with its table
            // folder.
            Assert.False(get(jobs, "Get"));

            Assert.Equal(0, MapApp.project.getNumApplications());
            Assert.False(Directory.Exists(ApplicationGlobals.tableDataDir));
        }

        [Fact]
        public void LockoutAndUnknownUserRepliesStopTheSynch()
        {
            AppData jobs = start(" lockout");
            Assert.False(get(jobs, "Get"));
            // The lockout reply sets the project's passwordLockout flag.
            Assert.True(MapApp.project.passwordLockout);

            // Without the extra word the server no longer locks out, and the unknown user bob
            // brings the logon error instead.
            File.WriteAllText(Path.Combine(dir, "server", "devices.txt"), "DEV1\n");
            MapApp.project.setUserName("bob");
            UserMessageException e = Assert.Throws<UserMessageException>(() => get(jobs, "Get"));
            Assert.Equal("Logon failed, unknown username", e.Message);
            // Neither failed run stored any row.
            Assert.Equal(0, jobs.getDataTable("Jobs").getNumRecords());
        }

        /// <summary>
        /// A fatal reply ("*LOCKOUT") ends the background queue, which says so.
        /// </summary>
        [Fact]
        public void FatalReplyEndsTheBackgroundQueue()
        {
            int shown = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
            // Counts each open MessageBoxForm and closes it, so the test can check that the fatal
            // reply was shown once.
            timer.Tick += delegate
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                    if (form.GetType().Name == "MessageBoxForm") { shown++; form.Close(); }
            };
            timer.Start();
            AppData jobs = start(" lockout");
            // The queue's thread is read before the action, so its end can be checked afterwards.
            Thread queue = (Thread)typeof(SynchQueue).GetField("theThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SynchQueue.getSynchQueue());
            mapAction action = new mapAction();
            action.action = mapActionTypes.Synch;
            action.actionstring = "Get";
            BravinixTrigger.executeAction(action, new ActionData(null, null, screen().getAppInstance(), screen(), screen()), false);

            // Pumps while the queue's thread lives, for at most 15 s; the lockout reply should end
            // it.
            pump(300, () => queue.IsAlive);
            timer.Stop();
            Assert.False(queue.IsAlive);
            Assert.Equal(1, shown);
        }

        [Fact]
        public void RecordNewOnTheServerAfterGetAllComesWithTheNextRuleAndIsNotified()
        {
            AppData jobs = start("");
            // Only what the next rule gets counts: the background queue's own runs are stopped first.
            SynchQueue.killThread();
            // Twenty rounds let the stopped queue finish reporting before Get All starts.
            pump(20, () => true);
            SynchGetAll.startThread(null, MapApp.getApp(), screen().getAppInstance());
            // Get All runs on its own thread; pumping goes on while the table's last synch time is
            // still 0.
            pump(100, () => jobs.getDataTable("Jobs").getLastSynch() == 0);
            // Only notifications from the next rule are left in the file for the assertion.
            File.Delete(Path.Combine(dir, "server", "notified.txt"));
            string table = Path.Combine(dir, "server", "tables", "Jobs.xml");
            // Record 9 is stamped with the current time, so it is newer than what Get All
            // received.
            File.WriteAllText(table, File.ReadAllText(table).Replace("</records>",
                "<record pk=\"9\" time=\"" + Utils.javaTimeNow() + "\"><fields><field name=\"Jobs.name\" value=\"Hose\"/></fields></record></records>"));

            Assert.True(get(jobs, "Get"));

            Assert.Equal("Hose", jobs.getDataTable("Jobs").getDataRow("9").getCellData("Jobs.name"));
            // Only key 9 is notified: 7 and 8 came with Get All and are not received again.
            Assert.Equal(new[] { "DEV1 Jobs received 9" }, File.ReadAllLines(Path.Combine(dir, "server", "notified.txt")));
        }

        [Fact]
        public void GetAllReplacesTheTableWithTheServersRecords()
        {
            AppData jobs = start("");
            SynchQueue.killThread();
            pump(20, () => true);
            BravinixDataTable table = jobs.getDataTable("Jobs");
            BravinixDataRow stale = table.newRowWithPK("3");
            // The stale row is marked as not new before it is added to the table.
            stale.setNewRecord(false);
            table.addRow(stale);

            SynchGetAll.startThread(null, MapApp.getApp(), screen().getAppInstance());
            pump(100, () => table.getLastSynch() == 0);

            // Two rows are left, 7 and 8 from the server; row 3 was removed.
            Assert.Equal(2, table.getNumRecords());
            Assert.Null(table.getDataRow("3"));
            Assert.Equal("Valve", table.getDataRow("8").getCellData("Jobs.name"));
        }

        [Fact]
        public void SynchActionRunsTheRuleInTheBackgroundQueue()
        {
            AppData jobs = start("");

            // The queued Get brings both server rows, 7 and 8.
            queue(mapActionTypes.Synch, "Get", jobs, 2);
        }

        [Fact]
        public void FindActionGetsTheServersMatchingRecordsOnly()
        {
            AppData jobs = start("");
            screen().getField("Find").setValue("Valve");

            // With "Valve" in Find, only record 8 matches, so one row arrives.
            queue(mapActionTypes.Find, "Get", jobs, 1);
            Assert.NotNull(jobs.getDataTable("Jobs").getDataRow("8"));
        }

        [Fact]
        public void GetAfterAFindGetsTheRecordsTheFindLeftOut()
        {
            AppData jobs = start("");
            screen().getField("Find").setValue("Valve");
            queue(mapActionTypes.Find, "Get", jobs, 1);

            // A plain Get after the find also brings record 7, which the find left out.
            Assert.True(get(jobs, "Get"));

            Assert.NotNull(jobs.getDataTable("Jobs").getDataRow("7"));
        }

        [Fact]
        public void RecordReceivedAgainIsNotSentBackOverTheServersNewerChange()
        {
            AppData jobs = start("");
            SynchQueue.killThread();
            pump(20, () => true);
            string table = Path.Combine(dir, "server", "tables", "Jobs.xml");
            // The first Get stores both records; each round below then changes record 8 on the
            // server and gets it again.
            Assert.True(get(jobs, "Get"));
            foreach (string name in new[] { "Valve 2", "Valve 3" })
            {
                // The pattern accepts any time and any name in record 8, so both rounds can
                // rewrite it: first to "Valve 2", then to "Valve 3", each with the current time.
                File.WriteAllText(table, Regex.Replace(File.ReadAllText(table),
                    "<record pk=\"8\" time=\"\\d+\"><fields><field name=\"Jobs.name\" value=\"[^\"]*\"/>",
                    "<record pk=\"8\" time=\"" + Utils.javaTimeNow() + "\"><fields><field name=\"Jobs.name\" value=\"" + name + "\"/>"));
                Assert.True(get(jobs, "Get"));
            }

            // The client holds the server's last change; its own copy did not go back over it.
            Assert.Equal("Valve 3", jobs.getDataTable("Jobs").getDataRow("8").getCellData("Jobs.name"));
        }

        [Fact]
        public void CardChargeIsDeclinedByTheBillingService()
        {
            start("");
            foreach (string[] value in new[] { new[] { "Amount", "12.50" }, new[] { "AcctNum", "4000" }, new[] { "ExpDate", "1230" },
                new[] { "CardCode", "123" }, new[] { "Address", "1 Road" }, new[] { "ZipCode", "12345" } })
                screen().getField(value[0]).setValue(value[1]);
            mapScript script = new mapScript();
            script.type = mapScriptType.talrovik;
            script.script = "x = CHARGECREDITCARD(\"XCHARGE\", \"<XWebID>1</XWebID>\", \"" + url.Replace("MapDataServer", "x-chargeweb.dll") + "\")\n";

            // The script runs as a menu script on the Main screen, so CHARGECREDITCARD reads and
            // writes that screen's fields.
            new Bravinix.TalroVik.TalroVik(script, "pay").runScriptMenu(new ActionData(null, null, screen().getAppInstance(), screen(), screen()));

            Assert.Equal("DECLINED", screen().getField("ResponseCode").getValue());
            Assert.Equal("Declined", screen().getField("ResponseDescription").getValue());
            Assert.Equal("12.50", screen().getField("RetAmount").getValue());
        }
    }
}
