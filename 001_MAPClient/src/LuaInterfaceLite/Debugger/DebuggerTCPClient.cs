/*
 * Bridges a Lua debugger to a remote debugger front end over TCP, using a background reader thread
 * and modal dialogs on the UI thread. Connect stores the address and calls ReConnect, which starts
 * run on a new thread and blocks in a connecting dialog until run closes it. run connects,
 * exchanges a handshake line, subscribes to the debugger's events through InitDebugger, then reads
 * lines and feeds each one through a queue into PushCommand. Debugger events go the other way:
 * sendData wraps each one in a tag and writes it to the same socket, so both directions share the
 * stream set up by run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace LuaInterfaceLite.Debugger
{
    public class DebuggerTCPClient
    {
        /// <summary>
        /// Not assigned anywhere in this class.
        /// </summary>
        private Thread m_Thread;
        private TcpClient m_TCPClient;
        private StreamWriter m_Writer;
        private LuaExtendedDebugger m_LuaExtendedDebugger;
        /// <summary>
        /// Set only through ConnectDisconnect; the Connected property returns false while this is
        /// false, whatever the socket's state.
        /// </summary>
        private bool m_Connected;
        /// <summary>
        /// Handlers for ClientConnected, combined and removed by hand in the custom accessors
        /// below.
        /// </summary>
        private EventHandler ce;

        public event EventHandler ClientConnected
        {
            add
            {
                this.ce = (EventHandler)Delegate.Combine(this.ce, value);
            }
            remove
            {
                this.ce = (EventHandler)Delegate.Remove(this.ce, value);
            }
        }

        /// <summary>
        /// Handlers for ClientDisconncted, raised by ConnectDisconnect(false).
        /// </summary>
        private EventHandler cf;

        public event EventHandler ClientDisconncted
        {
            add
            {
                this.cf = (EventHandler)Delegate.Combine(this.cf, value);
            }
            remove
            {
                this.cf = (EventHandler)Delegate.Remove(this.cf, value);
            }
        }
        /// <summary>
        /// DEBUG_CLOSE has no case in sendData, so sending it writes nothing.
        /// </summary>
        private enum debugcommands { DEBUG_STATUS_CHANGE, DEBUG_COMMAND_RETURN, DEBUG_STARTED, DEBUG_ENDED, DEBUG_ERR, DEBUG_HANDSHAKE, DEBUG_CLOSE };

        /// <summary>
        /// FIFO of raw lines from the socket; run appends to it through enqueueCommand and
        /// dequeueCommand takes from the front under a lock on m_TCPClient.
        /// </summary>
        private List<string> commandsQueue = new List<string>();

        private Form theAp;

        /// <summary>
        /// Set when connectDialog is activated; run polls it so the connection attempt, and the
        /// Close that ends the dialog, start only once the dialog is on screen.
        /// </summary>
        private bool connectDialogVisible;

        private bool executing;

        /// <summary>
        /// Re-entrancy guard: while a command is in PushCommand, a nested processCommands call
        /// returns at once and leaves the new line for the outer loop.
        /// </summary>
        private bool executingCmd;

        public DebuggerTCPClient(LuaExtendedDebugger debugger, Form theApp)
        {
            this.m_LuaExtendedDebugger = debugger;
            theAp = theApp;
        }

        /// <summary>
        /// Clears executing, sends a CLOSE line, closes the client and drops the reference. Each
        /// step swallows its own exceptions, so this runs even when m_TCPClient is already null:
        /// GetStream then throws and is ignored. run calls it on every exit.
        /// </summary>
        public void end()
        {
            executing = false;
            try
            {
                NetworkStream stream = m_TCPClient.GetStream();
                if (stream.CanWrite)
                {
                    m_Writer.WriteLine("CLOSE");
                    m_Writer.Flush();
                }
            }
            catch (Exception) { }
            try
            {
                if (m_TCPClient != null)
                {
                    m_TCPClient.Close();
                }
            }
            catch (Exception) { }
            m_TCPClient = null;
        }

        /// <summary>
        /// Handlers run before m_Connected changes, so during ClientConnected or ClientDisconncted
        /// the Connected property still reports the old state.
        /// </summary>
        private void ConnectDisconnect(bool connected)
        {
            if (connected)
            {
                if (ce != null)
                    ce(this, new EventArgs());

            }
            else
            {
                if (cf != null)
                    cf(this, new EventArgs());
            }
            m_Connected = connected;
        }

        /// <summary>
        /// Blocks the calling UI thread until the connect dialogs are closed.
        /// </summary>
        public void Connect(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
            ReConnect();
        }

        /// <summary>
        /// Any earlier reader thread is aborted first, its connection closed and its end waited
        /// for, so only one thread at a time reads the socket and sets errMsg, and its closing
        /// end() cannot reach the new connection.
        /// </summary>
        public void ReConnect()
        {
            // Cleared so that an error left by an earlier attempt is not shown for this one.
            errMsg = null;
            if (socketreaderthread != null)
            {
                end();
                try
                {
                 socketreaderthread.Abort();
                }
                catch(Exception){}
                socketreaderthread.Join();
            }
            // Started before the dialog exists; run sleeps until connectDialog is set and
            // activated.
            socketreaderthread = new Thread(new ThreadStart(run));

            socketreaderthread.Start();
            connectDialog = new Form();
            connectDialog.Activated += new EventHandler(connectDialog_Activated);
            connectDialog.Text = "Connecting to debugger.";

            // ShowDialog is modal and returns when run sets DialogResult.OK and closes the form on
            // the UI thread, or when the user cancels.
            DialogResult res = (DialogResult)connectDialog.ShowDialog();

            connectDialogVisible = false;

            if (res == DialogResult.Cancel)
            {
                return;
            }
            if (errMsg != null)
            {
                connectDialog.Text = errMsg;
 
                
                connectDialog.ShowDialog();
 
                connectDialog = null;
                return;
            }

            // The same Form object is shown a second time, now as a prompt that the user
            // dismisses.
            connectDialog.Text = "Connected to debugger. Press ok when ready to continue";
 
            
            connectDialog.ShowDialog();
            connectDialogVisible = false;
            if (errMsg != null)
            {
                connectDialog.Text = errMsg;
 
                
                connectDialog.ShowDialog();
                connectDialogVisible = false;
                connectDialog = null;
                return;
            }

            connectDialog = null;
        }

        void connectDialog_Activated(object sender, EventArgs e)
        {
            connectDialogVisible = true;
        }

        /// <summary>
        /// The -= lines remove the handlers that InitDebugger added. A new delegate for the same
        /// instance method compares equal, so the removal matches. They run in finally even if
        /// closing the socket throws.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (m_TCPClient != null)
                {
                    if (m_TCPClient.Client != null)
                    {
                        m_TCPClient.Client.Close();
                    }
                    m_TCPClient.Close();
                }
                if (m_Thread != null)
                {
                    m_Thread.Abort();
                }
            }
            catch (Exception)
            { }
            finally
            {
                m_LuaExtendedDebugger.DebugStatusChange -= new EventHandler<DebugStatusChangeArgs>(m_LuaExtendedDebugger_DebugStatusChange);
                m_LuaExtendedDebugger.DebugCommandReturn -= new EventHandler<DebugCommandReturnArgs>(m_LuaExtendedDebugger_DebugCommandReturn);
                m_LuaExtendedDebugger.DebuggingStarted -= new EventHandler<DebugEventArgs>(m_LuaExtendedDebugger_DebuggingStarted);
                m_LuaExtendedDebugger.DebuggingEnded -= new EventHandler<DebugEventArgs>(m_LuaExtendedDebugger_DebuggingEnded);
                m_LuaExtendedDebugger.DebuggerError -= new EventHandler<DebugErrorArgs>(m_LuaExtendedDebugger_DebuggerError);
                ConnectDisconnect(false);
            }
        }

        string ip;
        int port;

        Thread socketreaderthread;

        private string errMsg;

        /// <summary>
        /// Entry point of socketreaderthread, and not meant to be called on the UI thread.
        /// connectDialog is only touched through theAp.Invoke, which marshals each call to the UI
        /// thread.
        /// </summary>
        public void run()
        {

            // Polls every 100 ms. Without this wait, the OK result and Close could reach the
            // dialog before ShowDialog has displayed it.
            while (connectDialog == null || !connectDialogVisible)
            {
                try
                {
                    Thread.Sleep(100);
                }
                catch (Exception) { }
            }
            
            try
            {
                NetworkStream stream;

                m_TCPClient = new TcpClient();
                try
                {
                    m_TCPClient.Connect(ip, port);
                    theAp.Invoke(new Invoker(delegate()
                    {
                        connectDialog.DialogResult = DialogResult.OK;
                        try
                        {
                            connectDialog.Close();
                        }
                        catch (Exception) { }
                    }
                      ));
                }
                catch (Exception ex)
                {
                    // errMsg is set before the dialog is closed, so ReConnect can see it once
                    // ShowDialog returns.
                    errMsg = "Failed to connect to debugger";
                    theAp.Invoke(new Invoker(delegate()
                    {
                        try
                        {
                            connectDialog.Close();
                            MessageBox.Show("Failed to connect to debugger " + ex.Message);
                        }
                        catch (Exception) { }
                    }
                      ));
                    return;
                }

                try
                {
                    stream = m_TCPClient.GetStream();
                    m_Writer = new StreamWriter(stream);
                    // Writes the handshake line, then reads one reply line after 400 ms and
                    // discards it; no check is made of what the reply says.
                    m_Writer.WriteLine("HANDSHAKE|WM");
                    m_Writer.Flush();

                    Thread.Sleep(400);

                    StreamReader rd = new StreamReader(stream);
                    rd.ReadLine();

                    ConnectDisconnect(true);
                    // Subscribing only after the handshake keeps debugger events from being
                    // written before the connection is set up.
                    InitDebugger();
                    // The loop ends at the end of the stream, or when ReadLine throws a
                    // SocketException or IOException; any other exception leaves through the
                    // finally block and is not caught here.
                    while (true)
                    {
                        // ReadLine returns null at end of stream: the debugger has closed the
                        // connection.
                        string o1 = rd.ReadLine();
                        if (o1 == null)
                            break;
                        enqueueCommand(o1);
                    }

                }
                catch (SocketException)
                {
                }
                catch (IOException)
                {
                }




            }
            finally
            {
                end();
            }
        }

        Form connectDialog;

        #region command_queue

        /// <summary>
        /// Runs on the reader thread for every received line, and always returns true.
        /// </summary>
        private bool enqueueCommand(string o)
        {
            commandsQueue.Add(o);
            processCommands();
            return true;
        }

        private void processCommands()
        {
            if (executingCmd)
            {
                return;
            }

            // Lines are processed in arrival order until the queue is empty. For example,
            // "step\r\n" reaches PushCommand as "step".
            executing = true;
            string o = "";

            while ((o = dequeueCommand()) != null)
            {
                try
                {
                    executingCmd = true;
                    o = o.Replace("\r\n", "");
                    o = o.Replace("\0", "");
                    // Exceptions from PushCommand are swallowed, so one bad command does not stop
                    // the queue or the reader loop.
                    m_LuaExtendedDebugger.PushCommand(o);
                }
                catch (Exception) { }
                finally
                {
                    executingCmd = false;
                }
            }
        }

        /// <summary>
        /// Returns null when the queue is empty, which ends the loop in processCommands.
        /// </summary>
        private string dequeueCommand()
        {
            object o = null;

            lock (m_TCPClient)
            {
                try
                {

                    if (commandsQueue.Count > 0)
                    {
                        o = (string)commandsQueue[0];
                        commandsQueue.RemoveAt(0);
                    }


                }
                catch (Exception)
                {
                }
                return (string)o;
            }
        }
        #endregion

        /// <summary>
        /// A readable poll with zero bytes available means the peer has closed. In that case, and
        /// on any exception, the getter raises ClientDisconncted as a side effect, so reading this
        /// property can fire the event.
        /// </summary>
        public bool Connected
        {
            get
            {
                try
                {
                    if (m_TCPClient == null)
                        return false;
                    if (!m_Connected)
                        return false;

                    lock (m_TCPClient)
                    {
                        if (!m_TCPClient.Client.Connected)
                        {
                            return false;
                        }
                        /* pear to the documentation on Poll:
                        * When passing SelectMode.SelectRead as a parameter to the Poll method it will return 
                        * -either- true if Socket.Listen(Int32) has been called and a connection is pending;
                        * -or- true if data is available for reading; 
                        * -or- true if the connection has been closed, reset, or terminated; 
                        * otherwise, returns false
                        */

                        if (m_TCPClient.Client.Poll(1, SelectMode.SelectRead) && (m_TCPClient.Client.Available == 0))
                        {
                            ConnectDisconnect(false);
                            return false;
                        }
                        return true;
                    }
                }
                catch (Exception)
                {
                    ConnectDisconnect(false);
                    return false;
                }
            }
        }
        /// <summary>
        /// Writes without a line terminator, unlike the handshake and CLOSE lines. Example: a
        /// command return with CommandString "x" and ReturnString "1" goes out as
        /// &lt;DEBUG_DCR&gt;x$,$1&lt;/DEBUG_DCR&gt;. Write failures are swallowed.
        /// </summary>
        private void sendData(string data, debugcommands type)
        {
            try
            {
                string xmltype = null;
                switch (type)
                {
                    case debugcommands.DEBUG_STATUS_CHANGE: xmltype = "<DEBUG_DSC>" + data + "</DEBUG_DSC>"; break;
                    case debugcommands.DEBUG_COMMAND_RETURN: xmltype = "<DEBUG_DCR>" + data + "</DEBUG_DCR>"; break;
                    case debugcommands.DEBUG_STARTED: xmltype = "<DEBUG_DS>" + data + "</DEBUG_DS>"; break;
                    case debugcommands.DEBUG_ENDED: xmltype = "<DEBUG_DE>" + data + "</DEBUG_DE>"; break;
                    case debugcommands.DEBUG_ERR: xmltype = "<DEBUG_ERR>" + data + "</DEBUG_ERR>"; break;
                    case debugcommands.DEBUG_HANDSHAKE: xmltype = data; break;
                    default: break;

                }

                if(xmltype!=null){
                NetworkStream stream = m_TCPClient.GetStream();
                if (stream.CanWrite)
                {
                    m_Writer.Write(xmltype);
                    m_Writer.Flush();
                }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each handler converts one debugger event into a tagged message through sendData.
        /// Disconnect must remove exactly these five.
        /// </summary>
        private void InitDebugger()
        {
            m_LuaExtendedDebugger.DebugStatusChange += new EventHandler<DebugStatusChangeArgs>(m_LuaExtendedDebugger_DebugStatusChange);
            m_LuaExtendedDebugger.DebugCommandReturn += new EventHandler<DebugCommandReturnArgs>(m_LuaExtendedDebugger_DebugCommandReturn);
            m_LuaExtendedDebugger.DebuggingStarted += new EventHandler<DebugEventArgs>(m_LuaExtendedDebugger_DebuggingStarted);
            m_LuaExtendedDebugger.DebuggingEnded += new EventHandler<DebugEventArgs>(m_LuaExtendedDebugger_DebuggingEnded);
            m_LuaExtendedDebugger.DebuggerError += new EventHandler<DebugErrorArgs>(m_LuaExtendedDebugger_DebuggerError);
        }
        private void m_LuaExtendedDebugger_DebugStatusChange(object sender, DebugStatusChangeArgs args)
        {
            sendData(args.StatusString, debugcommands.DEBUG_STATUS_CHANGE);
        }
        private void m_LuaExtendedDebugger_DebugCommandReturn(object sender, DebugCommandReturnArgs args)
        {
            sendData(args.CommandString + "$,$" + args.ReturnString, debugcommands.DEBUG_COMMAND_RETURN);
        }
        private void m_LuaExtendedDebugger_DebuggingStarted(object sender, DebugEventArgs e)
        {
            sendData(e.FileName, debugcommands.DEBUG_STARTED);
        }
        private void m_LuaExtendedDebugger_DebuggingEnded(object sender, DebugEventArgs e)
        {
            sendData(e.FileName, debugcommands.DEBUG_ENDED);
        }
        private void m_LuaExtendedDebugger_DebuggerError(object sender, DebugErrorArgs args)
        {
            sendData(args.ErrorMessage, debugcommands.DEBUG_ERR);
        }

        private delegate void Invoker();

    }
}
