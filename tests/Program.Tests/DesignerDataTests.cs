/*
 * Drives the designer's own windows on the test thread and checks what they leave in a sample
 * project. Each test builds that project in a fresh temporary folder through DesignerTests.sample
 * and adjusts its database or deploy settings. It then passes DesignerTests.run two delegates: one
 * builds and clicks controls, and the other answers the forms that come up, as its type tests
 * show. The list that run returns is asserted against message texts. Non-public controls, fields
 * and handlers are reached by reflection through field, pick and direct GetField calls. A test
 * that needs a MapDataServer starts it on a port from freePort and stops it in a finally block,
 * and static settings that a test changes are restored there too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Bravinix.AppBuilder.Library;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The designer's table fields, deploy and plugin settings, emulator launcher and links,
    /// behind the licence gate (an unactivated licence built in memory).
    /// </summary>
    [Collection("Designer windows")]
    public class DesignerDataTests
    {
        /// <summary>
        /// xunit creates a new instance for each test, so this resets the static licence before
        /// every test. The "Designer windows" collection keeps this class from running in parallel
        /// with the other classes in that collection.
        /// </summary>
        public DesignerDataTests()
        {
            LicenseActivation.curLicense = new LicenseActivation("not a key");
        }

        /// <summary>
        /// Walks the tree depth first and yields each control before its children. root itself is
        /// not yielded. It finds wizard pages, buttons and editor rows however deep they are
        /// nested.
        /// </summary>
        static IEnumerable<Control> allControls(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in allControls(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Depth-first search by node text that returns the first match in pre-order, or null.
        /// Callers dereference the result straight away, so a missing node ends the test with a
        /// NullReferenceException.
        /// </summary>
        static UltraTreeNode node(TreeNodesCollection nodes, string text)
        {
            foreach (UltraTreeNode n in nodes)
            {
                // A node is tested before its own subtree, and the subtree is searched before the
                // next sibling.
                UltraTreeNode found = n.Text == text ? n : node(n.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// About 300 ms of message handling: ten rounds of DoEvents, each followed by a 30 ms
        /// sleep. This lets the controls handle what a click or a selection posted before the test
        /// reads their state.
        /// </summary>
        static void pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(30);
            }
        }

        /// <summary>
        /// Picks an entry of the cell's drop-down list: a click on the cell, then on the entry.
        /// </summary>
        static void pick(UltraGrid grid, UltraGridCell cell, string text)
        {
            // The cell must be the active cell before its list drops down.
            grid.ActiveCell = cell;
            cell.DroppedDown = true;
            // The list is read from the grid's non-public dropDown field and cast to
            // ContextMenuStrip. The cast fails if the field holds anything else, and GetValue
            // fails on null if the field is absent.
            ContextMenuStrip list = (ContextMenuStrip)typeof(UltraGrid).GetField("dropDown", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
            // Every item with that exact text is clicked. If no item matches, nothing happens and
            // no error is raised, so only the test's asserts reveal it.
            foreach (ToolStripItem item in list.Items)
                if (item.Text == text)
                    item.PerformClick();
            // Lets the grid finish handling the click before the next pick or read.
            pump();
        }

        /// <summary>
        /// Returns field names in the table's own order, so the asserts also check ordering.
        /// </summary>
        static List<string> fieldNames(mapTable table)
        {
            List<string> names = new List<string>();
            foreach (mapTableField f in table.fields)
                names.Add(f.name);
            return names;
        }

        /// <summary>
        /// The table's fields in the navigator's table panel, read from each server: the field
        /// wizard offers the database fields not yet in the table and adds the checked one; an SQL
        /// field is refused without its SQL, then added; Reorder Fields moves a field up.
        /// </summary>
        [Theory]
        [InlineData(mapServerType.Postgres, "server=127.0.0.1;port=5432;user id=maptest;password=maptest; database=maptest;")]
        [InlineData(mapServerType.MySQL, "server=127.0.0.1;user id=maptest;password=maptest;database=maptest;")]
        public void TableFieldsAreAddedFromTheDatabaseAsSqlAndReordered(mapServerType type, string connect)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each run gets a new folder.
            mapProject project = DesignerTests.sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            project.dbservertype = type;
            project.seldbinfo.encryptConnectString(connect);
            project.seldbinfo.ODBCDatabaseName = "maptest";
            // The fields of this table are asserted at the end. The tree below is driven through
            // the node named customers.
            mapTable table = project.applications.application[0].metadata.secondarytables[0];
            // afterWizard is filled inside the first delegate. If that point is never reached it
            // stays null, and its assert throws.
            List<string> offered = new List<string>(), afterWizard = null;
            // refused marks the first showing of the SQL field form, and moved marks the first
            // showing of the reorder form. Each handler acts differently on its second call.
            bool refused = false, moved = false;
            List<string> shown = DesignerTests.run(() =>
            {
                using (Form main = new Form() { Size = new System.Drawing.Size(1000, 700) })
                {
                    ProjectNavigator navigator = new ProjectNavigator() { Dock = DockStyle.Fill };
                    main.Controls.Add(navigator);
                    main.Show();
                    // The project is loaded, and messages are pumped before the tree is searched.
                    navigator.NewLoadProjectIntoForm(project);
                    pump();
                    // the user opens the tree down to the table and clicks it
                    UltraTree tree = DesignerTests.find<UltraTree>(navigator, "ut_NavigatorTree");
                    UltraTreeNode customers = node(tree.Nodes, "customers");
                    // Each ancestor is expanded, walking up from the parent, so the node is shown
                    // before it is made active.
                    for (UltraTreeNode n = customers.Parent; n != null; n = n.Parent)
                        n.Expanded = true;
                    tree.ActiveNode = customers;
                    pump();
                    // The field editor and its grid are private fields, read by name.
                    EditDbFieldsControl fields = (EditDbFieldsControl)typeof(MapTablePanel).GetField("editDbFieldsControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(navigator.getExistingTablePanel());
                    UltraGrid grid = (UltraGrid)typeof(EditDbFieldsControl).GetField("grdDBFields", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fields);
                    // Band 1 under the first row holds the fields. Its add row's ColumnName list
                    // offers the commands picked here.
                    pick(grid, grid.Rows[0].ChildBands[1].Rows.TemplateAddRow.Cells["ColumnName"], "Add Field Wizard");
                    // Snapshot taken after the wizard and before the SQL field and the reorder
                    // change the list.
                    afterWizard = fieldNames(table);
                    pick(grid, grid.Rows[0].ChildBands[1].Rows.TemplateAddRow.Cells["ColumnName"], "Add Sql Field");
                    pick(grid, grid.Rows[0].ChildBands[1].Rows.TemplateAddRow.Cells["ColumnName"], "Reorder Fields");
                }
            }, (f) =>
            {
                // The wizard lists database fields that the table lacks. Index 0 is checked, so
                // the first one offered is added.
                if (f is frmTableFieldWizard)
                {
                    CheckedListBox list = DesignerTests.find<CheckedListBox>(f, "lstFields");
                    foreach (object item in list.Items)
                        offered.Add(item.ToString());
                    list.SetItemChecked(0, true);
                    DesignerTests.click(f, "Add Checked Fields");
                }
                else if (f is frmAddSqlField && !refused)
                {
                    // The first OK has a name but no SQL, which gives the message asserted below.
                    refused = true;
                    DesignerTests.find<Control>(f, "txtColName").Text = "upper";
                    DesignerTests.click(f, "OK");
                }
                else if (f is frmAddSqlField)
                {
                    // Only the SQL is typed this time, yet the field ends up named "upper", so the
                    // name typed on the first call is still in the form.
                    DesignerTests.find<Control>(f, "txtQuerySql").Text = "upper(customers.name)";
                    DesignerTests.click(f, "OK");
                }
                else if (f is frmReorderFields)
                {
                    // The reorder form reaches this handler twice. The first call moves index 1
                    // up, and the second closes with Ok.
                    if (!moved)
                    {
                        moved = true;
                        // Worked example: id, name, balance, upper with index 1 (name) moved up
                        // gives name, id, balance, upper.
                        DesignerTests.find<ListBox>(f, "listBox1").SelectedIndex = 1;
                        DesignerTests.click(f, "Up");
                    }
                    else
                        DesignerTests.click(f, "Ok");
                }
            });
            // The database table has balance, created, id, name and photo. id and name are already
            // in the table, so the other three are offered in this order.
            Assert.Equal(new string[] { "balance", "created", "photo" }, offered.ToArray());
            Assert.Equal(new string[] { "id", "name", "balance" }, afterWizard.ToArray());
            Assert.Equal(new string[] { "Please enter a column name and its SQL" }, shown.ToArray());
            Assert.Equal(new string[] { "name", "id", "balance", "upper" }, fieldNames(table).ToArray());
            // balance, added from the database, is now at index 2 after the move and keeps the
            // column's type, real.
            Assert.Equal(mapFieldDefType.real, table.fields[2].type);
            Assert.Equal("upper(customers.name)", table.fields[3].querysql);
        }

        /// <summary>
        /// Binding port 0 makes the operating system pick a free port. The listener is stopped so
        /// the server can take that port, though another process could claim it in between.
        /// </summary>
        static int freePort()
        {
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>
        /// The project property "Host Database Settings" opens the deploy wizard: the host server
        /// page, then the database page, whose Test asks the server stand-in; Finish keeps the
        /// settings in the project's deploy.
        /// </summary>
        [Fact]
        public void DbDeploySettingsAreTestedOnTheServerAndKept()
        {
            // dbDeploy runs in a domain of its own. Statics do not carry over between domains, so
            // dbDeploy sets the licence again itself.
            DesignerTests.ownDomain(dbDeploy);
        }

        static void dbDeploy()
        {
            // This assignment is the constructor's, repeated for this domain.
            LicenseActivation.curLicense = new LicenseActivation("not a key");
            string folder = Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N"));
            mapProject project = DesignerTests.sample(folder);
            project.dbservertype = mapServerType.Postgres;
            project.seldbinfo.encryptConnectString("server=127.0.0.1;port=5432;user id=maptest;password=maptest; database=maptest;");
            // as the connection editor sets them
            project.seldbinfo.DSN = "127.0.0.1";
            project.seldbinfo.ODBCUserName = "maptest";
            project.seldbinfo.ODBCDatabaseName = "maptest";
            // The server is given an admin name and password, unlike the server in the client
            // tests.
            int port = freePort();
            MapServer.MapDataServer server = new MapServer.MapDataServer(port, Path.Combine(folder, "server"), "admin", "adminpw");
            server.start();
            // Each visible wizard page name is recorded once, in the order first seen.
            List<string> pages = new List<string>();
            // Ensures Test Connection is clicked only once, however often the page is reached.
            bool tested = false;
            try
            {
                List<string> shown = DesignerTests.run(() =>
                {
                    // The property grid shows the project through MapProjectProperty, as the
                    // designer does.
                    using (PropertyGrid properties = new PropertyGrid() { SelectedObject = new MapProjectProperty(project) })
                    using (Form main = new Form())
                    {
                        main.Controls.Add(properties);
                        main.Show();
                        // The root item is found by walking up from the selected item, and the
                        // categories hang below it.
                        GridItem item = properties.SelectedGridItem;
                        while (item.Parent != null)
                            item = item.Parent;
                        // Two levels are searched: categories, then their properties, and the last
                        // label match wins. The match's UI type editor is then called directly,
                        // with the grid item as context and as service provider.
                        GridItem deploy = null;
                        foreach (GridItem category in item.GridItems)
                            foreach (GridItem p in category.GridItems)
                                if (p.Label == "Host Database Settings")
                                    deploy = p;
                        ((System.Drawing.Design.UITypeEditor)deploy.PropertyDescriptor.GetEditor(typeof(System.Drawing.Design.UITypeEditor))).EditValue((System.ComponentModel.ITypeDescriptorContext)deploy, (IServiceProvider)deploy, deploy.Value);
                    }
                }, (f) =>
                {
                    // Only the wizard sheet is handled. Any other form is left to run's own
                    // handling.
                    if (!(f is Wizard.UI.WizardSheet))
                        return;
                    foreach (Control c in allControls(f))
                        if (c is Wizard.UI.WizardPage && c.Visible)
                        {
                            if (!pages.Contains(c.Name))
                                pages.Add(c.Name);
                            // On the first visit, an empty app name is the sign to fill the server
                            // page. The early return leaves the page as it is for this call.
                            if (c is DataServerSettings && DesignerTests.find<Control>(c, "txtAppName").Text == "")
                            {
                                DesignerTests.find<Control>(c, "txtMapDataServerRoot").Text = "127.0.0.1:" + port;
                                DesignerTests.find<Control>(c, "txtAppName").Text = "MapDataServer";
                                return;
                            }
                            // the page shows the deploy's settings again each time it is reached
                            if (c is DataBaseSettingsPage && DesignerTests.find<Control>(c, "txtPassword").Text == "")
                            {
                                DesignerTests.find<Control>(c, "txtPassword").Text = "maptest";
                                return;
                            }
                            // The test result comes back as the message asserted below.
                            if (c is DataBaseSettingsPage && !tested)
                            {
                                tested = true;
                                DesignerTests.click(c, "Test Connection");
                                return;
                            }
                            // After filling and testing, the handler finishes if Finish is enabled
                            // and otherwise goes back. The "&" is the button text's access-key
                            // mark.
                            bool finish = new List<Control>(allControls(f)).Exists(b => b is Button && b.Text == "&Finish" && b.Enabled);
                            DesignerTests.click(f, finish ? "&Finish" : "< &Back");
                        }
                });
                // The server page comes first and the database page second, and neither is counted
                // twice.
                Assert.Equal(new string[] { "DataServerSettings", "DataBaseSettingsPage" }, pages.ToArray());
                // the stand-in has no database driver: the test fails, and only Back is left
                Assert.Single(shown);
                // The message's first line is "Status:", followed by a CRLF line break.
                Assert.StartsWith("Status:\r\nThis server has no database driver for Postgres", shown[0]);
                Assert.StartsWith("Warning: Database Connection lost", project.selectedDeploy.warningMsg);
                // The URL is built from the server page's root and app name.
                Assert.Equal("http://127.0.0.1:" + port + "/MapDataServer", project.selectedDeploy.dataserverurl);
                // The machine name comes from the DSN set above.
                Assert.Equal("127.0.0.1", project.selectedDeploy.dbmachinename);
                // The password typed on the database page is kept encrypted, and decrypt2 reads it
                // back.
                Assert.Equal("maptest", AESEncryption.EncryptDecrypt.decrypt2(project.selectedDeploy.dbpasswordenc));
            }
            catch (Exception e)
            {
                // xunit's assert exceptions do not cross the domain
                throw new Exception(e.Message);
            }
            finally
            {
                // Runs whether the test passed or threw, so the port is released.
                server.stop();
            }
        }

        /// <summary>
        /// The Windows Mobile launcher of the publish page: the Device Emulator Manager lists no
        /// emulator, so a start asks for a device; the manager itself is not installed, which
        /// its button reports.
        /// </summary>
        [Fact]
        public void WindowsMobileLauncherFindsNoEmulator()
        {
            // The static platform setting is saved and put back in finally, because other tests
            // share it.
            int platform = AppSettings.appSettings.platform;
            mapProject project = DesignerTests.sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            // The value -1 means not read, so the later assert of 0 proves the combo box was
            // counted.
            int devices = -1;
            try
            {
                // The page is built after this, so it is built for this platform.
                AppSettings.appSettings.platform = AppSettings.Platform_WM;
                List<string> shown = DesignerTests.run(() =>
                {
                    using (Form main = new Form())
                    {
                        CompletePublish page = new CompletePublish(project, false) { Dock = DockStyle.Fill };
                        main.Controls.Add(page);
                        main.Show();
                        // The device list is counted before any button is clicked.
                        devices = DesignerTests.find<ComboBox>(page, "cmbWMDevices").Items.Count;
                        DesignerTests.click(page, "Start Emulator");
                        pump();
                        DesignerTests.click(page, "Device Manager");
                        pump();
                    }
                }, null);
                // The first message comes from Start Emulator with no device, and the second comes
                // from Device Manager. The expected path is built from this machine's Program
                // Files folder.
                Assert.Equal(0, devices);
                Assert.Equal(new string[] { "Please select a device", "Cannot start device manager in " + Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) +
                    @"\Microsoft Device Emulator\1.0\dvcemumanager.exe. Is Device Emulator 3.0 installed?" }, shown.ToArray());
            }
            finally
            {
                // Runs even when an assert fails.
                AppSettings.appSettings.platform = platform;
            }
        }

        /// <summary>
        /// Help menu: About names the product and its version; the server's logs and admin pages
        /// open from the deploy's server URL (handed to the desktop's opener, here one that notes
        /// what it is handed), and without one the user is told to set it.
        /// </summary>
        [Fact]
        public void AboutAndServerLinks()
        {
            // A fresh folder also holds the opener script and its log.
            string folder = Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N"));
            mapProject project = DesignerTests.sample(folder);
            // With no server URL, the first clicks on the two link items must only report it.
            project.selectedDeploy.dataserverurl = null;
            string opened = Path.Combine(folder, "opened.txt"), path = Environment.GetEnvironmentVariable("PATH");
            // The script appends its first argument as one line to opened.txt, so each URL opened
            // adds a line.
            File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$1\" >> \"" + opened + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
            // The folder goes first on PATH, with ":" as the Unix separator, so this script is
            // found before any installed xdg-open.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            List<string> about = new List<string>();
            List<string> shown;
            try
            {
                shown = DesignerTests.run(() =>
                {
                    frm_Main main = DesignerTests.designer();
                    main.Project = project;
                    // About, logs and admin are clicked with no URL. The menu items are private
                    // fields read by name.
                    foreach (string item in new string[] { "toolStripAboutMenu", "publishServerLogsToolStripMenuItem", "publishServerAdminToolStripMenuItem" })
                        ((ToolStripMenuItem)typeof(frm_Main).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
                    // With a URL set, the same two items now open links instead of showing
                    // messages.
                    project.selectedDeploy.dataserverurl = "http://127.0.0.1:8080/MapDataServer";
                    foreach (string item in new string[] { "publishServerLogsToolStripMenuItem", "publishServerAdminToolStripMenuItem" })
                        ((ToolStripMenuItem)typeof(frm_Main).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
                    main.Dispose();
                }, (f) =>
                {
                    // The About form's labels are collected in control order, and then OK closes
                    // it.
                    if (f is frmAbout)
                    {
                        foreach (Control c in f.Controls)
                            if (c is Label)
                                about.Add(c.Text);
                        DesignerTests.click(f, "OK");
                    }
                });
            }
            finally
            {
                // PATH is restored even if run throws.
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // Two labels: the product name, then "Version", the file version, four spaces and the
            // company name.
            Assert.Equal(new string[] { WhiteLabel.productName, "Version " + frmAbout.AppVersion.FileVersion + "    " + WhiteLabel.companyName }, about.ToArray());
            // One message per link item, in click order, logs first. Their texts differ only in
            // the case of "Url".
            Assert.Equal(new string[] { "Server Url not set in deploy settings", "Server url not set in deploy settings" }, shown.ToArray());
            // the openers run on their own, in either order
            for (int i = 0; i < 50 && !(File.Exists(opened) && File.ReadAllLines(opened).Length == 2); i++)
                Thread.Sleep(100);
            // The wait above allows up to 50 × 100 ms for two lines. If the file is still missing,
            // this read throws. The lines are sorted ordinally because the two openers may finish
            // in either order.
            string[] links = File.ReadAllLines(opened);
            Array.Sort(links, StringComparer.Ordinal);
            Assert.Equal(new string[] { "http://127.0.0.1:8080/MapDataServer/Admin?req=recentlogs", "http://127.0.0.1:8080/MapDataServer/login.jsp" }, links);
        }

        /// <summary>
        /// The plugin settings editor of a custom data connector asks the server for the
        /// connector's parameters and shows them; on Next a parameter the deploy lacks is added
        /// with what the user typed, one it has is kept.
        /// </summary>
        [Fact]
        public void PluginSettingsComeFromTheServer()
        {
            string folder = Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N"));
            mapProject project = DesignerTests.sample(folder);
            int port = freePort();
            MapServer.MapDataServer server = new MapServer.MapDataServer(port, Path.Combine(folder, "server"), "admin", "adminpw");
            // the last publish carried the connector's parameters
            File.WriteAllText(Path.Combine(folder, "server", "publish.txt"), "plugin_host=db1&plugin_key=a%3bb");
            server.start();
            mapDeploy deploy = project.selectedDeploy;
            deploy.dataserverurl = "http://127.0.0.1:" + port + "/MapDataServer";
            // A server class set on the deploy makes the editor treat it as a custom connector.
            deploy.dbserverclass = "com.example.Connector";
            // The deploy already has host, with a value different from the server's.
            deploy.@params = new namevaluepair[] { new namevaluepair() { name = "host", value = "db0" } };
            List<string> rows = new List<string>();
            try
            {
                DesignerTests.run(() =>
                {
                    using (Form main = new Form())
                    {
                        PluginPropertyEditor editor = new PluginPropertyEditor() { Dock = DockStyle.Fill };
                        main.Controls.Add(editor);
                        main.Show();
                        // init returns true once the parameters have come from the server.
                        Assert.True(editor.init(deploy));
                        foreach (Control c in allControls(editor))
                            if (c is PropertyEditControl)
                            {
                                PropertyEditControl row = (PropertyEditControl)c;
                                rows.Add(row.lblName.Text + "=" + row.txtValue.Text);
                                // An "!" is appended to every value, so the asserts show which
                                // edits were kept.
                                row.txtValue.Text += "!";
                            }
                        // Submit is what Next calls. It applies the typed values to the deploy.
                        editor.Submit();
                    }
                }, null);
            }
            finally
            {
                server.stop();
            }
            // The rows show the server's values, with "a%3bb" decoded to "a;b".
            Assert.Equal(new string[] { "host=db1", "key=a;b" }, rows.ToArray());
            Assert.Equal(2, deploy.@params.Length);
            // host was already on the deploy, so its db0 is kept and its "db1!" is dropped.
            Assert.Equal("db0", deploy.@params[0].value);
            Assert.Equal("key", deploy.@params[1].name);
            // key was missing, so it is added with what was typed, "a;b!".
            Assert.Equal("a;b!", deploy.@params[1].value);
        }

        /// <summary>
        /// Sample project set up for the local Postgres database, shared by the table tests below.
        /// </summary>
        static mapProject postgres()
        {
            mapProject project = DesignerTests.sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            project.dbservertype = mapServerType.Postgres;
            project.seldbinfo.encryptConnectString("server=127.0.0.1;port=5432;user id=maptest;password=maptest; database=maptest;");
            project.seldbinfo.ODBCDatabaseName = "maptest";
            return project;
        }

        /// <summary>
        /// Reads a non-public instance field of owner's runtime type. Private fields declared on a
        /// base class are not found this way, and GetValue then fails on null.
        /// </summary>
        static T field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The project in the navigator: job gets it, its tree and, once a table is clicked (the
        /// user leaves another node for it), the table panel's field editor.
        /// </summary>
        static List<string> tables(mapProject project, Action<ProjectNavigator, UltraTree, Func<string, EditDbFieldsControl>> job, Action<Form> user)
        {
            // Returns run's shown messages. job runs with the window open, and the window is
            // disposed afterwards.
            return DesignerTests.run(() =>
            {
                using (Form main = new Form() { Size = new System.Drawing.Size(1000, 700) })
                {
                    ProjectNavigator navigator = new ProjectNavigator() { Dock = DockStyle.Fill };
                    main.Controls.Add(navigator);
                    main.Show();
                    navigator.NewLoadProjectIntoForm(project);
                    UltraTree tree = DesignerTests.find<UltraTree>(navigator, "ut_NavigatorTree");
                    // The function passed to job opens the named table and returns its field
                    // editor.
                    job(navigator, tree, (name) =>
                    {
                        UltraTreeNode table = node(tree.Nodes, name);
                        for (UltraTreeNode n = table.Parent; n != null; n = n.Parent)
                            n.Expanded = true;
                        // Activating the parent first makes the table's activation a change even
                        // when the table was already active.
                        tree.ActiveNode = table.Parent;
                        tree.ActiveNode = table;
                        pump();
                        // The editor is read after pumping, once the table panel shows the clicked
                        // table.
                        return field<EditDbFieldsControl>(navigator.getExistingTablePanel(), "editDbFieldsControl1");
                    });
                }
            }, user);
        }

        /// <summary>
        /// A connection made in the designer's connection editor is kept as the editor gives it,
        /// "Native:" or "ODBC:" before the reader's own string: the project's tables read their
        /// fields through it.
        /// </summary>
        [Theory]
        [InlineData(mapServerType.Postgres, "Native:server=127.0.0.1;port=5432;user id=maptest;password=maptest; database=maptest;")]
        [InlineData(mapServerType.MySQL, "Native:server=127.0.0.1;port=3306;user id=maptest;password=maptest;database=maptest;")]
        [InlineData(mapServerType.MySQL, "ODBC:Driver={MariaDB Unicode};Server=127.0.0.1;Database=maptest;Uid=maptest;Pwd=maptest;")]
        public void ConnectionAsTheConnectionEditorKeepsItReadsTheFields(mapServerType type, string connect)
        {
            mapProject project = DesignerTests.sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            project.dbservertype = type;
            project.seldbinfo.encryptConnectString(connect);
            project.seldbinfo.ODBCDatabaseName = "maptest";
            List<string> fields = null;
            List<string> shown = tables(project, (navigator, tree, open) =>
            {
                // The field names are read from the database through the kept connection while the
                // navigator is open.
                fields = new List<string>(project.applications.application[0].metadata.secondarytables[0].getDbFieldNames());
            }, null);
            // No message was shown, so the connection was accepted.
            Assert.Empty(shown);
            fields.Sort();
            Assert.Equal(new string[] { "balance", "created", "id", "name", "photo" }, fields.ToArray());
        }

        /// <summary>
        /// A table that the wizard or the navigator's Add table made is kept as "server"; the
        /// project's check loads its fields without a database error.
        /// </summary>
        [Fact]
        public void ServerTableLoadsItsFields()
        {
            mapProject project = postgres();
            // The table is marked as server-side before the navigator loads the project.
            project.applications.application[0].metadata.secondarytables[0].tablelocation = mapTableLocation.server;
            List<string> errors = new List<string>();
            tables(project, (navigator, tree, open) =>
            {
                // The edit panel's error list is read after loading. Only its items' first column
                // is taken.
                foreach (ListViewItem item in DesignerTests.find<ListView>(navigator.getExistingMapEditPanel(), "lvErrors").Items)
                    errors.Add(item.Text);
            }, null);
            // Only the two screen warnings remain, and no database error is listed.
            Assert.Equal(new string[] { "Warn: 152  screen: no grid or fields in Tabs Main", "Warn: 166  escapemenu: not set in Form #1 Main" }, errors.ToArray());
        }

        /// <summary>
        /// The user picks orderlines in the table picker, linked on orderid to the parent's id; the
        /// link fields offered are kept.
        /// </summary>
        static Action<Form> pickOrderlines(List<string> offered)
        {
            return (f) =>
            {
                // The dialog is matched by its type name, and every other form is left alone.
                if (f.GetType().Name != "SelectTableDialog")
                    return;
                ListBox tables = DesignerTests.find<ListBox>(f, "lstTables"), link = DesignerTests.find<ListBox>(f, "lstNewTableLinkField"), parent = DesignerTests.find<ListBox>(f, "lstParentTableField");
                // The table is selected first, so the link list that follows is filled with
                // orderlines' fields.
                tables.SelectedIndex = tables.Items.IndexOf("orderlines");
                // offered gets the new table's link fields first, then the parent's fields.
                foreach (ListBox list in new ListBox[] { link, parent })
                    foreach (object item in list.Items)
                        offered.Add(item.ToString());
                // IndexOf returns -1 when the entry is missing, which clears the selection instead
                // of failing.
                link.SelectedIndex = link.Items.IndexOf("orderid");
                parent.SelectedIndex = parent.Items.IndexOf("id");
                DesignerTests.click(f, "Ok");
            };
        }

        /// <summary>
        /// A secondary table in the table panel has its Select, Insert and Update rows; a field set
        /// to Update goes into the Update, whose Test shows it with the fields' test values.
        /// </summary>
        [Fact]
        public void SecondaryTableSqlRowsAreTestedWithTheTestValues()
        {
            List<string> rows = new List<string>();
            string tested = null;
            tables(postgres(), (navigator, tree, open) =>
            {
                UltraGrid grid = field<UltraGrid>(open("customers"), "grdDBFields");
                // Band 0 holds the Select, Insert and Update rows, and band 1 holds the fields,
                // here id then name.
                RowsCollection sql = grid.Rows[0].ChildBands[0].Rows, fields = grid.Rows[0].ChildBands[1].Rows;
                // Marking name for Sync puts it into the Update's SET clause.
                fields[1].Cells["Sync"].Value = true;
                // Worked example: id's test value 7 and name's "Ann" give "SET
                // customers.name='Ann' WHERE customers.id=7". The text is quoted and the number is
                // not.
                fields[0].Cells["TestValue"].Value = "7";
                fields[1].Cells["TestValue"].Value = "Ann";
                foreach (UltraGridRow row in sql)
                    rows.Add(row.Cells["sqltype"].Text + ": " + row.Cells["sql"].Text);
                // The grid's private ClickCellButton delegate is read and invoked with the Update
                // row's Test cell, running its handlers as a click on that button would.
                field<CellEventHandler>(grid, "ClickCellButton")(grid, new CellEventArgs(sql[2].Cells["Test"]));
            }, (f) =>
            {
                if (f is frmTestSql)
                {
                    // The SQL is read from the test form before it is closed.
                    tested = DesignerTests.find<TextBox>(f, "txtSql").Text;
                    DesignerTests.click(f, "Close");
                }
            });
            // The Insert leaves out id, and the Update keys on id.
            Assert.Equal(new string[] { "Select: SELECT customers.id,customers.name FROM  customers",
                "Insert: INSERT INTO customers (name) VALUES (:customers.name:);SELECT CURRVAL(pg_get_serial_sequence('my_tbl_name','id_col_name'));",
                "Update: UPDATE customers SET customers.name=:customers.name: WHERE customers.id=:customers.id:" }, rows.ToArray());
            Assert.Equal("UPDATE customers SET customers.name='Ann' WHERE customers.id=7", tested);
        }

        /// <summary>
        /// A field set to Update with its own update SQL goes into the Insert once, as a plain
        /// field does.
        /// </summary>
        [Fact]
        public void FieldWithItsOwnUpdateSqlIsInsertedOnce()
        {
            List<string> rows = new List<string>();
            tables(postgres(), (navigator, tree, open) =>
            {
                UltraGrid grid = field<UltraGrid>(open("customers"), "grdDBFields");
                RowsCollection sql = grid.Rows[0].ChildBands[0].Rows, fields = grid.Rows[0].ChildBands[1].Rows;
                // The field's own expression replaces "customers.name=:customers.name:" in the
                // Update.
                fields[1].Cells["UpdateSql"].Value = "customers.name=upper(:customers.name:)";
                fields[1].Cells["Sync"].Value = true;
                foreach (UltraGridRow row in sql)
                    rows.Add(row.Cells["sqltype"].Text + ": " + row.Cells["sql"].Text);
            }, null);
            // The Insert still lists name once, as a plain field.
            Assert.Equal(new string[] { "Select: SELECT customers.id,customers.name FROM  customers",
                "Insert: INSERT INTO customers (name) VALUES (:customers.name:);SELECT CURRVAL(pg_get_serial_sequence('my_tbl_name','id_col_name'));",
                "Update: UPDATE customers SET customers.name=upper(:customers.name:) WHERE customers.id=:customers.id:" }, rows.ToArray());
        }

        /// <summary>
        /// A secondary table's Synchronization tab shows its rules, and saving the table's fields keeps them.
        /// </summary>
        [Fact]
        public void SecondaryTableSynchRulesAreShownAndKept()
        {
            mapProject project = postgres();
            mapTable table = project.applications.application[0].metadata.secondarytables[0];
            List<string> rules = new List<string>();
            bool shown = false;
            tables(project, (navigator, tree, open) =>
            {
                EditDbFieldsControl fields = open("customers");
                // Tab 1 of the editor is the Synchronization tab.
                shown = field<UltraTabControl>(fields, "ultraTabControl").Tabs[1].Visible;
                // The tabs show each rule, plus the entry for adding a new one.
                foreach (UltraTab tab in field<UltraTabStripControl>(field<SynchRulesControl>(fields, "synchRulesControl1"), "utsc_NavigatorTab").Tabs)
                    rules.Add(tab.Text);
                // Saving the fields writes the rules shown back to the table.
                fields.saveGridContents();
            }, null);
            Assert.True(shown);
            Assert.Equal(new string[] { "Get All", "Add New Synch Rule" }, rules.ToArray());
            Assert.Equal("Get All", table.synchPolicies[0].name);
        }

        /// <summary>
        /// Add Join Table in the field editor asks for the table and its link fields: the join is
        /// added on them, and a field added to the join goes into the root table's Select.
        /// </summary>
        [Fact]
        public void JoinTableIsAddedOnItsLinkFields()
        {
            mapProject project = postgres();
            mapTable table = project.applications.application[0].metadata.secondarytables[0];
            List<string> offered = new List<string>();
            tables(project, (navigator, tree, open) =>
            {
                EditDbFieldsControl fields = open("customers");
                UltraGrid grid = field<UltraGrid>(fields, "grdDBFields");
                // Add Join Table opens the table picker, which pickOrderlines answers.
                pick(grid, grid.Rows[0].ChildBands[1].Rows.TemplateAddRow.Cells["ColumnName"], "Add Join Table");
                // The grid is read from the editor again before the second pick.
                grid = field<UltraGrid>(fields, "grdDBFields");
                // Band 2 under the first row holds the join. Its first row's field band lists
                // orderlines' fields, and qty is picked there.
                pick(grid, grid.Rows[0].ChildBands[2].Rows[0].ChildBands[1].Rows.TemplateAddRow.Cells["ColumnName"], "qty");
            }, pickOrderlines(offered));
            Assert.Equal(new string[] { "line", "orderid", "qty", "balance", "created", "id", "name", "photo" }, offered.ToArray());
            // The join keeps the link field chosen in the picker and the parent's field.
            Assert.Equal("orderid", table.joinedtables[0].joinfield);
            Assert.Equal("id", table.joinedtables[0].joinparentfield);
            // The joined field is added to the root Select as a LEFT JOIN on the chosen link
            // fields.
            Assert.Equal("SELECT customers.id,customers.name,orderlines.qty FROM  customers LEFT JOIN orderlines ON customers.id=orderlines.orderid", table.tablesql.select);
        }

        /// <summary>
        /// Add Detail Table on a table in the navigator asks for the detail table and its link key;
        /// opened, the detail table selects the parent's records by that key.
        /// </summary>
        [Fact]
        public void DetailTableIsAddedOnItsLinkKeyAndSelectedByIt()
        {
            mapProject project = postgres();
            mapTable table = project.applications.application[0].metadata.secondarytables[0];
            List<string> offered = new List<string>();
            string select = null, group = null;
            tables(project, (navigator, tree, open) =>
            {
                // The private dragNode is set to customers and the private click handler is
                // invoked, so the command acts on that node as the menu would.
                typeof(ProjectNavigator).GetField("dragNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(navigator, node(tree.Nodes, "customers"));
                typeof(ProjectNavigator).GetMethod("toolStripAddDetail_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(navigator, new object[] { null, EventArgs.Empty });
                // The new table's node is placed in a group named "Detail Tables".
                group = node(tree.Nodes, "orderlines").Parent.Text;
                UltraGrid grid = field<UltraGrid>(open("orderlines"), "grdDBFields");
                // Row 0 of the SQL band is the detail table's Select.
                select = grid.Rows[0].ChildBands[0].Rows[0].Cells["sql"].Text;
            }, pickOrderlines(offered));
            Assert.Equal(new string[] { "line", "orderid", "qty", "balance", "created", "id", "name", "photo" }, offered.ToArray());
            Assert.Equal("Detail Tables", group);
            Assert.Equal("orderid", table.detailtables[0].joinfield);
            Assert.Equal("id", table.detailtables[0].joinparentfield);
            // The detail table selects by orderid against the parent's id parameter, ":id:".
            Assert.Equal("SELECT orderlines.orderid FROM  orderlines WHERE orderlines.orderid=:id:", select);
        }
    }
}
