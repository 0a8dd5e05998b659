/*
 * Drives the designer's windows from xunit tests. Each test builds a project or a control, runs
 * the work on an STA thread through run, and lets a timer-driven callback act for the user on
 * whatever forms are open. On each tick, run's timer first collects and closes a message box,
 * found by its private msgbox_text field, then hands each visible form to the test's user
 * callback, so a dialog blocked in ShowDialog can be filled in and dismissed. sample writes and
 * reloads a small project in a fresh temp folder, and most tests start from it. Tests whose work
 * ends on a BackgroundWorker run in an AppDomain of their own through ownDomain, which passes
 * their arguments as domain data under the keys "0", "1" and so on. Several tests reach private
 * handlers and fields by reflection, so renaming those members in the designer breaks these tests.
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
using Infragistics.Win.UltraWinTree;
using Wizard.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The designer's own classes, behind the licence gate: an unactivated licence built in memory.
    /// </summary>
    [Collection("Designer windows")]
    public class DesignerTests
    {
        /// <summary>
        /// xunit builds a new instance for each test, so every test starts with the same
        /// unactivated licence in the static curLicense. The tests that run in a domain of their
        /// own set it again there, because static fields belong to each AppDomain.
        /// </summary>
        public DesignerTests()
        {
            LicenseActivation.curLicense = new LicenseActivation("not a key");
        }

        /// <summary>
        /// Runs the action on a window thread while a user acts on each of its open windows every 100 ms;
        /// returns the texts of the message boxes, closing each (Mono's keeps its text in msgbox_text).
        /// </summary>
        internal static List<string> run(Action action, Action<Form> user)
        {
            // Filled on the window thread and read after Join; this list is what run returns.
            List<string> shown = new List<string>();
            // Holds an exception the action threw on the window thread. It is rethrown on the
            // calling thread after Join, so the failure surfaces in the test instead of ending the
            // window thread.
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                // A WinForms timer ticks on this thread's message loop. A modal ShowDialog or a
                // message box keeps that loop pumping, so the tick handler runs while action is
                // still blocked inside the dialog.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // The list is copied first because closing a form changes
                    // Application.OpenForms during the loop. Message boxes are handled before the
                    // user callback, one per tick: after the first is closed the tick ends, and
                    // the next tick sees a fresh list.
                    foreach (Form f in new List<Form>(openForms()))
                    {
                        // A form that has the private msgbox_text field is taken as a message box.
                        // For other forms GetField gives null, and they are left to the user
                        // callback.
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        // InvokeRequired is true for a form whose handle belongs to another
                        // thread, so forms of other threads are neither read nor closed here.
                        if (text != null && !f.InvokeRequired)
                        {
                            shown.Add((string)text.GetValue(f));
                            f.Close();
                            return;
                        }
                    }
                    // The user callback sees every visible form of this thread on each tick. It
                    // must track for itself what it has already done, as the added, filled and
                    // loggedIn flags in the tests do.
                    foreach (Form f in new List<Form>(openForms()))
                        if (!f.InvokeRequired && f.Visible && user != null)
                            user(f);
                };
                timer.Start();
                // action usually blocks in a modal dialog, and the timer keeps firing inside it
                // until the dialog closes.
                try { action(); }
                catch (Exception e) { error = e; }
                // Stopped once action returns, so no tick runs while the thread is ending.
                timer.Stop();
            });
            // WinForms windows and dialogs need a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Sixty seconds bound a dialog that is never closed. The failure message carries the
            // message-box texts seen so far, which show what the designer was saying when it
            // blocked.
            Assert.True(ui.Join(60000), "still open; messages: " + string.Join(" | ", shown));
            // The original exception is kept as the inner exception.
            if (error != null)
                throw new Exception("designer failed", error);
            return shown;
        }

        /// <summary>
        /// The language manager adds the picked language to the project on Ok.
        /// </summary>
        [Fact]
        public void LanguageManagerAddsALanguage()
        {
            // A unique temp folder per test, so files saved by different tests never collide.
            mapProject project = sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            // Precondition: the sample project has no French language yet.
            Assert.DoesNotContain("fr", project.getLanguageIds());
            // The callback runs on every tick, so this flag makes the add happen once and lets a
            // later tick press Ok.
            bool added = false;
            run(() => MapLanguageManagerDialog.doDialog(project), (f) =>
            {
                if (!(f is MapLanguageManagerDialog))
                    return;
                if (!added)
                {
                    added = true;
                    ComboBox langs = find<ComboBox>(f, "cmbAvailableLangs");
                    // The combo is given the language object that FindLangById returns for the id
                    // "fr".
                    langs.SelectedItem = mapProject.FindLangById("fr");
                    // click posts the press, so the language is added after this tick returns, and
                    // the Ok comes on a later tick.
                    click(f, "-> Add Language");
                }
                else
                    click(f, "Ok");
            });
            // Checked after run returns, when doDialog's dialog has closed.
            Assert.Contains("fr", project.getLanguageIds());
        }

        /// <summary>
        /// Mono hands a BackgroundWorker's completion to the first thread that made a window in the
        /// domain: a test whose job ends in one runs in a domain of its own.
        /// </summary>
        internal static void ownDomain(CrossAppDomainDelegate test, params object[] args)
        {
            // The new domain takes the current setup, so it loads the same assemblies from the
            // same base folder.
            AppDomain domain = AppDomain.CreateDomain("designer", null, AppDomain.CurrentDomain.SetupInformation);
            // Arguments are stored under their index written as text ("0", "1", ...) and read back
            // with GetData in the callback. They cross the domain boundary, so they must be
            // serializable, as the enum and string used here are.
            for (int i = 0; i < args.Length; i++)
                domain.SetData(i.ToString(), args[i]);
            // not unloaded: Mono's Npgsql fails in the test domain after a domain that used it is unloaded
            domain.DoCallBack(test);
        }

        /// <summary>
        /// Wraps the non-generic Application.OpenForms as IEnumerable&lt;Form&gt;, so it can be
        /// copied into a List&lt;Form&gt; before forms are closed.
        /// </summary>
        internal static IEnumerable<Form> openForms()
        {
            foreach (Form f in Application.OpenForms)
                yield return f;
        }

        /// <summary>
        /// Searches the whole subtree by control Name and casts the first match. With no match, the
        /// [0] index throws IndexOutOfRangeException; a control of the wrong type throws
        /// InvalidCastException.
        /// </summary>
        internal static T find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Searches the control tree depth first for an enabled Button whose Text equals text
        /// exactly, mnemonic ampersand included, as in "&amp;Next &gt;" or "&amp;Finish".
        /// </summary>
        internal static void click(Control root, string text)
        {
            foreach (Control c in root.Controls)
            {
                if (c is Button && c.Text == text && c.Enabled)
                {
                    // posted, so that a dialog it opens leaves the user acting
                    c.BeginInvoke(new Action(((Button)c).PerformClick));
                    return;
                }
                // Descends into containers such as panels, group boxes and wizard pages.
                click(c, text);
            }
        }

        /// <summary>
        /// The designer's start, run as its exe in a domain of its own: without an activation key the
        /// activation dialog shows; cancelled, the designer says so and exits.
        /// </summary>
        [Fact]
        public void StartWithoutAKeyAsksForActivationAndExits()
        {
            // A separate domain lets the designer's exe run its Main with its own statics and its
            // own Application state.
            AppDomain designer = AppDomain.CreateDomain("designer", null, AppDomain.CurrentDomain.SetupInformation);
            // Starts the user timer inside that domain before the exe runs, so it is already
            // watching when the activation dialog appears.
            designer.DoCallBack(cancelActivation);
            // ExecuteAssembly runs the designer's entry point on this STA thread, and the thread
            // ends when Main returns.
            Thread ui = new Thread(() => designer.ExecuteAssembly(typeof(Bravinix.AppBuilder.Program).Assembly.Location, new string[0]));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Thirty seconds for the designer to give up and exit after the cancel.
            Assert.True(ui.Join(30000));
            // The flags are read from the designer's domain, where cancelActivation's timer stored
            // them.
            Assert.Equal(true, designer.GetData("asked"));
            Assert.Equal(WhiteLabel.productName + " has not been activated", designer.GetData("shown"));
        }

        /// <summary>
        /// Keeps the threading timer referenced, so it is not collected while the designer runs. It
        /// is assigned inside the designer's domain, so it is that domain's copy of the static that
        /// holds it.
        /// </summary>
        static System.Threading.Timer user;

        /// <summary>
        /// In the designer's domain: the user cancels the activation dialog and closes the message box.
        /// </summary>
        static void cancelActivation()
        {
            // A thread-pool timer, first firing after 500 ms and then every 500 ms. It can't touch
            // forms from its own thread, so each action is posted with BeginInvoke to the form's
            // thread.
            user = new System.Threading.Timer(delegate
            {
                foreach (Form f in new List<Form>(openForms()))
                {
                    // BeginInvoke needs a created handle; a form not yet shown is skipped until a
                    // later tick.
                    if (!f.IsHandleCreated)
                        continue;
                    f.BeginInvoke(new Action(() =>
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        // IsDisposed guards against a box already closed by an action queued on an
                        // earlier tick, since several ticks may queue work for the same form.
                        if (text != null && !f.IsDisposed)
                        {
                            AppDomain.CurrentDomain.SetData("shown", text.GetValue(f));
                            f.Close();
                        }
                        else if (f is frmActivate && f.Visible)
                        {
                            AppDomain.CurrentDomain.SetData("asked", true);
                            // Setting DialogResult on a modal form closes it and returns that
                            // value from ShowDialog.
                            f.DialogResult = DialogResult.Cancel;
                        }
                    }));
                }
            }, null, 500, 500);
        }

        /// <summary>
        /// Each page of the new project wizard is filled in once, then Next (or Finish) is pressed.
        /// </summary>
        [Fact]
        public void NewProjectWizardGivesTheChosenTableAndAScreen()
        {
            // A unique temp folder, created up front for the wizard's project directory field.
            string folder = Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // An empty project; the wizard fills in its applications, tables and forms.
            mapProject project = new mapProject() { xsdversion = "3.2" };
            DialogResult result = DialogResult.None;
            // Pages already filled in. The first tick on a page fills it and a later tick presses
            // Next. This gives posted actions, such as the Test button's message box, time to
            // finish first.
            HashSet<Control> filled = new HashSet<Control>();
            List<string> pages = new List<string>();
            List<string> shown = run(() =>
            {
                NewProjectWizard wizard = new NewProjectWizard(project);
                result = wizard.ShowDialog();
            }, (f) =>
            {
                if (!(f is WizardSheet))
                    return;
                WizardPage page = null;
                // The last visible WizardPage found in the tree walk is taken as the current page.
                foreach (Control c in allControls(f))
                    if (c is WizardPage && c.Visible)
                        page = (WizardPage)c;
                if (page == null)
                    return;
                if (filled.Add(page))
                {
                    pages.Add(page.Name);
                    if (page is WelcomeNewProject)
                    {
                        // Project folder and name; the save at the end is expected to write
                        // Orders.map into this folder.
                        find<SmsDirectoryPath>(page, "smsDP_ProjectEditDirectoryPath").Text = folder;
                        find<Control>(page, "ute_ProjectEditProjectName").Text = "Orders";
                    }
                    else if (page is DataSourceWizardPage)
                    {
                        ComboBox type = find<ComboBox>(page, "cmbNativeDBType");
                        type.SelectedIndex = type.FindStringExact("Postgres");
                        find<Control>(page, "txtNativeServer").Text = "127.0.0.1";
                        find<Control>(page, "txtNativePort").Text = "5432";
                        find<Control>(page, "txtNativeUser").Text = "maptest";
                        find<Control>(page, "txtNativePw").Text = "maptest";
                        find<Control>(page, "cmbNativeDbName").Text = "maptest";
                        click(page, "Test");
                    }
                    else if (page is SelectMainTablePage)
                    {
                        ListBox tables = find<ListBox>(page, "lstTables");
                        // IndexOf gives -1 when no table is named customers, and that index clears
                        // the selection.
                        tables.SelectedIndex = tables.Items.IndexOf("customers");
                    }
                    // Filling ends this tick; Next is pressed on a following one.
                    return;
                }
                // The last page offers Finish instead of Next.
                click(f, page is CompleteNewProjectPage ? "&Finish" : "&Next >");
            });
            Assert.Equal(DialogResult.OK, result);
            // The pages in the order the wizard showed them, each recorded once, the first time it
            // was seen.
            Assert.Equal(new string[] { "WelcomeNewProject", "DataSourceWizardPage", "SelectMainTablePage", "SelectTableFieldsPage",
                "ApplicationsWizardPage", "AppOptionWizardPage", "CompleteNewProjectPage" }, pages.ToArray());
            Assert.StartsWith("Connected ok", shown[0]);
            // What the wizard wrote into the project: an application named App1, customers as its
            // table with id as its first field and a Get All rule, and a Main form whose first tab
            // holds a grid on customers.
            mapApplication app = project.applications.application[0];
            Assert.Equal("App1", app.name);
            Assert.Equal("customers", app.metadata.secondarytables[0].name);
            Assert.Equal("id", app.metadata.secondarytables[0].fields[0].name);
            Assert.Equal("Get All", app.metadata.secondarytables[0].synchPolicies[0].name);
            Assert.Equal("Main", app.forms[0].name);
            Assert.Equal("customers", ((mapGrid)app.forms[0].tabs.tab[0].fields.Items[0]).table);
            // frm_Main saves the new project at once: the .map (encrypted under a free licence) and the .deploy
            Assert.True(project.save(false));
            Assert.True(File.Exists(Path.Combine(folder, "Orders.map")));
            // The .deploy holds the connection settings typed on the data source page, so the user
            // name appears in it.
            Assert.Contains("maptest", File.ReadAllText(Path.Combine(folder, "Orders.deploy")));
        }

        /// <summary>
        /// A project with one application, its table and a form, saved and loaded again.
        /// </summary>
        internal static mapProject sample(string folder)
        {
            // Built in memory: project Shop with the application Sales, a customers table of id
            // (key, integer) and name (text), a Get All rule that deletes all rows before sending
            // the table's records, and a Main form with one empty tab.
            mapProject p = new mapProject() { xsdversion = "3.2", name = "Shop" };
            mapApplication app = new mapApplication() { name = "Sales", metadata = new mapMetaData() };
            mapSynchPolicy getAll = new mapSynchPolicy() { name = "Get All", deleteall = true, whereclause = new mapWhereclause() { sendrecords = "<%TABLESELECT%>" } };
            app.metadata.secondarytables = new mapTable[] { new mapTable() { name = "customers", synchPolicies = new mapSynchPolicy[] { getAll },
                fields = new mapTableField[] { new mapTableField() { name = "id", pk = true, type = mapFieldDefType.integer }, new mapTableField() { name = "name", type = mapFieldDefType.text } } } };
            mapOption form = new mapOption() { name = "Main", id = "Main", tabs = new mapTabs() { tab = new mapTab[] { new mapTab() { fields = new mapFields() } } } };
            app.forms = new mapOption[] { form };
            p.applications = new mapApplications() { application = new mapApplication[] { app } };
            p.setParentReferences();
            Directory.CreateDirectory(folder);
            p.localPath = Path.Combine(folder, "Shop.map");
            // The save writes Shop.map and a Shop.deploy beside it, which
            // OpenSaveAndTheOpenTimeLicenceCheck copies.
            Assert.True(p.save(false));
            bool decoded = false;
            // The test works on the reloaded copy, so everything it checks has been through the
            // file format. The decoded flag the load sets is not used.
            p = mapProject.loadFromFile(p.localPath, ref decoded);
            // as frm_Main does when it takes the project
            p.setParentReferences();
            return p;
        }

        /// <summary>
        /// Appends each node's text in preorder: a node, then all its descendants, then its next
        /// sibling. Returns the list passed in.
        /// </summary>
        static List<string> texts(TreeNodesCollection nodes, List<string> all)
        {
            foreach (UltraTreeNode n in nodes)
            {
                all.Add(n.Text);
                texts(n.Nodes, all);
            }
            return all;
        }

        /// <summary>
        /// The tree of a loaded project, and the error list checking it (validate) shows.
        /// </summary>
        [Fact]
        public void NavigatorTreeShowsApplicationsTablesAndFormsAndTheErrorListTheFaults()
        {
            mapProject project = sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            // Clearing the table's synch rules produces the error asserted below.
            project.applications.application[0].metadata.secondarytables[0].synchPolicies = null;
            List<string> nodes = null, errors = new List<string>();
            run(() =>
            {
                // A plain host form; it is disposed at the end of the using block, after the texts
                // have been read.
                using (Form main = new Form())
                {
                    ProjectNavigator navigator = new ProjectNavigator() { Dock = DockStyle.Fill };
                    main.Controls.Add(navigator);
                    main.Show();
                    // Loading fills the tree, and the assertions show it also fills the error list
                    // of the existing edit panel.
                    navigator.NewLoadProjectIntoForm(project);
                    nodes = texts(find<UltraTree>(navigator, "ut_NavigatorTree").Nodes, new List<string>());
                    foreach (ListViewItem item in find<ListView>(navigator.getExistingMapEditPanel(), "lvErrors").Items)
                        errors.Add(item.Text);
                }
            }, null);
            // The first six texts follow the preorder walk: the project, its start screen, the
            // application, then its data, tables and the one table.
            Assert.Equal(new string[] { "Project: Shop", "StartScreen", "Application: Sales", "Data", "Tables", "customers" }, nodes.GetRange(0, 6).ToArray());
            Assert.Contains("Main", nodes);
            // Exact list and order: the error from the cleared rules and two warnings about the
            // Main form with its empty tab.
            Assert.Equal(new string[] { "Error: 156  Synch Rules: not set in customers", "Warn: 152  screen: no grid or fields in Tabs Main", "Warn: 166  escapemenu: not set in Form #1 Main" }, errors.ToArray());
        }

        /// <summary>
        /// Depth-first search that returns the first node whose text matches, or null when none
        /// does.
        /// </summary>
        static UltraTreeNode node(TreeNodesCollection nodes, string text)
        {
            foreach (UltraTreeNode n in nodes)
            {
                UltraTreeNode found = n.Text == text ? n : node(n.Nodes, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The navigator's Add on an application's forms adds a form, its menu copies one under a
        /// new name and deletes one.
        /// </summary>
        [Fact]
        public void NavigatorAddsCopiesAndDeletesAForm()
        {
            mapProject project = sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            mapApplication app = project.applications.application[0];
            List<string> ids = new List<string>();
            run(() =>
            {
                using (Form main = new Form())
                {
                    ProjectNavigator navigator = new ProjectNavigator() { Dock = DockStyle.Fill };
                    main.Controls.Add(navigator);
                    main.Show();
                    navigator.NewLoadProjectIntoForm(project);
                    UltraTree tree = find<UltraTree>(navigator, "ut_NavigatorTree");
                    // The handlers act on the node kept in the private dragNode field, so act sets
                    // that field and then invokes the named private click handler with a null
                    // sender.
                    FieldInfo dragNode = typeof(ProjectNavigator).GetField("dragNode", BindingFlags.NonPublic | BindingFlags.Instance);
                    Action<string, UltraTreeNode> act = (name, n) =>
                    {
                        dragNode.SetValue(navigator, n);
                        typeof(ProjectNavigator).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(navigator, new object[] { null, EventArgs.Empty });
                    };
                    // The parent of the Main node is the forms node that Add acts on.
                    UltraTreeNode forms = node(tree.Nodes, "Main").Parent;
                    // Add makes a new form; the ids asserted show it gets the id Form1.
                    act("btnAddNew_Click", forms);
                    // Copy asks for the new name in a GetFormName dialog, which the user callback
                    // answers with Copy.
                    act("toolStripMenuCopyform_Click", node(tree.Nodes, "Main"));
                    // Main is looked up again; deleting it leaves the added form and the copy.
                    act("toolStripMenuDeleteForm_Click", node(tree.Nodes, "Main"));
                    foreach (mapOption f in app.forms)
                        ids.Add(f.id);
                }
            }, (f) =>
            {
                // No flag is needed here: OK closes the dialog, so a later tick no longer finds
                // it.
                if (f is GetFormName)
                {
                    find<Control>(f, "txtId").Text = "Copy";
                    click(f, "OK");
                }
            });
            // The application's forms in their final order, with Main gone.
            Assert.Equal(new string[] { "Form1", "Copy" }, ids.ToArray());
        }

        /// <summary>
        /// The upload conditions of a table's synch rule: two added, the first set to a field,
        /// operator and value, the second deleted.
        /// </summary>
        [Fact]
        public void SynchRuleConditionsAreAddedSetAndDeleted()
        {
            mapProject project = sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            mapSynchPolicy policy = project.applications.application[0].metadata.secondarytables[0].synchPolicies[0];
            run(() =>
            {
                using (Form main = new Form())
                {
                    SynchRulesControl rules = new SynchRulesControl() { Dock = DockStyle.Fill };
                    main.Controls.Add(rules);
                    main.Show();
                    // as its host, the table editor, listens
                    rules.Changed += () => { };
                    rules.init(project.applications.application[0].metadata.secondarytables[0], tableTypes.secondary, true, null);
                    MethodInfo add = typeof(SynchRulesControl).GetMethod("btnNewCondition_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Invoked twice to add two conditions.
                    add.Invoke(rules, new object[] { null, EventArgs.Empty });
                    add.Invoke(rules, new object[] { null, EventArgs.Empty });
                    List<SynchConditionControl> conditions = new List<SynchConditionControl>();
                    // conditions[0] and conditions[1] are the first two found in the tree walk.
                    foreach (Control c in allControls(rules))
                        if (c is SynchConditionControl)
                            conditions.Add((SynchConditionControl)c);
                    // FindStringExact picks the item whose text is exactly name, and the
                    // assertions show the policy takes it as the condition's field.
                    find<ComboBox>(conditions[0], "cmbField").SelectedIndex = find<ComboBox>(conditions[0], "cmbField").FindStringExact("name");
                    find<ComboBox>(conditions[0], "cmbOperator").SelectedIndex = find<ComboBox>(conditions[0], "cmbOperator").FindStringExact("=");
                    find<Control>(conditions[0], "txtValue").Text = "x";
                    // Deleting the second condition leaves one on the policy.
                    typeof(SynchConditionControl).GetMethod("btnDelete_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(conditions[1], new object[] { null, EventArgs.Empty });
                }
            }, null);
            // The control writes straight into the policy object held here, so no save or reload
            // is needed before checking.
            Assert.Single(policy.synchConditions);
            Assert.Equal("name", policy.synchConditions[0].field);
            Assert.Equal(mapOperators.eq, policy.synchConditions[0].@operator);
            Assert.Equal("x", policy.synchConditions[0].value);
        }

        /// <summary>
        /// Each field kind of the toolbox dropped on the design surface lands in the form, titled
        /// as its toolbox item, and stands under the one before; the tab's layout (its property
        /// page shown for each) is saved as it was, and the file opens in the client.
        /// </summary>
        [Fact]
        public void FieldsDroppedOnTheDesignSurfaceLandInTheForm()
        {
            mapProject project = sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            mapOption form = project.applications.application[0].forms[0];
            List<string> kinds = new List<string>();
            List<System.Drawing.Point> at = new List<System.Drawing.Point>();
            List<string> shown = run(() =>
            {
                using (Form main = new Form() { Size = new System.Drawing.Size(1000, 800) })
                {
                    ProjectNavigator navigator = new ProjectNavigator() { Dock = DockStyle.Fill };
                    main.Controls.Add(navigator);
                    main.Show();
                    navigator.NewLoadProjectIntoForm(project);
                    // An edit panel for the application; the form is opened on it next.
                    MapEditPanel panel = navigator.getMapEditPanel(true, project.applications.application[0]);
                    panel.Init(form, null, null);
                    MapTabFieldsControl surface = null;
                    // The last MapTabFieldsControl in the tree walk is taken as the design
                    // surface.
                    foreach (Control c in allControls(panel))
                        if (c is MapTabFieldsControl)
                            surface = (MapTabFieldsControl)c;
                    foreach (Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem item in find<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>(panel, "toolbox").Groups["Fields"].Items)
                    {
                        // The Wizard item is skipped; every other item of the Fields group is
                        // dropped.
                        if (item.Key == "Wizard")
                            continue;
                        kinds.Add(item.Text);
                        // The drop handler is called directly, with the toolbox item as its data
                        // at point (10, 10). Every drop lands at the same point, yet each field
                        // must stack under the one before.
                        surface.mapFields_DragDrop(surface, new DragEventArgs(new DataObject(item), 0, 10, 10, DragDropEffects.All, DragDropEffects.All));
                    }
                    foreach (Control c in surface.Controls)
                        at.Add(c.Location);
                }
            }, null);
            List<string> titles = new List<string>();
            foreach (object f in form.tabs.tab[0].fields.Items)
                titles.Add(f is mapField ? ((mapField)f).title : f.GetType().Name);
            // No message box may appear during the drops.
            Assert.Empty(shown);
            Assert.Equal(kinds.Count, titles.Count);
            Assert.Equal(kinds, titles);
            Assert.Equal(kinds.Count, at.Count);
            // From the second control on, each one sits at the left edge and lower than the one
            // before it.
            for (int i = 1; i < at.Count; i++)
                Assert.True(at[i].X == 0 && at[i].Y > at[i - 1].Y, titles[i] + " at " + at[i] + ", " + titles[i - 1] + " at " + at[i - 1]);
            // the file's vert is the default, so no layout is written
            string file = ObjectXMLSerializer<mapProject>.SaveToString(project);
            Assert.DoesNotContain("layout=", file);
            // the device fields' menus keep the client's actions, and the client builds the check box
            foreach (string action in new string[] { "Image_View", "Image_Camera", "Image_FromFile", "GPS_ShowLocation", "GPS_GetLocation", "Media_Play", "Media_Record", "Media_Append" })
                Assert.Contains("action=\"" + action + "\"", file);
            // The check box is found by the position of "Check Box" among the toolbox texts, which
            // holds because the fields are in drop order. It is taken from the XML after a reload.
            mapField check = (mapField)ObjectXMLSerializer<mapProject>.LoadFromString(file, typeof(mapProject)).applications.application[0].forms[0].tabs.tab[0].fields.Items[kinds.IndexOf("Check Box")];
            Assert.IsType<MAPClient.BravinixCheckBoxField>(MAPClient.BravinixFieldFactory.buildField(check, null, 240));
        }

        /// <summary>
        /// frm_Main with what its Load makes once the licence is activated (the start page), and a
        /// handle for the metadata load's callbacks.
        /// </summary>
        internal static frm_Main designer()
        {
            // Built with no command-line arguments.
            frm_Main main = new frm_Main(new string[0]);
            // Sets the private startPage field that the Load would create, since this form is
            // never shown and its Load never runs.
            typeof(frm_Main).GetField("startPage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, new MapStartPageControl() { mainApp = main });
            // Reading Handle creates the window handle that Invoke and BeginInvoke calls on the
            // form need; the value itself is not used.
            IntPtr handle = main.Handle;
            return main;
        }

        /// <summary>
        /// A plain project opens and joins the recent list, is saved (encrypted under a free
        /// licence); an encrypted one made under another free licence is refused at open.
        /// </summary>
        [Fact]
        public void OpenSaveAndTheOpenTimeLicenceCheck()
        {
            string folder = Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N"));
            mapProject project = sample(folder);
            string plain = Path.Combine(folder, "Plain.map");
            // The project is written as plain XML to Plain.map, unlike save, which encrypts it.
            project.license = "examples:demo";
            File.WriteAllText(plain, ObjectXMLSerializer<mapProject>.SaveToString(project));
            // Plain.map gets a copy of the .deploy that sample's save wrote for Shop.map.
            File.Copy(Path.Combine(folder, "Shop.deploy"), Path.Combine(folder, "Plain.deploy"));
            // refused starts true, so the assert proves the second open really returned false.
            bool opened = false, refused = true;
            List<string> shown = run(() =>
            {
                frm_Main main = designer();
                // Opening also puts the file first in the recent list, which is checked after run.
                opened = main.OpenMapProjectFile(plain);
                main.Project.name = "Shop2";
                // The private save handler is invoked with null sender and args. It writes
                // Plain.map encrypted, so no "<?xml" remains in it.
                typeof(frm_Main).GetMethod("tsb_MainSaveProject_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, null });
                // Shop.map was saved under another free licence than the one checked at open, so
                // the open returns false and shows the single warning asserted.
                refused = main.OpenMapProjectFile(project.localPath);
            }, null);
            Assert.True(opened);
            Assert.False(refused);
            Assert.Equal(plain, AppSettings.appSettings.Recent0);
            Assert.DoesNotContain("<?xml", File.ReadAllText(plain));
            Assert.Equal(new string[] { "Warning: This project was created by a different free license, and cannot be opened with your license." }, shown.ToArray());
        }

        /// <summary>
        /// Quick publish to the server stand-in: refused without the admin login, the user logs in,
        /// and a known device then downloads the published project.
        /// </summary>
        [Fact]
        public void QuickPublishToTheServerThenTheClientDownloadsIt()
        {
            // Runs in a domain of its own, because the publish completes on a BackgroundWorker.
            ownDomain(quickPublish);
        }

        static void quickPublish()
        {
            // Statics start fresh in the new domain, so the licence is set again here.
            LicenseActivation.curLicense = new LicenseActivation("not a key");
            string folder = Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N"));
            mapProject project = sample(folder);
            // Port 0 lets the OS pick a free port, which is read back and then released for the
            // server to bind.
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            MapServer.MapDataServer server = new MapServer.MapDataServer(port, Path.Combine(folder, "server"), "admin", "adminpw");
            server.start();
            // Registers DEVA, the device id used for the download below.
            File.WriteAllText(Path.Combine(folder, "server", "devices.txt"), "DEVA\n");
            project.selectedDeploy.dataserverurl = "http://127.0.0.1:" + port + "/MapDataServer";
            bool loggedIn = false;
            string status = "";
            try
            {
                List<string> shown = run(() =>
                {
                    // Starts the quick publish; the login dialog it raises is answered by the user
                    // callback.
                    new PublishMethods(null, null, project, project.selectedDeploy, true, null, null).CompletePublish(null, null);
                    // the quick publish window closes once the server has the project
                    DateTime end = DateTime.Now.AddSeconds(20);
                    // Pumps messages for up to 20 seconds while a QuickPublish window is open, so
                    // the timer ticks and the worker's completion is delivered.
                    while (DateTime.Now < end && new List<Form>(openForms()).Exists(f => f is Launch.QuickPublish))
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    // The text of every control still open goes into the failure message.
                    foreach (Form f in openForms())
                        foreach (Control c in allControls(f))
                            status += f.GetType().Name + ": " + c.Text + "; ";
                }, (f) =>
                {
                    // loggedIn makes the login happen once, although the callback runs on every
                    // tick.
                    if (f is AskUserPasswordDialog && !loggedIn)
                    {
                        loggedIn = true;
                        find<Control>(f, "txtUser").Text = "admin";
                        find<Control>(f, "txtPassword").Text = "adminpw";
                        click(f, "Ok");
                    }
                });
                Assert.True(loggedIn, status + string.Join("|", shown));
                // Asks the server for the project as device DEVA would; the other query values
                // describe the device.
                string xml = new System.Net.WebClient().DownloadString(project.selectedDeploy.dataserverurl + "/ProjectXml?PIN=DEVA&DEV=WM&MODEL=x&OS=5&VER=1");
                Assert.Equal("Shop", ObjectXMLSerializer<mapProject>.LoadFromString(xml).name);
                Assert.True(File.Exists(Path.Combine(folder, "Shop.deploy")));
            }
            finally
            {
                // Stopped even when an assert fails, so the port and the server are released.
                server.stop();
            }
        }

        /// <summary>
        /// The publish wizard, Next through its pages to the server stand-in: the last page
        /// publishes once the user logs in.
        /// </summary>
        [Fact]
        public void PublishWizardPublishesToTheServer()
        {
            ownDomain(publishWizard);
        }

        static void publishWizard()
        {
            LicenseActivation.curLicense = new LicenseActivation("not a key");
            string folder = Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N"));
            mapProject project = sample(folder);
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            MapServer.MapDataServer server = new MapServer.MapDataServer(port, Path.Combine(folder, "server"), "admin", "adminpw");
            server.start();
            project.selectedDeploy.dataserverurl = "http://127.0.0.1:" + port + "/MapDataServer";
            project.selectedDeploy.dataserverroot = "127.0.0.1:" + port;
            project.selectedDeploy.dataserverappname = "MapDataServer";
            project.selectedDeploy.dbmachinename = "127.0.0.1";
            project.selectedDeploy.dbusername = "maptest";
            List<string> pages = new List<string>();
            DialogResult result = DialogResult.None;
            try
            {
                List<string> shown = run(() => result = new PublishWizard(project).ShowDialog(), (f) =>
                {
                    // Answered on every tick the dialog is open; click posts the Ok.
                    if (f is AskUserPasswordDialog)
                    {
                        find<Control>(f, "txtUser").Text = "admin";
                        find<Control>(f, "txtPassword").Text = "adminpw";
                        click(f, "Ok");
                    }
                    if (!(f is WizardSheet))
                        return;
                    foreach (Control c in allControls(f))
                        if (c is WizardPage && c.Visible)
                        {
                            // Each page is recorded once, in the order first seen.
                            if (!pages.Contains(c.Name))
                                pages.Add(c.Name);
                            // each page's Finish goes on to the next page; Next where a page has no Finish
                            bool finish = new List<Control>(allControls(f)).Exists(b => b is Button && b.Text == "&Finish" && b.Enabled);
                            click(f, finish ? "&Finish" : "&Next >");
                        }
                });
                // The failure message lists the pages seen and any message-box texts.
                Assert.True(result == DialogResult.OK, string.Join("|", pages) + " / " + string.Join("|", shown));
                // Finish on the first page passes the settings pages on to the last
                Assert.Equal(new string[] { "DataServerSettings", "CompletePublish" }, pages.ToArray());
                Assert.Equal("Shop", ObjectXMLSerializer<mapProject>.LoadFromString(File.ReadAllText(Path.Combine(folder, "server", "project.xml"))).name);
            }
            finally
            {
                server.stop();
            }
        }

        /// <summary>
        /// "Reload Db Metadata" reads the tables' fields again from the project's server; a wrong
        /// password is shown to the user.
        /// </summary>
        [Theory]
        [InlineData(mapServerType.Postgres, "server=127.0.0.1;port=5432;user id=maptest;password={0}; database=maptest;")]
        [InlineData(mapServerType.MySQL, "server=127.0.0.1;user id=maptest;password={0};database=maptest;")]
        public void ReloadDbMetadataFromBothServers(mapServerType type, string connect)
        {
            // type and connect reach reload as domain data under "0" and "1".
            ownDomain(reload, type, connect);
        }

        static void reload()
        {
            LicenseActivation.curLicense = new LicenseActivation("not a key");
            mapServerType type = (mapServerType)AppDomain.CurrentDomain.GetData("0");
            string connect = (string)AppDomain.CurrentDomain.GetData("1");
            mapProject project = sample(Path.Combine(Path.GetTempPath(), "designertest" + Guid.NewGuid().ToString("N")));
            project.dbservertype = type;
            // The first reload uses a wrong password, so it fails to connect and shows a database
            // error.
            project.seldbinfo.encryptConnectString(string.Format(connect, "wrong"));
            project.seldbinfo.ODBCDatabaseName = "maptest";
            mapTable table = project.applications.application[0].metadata.secondarytables[0];
            List<string> fields = new List<string>();
            List<string> shown = run(() =>
            {
                frm_Main main = designer();
                // the window the database error is shown over (frm_Main, once past its Load)
                Form shownOver = new Form();
                shownOver.Show();
                main.Project = project;
                // The failing reload shows the "Error connecting to database" box, the first text
                // run collects.
                main.toolStripBtnReloadMetadata_Click(null, null);
                project.seldbinfo.encryptConnectString(string.Format(connect, "maptest"));
                // The second reload connects; its load runs in the background and reports through
                // isLoadingMetadata.
                main.toolStripBtnReloadMetadata_Click(null, null);
                DateTime end = DateTime.Now.AddSeconds(20);
                // Pumps messages for up to 20 seconds while the load runs, so its completion
                // reaches this thread.
                while (DateTime.Now < end && project.isLoadingMetadata)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                // One more pump after the flag clears, for callbacks still queued.
                Application.DoEvents();
                foreach (Bravinix.DBMetadata.DBField f in table.getDbFields())
                    fields.Add(f.Name);
                shownOver.Close();
            }, null);
            // Two message boxes in all, with the connection error first.
            Assert.Equal(2, shown.Count);
            Assert.StartsWith("Error connecting to database", shown[0]);
            // The sample table defines only id and name, so balance can only come from the server.
            Assert.Contains("balance", fields);
        }

        /// <summary>
        /// Yields every descendant in preorder: a control, then its whole subtree, then its next
        /// sibling.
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
    }
}
