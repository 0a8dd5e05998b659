/*
 * Runs the designer's debugger window on an STA thread with its own message loop and connects the
 * client's Lua debugger to it on port 9088, then steps a short script and reads the stop line,
 * call stack, locals, globals and status back from the window through Invoke. The script runs on a
 * thread of its own, because doScript waits at each stop for the window's next command; its error
 * is kept in scriptError for the assertions. One test writes to the window over a raw socket in
 * the device's place, and DebuggerConnectionTests plays the designer with a listener on a free
 * port.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Bravinix.AppBuilder.Library;
using Bravinix.ProjectObjectModel;
using LuaInterfaceLite;
using LuaInterfaceLite.Debugger;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The designer's debugger window (ScriptEditorMdiContainer and its DebuggerListner) and the
    /// client's debugger (LuaExtendedDebugger with its DebuggerTCPClient) over 127.0.0.1:9088.
    /// </summary>
    [Collection("Designer windows")]
    public class DebuggerTests : IDisposable
    {
        const string SCRIPT = "local function twice(x)\n  return x * 2\nend\nlocal a = 1\nlocal b = twice(a)\nresult = b\n";

        ScriptEditorMdiContainer window;
        Thread ui;
        Lua lua;
        Thread run;
        Exception scriptError;

        /// <summary>
        /// Opens the debugger window, listening, with a breakpoint in the script.
        /// </summary>
        void open(int breakpoint)
        {
            mapScript script = new mapScript() { title = "dbg", script = SCRIPT };
            mapProject project = new mapProject() { applications = new mapApplications() { application = new mapApplication[] { new mapApplication() { global = script } } } };
            ManualResetEvent shown = new ManualResetEvent(false);
            // The window needs an STA thread with a message loop; shown is set only once the
            // window has its breakpoint.
            ui = new Thread(() =>
            {
                window = ScriptEditorMdiContainer.showme(project, true);
                window.toggleBreakpoint(script, breakpoint);
                answerConnectDialogs();
                shown.Set();
                Application.Run(window);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            shown.WaitOne();
            // Connecting before the listener is up would fail, so open returns only once port 9088
            // is listening.
            listening();
        }

        /// <summary>
        /// Xvfb has no window manager to activate the client's connect dialog; and the client asks
        /// to press ok once connected. Answers both on the calling UI thread.
        /// </summary>
        internal static void answerConnectDialogs()
        {
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer() { Interval = 100 };
            user.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Tag marks a dialog already activated, so OnActivated is raised only once for
                    // each dialog.
                    if (f.Text.StartsWith("Connecting to debugger") && f.Visible && f.Tag == null)
                    {
                        f.Tag = f;
                        typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { EventArgs.Empty });
                    }
                    if (f.Text.StartsWith("Connected to debugger"))
                    {
                        f.Close();
                        return;
                    }
                }
            };
            user.Start();
        }

        /// <summary>
        /// Waits until the designer listens on 9088: its listener starts on a thread of its own, and a
        /// client connects once the designer waits for it.
        /// </summary>
        internal static void listening()
        {
            // Polls the machine's active TCP listeners for port 9088, for at most 20 s through
            // waitFor.
            waitFor(() => Array.Exists(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(), e => e.Port == 9088));
        }

        /// <summary>
        /// Connects the client to the debugger window and runs the script there once the client has
        /// the breakpoint.
        /// </summary>
        void start(int breakpoint)
        {
            open(breakpoint);
            LuaExtendedDebugger client = new LuaExtendedDebugger();
            ManualResetEvent breakpointSet = new ManualResetEvent(false);
            client.DebugCommandReturn += (s, e) => { if (e.CommandString == "SB|dbg|" + breakpoint) breakpointSet.Set(); };
            window.BeginInvoke(new MethodInvoker(() =>
            {
                Form host = new Form();
                // Reading Handle creates the host form's window before init uses it.
                IntPtr handle = host.Handle;
                // init runs on the window's thread, so the client's connect dialog is answered by
                // that thread's timer.
                lua = client.init(host, "127.0.0.1");
            }));
            Assert.True(breakpointSet.WaitOne(20000));
            run = new Thread(() =>
            {
                try { client.doScript(SCRIPT, "dbg"); } catch (Exception e) { scriptError = e; }
            });
            run.Start();
        }

        public void Dispose()
        {
            // The client's debugger ends first, then the window closes on its own thread and the
            // UI thread is joined.
            LuaExtendedDebugger.end();
            window.Invoke(new MethodInvoker(window.Close));
            ui.Join(10000);
        }

        T onWindow<T>(Func<T> f)
        {
            return (T)window.Invoke(f);
        }

        void click(string button)
        {
            // The toolbar handlers are looked up by name and called with a null sender and null
            // event arguments.
            onWindow(() => window.GetType().GetMethod(button).Invoke(window, new object[] { null, null }));
        }

        static void waitFor(Func<bool> done)
        {
            // Up to 200 × 100 ms = 20 s; done() is checked once more so a timeout fails the test.
            for (int i = 0; i < 200 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done());
        }

        int stoppedAt()
        {
            // 0 means the window is not stopped at any line.
            return onWindow(() => window.stoppedAt == null ? 0 : window.stoppedAt.LineNumber);
        }

        string status()
        {
            return onWindow(() => ((StatusStrip)window.Controls.Find("ssMain", true)[0]).Items[0].Text);
        }

        DataGridViewRow local(string name)
        {
            // Reads the locals grid directly, so callers run it on the window's thread through
            // onWindow.
            foreach (DataGridViewRow row in ((DataGridView)window.inspector.Controls.Find("dgvLocals", true)[0]).Rows)
            {
                if ((string)row.Cells[0].Value == name)
                    return row;
            }
            return null;
        }

        string localValue(string name)
        {
            return onWindow(() => local(name) == null ? null : (string)local(name).Cells[1].Value);
        }

        ListViewItem stack(int i)
        {
            return onWindow(() => ((ListView)window.inspector.Controls.Find("lvCallStack", true)[0]).Items[i]);
        }

        [Fact]
        public void BreakpointShowsStackLocalsAndGlobalsAndASetLocalChangesTheRun()
        {
            start(5);
            waitFor(() => stoppedAt() == 5 && localValue("a") == "1");
            Assert.Equal("dbg", stack(0).SubItems[1].Text);
            waitFor(() => onWindow(() => ((DataGridView)window.inspector.Controls.Find("dgvGlobals", true)[0]).Rows.Count) > 0);

            // Setting the cell sends the new value to the client; 20 is read back before stepping.
            onWindow(() => local("a").Cells[1].Value = "20");
            waitFor(() => localValue("a") == "20");

            click("tsbStepOver_Click");
            // After the step over, b is twice(20) = 40.
            waitFor(() => stoppedAt() == 6 && localValue("b") == "40");
            click("tsbRun_Click");
            Assert.True(run.Join(20000));
            Assert.Null(scriptError);
            // Lua numbers are doubles, so result reads as 40.0.
            Assert.Equal(40.0, lua["result"]);
            // The end comes right after the reply to the run command.
            waitFor(() => status() == "Ended dbg");
        }

        [Fact]
        public void StepIntoAndOutFollowTheCallAndStopEndsTheScript()
        {
            start(5);
            waitFor(() => stoppedAt() == 5);
            click("tsbStepInto_Click");
            waitFor(() => stoppedAt() == 2 && onWindow(() => ((ListView)window.inspector.Controls.Find("lvCallStack", true)[0]).Items.Count) == 2);
            Assert.Equal("5", stack(1).SubItems[2].Text);
            Assert.Equal("twice", stack(0).Text);
            click("tsbStepOut_Click");
            waitFor(() => stoppedAt() == 6);
            click("tsbStop_Click");
            Assert.True(run.Join(20000));
            Assert.IsType<LuaExtendedDebuggerException>(scriptError);
            Assert.Null(lua["result"]);
            waitFor(() => status() == "Ended dbg");
        }

        [Fact]
        public void MessagesOfOneReadAreAllHandled()
        {
            open(5);
            using (System.Net.Sockets.TcpClient device = new System.Net.Sockets.TcpClient("127.0.0.1", 9088))
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(device.GetStream());
                // On connect the designer sends the handshake, then UAB and the breakpoint, one
                // per line.
                Assert.Equal("HANDSHAKE", reader.ReadLine());
                Assert.Equal("UAB", reader.ReadLine());
                Assert.Equal("SB|dbg|5", reader.ReadLine());
                // As the client writes them: tagged, with no line end.
                byte[] messages = System.Text.Encoding.UTF8.GetBytes("<DEBUG_DCR>RD$,$</DEBUG_DCR><DEBUG_DE>dbg</DEBUG_DE>");
                // Both messages go out in a single write; the status shows "Ended dbg" only if the
                // second one is handled too.
                device.GetStream().Write(messages, 0, messages.Length);
                waitFor(() => status() == "Ended dbg");
            }
        }
    }

    /// <summary>
    /// The client's connection alone, to a debugger that answers only once it has the client's
    /// handshake and then closes the connection.
    /// </summary>
    [Collection("Designer windows")]
    public class DebuggerConnectionTests
    {
        [Fact]
        public void HandshakeIsSentAndTheDebuggersCloseEndsTheConnection()
        {
            TcpListener debugger = new TcpListener(IPAddress.Loopback, 0);
            debugger.Start();
            string handshake = null;
            Thread peer = new Thread(() =>
            {
                using (TcpClient device = debugger.AcceptTcpClient())
                {
                    // The read waits at most 5 s for the client's handshake; a timeout leaves
                    // handshake null and the answer is sent anyway.
                    device.ReceiveTimeout = 5000;
                    try { handshake = new StreamReader(device.GetStream()).ReadLine(); } catch (IOException) { }
                    StreamWriter writer = new StreamWriter(device.GetStream());
                    writer.WriteLine("HANDSHAKE");
                    writer.Flush();
                }
            });
            peer.Start();
            DebuggerTCPClient client = null;
            Thread ui = new Thread(() =>
            {
                Form host = new Form();
                IntPtr handle = host.Handle;
                DebuggerTests.answerConnectDialogs();
                client = new DebuggerTCPClient(new LuaExtendedDebugger(), host);
                client.Connect("127.0.0.1", ((IPEndPoint)debugger.LocalEndpoint).Port);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Connect returns on the UI thread, which is joined within 20 s.
            Assert.True(ui.Join(20000));
            Assert.True(peer.Join(10000));
            debugger.Stop();

            // The client sends its handshake line as "HANDSHAKE|WM".
            Assert.Equal("HANDSHAKE|WM", handshake);
            Thread reader = (Thread)typeof(DebuggerTCPClient).GetField("socketreaderthread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
            // The client's reader thread ends within 5 s once the debugger has closed the
            // connection.
            Assert.True(reader.Join(5000));
        }
    }
}
