/*
 * Wraps a Lua interpreter with a step debugger that is driven by text commands and reports back
 * through events. init creates the interpreter, attaches a LuaDebugger, builds the command parsers
 * around that debugger and opens a TCP client to a debug server on port 9088, in that order.
 * PushCommand matches incoming text against the registered commands and queues the result.
 * ExecuteCommands drains that queue either at once or when the debugger raises WaitingForAction.
 * doScript runs a script between started and ended notifications, and Debugger_Stopping turns each
 * stop into a status string for listeners.
 */
using System;
using LuaInterfaceLite;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Diagnostics;

namespace LuaInterfaceLite.Debugger
{
    public class DebugStatusChangeArgs : EventArgs
    {
        /// <summary>
        /// Set by Debugger_Stopping to a pipe-separated string that starts with DSE.
        /// </summary>
        public string StatusString;
    }
    public class DebugCommandReturnArgs : EventArgs
    {
        public string CommandString;
        public string ReturnString;
    }
    public class DebugEventArgs : EventArgs
    {
        /// <summary>
        /// Entry filename
        /// </summary>
        public string FileName;
        public DebugEventArgs(string fn)
        {
            FileName = fn;
        }
    }
    public class DebugErrorArgs : EventArgs
    {
        /// <summary>
        /// Debugger error message
        /// </summary>
        public string ErrorMessage;
    }
    public class DebugStatus
    {
        public DebuggerStatusAction Action;
        public string FileName;
        public int LineNumber;
    }

    public class LuaExtendedDebugger
    {
        private const int SERVER_PORT = 9088;
        private bool executing;
        private Lua m_Lua;
        private LuaDebugger m_Debugger;
        /// <summary>
        /// Debug state captured at the most recent stop; null until the first Stopping event, and
        /// handed to every command that is executed.
        /// </summary>
        private LuaDebug m_LuaDebug;
        /// <summary>
        /// Reentrancy guard: a command pushed from a handler during a drain does not start a second
        /// drain, and the outer while loop picks it up instead.
        /// </summary>
        private bool m_ExecutingCommands;
        /// <summary>
        /// True from NotifyDebuggingStarted until NotifyDebuggingEnded; commands flagged
        /// OnlyWhileRunning are not queued or run while it is false.
        /// </summary>
        private bool m_Debugging;
        public event EventHandler<DebugStatusChangeArgs> DebugStatusChange;
        public event EventHandler<DebugCommandReturnArgs> DebugCommandReturn;
        public event EventHandler<DebugErrorArgs> DebuggerError;
        public event EventHandler<DebugEventArgs> DebuggingStarted;
        public event EventHandler<DebugEventArgs> DebuggingEnded;
        /// <summary>
        /// Order matters: PushCommand uses the first command whose Accepts matches, so an earlier
        /// entry shadows later ones for the same text.
        /// </summary>
        private System.Collections.Generic.IList<LuaDebuggerCommand> m_RegisteredCommands = new System.Collections.Generic.List<LuaDebuggerCommand>();
        /// <summary>
        /// The queue instance is also the lock object for the enqueue, dequeue and clear steps.
        /// </summary>
        private System.Collections.Generic.Queue<LuaDebuggerCommand> m_PendingDebugCommands = new System.Collections.Generic.Queue<LuaDebuggerCommand>();
        /// <summary>
        /// Static, so all instances share one connection; init on a second instance replaces it,
        /// and end() acts on whichever client was created last.
        /// </summary>
        private static DebuggerTCPClient m_Client;

        public LuaExtendedDebugger()
        {
        }
        private string server;
        /// <summary>
        /// registerAssemblyCommands passes m_Debugger to each command, so it must follow
        /// InitDebugger; connection failures are swallowed, so the returned Lua is usable even with
        /// no server.
        /// </summary>
        public Lua init(System.Windows.Forms.Form hostform, string server)
        {
            m_Lua = new Lua();
            InitDebugger();
            registerAssemblyCommands();
            
            connect(server, hostform);
            return m_Lua;
        }

