/*
 * Drives the designer's editing windows in xunit tests the way a user would. Each test builds a
 * sample project and opens it in a ProjectNavigator, the main designer, a start page or a bare
 * PropertyGrid inside DesignerTests.run, then reaches private handlers and fields by reflection to
 * press buttons and set state. The callback passed to run receives each form that appears and
 * answers dialogs by selecting list items and clicking buttons, often with a step counter or flag
 * so each dialog is answered in order. The strings run returns are compared with the messages a
 * test expects, and the model is checked once the windows are gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bravinix.AppBuilder.Library;
using Bravinix.ProjectObjectModel;
using Bravinix.Utils;
using Infragistics.Win.UltraWinTree;
using Wizard.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The designer's editing jobs, behind the licence gate (an unactivated licence built in memory):
    /// the navigator tree, Save As, the screen designer, property pages, editors, languages, the start page.
    /// </summary>
    [Collection("Designer windows")]
    public class DesignerEditTests
    {
        public DesignerEditTests()
        {
            // xunit builds a new instance for each test, so every test starts with this static
            // licence made from a string that is not a valid key.
            LicenseActivation.curLicense = new LicenseActivation("not a key");
        }

        static mapProject sample()
        {
            // The GUID in "N" format is 32 hex digits with no dashes, so each call gets its own
            // temp folder and two projects made in one test do not share files.
            return DesignerTests.sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
        }

        static UltraTreeNode node(TreeNodesCollection nodes, string text)
        {
            // Depth-first search: a node is compared before its children, and its whole subtree
            // before its later siblings, so the first match in display order wins.
            foreach (UltraTreeNode n in nodes)
            {
                UltraTreeNode found = n.Text == text ? n : node(n.Nodes, text);
                if (found != null)
                    return found;
            }
            // Null means no node in this collection or below has that text.
            return null;
        }

        /// <summary>
        /// The user opens the node's parents and clicks it.
        /// </summary>
        static void pick(UltraTree tree, string text)
        {
            UltraTreeNode n = node(tree.Nodes, text);
            // Ancestors are expanded from the nearest parent up to the root, so the node is
            // visible before it becomes active.
            for (UltraTreeNode p = n.Parent; p != null; p = p.Parent)
                p.Expanded = true;
            // Activating the node stands in for the user's click; the property-page tests rely on
            // it to load the page of the picked item.
            tree.ActiveNode = n;
        }

        /// <summary>
        /// Lazy recursive walk yielding each control before its descendants; the root itself is not
        /// yielded.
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
        /// The project in the navigator; act(handler, node) runs a navigator handler on that node as
        /// the node the user pressed.
        /// </summary>
        static List<string> navigate(mapProject project, Action<ProjectNavigator, UltraTree, Action<string, UltraTreeNode>> job, Action<Form> user)
        {
            // The window is disposed when job returns, and the strings run collects are handed
            // back to the test.
            return DesignerTests.run(() =>
            {
                using (Form main = new Form() { Size = new System.Drawing.Size(1000, 800) })
                {
                    ProjectNavigator navigator = new ProjectNavigator() { Dock = DockStyle.Fill };
                    main.Controls.Add(navigator);
                    main.Show();
                    // The project is loaded after the window is shown, so the tree is built on a
                    // visible control.
                    navigator.NewLoadProjectIntoForm(project);
                    UltraTree tree = DesignerTests.find<UltraTree>(navigator, "ut_NavigatorTree");
                    // Looked up once and reused by every act call.
                    FieldInfo dragNode = typeof(ProjectNavigator).GetField("dragNode", BindingFlags.NonPublic | BindingFlags.Instance);
                    job(navigator, tree, (name, n) =>
                    {
                        tree.ActiveNode = n;
                        // Both the active node and the private dragNode are set, so the handler
                        // sees the node as the selected and pressed one.
                        dragNode.SetValue(navigator, n);
                        // The handler is invoked with a null sender and EventArgs.Empty, matching
                        // its (sender, EventArgs) signature.
                        typeof(ProjectNavigator).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(navigator, new object[] { null, EventArgs.Empty });
                    });
                }
            }, user);
        }

        static void postgres(mapProject project)
        {
            // Points the project at a local PostgreSQL database named maptest, so the tests that
            // pick a database table need that server to be reachable.
            project.dbservertype = mapServerType.Postgres;
            project.seldbinfo.encryptConnectString("server=127.0.0.1;port=5432;user id=maptest;password=maptest; database=maptest;");
            project.seldbinfo.ODBCDatabaseName = "maptest";
        }

        /// <summary>
        /// Add on an application's tables asks for a database table and adds it; Delete, confirmed,
        /// takes it out again; Add on its data objects adds the table there.
        /// </summary>
        [Fact]
        public void NavigatorAddsAndDeletesATable()
        {
            mapProject project = sample();
            postgres(project);
            mapMetaData metadata = project.applications.application[0].metadata;
            List<string> added = new List<string>();
            List<string> shown = navigate(project, (navigator, tree, act) =>
            {
                // The parent of the customers node is the application's tables node; Add there
                // opens SelectTableDialog, which the callback answers with orderlines.
                act("btnAddNew_Click", node(tree.Nodes, "customers").Parent);
                // Read straight after the add, so added becomes customers then orderlines.
                foreach (mapTable t in metadata.secondarytables)
                    added.Add(t.name);
                // Deleting the orderlines node produces the confirmation text asserted below.
                act("btnDeleteItem_Click", node(tree.Nodes, "orderlines"));
                // Add on Data Objects opens the same dialog again, and the callback again picks
                // orderlines.
                act("btnAddNew_Click", node(tree.Nodes, "Data Objects"));
            }, (f) =>
            {
                // Every SelectTableDialog is matched by type name and answered the same way:
                // orderlines, then Ok.
                if (f.GetType().Name == "SelectTableDialog")
                {
                    ListBox tables = DesignerTests.find<ListBox>(f, "lstTables");
                    tables.SelectedIndex = tables.Items.IndexOf("orderlines");
                    DesignerTests.click(f, "Ok");
                }
            });
            Assert.Equal(new string[] { "customers", "orderlines" }, added.ToArray());
            Assert.Equal(new string[] { "Are you sure you want to delete orderlines?" }, shown.ToArray());
            // After the delete only customers is left among the secondary tables, while the row
            // object added last keeps orderlines.
            Assert.Single(metadata.secondarytables);
            Assert.Equal("orderlines", metadata.rowobjects[0].name);
        }

        /// <summary>
        /// New on the project runs the add-application wizard on a database table; Delete,
        /// confirmed, takes the application out again.
        /// </summary>
        [Fact]
        public void NavigatorAddsAndDeletesAnApplication()
        {
            mapProject project = sample();
            postgres(project);
            List<string> added = new List<string>();
            HashSet<Control> filled = new HashSet<Control>();
            List<string> shown = navigate(project, (navigator, tree, act) =>
            {
                // Add on the project node starts the add-application wizard.
                act("btnAddNew_Click", node(tree.Nodes, "Project: Shop"));
                foreach (mapApplication a in project.applications.application)
                    added.Add(a.name + " " + a.metadata.secondarytables[0].name);
                act("btnDeleteItem_Click", node(tree.Nodes, "Application: App2"));
            }, (f) =>
            {
                // Only wizard sheets are answered; other forms are left to run.
                if (!(f is WizardSheet))
                    return;
                // The first visible WizardPage found is handled, then the callback returns, so
                // each call does a single action.
                foreach (Control page in allControls(f))
                    if (page is WizardPage && page.Visible)
                    {
                        // The first time SelectMainTablePage is seen, orderlines is selected
                        // without clicking; a later call for the same sheet finds the page already
                        // in filled and presses Next.
                        if (filled.Add(page) && page is SelectMainTablePage)
                        {
                            ListBox tables = DesignerTests.find<ListBox>(page, "lstTables");
                            tables.SelectedIndex = tables.Items.IndexOf("orderlines");
                        }
                        else
                            DesignerTests.click(f, page is CompleteNewProjectPage ? "&Finish" : "&Next >");
                        return;
                    }
            });
            Assert.Equal(new string[] { "Sales customers", "App2 orderlines" }, added.ToArray());
            Assert.Equal(new string[] { "Are you sure you want to delete Application: App2?" }, shown.ToArray());
            Assert.Single(project.applications.application);
        }

        /// <summary>
        /// Add on a form's context menu adds an "Unnamed" item; Delete, confirmed, takes it out.
        /// </summary>
        [Fact]
        public void NavigatorAddsAndDeletesAMenuItem()
        {
            mapProject project = sample();
            mapOption form = project.applications.application[0].forms[0];
            List<string> added = new List<string>();
            List<string> shown = navigate(project, (navigator, tree, act) =>
            {
                // Add on the form's Context Menu node creates an item labelled Unnamed, which the
                // next step deletes by that label.
                act("btnAddNew_Click", node(tree.Nodes, "Context Menu"));
                foreach (mapMenuItem m in form.contextmenus)
                    added.Add(m.label);
                act("btnDeleteItem_Click", node(tree.Nodes, "Unnamed"));
            }, null);
            Assert.Equal(new string[] { "Unnamed" }, added.ToArray());
            Assert.Equal(new string[] { "Are you sure you want to delete Unnamed?" }, shown.ToArray());
            Assert.Empty(form.contextmenus);
        }

        /// <summary>
        /// A form dragged onto the top of another form's row in the navigator moves before it.
        /// </summary>
        [Fact]
        public void NavigatorReordersFormsByDragAndDrop()
        {
            mapProject project = sample();
            mapApplication app = project.applications.application[0];
            // A second form with one empty tab is appended, and parent references are set again so
            // the new form is linked into the model.
            app.forms = mapArrays.InsertAtEnd<mapOption>(app.forms, new mapOption() { name = "Second", id = "Second", tabs = new mapTabs() { tab = new mapTab[] { new mapTab() { fields = new mapFields() } } } });
            project.setParentReferences();
            List<string> ids = new List<string>();
            navigate(project, (navigator, tree, act) =>
            {
                UltraTreeNode main = node(tree.Nodes, "Main");
                // The parent is expanded so Main's row has screen bounds to drop on.
                main.Parent.Expanded = true;
                // A point 5 pixels into Main's row and 1 pixel below its top edge, converted to
                // screen coordinates because DragEventArgs carries screen coordinates.
                System.Drawing.Point top = tree.PointToScreen(new System.Drawing.Point(main.Bounds.X + 5, main.Bounds.Top + 1));
                // Second's node is made the dragged node before the drop handler runs.
                typeof(ProjectNavigator).GetField("dragNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(navigator, node(tree.Nodes, "Second"));
                // The drop handler is called directly with no drag data; it works from dragNode
                // and the drop point.
                typeof(ProjectNavigator).GetMethod("ut_NavigatorTree_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(navigator, new object[] { tree,
                    new DragEventArgs(null, 0, top.X, top.Y, DragDropEffects.Move, DragDropEffects.Move) });
                // Node texts under the parent are recorded while the tree is still open; the
                // model's form ids are added after run returns.
                foreach (UltraTreeNode n in main.Parent.Nodes)
                    ids.Add(n.Text);
            }, null);
            foreach (mapOption f in app.forms)
                ids.Add(f.id);
            // Tree order then model order, both expected as Second before Main.
            Assert.Equal(new string[] { "Second", "Main", "Second", "Main" }, ids.ToArray());
        }

        /// <summary>
        /// Save As writes the open project under the name typed in the file dialog (encrypted
        /// under a free licence), with its .deploy, and lists it first among the recent projects;
        /// the encrypted file opens again.
        /// </summary>
        [Fact]
        public void SaveAsWritesTheProjectUnderTheNewNameAndItOpens()
        {
            mapProject project = sample();
            // Both files sit in the sample project's own temp folder.
            string copy = Path.Combine(Path.GetDirectoryName(project.localPath), "Copy.map"), example = Path.Combine(Path.GetDirectoryName(project.localPath), "Example.map");
            bool typed = false, opened = false;
            List<string> shown = DesignerTests.run(() =>
            {
                frm_Main main = DesignerTests.designer();
                main.Project = project;
                // Save As is invoked with null arguments; its file dialog is answered by the
                // callback.
                typeof(frm_Main).GetMethod("saveAsToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, null });
                // an encrypted project of the examples, which any licence opens
                project.license = "examples:demo";
                project.dirty = false;
                // The project is serialized to XML, encrypted with encrypt2 and written as
                // Example.map, then opened through the designer.
                File.WriteAllText(example, AESEncryption.EncryptDecrypt.encrypt2(ObjectXMLSerializer<mapProject>.SaveToString(project)));
                opened = main.OpenMapProjectFile(example);
            }, (f) =>
            {
                // Only the first DialogForm is answered: the combo box proposing "Shop" gets the
                // full path of Copy.map, then Save is pressed.
                if (f.GetType().Name == "DialogForm" && !typed)
                {
                    typed = true;
                    foreach (Control c in allControls(f))
                        if (c is ComboBox && c.Text == "Shop")
                            c.Text = copy;
                    DesignerTests.click(f, "Save");
                }
            });
            // On failure the message lists every shown text, joined by "|".
            Assert.True(opened, string.Join("|", shown));
            // The project opened last is first in the recent list, and the copy saved before it is
            // second.
            Assert.Equal(new string[] { example, copy }, new string[] { AppSettings.appSettings.Recent0, AppSettings.appSettings.Recent1 });
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(copy), "Copy.deploy")));
            // No XML declaration in the copy means it was written encrypted.
            Assert.DoesNotContain("<?xml", File.ReadAllText(copy));
        }

        /// <summary>
        /// The start page lists the recent projects still on disk, newest first; the one clicked opens.
        /// </summary>
        [Fact]
        public void StartPageListsTheRecentProjectsAndOpensTheOneClicked()
        {
            mapProject project = sample(), older = sample();
            // The older project gets the examples licence and is rewritten as plain XML, so it can
            // be opened from the start page.
            older.license = "examples:demo";
            File.WriteAllText(older.localPath, ObjectXMLSerializer<mapProject>.SaveToString(older));
            // Recent0 to Recent7 are cleared through their public fields by name, so only the
            // three set below are listed.
            for (int i = 0; i < 8; i++)
                typeof(AppSettings).GetField("Recent" + i).SetValue(AppSettings.appSettings, "");
            AppSettings.appSettings.Recent0 = project.localPath;
            // Gone.map is never written, so it is expected to be left out of the list.
            AppSettings.appSettings.Recent1 = Path.Combine(Path.GetDirectoryName(project.localPath), "Gone.map");
            AppSettings.appSettings.Recent2 = older.localPath;
            List<string> listed = new List<string>();
            string opened = null;
            List<string> shown = DesignerTests.run(() =>
            {
                frm_Main main = DesignerTests.designer();
                // The designer's private start page is hosted in a window of its own, so its list
                // items get laid out with bounds.
                MapStartPageControl start = (MapStartPageControl)typeof(frm_Main).GetField("startPage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                using (Form window = new Form() { Size = new System.Drawing.Size(1000, 800) })
                {
                    start.Dock = DockStyle.Fill;
                    window.Controls.Add(start);
                    window.Show();
                    ListView recent = DesignerTests.find<ListView>(start, "RecentMapProjects");
                    foreach (ListViewItem item in recent.Items)
                        listed.Add(item.Name);
                    // With Gone.map left out, item 1 is the older project.
                    System.Drawing.Rectangle r = recent.Items[1].Bounds;
                    // The pointer is moved 2 pixels inside the item before the click handler runs,
                    // as a user hovers and then clicks.
                    typeof(MapStartPageControl).GetMethod("RecentMapProjects_MouseMove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(start, new object[] { recent, new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0) });
                    typeof(MapStartPageControl).GetMethod("RecentMapProjects_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(start, new object[] { recent, EventArgs.Empty });
                    // Null when no project was opened.
                    opened = main.Project == null ? null : main.Project.localPath;
                }
            }, null);
            Assert.Equal(new string[] { project.localPath, older.localPath }, listed.ToArray());
            Assert.Empty(shown);
            Assert.Equal(older.localPath, opened);
        }

        /// <summary>
        /// Types the path into the open file dialog and presses its button.
        /// </summary>
        static bool pickFile(Form f, string path, string button)
        {
            // False lets the caller's else-if chain try its next branch, so the step counter only
            // advances when a file dialog was answered.
            if (f.GetType().Name != "DialogForm")
                return false;
            foreach (Control c in allControls(f))
                if (c.GetType() == typeof(ComboBox) && c.Text == "")
                    c.Text = path;
            DesignerTests.click(f, button);
            return true;
        }

        /// <summary>
        /// The language manager exports the strings of every language, imports them back as
        /// edited in the file, and deletes a language once the user confirms.
        /// </summary>
        [Fact]
        public void LanguageManagerExportsImportsAndDeletes()
        {
            mapProject project = sample();
            // Language ids are read before French is added; the final assertion expects only "en"
            // once French is deleted.
            project.getLanguageIds();
            project.AddLanguage("fr");
            // Index 0 is English, holding Hello; index 1 is French, holding Bonjour.
            project.languages[0].setResourceString("res_1", "Hello");
            project.languages[1].setResourceString("res_1", "Bonjour");
            string file = Path.Combine(Path.GetDirectoryName(project.localPath), "strings.txt");
            // Advances by one only when a branch acts; any other form makes the callback return
            // without changing it.
            int step = 0;
            string exported = null;
            List<string> shown = DesignerTests.run(() =>
            {
                // the user confirms the delete
                Timer ok = new Timer() { Interval = 10 };
                ok.Tick += (s, e) =>
                {
                    // The open forms are copied first, since clicking OK can close a form while
                    // the loop runs.
                    foreach (Form f in new List<Form>(DesignerTests.openForms()))
                        if (f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) != null && f.Visible)
                            DesignerTests.click(f, "OK");
                };
                ok.Start();
                // The timer is started before the manager opens and stopped after doDialog
                // returns, so it covers the whole time the manager is open.
                MapLanguageManagerDialog.doDialog(project);
                ok.Stop();
            }, (f) =>
            {
                // Steps run in order: export, save dialog, edit the file and import, open dialog,
                // check and delete, then close.
                if (step == 0 && f is MapLanguageManagerDialog)
                    DesignerTests.click(f, "Export Language File");
                else if (step == 1 && pickFile(f, file, "Save")) { }
                else if (step == 2 && f is MapLanguageManagerDialog && File.Exists(file))
                {
                    // The export is kept for the assertion, and the file is rewritten with Bonjour
                    // replaced by Salut before it is imported.
                    exported = File.ReadAllText(file);
                    File.WriteAllText(file, exported.Replace("Bonjour", "Salut"));
                    DesignerTests.click(f, "Import Language File");
                }
                else if (step == 3 && pickFile(f, file, "Open")) { }
                else if (step == 4 && f is MapLanguageManagerDialog)
                {
                    // The import changed the French string from Bonjour to Salut.
                    Assert.Equal("Salut", project.languages[1].getResourceString("res_1"));
                    DesignerTests.find<ListBox>(f, "lstLangs").SelectedIndex = 1;
                    DesignerTests.click(f, "Delete Selected");
                }
                else if (step == 5 && f is MapLanguageManagerDialog && project.languages.Length == 1)
                    DesignerTests.click(f, "Ok");
                else
                    return;
                step++;
            });
            // Carriage returns are removed so the expected text holds on any line ending: a
            // section per string, then a key=value line per language.
            Assert.StartsWith("[res_1]\nen=Hello\nfr=Bonjour\n", exported.Replace("\r", ""));
            Assert.Equal(new string[] { "en" }, project.getLanguageIds());
        }

        /// <summary>
        /// The form's design surface with its toolbox; job runs on it.
        /// </summary>
        static List<string> design(mapProject project, Action<MapEditPanel, mapOption> job, Action<Form> user)
        {
            return navigate(project, (navigator, tree, act) =>
            {
                mapOption form = project.applications.application[0].forms[0];
                // The first application's edit panel is fetched and initialized with its first
                // form before job runs on it.
                MapEditPanel panel = navigator.getMapEditPanel(true, project.applications.application[0]);
                panel.Init(form, null, null);
                job(panel, form);
            }, user);
        }

        /// <summary>
        /// The Layout items of the toolbox dropped on the design surface: a tab, a header, a footer,
        /// a grid and a chart on a table the user picks.
        /// </summary>
        [Fact]
        public void TabsHeaderFooterGridAndChartDroppedOnTheDesignSurface()
        {
            mapProject project = sample();
            List<string> shown = design(project, (panel, form) =>
            {
                // Each key names an item of the toolbox's Layout group, dropped in this order.
                foreach (string key in new string[] { "tab", "Header", "Footer", "grid", "chart" })
                {
                    // The surface is looked up anew for each drop, taking the first
                    // MapTabFieldsControl in walk order.
                    MapTabFieldsControl surface = null;
                    foreach (Control c in allControls(panel))
                        if (c is MapTabFieldsControl && surface == null)
                            surface = (MapTabFieldsControl)c;
                    object item = DesignerTests.find<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>(panel, "toolbox").Groups["Layout"].Items[key];
                    // The toolbox item is wrapped in a DataObject as the drag data and dropped at
                    // (10, 10) with every effect allowed.
                    surface.mapFields_DragDrop(surface, new DragEventArgs(new DataObject(item), 0, 10, 10, DragDropEffects.All, DragDropEffects.All));
                }
            }, (f) =>
            {
                // The grid drop asks for a table, answered with customers.
                if (f.GetType().Name == "TableDialog")
                {
                    DesignerTests.find<ListBox>(f, "lstTables").SelectedItem = "customers";
                    DesignerTests.click(f, "OK");
                }
            });
            Assert.Empty(shown);
            // The dropped tab is the second one and is named tab2.
            Assert.Equal("tab2", form(project).tabs.tab[1].name);
            Assert.NotNull(form(project).tabs.header);
            Assert.NotNull(form(project).tabs.footer);
            object[] fields = (object[])form(project).tabs.tab[0].fields.Items;
            // The grid and the chart both land on the first tab, in drop order.
            Assert.Equal(2, fields.Length);
            Assert.Equal("customers", ((mapGrid)fields[0]).table);
            Assert.Equal(mapGridLayout.Chart, ((mapGrid)fields[1]).layout);
        }

        static mapOption form(mapProject project)
        {
            return project.applications.application[0].forms[0];
        }

        /// <summary>
        /// A property set through the property page of the project, the application, a form, a
        /// menu item and a grid picked in the navigator, and of a field clicked on the design
        /// surface, lands in the model.
        /// </summary>
        [Fact]
        public void PropertyPagesSetTheModel()
        {
            mapProject project = sample();
            mapOption main = form(project);
            mapField field = new mapField() { type = mapFieldType.textbox, title = "Name" };
            mapGrid grid = new mapGrid();
            // A text box and a grid on the first tab, plus one context menu item, give the
            // navigator and design surface something to pick.
            main.tabs.tab[0].fields.Items = new object[] { field, grid };
            main.contextmenus = new mapMenuItem[] { new mapMenuItem() { label = "Send", menutype = mapMenuItemTypes.Action } };
            project.setParentReferences();
            // The grid is loaded on customers after parent references are set.
            grid.LoadGrid("customers");
            List<string> shown = navigate(project, (navigator, tree, act) =>
            {
                Action<string, object> set = (label, value) =>
                {
                    // The page is found anew on each call, and the value is set through its
                    // PropertyDescriptor on the selected object, not by typing into the grid.
                    PropertyGrid page = DesignerTests.find<PropertyGrid>(navigator.getExistingMapEditPanel(), "pg_Properties");
                    gridItem(page, label).PropertyDescriptor.SetValue(page.SelectedObject, value);
                };
                pick(tree, "Project: Shop");
                set("Project Name", "Shop2");
                pick(tree, "Application: Sales");
                set("Name", "Sales2");
                set("Maps Menu Items", new MapMenuItemProperty[] { new MapMenuItemProperty(new mapMenuItem() { label = "Route" }) });
                pick(tree, "Main");
                set("BackColor", mapColors.LightGray);
                pick(tree, "Send");
                set("Type", MapMenuItemProperty.nonDeprecatedMenuTypes.Separator);
                // The grid's node in the tree is labelled with the grid's ToString.
                pick(tree, grid.ToString());
                set("Shortcut", "2");
                // Clicking the field's control on the design surface selects it, so the next set
                // goes to the field.
                navigator.getExistingMapEditPanel().Control_Click((Control)field.mapControl, null);
                set("Shortcut", "1");
            }, null);
            Assert.Empty(shown);
            // Each expected value matches one set above, in the same order.
            Assert.Equal(new string[] { "Shop2", "Sales2", "LightGray", "Sep1", "2", "1" },
                new string[] { project.name, project.applications.application[0].name, ((mapGuiObject)main.colors).BackColor.ToString(), main.contextmenus[0].menutype.ToString(), grid.shortcut, field.shortcut });
            Assert.Null(project.applications.application[0].contactmenuitems);
            Assert.Equal("Route", project.applications.application[0].mapsmenuitems[0].label);
        }

        static GridItem gridItem(PropertyGrid page, string label)
        {
            // Climbs from the selected item to the root, so the search covers the whole page
            // whatever is selected.
            GridItem root = page.SelectedGridItem;
            while (root.Parent != null)
                root = root.Parent;
            // Only two levels are searched, categories and then their properties; null means no
            // property under any category has that label.
            foreach (GridItem category in root.GridItems)
                foreach (GridItem property in category.GridItems)
                    if (property.Label == label)
                        return property;
            return null;
        }

        /// <summary>
        /// The user presses the button of the property on the page: its editor runs with the page's
        /// editor service, and what it returns is set.
        /// </summary>
        static void edit(PropertyGrid page, string label)
        {
            GridItem item = gridItem(page, label);
            object service = null;
            // The last control in the page's tree that implements the editor service is used.
            foreach (Control c in allControls(page))
                if (c is System.Windows.Forms.Design.IWindowsFormsEditorService)
                    service = c;
            // EditValue is looked up on the item's runtime type by reflection and invoked with the
            // service found.
            item.GetType().GetMethod("EditValue").Invoke(item, new object[] { service });
        }

        /// <summary>
        /// The property grid's drop-down for an editor: the user acts on the control it drops down.
        /// </summary>
        class DropDown : IServiceProvider, System.Windows.Forms.Design.IWindowsFormsEditorService
        {
            /// <summary>
            /// Called with the control the editor drops down, synchronously, in place of showing
            /// it.
            /// </summary>
            internal Action<Control> user;
            internal bool closed;
            /// <summary>
            /// Returns itself for any service type, so the editor gets this object as its editor
            /// service.
            /// </summary>
            public object GetService(Type type) { return this; }
            public void DropDownControl(Control control) { user(control); }
            public void CloseDropDown() { closed = true; }
            /// <summary>
            /// Dialogs are still shown modally and answered by run's callback.
            /// </summary>
            public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }
        }

        /// <summary>
        /// The colour editor of a form's background lists the colours without the transparent
        /// ones; the one the user clicks is returned and the drop-down closes.
        /// </summary>
        [Fact]
        public void ColourEditorReturnsTheColourPicked()
        {
            List<object> offered = new List<object>();
            DropDown dropDown = new DropDown() { user = (c) =>
            {
                // Everything the list offers is recorded before LightGreen is selected.
                offered.AddRange(((ListBox)c).Items.Cast<object>());
                ((ListBox)c).SelectedItem = mapColors.LightGreen;
                // OnClick is protected, so it is invoked by reflection to stand in for the user's
                // click.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
            } };
            // No type-descriptor context is passed; the drop-down is the service provider and
            // White the value being edited.
            object picked = new MapColorEditorNoTransparency().EditValue(null, dropDown, mapColors.White);
            Assert.DoesNotContain(mapColors.Transparent, offered);
            Assert.Contains(mapColors.White, offered);
            Assert.True(dropDown.closed);
            Assert.Equal(mapColors.LightGreen, picked);
        }

        /// <summary>
        /// A menu item's actions edited in the action list dialog: each action is offered once, a
        /// Synch action asks for its rule and a ShowScreen action for its form, and on OK the list
        /// lands in the menu item under the names the client reads, passing the project check.
        /// </summary>
        [Fact]
        public void ActionEditorSetsTheMenuItemsActions()
        {
            mapProject project = sample();
            form(project).contextmenus = new mapMenuItem[] { new mapMenuItem() { label = "Send", menutype = mapMenuItemTypes.Action } };
            project.setParentReferences();
            // Step 0 adds a Synch action, step 1 sets a ShowScreen action and presses OK, and step
            // 2 means done.
            int step = 0;
            List<string> offered = null;
            int asked = 0;
            List<string> shown = navigate(project, (navigator, tree, act) =>
            {
                pick(tree, "Send");
                edit(DesignerTests.find<PropertyGrid>(navigator.getExistingMapEditPanel(), "pg_Properties"), "Menu Actions");
            }, (f) =>
            {
                // The callback waits until the dialog has a type combo for the current step, and
                // ignores every form once both steps are done.
                if (!(f is ActionArrayEditDialog) || step == 2 || f.Controls.Find("cmbFormActionTypes", true).Length <= step)
                    return;
                ((Infragistics.Win.UltraWinTabControl.UltraTabControl)f.Controls.Find("ultraTabControl1", true)[step]).Tabs[0].Selected = true;
                ComboBox types = (ComboBox)f.Controls.Find("cmbFormActionTypes", true)[step];
                // Step 0 uses the Synch rule combo and step 1 the qualifier combo, where the form
                // is chosen.
                ComboBox choice = (ComboBox)f.Controls.Find(step == 0 ? "cmbSynch" : "cmbQualifier", true)[step];
                if (step == 0)
                    offered = types.Items.Cast<object>().Select(o => o.ToString().ToLower()).ToList();
                types.SelectedIndex = types.FindStringExact(step == 0 ? "Synch" : "ShowScreen");
                // A choice combo that is visible counts as being asked, so 2 means both the rule
                // and the form were asked for.
                asked += choice.Visible ? 1 : 0;
                choice.SelectedIndex = choice.FindStringExact(step == 0 ? "Get All" : "Toplevel: Main");
                // Post-increment: step 0 presses Add Action and step 1 presses OK.
                DesignerTests.click(f, step++ == 0 ? "Add Action" : "OK");
            });
            List<CheckError> errors = new List<CheckError>();
            // The project check collects errors, and the saved XML is searched for both actions
            // under their attribute names.
            project.Check(errors, true);
            Assert.Empty(shown);
            Assert.Equal(offered.Distinct().Count(), offered.Count);
            Assert.Equal(2, asked);
            string file = ObjectXMLSerializer<mapProject>.SaveToString(project);
            Assert.Contains("<action action=\"Synch\" actionstring=\"Get All\"", file);
            Assert.Contains("<action action=\"ShowScreen\" actionstring=\"Toplevel: Main\"", file);
            Assert.DoesNotContain(errors, e => e.type == CheckError.Types.Error);
        }

        /// <summary>
        /// A button's actions edited in the trigger dialog: a trigger added there lands in the field on OK.
        /// </summary>
        [Fact]
        public void FieldActionEditorAddsATriggerToTheField()
        {
            mapProject project = sample();
            mapField button = new mapField() { type = mapFieldType.button, title = "Go" };
            form(project).tabs.tab[0].fields.Items = new object[] { button };
            project.setParentReferences();
            bool added = false;
            List<string> shown = navigate(project, (navigator, tree, act) =>
            {
                pick(tree, "Main");
                // With Main picked, clicking the button's control on the design surface shows the
                // button's properties.
                navigator.getExistingMapEditPanel().Control_Click((Control)button.mapControl, null);
                edit(DesignerTests.find<PropertyGrid>(navigator.getExistingMapEditPanel(), "pg_Properties"), "Button Actions");
            }, (f) =>
            {
                if (!(f is MapFieldActionEditorDialog))
                    return;
                // The first call adds a trigger; the next call for the dialog presses OK.
                if (!added)
                {
                    added = true;
                    DesignerTests.click(f, "Add Trigger");
                }
                else
                    DesignerTests.click(f, "OK");
            });
            Assert.Empty(shown);
            Assert.Single(button.fieldactions);
        }

        /// <summary>
        /// A menu rule's condition edited in the condition dialog: field, operator and value set in
        /// the condition control land in the rule on Ok.
        /// </summary>
        [Fact]
        public void MenuConditionEditorSetsTheCondition()
        {
            mapProject project = sample();
            mapField name = new mapField() { type = mapFieldType.textbox, title = "Name", id = "name" };
            form(project).tabs.tab[0].fields.Items = new object[] { name };
            mapMenuRule rule = new mapMenuRule();
            form(project).contextmenus = new mapMenuItem[] { new mapMenuItem() { label = "Send", menutype = mapMenuItemTypes.Action, menurules = new mapMenuRule[] { rule } } };
            project.setParentReferences();
            bool set = false;
            List<string> shown = DesignerTests.run(() =>
            {
                using (Form window = new Form())
                {
                    // The rule's property object is shown in a bare PropertyGrid in its own
                    // window, without the navigator.
                    PropertyGrid page = new PropertyGrid() { Dock = DockStyle.Fill, SelectedObject = new MapMenuRuleProperty(rule) };
                    window.Controls.Add(page);
                    window.Show();
                    edit(page, "Menu Condition");
                }
            }, (f) =>
            {
                if (!(f is MapMenuConditionEditorDialog))
                    return;
                // The first call fills the condition and the next one presses Ok, so it relies on
                // the callback being called again for the same dialog.
                if (!set)
                {
                    set = true;
                    ComboBox field = DesignerTests.find<ComboBox>(f, "cmbField"), op = DesignerTests.find<ComboBox>(f, "cmbOperator");
                    // Index 1 of the field combo gives the field id "name" expected below, and the
                    // last operator is taken.
                    field.SelectedIndex = 1;
                    op.SelectedIndex = op.Items.Count - 1;
                    DesignerTests.find<Control>(f, "txtValue").Text = "x";
                }
                else
                    DesignerTests.click(f, "Ok");
            });
            Assert.Empty(shown);
            Assert.Equal(new string[] { "name", "x" }, new string[] { rule.menuconditions[0].field, rule.menuconditions[0].value });
        }
    }
}
