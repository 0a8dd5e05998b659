/*
 * Runs the client against a local server whose files live under dir/server, and checks what
 * reaches the records, the tables and the fields. publish writes the project XML, a devices list
 * holding this device's PIN and any extra name and content pairs. start then builds the same
 * project in MapApp and opens its Main screen, so publish must come first. The tests then drive
 * screens through actions, synchronise through DataSync, log in through the password and reload
 * threads, and feed the barcode reader and the GPS from files. Every test shares the static MapApp
 * app and project, plus the dir and url supplied by ClientServerBase.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Bravinix.DataRecordModel;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's jobs against the server stand-in: device and user login, a table synchronised both ways with its
    /// new-records alert, and the device stand-ins (barcode reader, GPS) reaching the screen's fields.
    /// </summary>
    [Collection("Client")]
    public class ClientJobsTests : ClientServerBase
    {
        public ClientJobsTests() : base("clientjobs")
        {
        }

        /// <summary>
        /// Each field takes its title from its id and starts bound to the Settings table; a caller
        /// that binds a Jobs field overrides datatable afterwards.
        /// </summary>
        private static mapField field(string id, mapFieldType type, string datasource)
        {
            mapField f = new mapField();
            f.id = id;
            f.type = type;
            f.title = id;
            f.datatable = "Settings";
            f.datasource = datasource;
            return f;
        }

        /// <summary>
        /// The form and its single tab both take the given id as their name.
        /// </summary>
        private static mapOption form(string id, params object[] fields)
        {
            mapTab tab = new mapTab();
            tab.name = id;
            tab.colors = new mapColorsCType();
            tab.fields = new mapFields();
            tab.fields.Items = fields;
            mapOption form = new mapOption();
            form.id = form.name = id;
            form.colors = new mapColorsCType();
            form.tabs = new mapTabs();
            form.tabs.tab = new mapTab[] { tab };
            return form;
        }

        /// <summary>
        /// Always runs the action with update binding, and passes the screen both as the source and
        /// as the target of the action.
        /// </summary>
        private static void run(mapActionTypes type, string actionstring, BravinixGrid grid, BravinixPanelScreen screen)
        {
            mapAction action = new mapAction();
            action.action = type;
            action.actionstring = actionstring;
            action.databindtype = mapDataBindType.update;
            BravinixTrigger.executeAction(action, new ActionData(grid, null, screen.getAppInstance(), screen, screen), false);
        }

        /// <summary>
        /// Application Jobs: table Jobs (id, name, code) synched by rule Get, which rings and vibrates on new records;
        /// row object Settings; form Main with a location field and the grid of Jobs, whose code column is a barcode.
        /// </summary>
        private mapProject publish(params string[] files)
        {
            // Rule Get rings and vibrates; the synch tests count the new records it reports.
            mapSynchPolicy rule = new mapSynchPolicy();
            rule.name = "Get";
            rule.fg_ring = true;
            rule.fg_vibrate = true;
            mapTable jobs = new mapTable();
            jobs.name = "Jobs";
            // The code column is typed barcode; the scan test filters the grid by it.
            jobs.fields = new mapTableField[] { column("id", mapFieldDefType.text), column("name", mapFieldDefType.text), column("code", mapFieldDefType.barcode) };
            jobs.synchPolicies = new mapSynchPolicy[] { rule };
            mapTable settings = new mapTable();
            settings.name = "Settings";
            settings.fields = new mapTableField[] { column("id", mapFieldDefType.text), column("where", mapFieldDefType.text),
                column("count", mapFieldDefType.integer), column("due", mapFieldDefType.date), column("done", mapFieldDefType.text), column("kind", mapFieldDefType.text) };
            mapField done = field("Done", mapFieldType.check, "Settings.done");
            mapField kind = field("Kind", mapFieldType.list, "Settings.kind");
            // The check field starts as "false" and maps its two states to "Y" and "N"; the save
            // test sets "Y" and expects "Y" in the record.
            done.value = "false";
            done.listvalues = new mapListValue[] { new mapListValue(), new mapListValue() };
            done.listvalues[0].dbname = "Y";
            done.listvalues[1].dbname = "N";
            kind.listvalues = new mapListValue[] { new mapListValue(), new mapListValue() };
            // The database name and the shown text of each list value are the same, so "service"
            // is stored as it is shown.
            kind.listvalues[0].dbname = kind.listvalues[0].text = "repair";
            kind.listvalues[1].dbname = kind.listvalues[1].text = "service";
            mapGrid grid = new mapGrid();
            grid.id = "G1";
            grid.table = "Jobs";
            grid.columns = new mapColumn[] { new mapColumn(), new mapColumn() };
            grid.columns[0].field = "Jobs.name";
            grid.columns[1].field = "Jobs.code";
            mapField editName = field("EditName", mapFieldType.textbox, "Jobs.name");
            editName.datatable = "Jobs";
            // Edit is the grid's sub-form; its one field edits Jobs.name of the grid's current
            // row.
            grid.forms = new mapOption[] { form("Edit", editName) };
            mapApplication app = new mapApplication();
            app.name = "Jobs";
            app.metadata = new mapMetaData();
            app.metadata.secondarytables = new mapTable[] { jobs };
            app.metadata.rowobjects = new mapTable[] { settings };
            app.forms = new mapOption[] { form("Main", field("Where", mapFieldType.gpslocation, "Settings.where"), field("Count", mapFieldType.integer, "Settings.count"),
                field("Due", mapFieldType.date, "Settings.due"), done, kind, grid) };
            // Makes startApp open Main, which the tests then fetch as the active screen.
            app.initialscreen = "Form: Main";
            mapProject p = new mapProject();
            p.name = "P";
            p.applications = new mapApplications();
            p.applications.application = new mapApplication[] { app };
            MemoryStream ms = new MemoryStream();
            XmlUtils.writeXML<mapProject>(p, ms);
            // The server serves the project from this file.
            File.WriteAllBytes(Path.Combine(dir, "server", "project.xml"), ms.ToArray());
            // Lists this client's PIN as a known device; a sync from any other PIN is refused, as
            // the unknown-device test shows.
            File.WriteAllText(Path.Combine(dir, "server", "devices.txt"), MapApp.project.getPIN() + "\n");
            // The arguments come in pairs: publish("users.txt", "ann secret\n") writes one file,
            // and an odd count throws when files[i + 1] is read.
            for (int i = 0; i < files.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, "server", files[i]), files[i + 1]);
            return p;
        }

        /// <summary>
        /// Starts the application on its Main screen, its data counted as loaded.
        /// </summary>
        private AppData start(mapProject p)
        {
            // Builds the client's own copy of the project published to the server.
            MapApp.project.buildProject(p, true);
            AppData jobs = MapApp.project.getAppData("Jobs");
            jobs.setInitialized(true);
            MapApp.getApp().startApp(jobs, null, null, false, false);
            return jobs;
        }

        [Fact]
        public void ScreenHasItsHeaderFooterAndTheMenuItemsItsRulesShow()
        {
            mapProject p = publish();
            mapOption main = p.applications.application[0].forms[0];
            main.tabs.header = new mapHeader();
            main.tabs.footer = new mapHeader();
            mapMenuItem always = new mapMenuItem();
            always.label = "Always";
            mapMenuItem onRow = new mapMenuItem();
            onRow.label = "On a row";
            onRow.selectionrequired = true;
            AppData jobs = start(p);
            BravinixPanelScreen screen = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            System.Windows.Forms.ContextMenu menu = new System.Windows.Forms.ContextMenu();

            // No row is passed, so the item that needs a selection is left out and only "Always"
            // is added, as the last assert checks.
            screen.getFieldMenu(menu, new MenuList(new mapMenuItem[] { onRow, always }), null, false);

            Assert.NotNull(screen.getHeaderManager());
            Assert.NotNull(screen.getFooterManager());
            Assert.Equal("Always", ((System.Windows.Forms.MenuItem)Assert.Single(menu.MenuItems)).Text);
        }

        [Fact]
        public void FieldValuesLandInTheRecordOnSave()
        {
            AppData jobs = start(publish());
            BravinixDataTable table = jobs.getDataTable("Settings");
            BravinixDataRow settings = table.newRowWithPK("1");
            table.addRowWithPk(settings, "1");
            BravinixPanelScreen screen = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            // Binds the screen to the new row before any values are set.
            screen.fieldlist_dataBind_OnPanelShow(mapDataBindType.update, false);

            screen.getField("Count").setValue("42");
            // The date field takes a number as text; the record's value is compared after
            // Convert.ToInt64, so a string or a number passes.
            screen.getField("Due").setValue("1583280000000");
            screen.getField("Done").setValue("Y");
            screen.getField("Kind").setValue("service");
            // The save must succeed before the record holds the values checked below.
            Assert.True(screen.saveRecord());

            Assert.Equal("42", settings.getCellData("Settings.count"));
            Assert.Equal(1583280000000L, Convert.ToInt64(settings.getCellData("Settings.due")));
            Assert.Equal("Y", settings.getCellData("Settings.done"));
            Assert.Equal("service", settings.getCellData("Settings.kind"));
        }

        [Fact]
        public void SubFormStepsThroughTheRowsAndDiscardClosesItUnsaved()
        {
            AppData jobs = start(publish());
            BravinixDataTable table = jobs.getDataTable("Jobs");
            foreach (string n in new[] { "a", "b" })
            {
                // Rows without a key; a sort by name puts "a" first.
                BravinixDataRow row = table.newRow();
                row.setCellData("Jobs.name", n, false);
                table.addRow(row);
            }
            BravinixPanelScreen main = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            BravinixGrid grid = (BravinixGrid)main.getField("G1");
            // The sort fixes the order a, b; the asserts below show that the current row starts at
            // "a".
            grid.setSort("Jobs.name");
            grid.doScroll(0, 1);
            run(mapActionTypes.ShowScreen, "Form: Edit", grid, main);
            BravinixPanelScreen edit = (BravinixPanelScreen)main.getAppInstance().getFormByName("Edit");
            ScreenFieldInterface name = edit.getFieldList().getField("EditName");

            run(mapActionTypes.Next, null, grid, edit);
            Assert.Equal("b", name.getValue());
            run(mapActionTypes.Previous, null, grid, edit);
            Assert.Equal("a", name.getValue());
            name.setValue("changed");
            // Discard drops the unsaved "changed": the row keeps "a" and Main becomes the active
            // screen again.
            run(mapActionTypes.Discard, null, grid, edit);
            Assert.Equal("a", grid.getDataRow().getCellData("Jobs.name"));
            Assert.Same(main, MapApp.getApp().getActiveScreenInterface());
        }

        [Fact]
        public void RecordSavedOnAFormOutlivesARestartAndIsUploadedAtTheNextSync()
        {
            mapProject p = publish();
            BravinixDataTable table = start(p).getDataTable("Jobs");
            // S1 and S2 are marked as not new, so they count as already sent; S2 is then marked
            // deleted, so only the deletion and the new record should be uploaded.
            foreach (string pk in new[] { "S1", "S2" })
            {
                BravinixDataRow row = table.newRowWithPK(pk);
                row.setNewRecord(false);
                table.addRow(row);
            }
            table.getDataRow("S2").setDeleted(true);
            BravinixPanelScreen main = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            BravinixGrid grid = (BravinixGrid)main.getField("G1");
            mapAction add = new mapAction();
            add.action = mapActionTypes.ShowScreen;
            add.actionstring = "Form: Edit";
            // New binding opens Edit on a fresh row rather than on the grid's current one.
            add.databindtype = mapDataBindType.@new;
            BravinixTrigger.executeAction(add, new ActionData(grid, null, main.getAppInstance(), main, main), false);
            BravinixPanelScreen edit = (BravinixPanelScreen)main.getAppInstance().getFormByName("Edit");
            edit.getFieldList().getField("EditName").setValue("Valve");
            run(mapActionTypes.Save, null, grid, edit);

            // The client started again on its project; the save reaches the table file in the background.
            AppData after = null;
            // Rebuilds the project up to 50 times, 100 ms apart, until the table files give back
            // at least 2 Jobs records.
            for (int i = 0; i < 50 && (after == null || after.getDataTable("Jobs").getNumRecords() < 2); i++)
            {
                Thread.Sleep(100);
                MapApp.project.buildProject(p, false);
                after = MapApp.project.getAppData("Jobs");
            }
            // One batch is expected; its XML is read back as the table that would be sent.
            RecordsToSend[] upload = after.getDataTable("Jobs").getDescriptor().getSynchRule("Get").getRecordsForUpdate(after, true, 100);
            maptable sent = (maptable)new XmlSerializer(typeof(maptable)).Deserialize(Assert.Single(upload).xmlData.getXmlStream());
            // The new record goes up under the key the client gave it.
            Assert.Equal(edit.getDataRow().getPKValue(), sent.records.Single(r => r.newrecord).pk);
            Assert.True(sent.records.Single(r => r.pk == "S2").deleted);
            // S1 was neither new nor changed, so it stays out of the upload.
            Assert.DoesNotContain(sent.records, r => r.pk == "S1");
        }

        [Fact]
        public void UnknownDeviceIsRefusedWithTheServersReason()
        {
            publish();
            UserUnauthorizedException e = Assert.Throws<UserUnauthorizedException>(
                () => new DataSync(null, null, false).sendDataWithLogin(url + "/ProjectXml", null, "PIN=stranger"));

            Assert.True(e.isUnknownPIN());
        }

        [Fact]
        public void LoginKeepsTheCredentialsTheServerAcceptsOnly()
        {
            publish("users.txt", "ann secret\n");
            PasswordPopupScreen screen = new PasswordPopupScreen(true, "Login");

            // run() is called directly, so each login finishes before the assert that follows it.
            new UpdatePasswordThread(screen, "ann", "wrong").run();
            // A refused password leaves no user name stored.
            Assert.Null(MapApp.project.getUserName());
            new UpdatePasswordThread(screen, "ann", "secret").run();
            Assert.Equal("ann", MapApp.project.getUserName());
            // The client keeps the encryptPw form of the password, not the plain text.
            Assert.Equal(MapApp.project.encryptPw("secret"), MapApp.project.getPassword());

            // A reload logs in with them and keeps them.
            new ReloadThread(MapApp.getApp()).run();
            Assert.Equal("ann", MapApp.project.getUserName());
            Assert.Equal(MapApp.project.encryptPw("secret"), MapApp.project.getPassword());
        }

        [Fact]
        public void SynchUploadsANewRecordGetsItBackKeyedByTheServerAndAlerts()
        {
            AppData jobs = start(publish());
            BravinixDataTable table = jobs.getDataTable("Jobs");
            BravinixDataRow row = table.newRow();
            row.setCellData("Jobs.name", "Pump", false);
            table.addRow(row);
            DataSync sync = new DataSync(jobs, null, false);

            // Uploads the new "Pump" row and takes back the server's copy of the table.
            Assert.True(sync.processMainTable(jobs, table, table.getDescriptor().getSynchRule("Get"), new List<BravinixDataTable>(), new List<BravinixDataRow>()));
            sync.synchCompleted();

            Assert.Equal(1, table.getNumRecords());
            // The row now sits under key "1", the key the server gave it.
            Assert.Equal("Pump", table.getDataRow("1").getCellData("Jobs.name"));
            Assert.Contains("Pump", File.ReadAllText(Path.Combine(dir, "server", "tables", "Jobs.xml")));
            // The server's copy counts as one new record for the alert.
            Assert.Equal(1, jobs.getNewRecords());
        }

        [Fact]
        public void DownloadReportedTwiceAlertsAndTheClientGoesOn()
        {
            // The server's Jobs table already holds record 5, "Tank", for the client to download.
            AppData jobs = start(publish("tables/Jobs.xml", "<table name=\"Jobs\"><records><record pk=\"5\" time=\"1\"><fields>" +
                "<field name=\"Jobs.name\" value=\"Tank\"/></fields></record></records></table>"));
            BravinixDataTable table = jobs.getDataTable("Jobs");
            DataSync sync = new DataSync(jobs, null, false);
            Assert.True(sync.processMainTable(jobs, table, table.getDescriptor().getSynchRule("Get"), new List<BravinixDataTable>(), new List<BravinixDataRow>()));

            // The synch queue reports a download when its rule ends and again when the queue runs empty.
            sync.synchCompleted();
            sync.synchCompleted();
            // Pumps messages for about 5 seconds, so the alerts of both reports run before the
            // check.
            for (int i = 0; i < 50; i++)
            {
                Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }

            Assert.Equal("Tank", table.getDataRow("5").getCellData("Jobs.name"));
        }

        [Fact]
        public void ScanFromTheBarcodeReaderFiltersTheGrid()
        {
            AppData jobs = start(publish());
            BravinixDataTable table = jobs.getDataTable("Jobs");
            foreach (string code in new[] { "111", "222" })
            {
                BravinixDataRow row = table.newRow();
                row.setCellData("Jobs.code", code, false);
                table.addRow(row);
            }
            // The reader picks up the scan "222" from this file.
            File.WriteAllText(MAPClient.MotorolaBarcodeReader.ScanFile, "222\n");
            BravinixPanelScreen screen = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            BravinixGrid grid = (BravinixGrid)screen.getField("G1");
            // The reader hands its scans to the UI thread, as the device's does: none while that thread sleeps.
            Thread.Sleep(1000);
            // After a one-second sleep without pumping, no scan has reached the grid yet.
            Assert.Null(grid.getFilterBy());
            // Pumps up to 50 times, 100 ms apart, until the grid has a filter.
            for (int i = 0; i < 50 && grid.getFilterBy() == null; i++)
            {
                Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }

            Assert.Equal("Jobs.code", grid.getFilterBy());
        }

        [Fact]
        public void GpsPositionFillsTheLocationField()
        {
            // The position is written before start, so the receiver can read it once the app is
            // running.
            File.WriteAllText(GPSDLL.Gps.PositionFile, "51.5,-0.125\n");
            AppData jobs = start(publish());
            BravinixPanelScreen screen = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            TextBoxField where = (TextBoxField)screen.getField("Where");

            // Until the receiver has a fix the field asks to wait; tapped again, it takes the fix.
            for (int i = 0; i < 50 && String.IsNullOrEmpty(where.getText()); i++)
            {
                where.gpsAcquireLocation();
                Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }
            // Stops the GPS thread so that it does not keep running into the next test.
            GpsThread.stopGPS();

            Assert.StartsWith("51.5", where.getText());
        }

        [Fact]
        public void GpsPositionKeepsItsDecimalPointsOnADeviceThatWritesDecimalCommas()
        {
            CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;
            // Sets the default thread culture to German, which writes decimals with commas; the
            // finally block restores the earlier culture even if the run fails.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                GpsPositionFillsTheLocationField();
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }
            TextBoxField where = (TextBoxField)((BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface()).getField("Where");
            // The text keeps points and six decimals: 51.5 becomes "51.500000" and -0.125 becomes
            // "-0.125000".
            Assert.Equal("51.500000,-0.125000", where.getText());
            // The text parses back to the same two numbers.
            Assert.Equal(new double[] { 51.5, -0.125 }, GpsThread.parseLocationStringDouble(where.getText()));
        }
    }
}
