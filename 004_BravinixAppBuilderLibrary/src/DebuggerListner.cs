/*
 * Runs a TCP server on its own thread that serves one debugging client at a time: it sends the
 * client a HANDSHAKE line, then reads UTF-8 text until the client disconnects, and then waits for
 * the next client. Incoming text is gathered until a chunk ends in '>', then split into tagged
 * messages, and each tag raises its own event: status change, command return, error, debugging
 * started or debugging ended. Handlers run on the listener thread, not the UI thread. Commands go
 * back to the client as text lines through PushCommand. StartListining and StopListener control
 * the thread, and killThread clears the shared connection state when the loop ends.
 */
using System;
using System.Timers;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace Bravinix.AppBuilder.Library
{
    #region debug event arg classes
    public class DebugStatusChangeArgs : EventArgs
    {
        public string StatusString;
    }

    public class DebugCommandReturnArgs : EventArgs
    {
        public string CommandString;
        public string ReturnString;
    }

    public class DebugEventArgs : EventArgs
    {
        public DebugEventArgs(string fn)
        {
            FileName = fn;
        }

        public string FileName;
    }

    public class DebugErrorArgs : EventArgs
    {
        public string ErrorMessage;
    }

    #endregion

    #region debug classes

    public class DebugStatus
    {
        public DebuggerStatusAction Action;
        public string FileName;
        public int LineNumber;
    }

    #endregion

    public class DebuggerListner
    {
        /// <summary>
        /// Fixed TCP port the listener binds on every local interface.
        /// </summary>
        int m_Port = 9088;

        TcpListener m_TcpListener;
        Thread m_ListenThread;
        TcpClient m_TcpClient;
        bool m_waitingForClient;

        #region Debugger evetns

        public event EventHandler ClientConnected;

        public event EventHandler<DebugStatusChangeArgs> DebugStatusChange;
        public event EventHandler<DebugCommandReturnArgs> DebugCommandReturn;
        public event EventHandler<DebugErrorArgs> DebugError;

        public event EventHandler<DebugEventArgs> DebuggingStarted;
        public event EventHandler<DebugEventArgs> DebuggingEnded;

        #endregion

        /// <summary>
        /// Reset to false whenever a client connects and whenever killThread runs.
        /// </summary>
        public bool m_ScriptRunning = false;

        bool m_ClientConnected = false;

        /// <summary>
        /// The setter raises ClientConnected on every assignment, even when the value does not
        /// change, so handlers also run each time the accept loop starts over.
        /// </summary>
        public bool _ClientConnected1
        {
            get { return m_ClientConnected; }
            set
            {
                m_ClientConnected = value;
                if (ClientConnected != null)
                    ClientConnected(this, new EventArgs());
            }
        }

        public bool IsWaitingForClient
        {
            get { return m_waitingForClient; }
        }

        #region Start Stop Listning
        /// <summary>
        /// The null check keeps repeated calls from starting a second listener thread. StopListener
        /// and killThread clear the field, which allows a new start.
        /// </summary>
        public void StartListining()
        {
            if (m_ListenThread == null)
            {
                m_ListenThread = new Thread(new ThreadStart(this.ListenForClients));
                m_ListenThread.Start();
            }
        }

        /// <summary>
        /// Close errors are swallowed, because the socket may already be closed.
        /// </summary>
        void CloseSocket()
        {
            try
            {
                if (m_TcpClient != null)
                {
                    m_TcpClient.Close();
                    m_TcpClient.Client.Close();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Stopping the listener makes a blocked AcceptTcpClient throw a SocketException on the
        /// listener thread, which ends its loop through killThread. Abort does the same through
        /// ThreadAbortException if the thread is still alive.
        /// </summary>
        public void StopListener()
        {
            CloseSocket();
            try
            {
                if (m_TcpListener != null)
                {
                    m_TcpListener.Stop();
                }
            }
            catch (Exception) { }

            if (m_ListenThread != null)
            {
                if (m_ListenThread.IsAlive)
                {
                    m_ListenThread.Abort();
                    m_ListenThread = null;
                }
                else
                    m_ListenThread = null;
            }

            m_waitingForClient = false;
        }

        #endregion

        /// <summary>
        /// One pass of the outer loop serves one client session. After a clean disconnect it
        /// returns to accept another client, and any exception ends the thread.
        /// </summary>
        private void ListenForClients()
        {
            m_TcpListener = new TcpListener(IPAddress.Any, m_Port);
            m_waitingForClient = true;
            m_TcpListener.Start();
            while (m_waitingForClient)
            {
                _ClientConnected1 = false;

                try
                {
                    // blocks until a client has connected to the server
                    m_TcpClient = m_TcpListener.AcceptTcpClient();

                    //send handshake packet
                    WriteToClient("HANDSHAKE");

                    m_ScriptRunning = false;

                    _ClientConnected1 = true;

                    Console.WriteLine("Connected!");

                    NetworkStream clientStream = m_TcpClient.GetStream();

                    // A message longer than 8192 bytes spans several reads and is joined in
                    // commandString.
                    byte[] message = new byte[8192];
                    string commandString = "";
                    // One decoder is used for the whole session and keeps its state between reads,
                    // so a multi-byte UTF-8 character split across two reads is still decoded
                    // correctly.
                    System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();

                    while (true)
                    {
                        int bytesRead;
                        try
                        {
                            bytesRead = clientStream.Read(message, 0, 8192);
                        }
                        catch (ObjectDisposedException)
                        {
                            break;
                        }

                        // Zero bytes means the client closed the connection, which ends this
                        // session.
                        if (bytesRead == 0)
                        {
                            Console.WriteLine("empty string read");
                            break;
                        }

                        // The buffer is sized to what GetChars can return for this read. The extra
                        // slot leaves room, and only charCount characters are used.
                        char[] chars = new char[decoder.GetCharCount(message, 0, bytesRead) + 1];

                        int charCount = decoder.GetChars(message, 0, bytesRead, chars, 0);
                        string tmpCommandString = new string(chars, 0, charCount);

                        commandString += tmpCommandString;

                        if (charCount > 0)
                        {
                            // Text is handled only once a chunk ends in '>'. For example,
                            // "<DEBUG_DS>a.js" followed by "</DEBUG_DS>" in two reads is
                            // dispatched once, as the joined string, after the second read.
                            if (tmpCommandString[charCount - 1] == '>')
                            {
                                HandleCommandFromDevice(commandString);
                                commandString = "";
                            }
                        }
                    }

                    // The session is over but the listener keeps running, so the outer loop goes
                    // back to accept the next client.
                    _ClientConnected1 = false;
                }
                catch (SocketException e)
                {
                    killThread();
                    Console.WriteLine("SocketException: {0}", e);
                    break;
                }
                catch (ThreadAbortException)
                {
                    killThread();
                    Console.WriteLine("Socket thread abort");
                    break;
                }
                catch (Exception)
                {
                    killThread();
                    break;
                }
            }

            killThread();
        }

        /// <summary>
        /// Runs when the listener thread exits. It resets the client and the flags, and it clears
        /// m_ListenThread only when called on that thread, so StartListining can start again later.
        /// </summary>
        private void killThread()
        {
            if (m_TcpClient != null)
            {
                try
                {
                    m_TcpClient.Close();
                }
                catch (Exception) { }
            }

            m_TcpClient = null;
            _ClientConnected1 = false;
            m_ScriptRunning = false;
            if (m_ListenThread == Thread.CurrentThread)
                m_ListenThread = null;
        }

        /// <summary>
        /// If no client is connected or the listener is stopped, the command is dropped without any
        /// error.
        /// </summary>
        public void PushCommand(string command)
        {
            if (m_waitingForClient && m_TcpClient != null)
                this.WriteToClient(command);
        }

        private void WriteToClient(string command)
        {
            try
            {
                NetworkStream clientStream = m_TcpClient.GetStream();
                if (m_TcpClient != null && m_TcpClient.Connected && clientStream.CanWrite)
                {
                    // The writer is flushed but not disposed. Disposing it would also close the
                    // client's network stream.
                    StreamWriter sWriter = new StreamWriter(clientStream);
                    sWriter.WriteLine(command);
                    sWriter.Flush();
                }
            }
            catch (IOException)
            {
                // Write failures show a message box on the calling thread and are not rethrown.
                MessageBox.Show("Connection to the device was lost");
            }
            catch (System.InvalidOperationException)
            {
                MessageBox.Show("Connection to the device was lost");
            }
        }

        /// <summary>
        /// The split yields pieces such as "&lt;DEBUG_DE&gt;a.js&lt;/DEBUG_DE&gt;" and can leave
        /// empty strings. A piece that matches no tag, and is not "CLOSE", is ignored.
        /// </summary>
        private string HandleCommandFromDevice(string commands)
        {
            // The device ends a message with its closing tag and no line end, so one read can hold several.
            string[] commandss = Regex.Split(commands.Replace("\0", ""), "\r\n|(?<=</DEBUG_[A-Z]+>)");

            foreach (string commandsIn in commandss)
            {
                // This removes only the "\n\r" sequence, in that order. A "\r\n" was already used
                // as a split point.
                string commandString = commandsIn.Replace("\n\r", "");
            
                if (commandString.Contains("<DEBUG_DSC>") && commandString.Contains("</DEBUG_DSC>"))
                {
                    //Command return
                    string retString = GetBetween(commandString, "<DEBUG_DSC>", "</DEBUG_DSC>");
                    // GetBetween returns the whole match with both tags, so the tags are stripped
                    // here to leave the status text.
                    retString = retString.Replace("<DEBUG_DSC>", "").Replace("</DEBUG_DSC>", "");

                    if (DebugStatusChange != null)
                    {
                        DebugStatusChangeArgs dscmd = new DebugStatusChangeArgs();
                        dscmd.StatusString = retString;

                        DebugStatusChange(this, dscmd);
                    }
                }

                else if (commandString.Contains("<DEBUG_DCR>") && commandString.Contains("</DEBUG_DCR>"))
                {
                    string ret = GetBetween(commandString, "<DEBUG_DCR>", "</DEBUG_DCR>");
                    ret = commandString.Replace("<DEBUG_DCR>", "").Replace("</DEBUG_DCR>", "");

                    if (DebugCommandReturn != null)
                    {
                        DebugCommandReturnArgs dcrcmd = new DebugCommandReturnArgs();

                        // The payload must split on "$,$" into exactly two parts. For example,
                        // "step$,$ok" gives CommandString "step" and ReturnString "ok", while a
                        // payload with no separator or with two separators raises no event.
                        string[] returnValues = ret.Split(new string[] { "$,$" }, StringSplitOptions.None);

                        if (returnValues != null && returnValues.Length == 2)
                        {
                            dcrcmd.CommandString = returnValues[0];
                            dcrcmd.ReturnString = returnValues[1];

                            DebugCommandReturn(this, dcrcmd);
                        }
                    }
                }

                else if (commandString.Contains("<DEBUG_ERR>") && commandString.Contains("</DEBUG_ERR>"))
                {
                    if (DebugError != null)
                    {
                        string ret = GetBetween(commandString, "<DEBUG_ERR>", "</DEBUG_ERR>");
                        ret = commandString.Replace("<DEBUG_ERR>", "").Replace("</DEBUG_ERR>", "");

                        DebugErrorArgs errArgs = new DebugErrorArgs();
                        errArgs.ErrorMessage = ret;
                        DebugError(this, errArgs);
                    }
                }

                else if (commandString.Contains("<DEBUG_DS>") && commandString.Contains("</DEBUG_DS>"))
                {
                    if (DebuggingStarted != null)
                    {
                        // The text between the DS tags is passed on as the file name.
                        string ret = commandString.Replace("<DEBUG_DS>", "").Replace("</DEBUG_DS>", "");
                        this.DebuggingStarted(this, new DebugEventArgs(ret));
                    }
                }

                else if (commandString.Contains("<DEBUG_DE>") && commandString.Contains("</DEBUG_DE>"))
                {
                    if (DebuggingEnded != null)
                    {
                        string ret = commandString.Replace("<DEBUG_DE>", "").Replace("</DEBUG_DE>", "");
                        this.DebuggingEnded(this, new DebugEventArgs(ret));
                    }
                }

                else if (commandString == "CLOSE")
                {
                    // Closes the current client connection from inside the read loop, which ends
                    // the session being read.
                    CloseSocket();
                }
            }

            // The input is returned unchanged. The only caller here ignores the result.
            return commands;
        }

        /// <summary>
        /// Returns the whole matched text, tags included, or an empty string if there is no match.
        /// The greedy (.*) reaches from the first begin tag to the last end tag on the same line.
        /// </summary>
        private string GetBetween(string s, string begin, string end)
        {
            Regex r = new Regex(String.Format("{0}(.*){1}", begin, end));
            Match m = r.Match(s);
            return m.Value;
        }

        /// <summary>
        /// Any exception while stopping or starting is swallowed. Since StopListener clears
        /// m_ListenThread, StartListining always creates a fresh thread here.
        /// </summary>
        internal void RestartListining()
        {
            try
            {
                this.StopListener();
                this.StartListining();
            }
            catch (Exception)
            {
            }
        }
    }
}