        void InitDebugger()
        {
            // Repeated calls keep the first debugger, so its event handlers are attached only
            // once.
            if (m_Debugger == null)
            {
                m_Debugger = new LuaDebugger(m_Lua);
                m_Debugger.Stopping += new EventHandler<StoppingEventArgs>(Debugger_Stopping);
                m_Debugger.WaitingForAction += new EventHandler<EventArgs>(Debugger_WaitingForAction);
            }
        }

        /// <summary>
        /// Turn on/off lua from wait for debugging. Need to be disable after ended debugging.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Reads as false until InitDebugger has run, and the setter ignores writes made
                // before that.
                if (m_Debugger == null)
                    return false;
                return m_Debugger.Enabled;
            }
            set
            {
                if (m_Debugger != null)
                    m_Debugger.Enabled = value;
            }
        }

        private void connect(string server, System.Windows.Forms.Form hostform)
        {
            this.server = server;
            m_Client = new DebuggerTCPClient(this, hostform);

            reconnect();
        }

        /// <summary>
        /// Drops any existing connection and then dials server on SERVER_PORT; failures in both
        /// steps are swallowed, so an unreachable server leaves the client unconnected without
        /// raising an error.
        /// </summary>
        void reconnect()
        {
            try
            {
                if (m_Client != null)
                    m_Client.Disconnect();
            }
            catch (Exception)
            {

            }
            try
            {
                m_Client.Connect(server, SERVER_PORT);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Closes the shared client whichever instance opened it; does nothing before the first
        /// connect.
        /// </summary>
        public static void end()
        {
            if (m_Client != null)
                m_Client.end();
        }

        /// <summary>
        /// Execute lua script for debug
        /// </summary>
        public void doScript(string script, string name)
        {
            // The name is used both as the chunk name for ExecuteScript and in the started and
            // ended events, so it is required.
            if (string.IsNullOrEmpty(name))
                throw new LuaExtendedDebuggerException("Entry file is not set.");
            
            Enabled = true;//!!! before ExecuteScript
            try
            {
                // Commands left over from an earlier session are discarded so they cannot act on
                // this run.
                lock (this.m_PendingDebugCommands)
                {
                    this.m_PendingDebugCommands.Clear();
                }
                this.NotifyDebuggingStarted(name);

                //Exec script
                this.m_Lua.ExecuteScript(script, name);
                this.NotifyDebuggingEnded(name);

            }
            catch (LuaExtendedDebuggerException ex)
            {
                // Debugger exceptions pass through unchanged after listeners are notified; any
                // other failure is reported and then wrapped, with the original as the inner
                // exception.
                this.NotifyDebuggingErrored(ex);
                throw;
            }
            catch (Exception ex)
            {
                this.NotifyDebuggingErrored(ex);
                throw new LuaExtendedDebuggerException("Error Starting to debug file.", ex);
            }
            finally
            {
                // Runs on every exit path, so even when the script throws, the queue is cleared,
                // the action is reset to Run and DebuggingEnded is raised.
                this.NotifyDebuggingEnded(name);
            }
        }

        private void NotifyDebuggingStarted(string fn)
        {
            this.m_Debugging = true;
            if (this.DebuggingStarted != null)
                this.DebuggingStarted(this, new DebugEventArgs(fn));
        }

        private void NotifyDebuggingEnded(string fn)
        {
            try
            {
                lock (this.m_PendingDebugCommands)
                {
                    this.m_PendingDebugCommands.Clear();
                }

                // Return back to Run mode for further debugging sessions
                this.m_Debugger.Action = DebuggerActions.Run;
                if (this.DebuggingEnded != null)
                    this.DebuggingEnded(this, new DebugEventArgs(fn));
            }
            finally
            {
                // In finally so the flag clears even if a DebuggingEnded handler throws.
                this.m_Debugging = false;
            }
        }

        private void NotifyDebuggingErrored(Exception exception)
        {
            if (this.DebuggerError != null)
            {
                DebugErrorArgs dea = new DebugErrorArgs();
                // Only the message is forwarded; listeners do not get the exception object or its
                // inner exception.
                dea.ErrorMessage = exception.Message;

                this.DebuggerError(this, dea);
            }
        }

        /// <summary>
        /// Add commands in queue
        /// </summary>
        public void PushCommand(string commandText)
        {
            // Find and enqueue commands
            LuaDebuggerCommand pendingCommand = null;
            // Text accepted by no registered command is ignored. Text accepted by an
            // OnlyWhileRunning command while no script runs is not queued, yet
            // ExecuteCommands(false) still drains anything already waiting.
            foreach (LuaDebuggerCommand luaCommand in this.m_RegisteredCommands)
            {
                if (luaCommand.Accepts(commandText, out pendingCommand))
                {
                    if ((luaCommand.OnlyWhileRunning && m_Debugging) || !luaCommand.OnlyWhileRunning)
                    {
                        lock (this.m_PendingDebugCommands)
                        {
                            this.m_PendingDebugCommands.Enqueue(pendingCommand);
                        }
                    }
                    ExecuteCommands(false);

                    // Stops at the first accepting command, so one text yields at most one queued
                    // command.
                    break;
                }
            }
        }

        private void registerAssemblyCommands()
        {
            // Clearing first keeps a repeated call from duplicating entries.
            this.m_RegisteredCommands.Clear();
            this.m_RegisteredCommands.Add(new LDCRemoveAllBreakPoints(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCSetBreakPoint(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCClearBreakPoint(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCStopDebugger(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCRunDebugger(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCStepInto(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCStepOver(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCStepOut(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCStackTrace(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCSetLocalVariable(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCGetLocalVariables(this.m_Debugger));
            this.m_RegisteredCommands.Add(new LDCGetGlobalVariables(this.m_Debugger));
        }

        void Debugger_Stopping(object sender, StoppingEventArgs e)
        {
            // Kept so that commands run at the next WaitingForAction get this stop's debug state.
            m_LuaDebug = e.LuaDebug;
            string actionstr = e.Action.ToString().ToUpper();
            actionstr = "BREAKPOINT";
            string statusString = String.Format("DSE{0}{1}{0}{2}{0}{3}", '|', actionstr, e.FileName,e.Line);
            if (this.DebugStatusChange != null)
            {
                DebugStatusChangeArgs dsca = new DebugStatusChangeArgs();
                dsca.StatusString = statusString;
                this.DebugStatusChange(this, dsca);
            }
        }
       

        void Debugger_WaitingForAction(object sender, EventArgs e)
        {
            // Drains the queue while the debugger waits, which is when OnlyWhileRunning commands
            // run against the current stop state.
            this.ExecuteCommands(true);
        }

        void ExecuteCommands(bool onlyWhileRunning)
        {
            if (this.m_ExecutingCommands == true)
            {
                return;
            }
            this.m_ExecutingCommands = true;
            try
            {
                while (this.m_PendingDebugCommands.Count > 0)
                {
                    LuaDebuggerCommand pendingCommand = null;
                    string commandReturn;
                    lock (this.m_PendingDebugCommands)
                    {
                        // This test is true for either argument value, so the head of the queue is
                        // always dequeued; the m_Debugging check below decides whether it runs.
                        if (onlyWhileRunning || this.m_PendingDebugCommands.Peek().OnlyWhileRunning || this.m_PendingDebugCommands.Peek().OnlyWhileRunning == onlyWhileRunning)
                        {

                            pendingCommand = null;

                            if (this.m_PendingDebugCommands.Count > 0)
                            {
                                pendingCommand = this.m_PendingDebugCommands.Dequeue();

                                // A dequeued OnlyWhileRunning command outside a session is dropped
                                // without a DebugCommandReturn.
                                if ((pendingCommand.OnlyWhileRunning && m_Debugging) || !pendingCommand.OnlyWhileRunning)
                                {
                                    executing = true;
                                    // Execute runs while the queue lock is held, so a PushCommand
                                    // from another thread blocks until this command returns.
                                    commandReturn = pendingCommand.Execute(this.m_Debugger, this.m_LuaDebug);
                                    executing = false;
                                    if (this.DebugCommandReturn != null)
                                    {
                                        DebugCommandReturnArgs dcra = new DebugCommandReturnArgs();
                                        dcra.CommandString = pendingCommand.GenerateCommandString();
                                        dcra.ReturnString = commandReturn;

                                        this.DebugCommandReturn(this, dcra);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failing command ends the drain, and the commands behind it stay queued until
                // the next ExecuteCommands call.
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
            finally
            {
                this.m_ExecutingCommands = false;
            }
        }
    }
}
