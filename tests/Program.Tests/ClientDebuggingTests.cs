using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Bravinix.AppBuilder.Library;
using Bravinix.ProjectObjectModel;
using MAPClient;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Lua remote debugging as a user runs it: the designer's debugger window listens on 9088; the client, as its
    /// Program.Main starts it, loads a project published with script debugging on and starts the application, whose
    /// global Lua script connects to the desktop peer PPP_Peer (127.0.0.1 through /etc/hosts) and stops at the
    /// designer's breakpoint. The client's connect dialog goes on when it is activated, which Mono's WinForms
    /// raises only under a window manager: the test runs one on the Xvfb display.
    /// </summary>
    [Collection("Designer windows")]
    public class ClientDebuggingTests : IDisposable
    {
        private string dir = Path.Combine(Path.GetTempPath(), "clientdebugging" + Guid.NewGuid().ToString("N"));
        private MapServer.MapDataServer server;
        private Process windowManager;
        private ScriptEditorMdiContainer window;
        private Thread designer;
        private Thread client;

        public ClientDebuggingTests()
        {
            windowManager = Process.Start(new ProcessStartInfo("matchbox-window-manager", "-use_titlebar no") { UseShellExecute = false });
            Thread.Sleep(1000);
            Directory.CreateDirectory(dir);
            ApplicationGlobals.projectpath = Path.Combine(dir, "project.xml");
            ApplicationGlobals.tableDataDir = Path.Combine(dir, "data") + Path.DirectorySeparatorChar;
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = new MapServer.MapDataServer(port, Path.Combine(dir, "server"), null, null);
            server.start();
            // As Program.Main runs it, with the server URL the setup screen's Change sets.
            ManualResetEvent created = new ManualResetEvent(false);
            client = new Thread(() =>
            {
                MapApp app = new MapApp(null, null, new string[0]);
                MapApp.project.getServerInfo().setServer("http://127.0.0.1:" + port + "/MapDataServer");
                created.Set();
                Application.Run(app);
            });
            client.SetApartmentState(ApartmentState.STA);
            client.IsBackground = true;
            client.Start();
            created.WaitOne();
        }

        public void Dispose()
        {
            LuaInterfaceLite.Debugger.LuaExtendedDebugger.end();
            window.Invoke(new MethodInvoker(window.Close));
            designer.Join(10000);
            server.stop();
            if (!windowManager.HasExited)
                windowManager.Kill();
            Directory.Delete(dir, true);
        }

        private static T on<T>(Form form, Func<T> f)
        {
            return (T)form.Invoke(f);
        }

        private static Form openForm(Predicate<Form> match)
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f.Visible && match(f))
                    return f;
            }
            return null;
        }

        private static void waitFor(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done());
        }

        private string status()
        {
            return on(window, () => ((StatusStrip)window.Controls.Find("ssMain", true)[0]).Items[0].Text);
        }

        private string globalValue(string name)
        {
            foreach (DataGridViewRow row in ((DataGridView)window.inspector.Controls.Find("dgvGlobals", true)[0]).Rows)
            {
                if ((string)row.Cells[0].Value == name)
                    return (string)row.Cells[1].Value;
            }
            return null;
        }

        private static void click(Form form, string handler)
        {
            form.Invoke(new MethodInvoker(() => form.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null })));
        }

        [Fact]
        public void ClientStopsAtTheDesignersBreakpointAndRunsOnToTheEnd()
        {
            Assert.Equal(IPAddress.Loopback, Dns.GetHostEntry("PPP_Peer").AddressList[0]);
            mapScript global = new mapScript() { title = "Startup", type = mapScriptType.lua, debug = true, script = "local a = 1\nlocal b = a + 1\nresult = b\n" };
            mapOption main = new mapOption() { id = "Main", name = "Main", tabs = new mapTabs() { tab = new mapTab[] { new mapTab() { name = "Main", fields = new mapFields() { Items = new object[0] } } } } };
            mapApplication app = new mapApplication() { name = "Jobs", metadata = new mapMetaData(), global = global, forms = new mapOption[] { main }, initialscreen = "Form: Main" };
            mapProject project = new mapProject() { name = "P", applications = new mapApplications() { application = new mapApplication[] { app } } };
            MemoryStream ms = new MemoryStream();
            XmlUtils.writeXML<mapProject>(project, ms);
            File.WriteAllBytes(Path.Combine(dir, "server", "project.xml"), ms.ToArray());
            File.WriteAllText(Path.Combine(dir, "server", "publish.txt"), "scriptdebug=true");
            // The device id is its PIN once stored (Change, Ok); the server knows it from devices.txt.
            MapApp.project.setPIN(DeviceInfo.getPIN());
            File.WriteAllText(Path.Combine(dir, "server", "devices.txt"), MapApp.project.getPIN() + "\n");
            // The designer's debugger window, listening, with a breakpoint on line 2.
            ManualResetEvent shown = new ManualResetEvent(false);
            designer = new Thread(() =>
            {
                window = ScriptEditorMdiContainer.showme(project, true);
                window.toggleBreakpoint(global, 2);
                shown.Set();
                Application.Run(window);
            });
            designer.SetApartmentState(ApartmentState.STA);
            designer.Start();
            shown.WaitOne();
            DebuggerTests.listening();
            ManualResetEvent breakpointSet = new ManualResetEvent(false);
            ((DebuggerListner)typeof(ScriptEditorMdiContainer).GetField("listener", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window)).DebugCommandReturn +=
                (s, e) => { if (e.CommandString == "SB|Startup|2") breakpointSet.Set(); };

            // The setup screen: Reload, then Start.
            waitFor(() => openForm(f => f is SetupScreen) != null);
            Form setup = openForm(f => f is SetupScreen);
            click(setup, "btnLoadApps_Click");
            Assert.True(MapApp.project.getScriptDebug());
            setup.BeginInvoke(new MethodInvoker(() => click(setup, "btnStart_Click")));

            // Once connected the client asks to press ok when ready: the designer has shown the device and the
            // client has answered the breakpoint.
            waitFor(() => openForm(f => f.Text.StartsWith("Connected to debugger")) != null);
            Assert.True(breakpointSet.WaitOne(20000));
            Assert.Equal("Device connected", status());
            Form ready = openForm(f => f.Text.StartsWith("Connected to debugger"));
            ready.Invoke(new MethodInvoker(ready.Close));

            waitFor(() => on(window, () => window.stoppedAt != null && window.stoppedAt.LineNumber == 2));
            // The client's objects are listed among the globals (mapevent has a write-only property).
            waitFor(() => on(window, () => globalValue("mapevent")) == "CLR Object");
            Assert.Equal("Stopped at Startup line 2", status());
            click(window, "tsbRun_Click");
            waitFor(() => status() == "Ended Startup");
            waitFor(() => MapApp.getApp().getActiveScreenInterface() != null);
            Assert.Equal("Main", ((BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface()).getMapOption().id);
        }
    }
}
