using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Bravinix.DataRecordModel;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's local storage, logging and About screen, run through the client's own code against the server
    /// stand-in.
    /// </summary>
    [Collection("Client")]
    public class ClientDeviceJobsTests : IDisposable
    {
        private string dir = Path.Combine(Path.GetTempPath(), "clientjobs" + Guid.NewGuid().ToString("N"));
        // AppData holds its application weakly.
        private List<RealAppData> apps = new List<RealAppData>();

        public ClientDeviceJobsTests()
        {
            if (MapApp.getApp() == null)
                new MapApp(null, null, new string[0]);
            Directory.CreateDirectory(dir);
            ApplicationGlobals.tableDataDir = dir + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// An application with one table, Jobs (id, name), synchronised by the rule Upload.
        /// </summary>
        private AppData app()
        {
            mapTableField id = new mapTableField();
            id.name = "id";
            id.pk = true;
            id.pkprefix = "J";
            id.synch = true;
            mapTableField name = new mapTableField();
            name.name = "name";
            name.synch = true;
            mapSynchPolicy upload = new mapSynchPolicy();
            upload.name = "Upload";
            mapTable table = new mapTable();
            table.name = "Jobs";
            table.fields = new mapTableField[] { id, name };
            table.synchPolicies = new mapSynchPolicy[] { upload };
            mapApplication application = new mapApplication();
            application.name = "App";
            application.metadata = new mapMetaData();
            application.metadata.secondarytables = new mapTable[] { table };
            RealAppData real = new RealAppData("App", application);
            real.buildTablesFromXml(application.metadata);
            apps.Add(real);
            return new AppData(real);
        }

        [Fact]
        public void RecordsMadeOfflineAreStillUploadedAfterARestart()
        {
            AppData before = app();
            BravinixDataTable table = before.getDataTable("Jobs");
            foreach (string pk in new[] { "S1", "S2" })
            {
                BravinixDataRow row = table.newRowWithPK(pk);
                row.setNewRecord(false);
                table.addRow(row);
            }
            BravinixDataRow added = table.newRow();
            added.setCellData("Jobs.name", "Valve", false);
            table.addRow(added);
            table.getDataRow("S2").setDeleted(true);
            table.saveDataToFile(before);

            AppData after = app();
            RecordsToSend[] upload = after.getDataTable("Jobs").getDescriptor().getSynchRule("Upload").getRecordsForUpdate(after, false, 100);

            Assert.Equal(2, after.getDataTable("Jobs").getNumRecords());
            maptable sent = (maptable)new XmlSerializer(typeof(maptable)).Deserialize(Assert.Single(upload).xmlData.getXmlStream());
            Assert.True(sent.records.Single(r => r.pk == "J1").newrecord);
            Assert.True(sent.records.Single(r => r.pk == "S2").deleted);
            Assert.False(sent.records.Single(r => r.pk == "S1").newrecord);
        }

        [Fact]
        public void LogsAreUploadedToTheServer()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            MapServer.MapDataServer server = new MapServer.MapDataServer(port, Path.Combine(dir, "server"), null, null);
            server.start();
            try
            {
                // One entry as the upload thread sends each of the kept logs.
                Assert.True(new Log("pump 7 failed", DateTime.Now).send("http://127.0.0.1:" + port + "/MapDataServer"));
                string logs = Path.Combine(dir, "server", "logs.txt");
                Assert.Contains(DeviceInfo.getDeviceId() + " ", File.ReadAllText(logs));
                Assert.Contains("pump 7 failed", File.ReadAllText(logs));
            }
            finally
            {
                server.stop();
            }
        }

        [Fact]
        public void AboutShowsTheErrorLogs()
        {
            Logger.log("fan 3 stopped");
            string text = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                Form about = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is TormenoAbout);
                if (about == null)
                    return;
                timer.Stop();
                about.Menu.MenuItems[0].MenuItems[1].PerformClick();
                text = about.Controls.OfType<TextBox>().Single().Text;
                about.Close();
            };
            timer.Start();
            TormenoAbout.ShowAbout();

            Assert.Contains("fan 3 stopped", text);
        }

        [Fact]
        public void StartScreenRunsItsScriptBlocksAndFollowsAProjectLink()
        {
            // No browser engine here: the page keeps no text and its link is handed to the page's handler as a click would.
            MapApp.project = new Project();
            MethodInfo runScripts = typeof(BrowserScreen).GetMethod("runScripts", BindingFlags.NonPublic | BindingFlags.Static);
            string html = (string)runScripts.Invoke(null, new object[] { "<p><talrovik>PRINT \"A\"; 1 + 2</talrovik>|", "<talrovik>", "</talrovik>", mapScriptType.talrovik });
            html = (string)runScripts.Invoke(null, new object[] { html + "<lua>mapevent.print(\"B\" .. 3)</lua></p>", "<lua>", "</lua>", mapScriptType.lua });
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                BrowserScreen screen = BrowserScreen.getActiveBrowserScreen();
                if (screen == null || !screen.Visible)
                    return;
                timer.Stop();
                typeof(BrowserScreen).GetMethod("webBrowser1_Navigating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen,
                    new object[] { null, new WebBrowserNavigatingEventArgs(new Uri("http://project/?Jobs"), null) });
            };
            timer.Start();

            Assert.Equal("Jobs", BrowserScreen.showDialog(html, null));
            Assert.Equal("<p>A3</talrovik>|B3</lua></p>", html);
        }
    }
}
