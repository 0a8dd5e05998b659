/*
 * Hosts script editors as MDI children and drives a remote Lua debug session through a
 * DebuggerListner whose events come from another thread and are queued onto the form with
 * BeginInvoke. Two static members are shared across instances: the one debugger window that showme
 * reuses, and the per-script breakpoint lists that every editor toggles and that are replayed to
 * the client when it connects. The stoppedAt field carries the session state: a status change sets
 * it, resuming or ending clears it, and run, step and value-edit commands go out only while it is
 * set. Closing the form saves every open editor, and once closed the listener is stopped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Bravinix.AppBuilder.Library.LuaDebuggerUserControls;
using LuaInterfaceLite.Debugger;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// The script editor and Lua debugger: each script opens in a child window beside the list of
    /// scripts. While debugging, the DebuggerListner waits for the client on port 9088; on connect
    /// the breakpoints are sent, and when the client stops the line is shown and the call stack,
    /// the locals and the globals are asked for, one after the other.
    /// </summary>
    public class ScriptEditorMdiContainer : Form
    {
        private System.ComponentModel.IContainer components;
        ToolStrip tsMain;
        ToolStripButton tsbScripts;
        ToolStripButton tsbListen;
        ToolStripButton tsbRun;
        ToolStripButton tsbStepInto;
        ToolStripButton tsbStepOver;
        ToolStripButton tsbStepOut;
        ToolStripButton tsbStop;
        ToolStripButton tsbBreakpoint;
        StatusStrip ssMain;
        ToolStripStatusLabel lblStatus;
        Splitter splitter;
        public LuaDebuggerInspectorUserControl inspector;

        /// <summary>
        /// The debugger window showme opens; editScript opens a window of its own.
        /// </summary>
        static ScriptEditorMdiContainer debugWindow;
        /// <summary>
        /// Breakpoint lines by script, shared by every editor window so that those set while
        /// editing are sent when debugging.
        /// </summary>
        static Dictionary<mapScript, List<int>> breakpoints = new Dictionary<mapScript, List<int>>();

        mapProject project;
        mapObject scriptListParent;
        /// <summary>
        /// Null while the list window is closed; closedScriptList clears it so that showScriptList
        /// creates a fresh list on the next request.
        /// </summary>
        frmScriptList scriptList;
        /// <summary>
        /// Created once by startDebugger and reused for later restarts; null means debugging was
        /// never started, which pushCommand and enableDebugButtons treat as not connected.
        /// </summary>
        DebuggerListner listener;
        /// <summary>
        /// Where the client is stopped; null while it runs.
        /// </summary>
        public DebugStatus stoppedAt;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        private void InitializeComponent()
        {
            this.tsMain = new ToolStrip();
            this.tsbScripts = new ToolStripButton("Scripts");
            this.tsbListen = new ToolStripButton("Start Debugger");
            this.tsbRun = new ToolStripButton("Run (F5)");
            this.tsbStepInto = new ToolStripButton("Step Into (F11)");
            this.tsbStepOver = new ToolStripButton("Step Over (F10)");
            this.tsbStepOut = new ToolStripButton("Step Out (Shift+F11)");
            this.tsbStop = new ToolStripButton("Stop");
            this.tsbBreakpoint = new ToolStripButton("Breakpoint (F9)");
            this.ssMain = new StatusStrip();
            this.lblStatus = new ToolStripStatusLabel();
            this.splitter = new Splitter();
            this.inspector = new LuaDebuggerInspectorUserControl();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();

            this.tsMain.Items.AddRange(new ToolStripItem[] { this.tsbScripts, this.tsbBreakpoint, new ToolStripSeparator(), this.tsbListen,
                this.tsbRun, this.tsbStepInto, this.tsbStepOver, this.tsbStepOut, this.tsbStop });
            this.tsMain.Name = "tsMain";
            this.tsbScripts.Click += new EventHandler(tsbScripts_Click);
            this.tsbBreakpoint.Click += new EventHandler(tsbBreakpoint_Click);
            this.tsbListen.Click += new EventHandler(tsbListen_Click);
            this.tsbRun.Click += new EventHandler(tsbRun_Click);
            this.tsbStepInto.Click += new EventHandler(tsbStepInto_Click);
            this.tsbStepOver.Click += new EventHandler(tsbStepOver_Click);
            this.tsbStepOut.Click += new EventHandler(tsbStepOut_Click);
            this.tsbStop.Click += new EventHandler(tsbStop_Click);

            this.ssMain.Items.Add(this.lblStatus);
            this.ssMain.Name = "ssMain";

            this.splitter.Dock = DockStyle.Bottom;
            this.inspector.Dock = DockStyle.Bottom;
            this.inspector.Name = "inspector";
            this.inspector.LocalVariableValueChange += new LuaDebuggerInspectorUserControl.VariableChangeHandler(inspector_LocalVariableValueChange);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.inspector);
            this.Controls.Add(this.tsMain);
            this.Controls.Add(this.ssMain);
            this.IsMdiContainer = true;
            this.Name = "ScriptEditorMdiContainer";
            this.StartPosition = FormStartPosition.CenterScreen;

            this.tsMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public ScriptEditorMdiContainer(mapProject project, mapObject scriptListParent)
        {
            InitializeComponent();

            this.project = project;
            this.scriptListParent = scriptListParent;
            this.Text = "Script Editor";
            // The list is opened before any script window, so OpenFile can place each editor to
            // the right of the list's width.
            showScriptList(null);
            // With no listener yet, this leaves Start Debugger enabled and every run and step
            // button disabled.
            enableDebugButtons();
        }

        /// <summary>
        /// Opens the debugger window over the project's scripts (one at a time); with debug the
        /// debugger starts listening for the client at once.
        /// </summary>
        public static ScriptEditorMdiContainer showme(mapProject project, bool debug)
        {
            // A window still open over a different project is closed, which disposes it, so the
            // next check builds a new one; a window over the same project is reused with its open
            // editors.
            if (debugWindow != null && !debugWindow.IsDisposed && debugWindow.project != project)
                debugWindow.Close();
            if (debugWindow == null || debugWindow.IsDisposed)
            {
                // The project itself is the list parent here, whereas editScript passes the
                // script's application when it has one.
                debugWindow = new ScriptEditorMdiContainer(project, project);
                debugWindow.Text = "Script Debugger";
            }
            debugWindow.Show();
            debugWindow.BringToFront();
            if (debug)
                debugWindow.startDebugger();
            return debugWindow;
        }

        /// <summary>
        /// Edits one script in a modal window beside the scripts of its application; the text is
        /// in the script when this returns.
        /// </summary>
        public static void editScript(mapScript script, mapApplication app)
        {
            mapObject parent = app != null ? (mapObject)app : script.project;
            ScriptEditorMdiContainer editor = new ScriptEditorMdiContainer(script.project, parent);
            // Debugging controls are hidden because this window never starts a listener;
            // breakpoints toggled here still go into the shared static table.
            editor.tsbListen.Visible = false;
            editor.inspector.Visible = false;
            editor.splitter.Visible = false;
            editor.OpenFile(script);
            // ShowDialog blocks until the window closes, and OnFormClosing saves each open editor
            // before that, which is why the text is already in the script afterwards.
            editor.ShowDialog();
        }

        public frmScriptEdit OpenFile(mapScript script)
        {
            // An editor already open for the same script is activated and returned instead of a
            // second window, so repeated stops in one script reuse its window.
            foreach (Form f in MdiChildren)
            {
                if (f is frmScriptEdit && ((frmScriptEdit)f).script == script)
                {
                    f.Activate();
                    return (frmScriptEdit)f;
                }
            }
            frmScriptEdit edit = new frmScriptEdit(this, script);
            edit.MdiParent = this;
            edit.StartPosition = FormStartPosition.Manual;
            // Placed just right of the script list when one is open, otherwise at the left edge.
            edit.Location = new Point(scriptList != null ? scriptList.Width : 0, 0);
            edit.Show();
            return edit;
        }

        public void closedScriptList()
        {
            scriptList = null;
        }

        void showScriptList(mapScript selected)
        {
            if (scriptList == null && scriptListParent != null)
            {
                scriptList = new frmScriptList(this, selected, scriptListParent);
                scriptList.MdiParent = this;
                scriptList.Location = new Point(0, 0);
                scriptList.Show();
            }
        }

        #region breakpoints

        public List<int> getBreakpoints(mapScript script)
        {
            List<int> lines;
            // An empty list is created and stored on first request, so each later call for that
            // script returns the same list object that toggleBreakpoint changes.
            if (!breakpoints.TryGetValue(script, out lines))
            {
                lines = new List<int>();
                breakpoints.Add(script, lines);
            }
            return lines;
        }

        /// <summary>
        /// Sets or clears the breakpoint, at the client too when one is connected. The client
        /// knows a script by its title.
        /// </summary>
        public void toggleBreakpoint(mapScript script, int line)
        {
            List<int> lines = getBreakpoints(script);
            // The list acts as a set: a line present is removed, otherwise added, so toggling
            // twice restores the first state.
            if (lines.Contains(line))
            {
                lines.Remove(line);
                // pushCommand drops this when no client is connected; the local list still changes
                // and is sent in full on the next connect.
                pushCommand(new LDCClearBreakPoint(null).GenerateCommandString(script.title, line.ToString()));
            }
            else
            {
                lines.Add(line);
                pushCommand(new LDCSetBreakPoint(null).GenerateCommandString(script.title, line.ToString()));
            }
            // Each open editor refreshes its margin so the breakpoint marks follow the shared
            // table.
            foreach (Form f in MdiChildren)
            {
                if (f is frmScriptEdit)
                    ((frmScriptEdit)f).refreshMargin();
            }
        }

        #endregion

        #region debugger

        public void startDebugger()
        {
            // Handlers are attached only when the listener is first created, so repeated starts do
            // not subscribe twice.
            if (listener == null)
            {
                listener = new DebuggerListner();
                listener.ClientConnected += new EventHandler(listener_ClientConnected);
                listener.DebugStatusChange += new EventHandler<DebugStatusChangeArgs>(listener_DebugStatusChange);
                listener.DebugCommandReturn += new EventHandler<DebugCommandReturnArgs>(listener_DebugCommandReturn);
                listener.DebugError += new EventHandler<DebugErrorArgs>(listener_DebugError);
                listener.DebuggingStarted += new EventHandler<DebugEventArgs>(listener_DebuggingStarted);
                listener.DebuggingEnded += new EventHandler<DebugEventArgs>(listener_DebuggingEnded);
            }
            // A listener that is already waiting is left alone, so pressing Start again while
            // waiting only refreshes the status.
            if (!listener.IsWaitingForClient)
            {
                // A listener that lost its client by an error is stopped first, which frees the port.
                listener.RestartListining();
            }
            setStatus("Waiting for the device to connect on port 9088");
            enableDebugButtons();
        }

        void pushCommand(string command)
        {
            // Commands sent before a client connects or after it drops are discarded here, not
            // queued.
            if (listener != null && listener._ClientConnected1)
                listener.PushCommand(command);
        }

        /// <summary>
        /// The listener raises its events on its own thread; they are handled on the window's.
        /// </summary>
        void onWindowThread(MethodInvoker handler)
        {
            // BeginInvoke throws InvalidOperationException if the handle goes away between the
            // check and the call; the event is then dropped.
            try
            {
                // BeginInvoke queues the handler and returns at once, so the listener thread never
                // waits on the UI.
                if (!IsDisposed && IsHandleCreated)
                    BeginInvoke(handler);
            }
            catch (InvalidOperationException) { }
        }

        void listener_ClientConnected(object sender, EventArgs e)
        {
            onWindowThread(delegate()
            {
                // The event is also handled with the flag false, which is treated as a lost
                // client: the stop is cleared and the status shows whether the listener waits
                // again.
                if (listener._ClientConnected1)
                {
                    setStatus("Device connected");
                    // The client's breakpoints are cleared first, then every line of every script
                    // in the shared table is sent, so the client ends up with exactly the table's
                    // breakpoints.
                    listener.PushCommand(new LDCRemoveAllBreakPoints(null).GenerateCommandString());
                    foreach (KeyValuePair<mapScript, List<int>> bp in breakpoints)
                    {
                        foreach (int line in bp.Value)
                            listener.PushCommand(new LDCSetBreakPoint(null).GenerateCommandString(bp.Key.title, line.ToString()));
                    }
                }
                else
                {
                    setRunning();
                    setStatus(listener.IsWaitingForClient ? "Waiting for the device to connect on port 9088" : "Debugger stopped");
                }
                enableDebugButtons();
            });
        }

        void listener_DebuggingStarted(object sender, DebugEventArgs e)
        {
            onWindowThread(delegate()
            {
                setStatus("Running " + e.FileName);
            });
        }

        void listener_DebuggingEnded(object sender, DebugEventArgs e)
        {
            onWindowThread(delegate()
            {
                // Clearing the stop removes the current-line markers from the editors.
                setRunning();
                setStatus("Ended " + e.FileName);
            });
        }

        void listener_DebugError(object sender, DebugErrorArgs e)
        {
            onWindowThread(delegate()
            {
                setStatus("Error: " + e.ErrorMessage);
            });
        }

        /// <summary>
        /// The status is "DSE|action|file|line"; the script of that title is shown at the line,
        /// and the call stack is asked for.
        /// </summary>
        void listener_DebugStatusChange(object sender, DebugStatusChangeArgs e)
        {
            onWindowThread(delegate()
            {
                // Example: "DSE|action|lib|a.lua|12" splits into five parts; parts 2 and 3 are
                // joined back as "lib|a.lua" and 12 is the line, so a file name containing the
                // separator survives.
                string[] parts = e.StatusString.Split(LuaDebuggerCommand.SEPARATOR);
                DebugStatus status = new DebugStatus();
                status.Action = (DebuggerStatusAction)Enum.Parse(typeof(DebuggerStatusAction), parts[1], true);
                status.FileName = string.Join(LuaDebuggerCommand.SEPARATOR.ToString(), parts, 2, parts.Length - 3);
                status.LineNumber = int.Parse(parts[parts.Length - 1]);
                // The previous stop's markers are cleared before the new stop is recorded, so they
                // do not linger beside the new line.
                setRunning();
                stoppedAt = status;

                List<mapScript> scripts = new List<mapScript>();
                project.getScripts(scripts);
                // Scripts are matched by title, the name the client uses; each script with that
                // title is opened or activated and marked at the line.
                foreach (mapScript script in scripts)
                {
                    if (script.title == status.FileName)
                        OpenFile(script).setCurrentLine(status.LineNumber);
                }
                setStatus("Stopped at " + status.FileName + " line " + status.LineNumber);
                enableDebugButtons();
                // Only the stack trace is asked for here; the locals and globals follow from its
                // reply in listener_DebugCommandReturn.
                listener.PushCommand(new LDCStackTrace(null).GenerateCommandString());
            });
        }

        /// <summary>
        /// The replies of one stop are asked for one after the other (stack, locals, globals), so
        /// that the client sends them one at a time.
        /// </summary>
        void listener_DebugCommandReturn(object sender, DebugCommandReturnArgs e)
        {
            onWindowThread(delegate()
            {
                // The reply is matched by the command name, the first separated field of the
                // command that was sent.
                string command = e.CommandString.Split(LuaDebuggerCommand.SEPARATOR)[0];
                // An "E|" reply is shown with its command name whether or not the client is
                // stopped.
                if (e.ReturnString.StartsWith("E|"))
                {
                    setStatus(command + ": " + e.ReturnString.Substring(2));
                    return;
                }
                // Replies arriving after the client was resumed are ignored, so they cannot refill
                // the inspector for a stop that has ended.
                if (stoppedAt == null)
                    return;
                if (command == new LDCStackTrace(null).CommandName)
                {
                    inspector.SetStackTrace(e.ReturnString);
                    listener.PushCommand(new LDCGetLocalVariables(null).GenerateCommandString());
                }
                else if (command == new LDCGetLocalVariables(null).CommandName)
                {
                    inspector.SetLocals(e.ReturnString);
                    listener.PushCommand(new LDCGetGlobalVariables(null).GenerateCommandString());
                }
                else if (command == new LDCGetGlobalVariables(null).CommandName)
                {
                    inspector.SetGlobals(e.ReturnString);
                }
                else if (command == new LDCSetLocalVariable(null).CommandName)
                {
                    // The locals are fetched again so the inspector shows the value the client now
                    // holds; through the locals branch the globals are then fetched again too.
                    listener.PushCommand(new LDCGetLocalVariables(null).GenerateCommandString());
                }
            });
        }

        void inspector_LocalVariableValueChange(object sender, VariableChangeArgs args)
        {
            // Edits made while no stop is recorded are dropped.
            if (stoppedAt != null)
                pushCommand(new LDCSetLocalVariable(null).GenerateCommandString(args.VariableName, args.TypeString, args.NewValue));
        }

        /// <summary>
        /// Sends a run, step or stop command; the client runs on until its next stop.
        /// </summary>
        void resume(LuaDebuggerCommand command)
        {
            // Run, step and stop are ignored unless the client is stopped; the buttons are
            // disabled then too, but the shortcut keys reach here regardless.
            if (stoppedAt == null)
                return;
            // The stop is cleared before sending, so replies still on their way for the old stop
            // are ignored.
            setRunning();
            pushCommand(command.GenerateCommandString());
            setStatus("Running");
            enableDebugButtons();
        }

        void setRunning()
        {
            if (stoppedAt != null)
            {
                foreach (Form f in MdiChildren)
                {
                    if (f is frmScriptEdit)
                        ((frmScriptEdit)f).setCurrentLine(0);
                }
            }
            stoppedAt = null;
        }

        void setStatus(string text)
        {
            lblStatus.Text = text;
        }

        void enableDebugButtons()
        {
            // Example: a connected client that is stopped enables all five run and step buttons;
            // once resumed, or with no client, they are all disabled.
            bool connected = listener != null && listener._ClientConnected1;
            // Start Debugger stays enabled while no listener exists or it is not waiting, so it
            // can restart a listener that lost its client.
            tsbListen.Enabled = listener == null || !listener.IsWaitingForClient;
            tsbRun.Enabled = tsbStepInto.Enabled = tsbStepOver.Enabled = tsbStepOut.Enabled = tsbStop.Enabled = connected && stoppedAt != null;
        }

        #endregion

        #region toolbar

        void tsbScripts_Click(object sender, EventArgs e)
        {
            showScriptList(null);
        }

        void tsbBreakpoint_Click(object sender, EventArgs e)
        {
            // The breakpoint goes on the active editor's caret line; with the script list or
            // nothing active, nothing happens.
            frmScriptEdit edit = ActiveMdiChild as frmScriptEdit;
            if (edit != null)
                toggleBreakpoint(edit.script, edit.caretLine);
        }

        void tsbListen_Click(object sender, EventArgs e)
        {
            startDebugger();
        }

        public void tsbRun_Click(object sender, EventArgs e)
        {
            resume(new LDCRunDebugger(null));
        }

        public void tsbStepInto_Click(object sender, EventArgs e)
        {
            resume(new LDCStepInto(null));
        }

        public void tsbStepOver_Click(object sender, EventArgs e)
        {
            resume(new LDCStepOver(null));
        }

        public void tsbStepOut_Click(object sender, EventArgs e)
        {
            resume(new LDCStepOut(null));
        }

        public void tsbStop_Click(object sender, EventArgs e)
        {
            resume(new LDCStopDebugger(null));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Shortcuts are caught before the focused editor sees the key, and returning true
            // stops the key there.
            switch (keyData)
            {
                case Keys.F5: tsbRun_Click(null, null); return true;
                case Keys.F9: tsbBreakpoint_Click(null, null); return true;
                case Keys.F10: tsbStepOver_Click(null, null); return true;
                case Keys.F11: tsbStepInto_Click(null, null); return true;
                // Shift+F11 is its own combined keyData value, so it never reaches the plain F11
                // case.
                case Keys.Shift | Keys.F11: tsbStepOut_Click(null, null); return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Editors save before the base handlers raise FormClosing, so they are saved even if a
            // handler then cancels the close.
            foreach (Form f in MdiChildren)
            {
                if (f is frmScriptEdit)
                    ((frmScriptEdit)f).saveScript();
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The listener runs on its own thread, so it is stopped here; a window that never
            // started debugging has none.
            if (listener != null)
                listener.StopListener();
            base.OnFormClosed(e);
        }
    }
}
