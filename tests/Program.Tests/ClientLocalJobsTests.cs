/*
 * Drives the client's local features: each test builds a small mapApplication in code and either
 * publishes and starts it, or builds its data directly without starting. It then works the
 * resulting screens, fields and tables as a user or a sync would. table makes text columns after a
 * leading id, form wraps fields in a one-tab screen, and publish writes project.xml and
 * devices.txt under the server folder. start builds the project from that same object, marks its
 * data loaded and starts the app. Dialogs that block are worked by WinForms timers polling the
 * open forms while the blocking call waits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Microsoft.WindowsMobile.PocketOutlook;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's local jobs: an oversized table kept in SQLite, scripts from menus and screens, the tile layout,
    /// choice and note fields, close / logout / exit, and the phone, contacts and calendar stand-ins.
    /// </summary>
    [Collection("Client")]
    public class ClientLocalJobsTests : ClientServerBase
    {
        // AppData holds its application weakly.
        private List<RealAppData> apps = new List<RealAppData>();

        public ClientLocalJobsTests() : base("clientlocal")
        {
        }

        /// <summary>
        /// Every field is text and the first is always id, so table("Settings", "note") has two
        /// fields, id and note. Callers change a field's type or name afterwards where a test needs
        /// it, as the blob and UID tables do.
        /// </summary>
        private static mapTable table(string name, params string[] columns)
        {
            mapTable t = new mapTable();
            t.name = name;
            t.fields = new mapTableField[columns.Length + 1];
            t.fields[0] = column("id", mapFieldDefType.text);
            for (int i = 0; i < columns.Length; i++)
                t.fields[i + 1] = column(columns[i], mapFieldDefType.text);
            return t;
        }

        /// <summary>
        /// Publishes a project of the one application to the server stand-in, this device allowed in.
        /// </summary>
        private mapProject publish(mapApplication application)
        {
            mapProject p = new mapProject();
            p.name = "P";
            p.applications = new mapApplications();
            p.applications.application = new mapApplication[] { application };
            MemoryStream ms = new MemoryStream();
            XmlUtils.writeXML<mapProject>(p, ms);
            // The tables folder is created here because tests write table files such as Parts.xml
            // into it before syncing.
            Directory.CreateDirectory(Path.Combine(dir, "server", "tables"));
            File.WriteAllBytes(Path.Combine(dir, "server", "project.xml"), ms.ToArray());
            // devices.txt lists the allowed devices; one line with this client's PIN lets it in.
            File.WriteAllText(Path.Combine(dir, "server", "devices.txt"), MapApp.project.getPIN() + "\n");
            return p;
        }

        /// <summary>
        /// The form id, its name and its one tab's name are all the given id. The fields may be any
        /// items a tab holds, such as mapField or mapGrid.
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
        /// Publishes the application and starts it on its first form, its data counted as loaded.
        /// </summary>
        private AppData start(mapApplication application)
        {
            // The project is built from the object publish returns, not read back from the server.
            // setInitialized is called before startApp, so the app counts as loaded when startApp
            // shows its first form, the one tests read through getActiveScreenInterface.
            MapApp.project.buildProject(publish(application), true);
            AppData appData = MapApp.project.getAppData(application.name);
            appData.setInitialized(true);
            MapApp.getApp().startApp(appData, null, null, false, false);
            return appData;
        }

        /// <summary>
        /// Builds an application's data straight from its metadata, without publishing or starting
        /// it. Each RealAppData is kept in apps for the test's lifetime, because the returned
        /// AppData wrapper does not keep it alive.
        /// </summary>
        private AppData app(mapApplication application)
        {
            RealAppData real = new RealAppData(application.name, application);
            real.buildTablesFromXml(application.metadata);
            apps.Add(real);
            return new AppData(real);
        }

        [Fact]
        public void OversizedTableKeepsTheRowsItDownloadsInSqliteOverARestart()
        {
            mapTable parts = table("Parts", "name");
            // splittable makes Parts an oversized table, as isOverSizedTable checks below; the Get
            // policy gives the sync a rule to run.
            parts.splittable = true;
            parts.synchPolicies = new mapSynchPolicy[] { new mapSynchPolicy() };
            parts.synchPolicies[0].name = "Get";
            mapApplication application = new mapApplication();
            // A new name on each run, so rows SQLite kept from an earlier run can't satisfy the
            // asserts.
            application.name = "Stock " + Guid.NewGuid().ToString("N");
            application.metadata = new mapMetaData();
            application.metadata.secondarytables = new mapTable[] { parts };
            application.forms = new mapOption[] { form("Main") };
            AppData before = start(application);
            // Two records, P1 named Bolt and P2 named Nut, are served as the Parts table when the
            // sync fetches it.
            File.WriteAllText(Path.Combine(dir, "server", "tables", "Parts.xml"), "<table name=\"Parts\"><records>"
                + "<record pk=\"P1\" time=\"5\"><fields><field name=\"Parts.id\" value=\"P1\"/><field name=\"Parts.name\" value=\"Bolt\"/></fields></record>"
                + "<record pk=\"P2\" time=\"6\"><fields><field name=\"Parts.id\" value=\"P2\"/><field name=\"Parts.name\" value=\"Nut\"/></fields></record>"
                + "</records></table>");
            BravinixDataTable stock = before.getDataTable("Parts");
            DataSync sync = new DataSync(before, null, true);

            Assert.True(stock.isOverSizedTable());
            // The sync runs the Get rule with empty lists for the other tables and rows, and must
            // report success.
            Assert.True(sync.processMainTable(before, stock, stock.getDescriptor().getSynchRule("Get"), new List<BravinixDataTable>(), new List<BravinixDataRow>()));
            // An oversized table keeps what it downloads out of a table file, so none exists after
            // the sync.
            Assert.False(File.Exists(stock.TableFilePath));

            // A second RealAppData, built fresh as after a restart, must read both rows back from
            // SQLite.
            BravinixDataTable after = app(application).getDataTable("Parts");
            Assert.Equal("Nut", after.getDataRow("P2").getCellData("Parts.name"));
            Assert.Equal("Bolt", after.getDataRow("P1").getCellData("Parts.name"));
        }

        private static mapAction script(mapScriptType type, string text)
        {
            mapAction action = new mapAction();
            action.action = mapActionTypes.Script;
            action.script = new mapScript();
            action.script.type = type;
            action.script.script = text;
            return action;
        }

        /// <summary>
        /// Starts an application whose Main screen runs one script when it loads, and runs the other from its menu
        /// item Run; gives the Note field's value after each.
        /// </summary>
        private object[] runScripts(mapScriptType type, string onload, string menu)
        {
            mapField note = new mapField();
            note.id = note.title = "Note";
            note.type = mapFieldType.textbox;
            note.datatable = "Settings";
            note.datasource = "Settings.note";
            mapApplication application = new mapApplication();
            application.name = "Scripts";
            application.metadata = new mapMetaData();
            application.metadata.rowobjects = new mapTable[] { table("Settings", "note") };
            application.forms = new mapOption[] { form("Main", note) };
            // The load script is set on the form's tabs so it runs as the screen loads; the menu
            // script is held only by the Run item.
            application.forms[0].tabs.onloadactions = new mapAction[] { script(type, onload) };
            mapMenuItem run = new mapMenuItem();
            run.label = "Run";
            run.menuactions = new mapAction[] { script(type, menu) };
            start(application);
            BravinixPanelScreen screen = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            // The field list is bound in update mode before Note is first read.
            screen.fieldlist_dataBind_OnPanelShow(mapDataBindType.update, false);
            object loaded = screen.getField("Note").getValue();
            ContextMenu contextMenu = new ContextMenu();
            // getFieldMenu fills the context menu from the MenuList. Assert.Single checks that Run
            // became exactly one item, and PerformClick runs its script as a tap would.
            screen.getFieldMenu(contextMenu, new MenuList(new mapMenuItem[] { run }), null, false);
            ((MenuItem)Assert.Single(contextMenu.MenuItems)).PerformClick();
            // Gives Note's value after the load and after the menu script, for example "loaded 3"
            // then "menu loaded 3".
            return new object[] { loaded, screen.getField("Note").getValue() };
        }

        [Fact]
        public void TalroVikScriptsRunOnScreenLoadAndFromAMenuItem()
        {
            // The load script computes 1 + 2 into "loaded 3"; the menu script reads that value
            // back and puts "menu " before it.
            Assert.Equal(new object[] { "loaded 3", "menu loaded 3" }, runScripts(mapScriptType.talrovik,
                "SETFIELDVALUE(\"Note\", \"loaded \" & (1 + 2))", "SETFIELDVALUE(\"Note\", \"menu \" & GETFIELDVALUE(\"Note\"))"));
        }

        [Fact]
        public void LuaScriptsRunOnScreenLoadAndFromAMenuItem()
        {
            // Same expected pair as the talrovik test, set and read through
            // mapevent.screen.fields.Note.value.
            Assert.Equal(new object[] { "loaded 3", "menu loaded 3" }, runScripts(mapScriptType.lua,
                "mapevent.screen.fields.Note.value = 'loaded ' .. (1 + 2)", "local f = mapevent.screen.fields.Note\nf.value = 'menu ' .. f.value"));
        }

        [Fact]
        public void TileGridMovesAcrossByRecordAndDownByARowOfTiles()
        {
            // A horizontal tile grid two tiles wide, showing one 60-wide column of Items.name.
            mapGrid grid = new mapGrid();
            grid.id = "G1";
            grid.table = "Items";
            grid.layout = mapGridLayout.horiz;
            grid.horizspan = "2";
            grid.columns = new mapColumn[] { new mapColumn() };
            grid.columns[0].field = "Items.name";
            grid.columns[0].width = "60";
            mapApplication application = new mapApplication();
            application.name = "Tiles";
            application.metadata = new mapMetaData();
            application.metadata.secondarytables = new mapTable[] { table("Items", "name") };
            application.forms = new mapOption[] { form("Main", grid) };
            BravinixDataTable items = start(application).getDataTable("Items");
            // Added in reverse order, so only setSort puts them in a to e order.
            foreach (string name in new[] { "e", "d", "c", "b", "a" })
            {
                BravinixDataRow row = items.newRow();
                row.setCellData("Items.name", name, false);
                items.addRow(row);
            }
            BravinixGrid tiles = (BravinixGrid)((BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface()).getField("G1");
            tiles.setSort("Items.name");
            string visited = "";
            // Each pair is an across step and a down step. The expected "acdec" means: across 1
            // gives a, down a row of two gives c, across gives d, down stops on the last record e,
            // and up two gives c.
            foreach (int[] move in new[] { new[] { 1, 0 }, new[] { 0, 1 }, new[] { 1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } })
            {
                Assert.True(tiles.doScroll(move[0], move[1]));
                visited += tiles.getDataRow().getCellData("Items.name");
            }

            Assert.Equal("acdec", visited);
            // The tile layout is expected to hide the grid's column header.
            Assert.False(tiles.getHeader().Visible);
        }

        /// <summary>
        /// Runs an action as a screen trigger would, against the screen's app instance and field
        /// list, with update as its data bind type.
        /// </summary>
        private static void run(mapActionTypes type, string actionstring, ScreenInterface screen)
        {
            mapAction action = new mapAction();
            action.action = type;
            action.actionstring = actionstring;
            action.databindtype = mapDataBindType.update;
            BravinixTrigger.executeAction(action, new ActionData(null, null, screen.getAppInstance(), screen.getFieldList(), screen), false);
        }

        [Fact]
        public void CloseGoesBackAScreenAndLogoutForgetsTheUserAndReturnsToTheStartScreen()
        {
            mapApplication application = new mapApplication();
            application.name = "Jobs";
            application.metadata = new mapMetaData();
            application.forms = new mapOption[] { form("Main"), form("Detail") };
            start(application);
            // A stored password lets the test check that Logout clears it.
            MapApp.project.setPassword(MapApp.project.encryptPw("secret"));
            ScreenInterface main = MapApp.getApp().getActiveScreenInterface();
            run(mapActionTypes.ShowScreen, "Toplevel: Detail", main);
            ScreenInterface detail = MapApp.getApp().getActiveScreenInterface();
            Assert.NotSame(main, detail);

            // Close must hide Detail and make Main, the screen beneath it, active again.
            run(mapActionTypes.Close, null, detail);
            Assert.Same(main, MapApp.getApp().getActiveScreenInterface());
            Assert.False(((Form)detail).Visible);

            bool startScreenShown = false;
            // Logout waits on the start screen, so a timer that presses its Start button is armed
            // first; Start must bring the application back up on Main.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                Form setup = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is SetupScreen && f.Visible);
                if (setup == null)
                    return;
                timer.Stop();
                startScreenShown = true;
                setup.Controls.Find("btnStart", true).OfType<Button>().Single().PerformClick();
            };
            timer.Start();
            // Detail is shown again so Logout runs from a screen above Main.
            run(mapActionTypes.ShowScreen, "Toplevel: Detail", main);
            run(mapActionTypes.Logout, null, detail);

            Assert.True(startScreenShown);
            Assert.Null(MapApp.project.getPassword());
            Assert.Equal("Main", ((BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface()).getMapOption().id);
            Assert.False(((Form)detail).Visible);
        }

        /// <summary>
        /// Makes a table read from the device rather than downloaded. Its key field is named UID,
        /// its location picks the device store such as Contacts or Calendar, and a Read policy
        /// gives readFromDevice a rule.
        /// </summary>
        private static mapTable deviceTable(string name, mapTableLocation location, params string[] columns)
        {
            mapTable t = table(name, columns);
            t.fields[0].name = "UID";
            t.tablelocation = location;
            t.synchPolicies = new mapSynchPolicy[] { new mapSynchPolicy() };
            t.synchPolicies[0].name = "Read";
            return t;
        }

        /// <summary>
        /// The sync object comes from the table itself, passing the app data, and runs its Read
        /// rule; the table is returned filled.
        /// </summary>
        private static BravinixDataTable readFromDevice(AppData appData, string name)
        {
            BravinixDataTable t = appData.getDataTable(name);
            Assert.True(t.getDataSynchObject(appData, null, true).processMainTable(appData, t, t.getDescriptor().getSynchRule("Read"),
                new List<BravinixDataTable>(), new List<BravinixDataRow>()));
            return t;
        }

        [Fact]
        public void DeviceContactsAndCalendarAreReadAsTablesAndNewRowsGoToTheDevice()
        {
            // The contact and appointment are added through an OutlookSession before the tables
            // are read; their rows are keyed by each item's ItemId as text.
            OutlookSession device = new OutlookSession();
            Contact ann = new Contact();
            ann.FirstName = "Ann";
            ann.LastName = "Smith";
            device.Contacts.Items.Add(ann);
            Appointment visit = new Appointment();
            visit.Subject = "Visit";
            visit.Start = new DateTime(2020, 3, 4, 9, 0, 0);
            device.Appointments.Items.Add(visit);
            mapApplication application = new mapApplication();
            application.name = "Device";
            application.metadata = new mapMetaData();
            application.metadata.secondarytables = new mapTable[] { deviceTable("People", mapTableLocation.Contacts, "FirstName", "LastName", "FullName"),
                deviceTable("Diary", mapTableLocation.Calendar, "Summary", "StartTime") };
            AppData appData = app(application);

            BravinixDataTable people = readFromDevice(appData, "People");
            BravinixDataTable diary = readFromDevice(appData, "Diary");
            // FullName is expected as last name, comma, first name.
            Assert.Equal("Smith,Ann", people.getDataRow(ann.ItemId.ToString()).getCellData("People.FullName"));
            Assert.Equal("Visit", diary.getDataRow(visit.ItemId.ToString()).getCellData("Diary.Summary"));
            // StartTime holds the appointment start converted from .NET ticks by
            // Utils.DateTimeTicksTojavaTicks, as a number string.
            Assert.Equal(Utils.DateTimeTicksTojavaTicks(visit.Start.Ticks).ToString(), diary.getDataRow(visit.ItemId.ToString()).getCellData("Diary.StartTime"));

            BravinixDataRow bob = people.newRow();
            bob.setCellData("People.FirstName", "Bob", false);
            // As a screen's save adds its new row.
            people.addRowWithPk(bob, bob.getPKValue());
            // The new contact is expected last in the session's contacts, and the table must then
            // key the very same row by that contact's ItemId.
            Contact stored = device.Contacts.Items[device.Contacts.Items.Count - 1];
            Assert.Equal("Bob", stored.FirstName);
            Assert.Same(bob, people.getDataRow(stored.ItemId.ToString()));
        }

        [Fact]
        public void PhoneFieldDialsItsNumberThroughThePhoneLibrary()
        {
            mapField phone = new mapField();
            phone.id = phone.title = "Phone";
            phone.type = mapFieldType.phone;
            mapApplication application = new mapApplication();
            application.name = "Calls";
            application.metadata = new mapMetaData();
            application.forms = new mapOption[] { form("Main", phone) };
            start(application);
            // setValue fills the phone field; getPhoneClickMenu is private, so the menu a tap
            // would open is built by reflection.
            TextBoxField field = (TextBoxField)MapApp.getApp().getActiveScreenInterface().getFieldList().getField("Phone");
            field.setValue("+44 20 7946 0000");
            // The dialled number is expected in phone-calls.txt beside the test binaries; the file
            // is deleted first so it holds only this call.
            string calls = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "phone-calls.txt");
            File.Delete(calls);
            ContextMenu menu = new ContextMenu();
            typeof(TextBoxField).GetMethod("getPhoneClickMenu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field, new object[] { menu });

            MenuItem dial = Assert.Single(menu.MenuItems.Cast<MenuItem>());
            Assert.Equal("Dial this number", dial.Text);
            dial.PerformClick();
            Assert.Equal("+44 20 7946 0000\n", File.ReadAllText(calls));
        }

        /// <summary>
        /// Makes a field bound to a Settings column: settingsField("Note", mapFieldType.notefield,
        /// "note") reads and writes Settings.note.
        /// </summary>
        private static mapField settingsField(string id, mapFieldType type, string column)
        {
            mapField f = new mapField();
            f.id = f.title = id;
            f.type = type;
            f.datatable = "Settings";
            f.datasource = "Settings." + column;
            return f;
        }

        /// <summary>
        /// A list field whose choices come from Customers: the chosen customer's id goes into the
        /// Settings column while its name is shown. listtype picks the plain list or the search
        /// list.
        /// </summary>
        private static mapField lookup(string id, string column, mapListTypes listtype)
        {
            mapField f = settingsField(id, mapFieldType.list, column);
            f.listtype = listtype;
            f.constrainttype = mapConstraintTypes.basechoice;
            f.lookuptable = "Customers";
            f.lookupdatasource = "Customers.id";
            f.lookupdisplayfield = "Customers.name";
            return f;
        }

        [Fact]
        public void LookupSearchAndNoteFieldsPutWhatIsChosenOrTypedInTheRecord()
        {
            mapApplication application = new mapApplication();
            application.name = "Fields";
            application.metadata = new mapMetaData();
            application.metadata.secondarytables = new mapTable[] { table("Customers", "name") };
            application.metadata.rowobjects = new mapTable[] { table("Settings", "customer", "contact", "note") };
            application.forms = new mapOption[] { form("Main", lookup("Customer", "customer", mapListTypes.list),
                lookup("Contact", "contact", mapListTypes.search), settingsField("Note", mapFieldType.notefield, "note")) };
            AppData appData = start(application);
            BravinixDataTable customers = appData.getDataTable("Customers");
            // Three customers keyed C1 to C3; Bea and Bob both contain b, so the search can be
            // seen narrowing.
            foreach (string[] c in new[] { new[] { "C1", "Ann" }, new[] { "C2", "Bob" }, new[] { "C3", "Bea" } })
            {
                BravinixDataRow row = customers.newRowWithPK(c[0]);
                row.setCellData("Customers.name", c[1], false);
                customers.addRowWithPk(row, c[0]);
            }
            BravinixPanelScreen screen = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            screen.fieldlist_dataBind_OnPanelShow(mapDataBindType.update, false);

            ComboBox customer = ((Control)screen.getField("Customer")).Controls.OfType<ComboBox>().Single();
            // Bob is selected by its shown text; his key C2 is what must be saved.
            customer.SelectedIndex = customer.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf("Bob");
            // The search field opens its list full screen; typing narrows it, tapping a name picks it.
            SimpleObjectChoiceField contact = ((Control)screen.getField("Contact")).Controls.OfType<SimpleObjectChoiceField>().Single();
            contact.doClick();
            ObjChoiceForm list = Application.OpenForms.OfType<ObjChoiceForm>().Single(f => f.Visible);
            // Typing b must leave Bea and Bob; the names are sorted before comparing, as the
            // list's own order isn't checked.
            list.textBox1.Text = "b";
            Assert.Equal(new[] { "Bea", "Bob" }, list.listView1.Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(t => t));
            list.listView1.Items.Cast<ListViewItem>().Single(item => item.Text == "Bea").Selected = true;
            // Selecting an item must close the search list at once.
            Assert.False(list.Visible);
            ((Control)screen.getField("Note")).Controls.OfType<TextBox>().Single().Text = "gate code 42\r\nring twice";
            Assert.True(screen.saveRecord());

            // The Settings row object has one row, read at index 0.
            BravinixDataRow settings = appData.getDataTable("Settings").getDataRow(0);
            Assert.Equal("C2", settings.getCellData("Settings.customer"));
            Assert.Equal("C3", settings.getCellData("Settings.contact"));
            // A note keeps its line breaks as character references.
            Assert.Equal("gate code 42&#13;&#10;ring twice", settings.getCellData("Settings.note"));
        }

        [Fact]
        public void VoiceNoteRecordedInItsPlayerLandsInTheRecord()
        {
            mapTable settings = table("Settings", "voice");
            settings.fields[1].type = mapFieldDefType.blob;
            mapApplication application = new mapApplication();
            application.name = "Voice";
            application.metadata = new mapMetaData();
            application.metadata.rowobjects = new mapTable[] { settings };
            application.forms = new mapOption[] { form("Main", settingsField("Voice", mapFieldType.audio, "voice")) };
            AppData appData = start(application);
            BravinixPanelScreen screen = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            screen.fieldlist_dataBind_OnPanelShow(mapDataBindType.update, false);
            // The player records into "Program Files/Tempfile" under the current folder (the device's \Program Files).
            Directory.CreateDirectory("Program Files");
            // Counts ticks once the player is open; each tick runs one step. Record at step 0 and
            // Pause at step 5 are five 200 ms ticks apart, the second of recording.
            int ticks = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                PlayerRecorder player = Application.OpenForms.OfType<PlayerRecorder>().FirstOrDefault(f => f.Visible);
                if (player == null)
                    return;
                // Record a second of (silent) sound, pause, and leave the player.
                string[] steps = { "butRecord", null, null, null, null, "butPause", "butInterrupt" };
                // The timer stops as the last step is reached, so no tick reads past the array.
                if (ticks == steps.Length - 1)
                    timer.Stop();
                if (steps[ticks++] != null)
                    player.Controls.OfType<Button>().Single(b => b.Name == steps[ticks - 1]).PerformClick();
            };
            timer.Start();
            ((MediaPlayerField)screen.getField("Voice")).menuDoRecord();
            Assert.True(screen.saveRecord());

            byte[] voice = appData.getDataTable("Settings").getDataRow(0).getCellDataBytes("Settings.voice");
            // A stored RIFF file over 1000 bytes long shows that recorded sound, not just a
            // header, reached the record.
            Assert.Equal("RIFF", Encoding.ASCII.GetString(voice, 0, 4));
            Assert.True(voice.Length > 1000);
        }

        /// <summary>
        /// A tap on an audio field opens its click menu (the designer gives it Play / Record / Append),
        /// which holds the tap until a tap beside it closes it.
        /// </summary>
        [Fact]
        public void TapOnAnAudioFieldOpensItsMenu()
        {
            mapTable settings = table("Settings", "voice");
            settings.fields[1].type = mapFieldDefType.blob;
            mapField voice = settingsField("Voice", mapFieldType.audio, "voice");
            voice.menuitems = new mapMenuItem[] { new mapMenuItem() { label = "Play" }, new mapMenuItem() { label = "Record" }, new mapMenuItem() { label = "Append" } };
            mapApplication application = new mapApplication();
            application.name = "Voice";
            application.metadata = new mapMetaData();
            application.metadata.rowobjects = new mapTable[] { settings };
            application.forms = new mapOption[] { form("Main", voice) };
            start(application);
            BravinixPanelScreen screen = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
            screen.fieldlist_dataBind_OnPanelShow(mapDataBindType.update, false);
            // Shown and its messages pumped so the screen has a place on screen for PointToScreen.
            screen.Show();
            Application.DoEvents();

            // A tap is scheduled two pixels inside the screen's bottom right corner, beside the
            // field. handleClick returns only when the menu closes, so the event must already be
            // set when checked with no wait.
            System.Threading.ManualResetEvent tapped = ClientImageTests.stylusLater(screen.PointToScreen(new System.Drawing.Point(screen.ClientSize.Width - 2, screen.ClientSize.Height - 2)), true, false);
            // the text control's taps go to handleClick
            typeof(MediaPlayerField).GetMethod("handleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen.getField("Voice"), new object[] { null, null });
            Assert.True(tapped.WaitOne(0));
        }

        [Fact]
        public void DateFieldResetShowsItsDefaultMillisecondsAsThatDate()
        {
            mapField due = new mapField();
            due.id = due.title = "Due";
            due.type = mapFieldType.date;
            // The default is a count of milliseconds given as a string; resetField must turn it
            // back into the same long.
            due.value = "1500000000000";
            mapApplication application = new mapApplication();
            application.name = "Dates";
            application.metadata = new mapMetaData();
            application.forms = new mapOption[] { form("Main", due) };
            start(application);
            DateEditField field = (DateEditField)MapApp.getApp().getActiveScreenInterface().getFieldList().getField("Due");

            field.resetField();
            Assert.Equal(1500000000000L, (long)field.getValue());
        }

        [Fact]
        public void ExitFromTheStartScreenEndsTheClient()
        {
            // The client itself, in a folder of its own with a project whose start page exits.
            string client = Path.Combine(dir, "client");
            Directory.CreateDirectory(client);
            // The libraries and MAPClient.exe are copied so the client starts in its own folder,
            // next to its own project.xml.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                if (file.EndsWith(".dll") || file.EndsWith(".so") || file.EndsWith("MAPClient.exe"))
                    File.Copy(file, Path.Combine(client, Path.GetFileName(file)));
            mapApplication application = new mapApplication();
            application.name = "Jobs";
            application.metadata = new mapMetaData();
            application.forms = new mapOption[] { form("Main") };
            mapProject p = publish(application);
            p.applications.startscreen = new mapStartScreen();
            // The start page's talrovik block calls CLOSEAPP("exit") as soon as it runs.
            p.applications.startscreen.html = "<p><talrovik>CLOSEAPP(\"exit\")</talrovik></p>";
            using (FileStream xml = File.Create(Path.Combine(client, "project.xml")))
                XmlUtils.writeXML<mapProject>(p, xml);
            // The client runs as a separate mono process, so its exit ends that process and not
            // the test runner.
            ProcessStartInfo info = new ProcessStartInfo("mono", "MAPClient.exe");
            info.WorkingDirectory = client;
            info.UseShellExecute = false;

            using (Process mono = Process.Start(info))
            {
                // Waits up to 60 seconds, kills a client still running, then fails; a clean exit
                // must give exit code 0.
                bool exited = mono.WaitForExit(60000);
                if (!exited)
                    mono.Kill();
                Assert.True(exited);
                Assert.Equal(0, mono.ExitCode);
            }
        }
    }
}
