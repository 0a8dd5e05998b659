/*
 * A form that connects a Lua debugger to a remote endpoint over TCP. Initialize resolves the
 * host's address, creates a LuaExtendedDebugger and a DebuggerTCPClient that holds the debugger
 * and this form, then connects to the IP and port typed in. The client's connect and disconnect
 * events feed ConnectDisconnect, which flips which buttons are enabled and starts or stops a 500
 * ms timer that polls the connection. Start Debugging runs a script through the debugger only
 * while connected. Disconnect or closing the form shuts the client down.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Net;
using System.Net.Sockets;

using LuaInterfaceLite;

namespace LuaInterfaceLite.Debugger
{
    public partial class TestForm1 : System.Windows.Forms.Form
    {
        public TestForm1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// A new debugger is created on every Initialize click; m_Client is null until then and is
        /// set back to null by Disconnect.
        /// </summary>
        LuaExtendedDebugger m_LuaDebugger = null;
        DebuggerTCPClient m_Client = null;


        private void btnInitDebugging_Click(object sender, EventArgs e)
        {            
            String LocalIP = null;
                    
            try
            {
                // The first address that "PPP_Peer" resolves to is handed to the debugger's init
                // as its local IP; if the lookup fails, nothing else is created.
                LocalIP = Dns.GetHostEntry("PPP_Peer").AddressList[0].ToString();                

            }
            catch (SocketException)
            {
                MessageBox.Show("Cannot connect to host: ensure device is cradled and connected");
                return;
            }

            m_LuaDebugger = new LuaExtendedDebugger();
            m_LuaDebugger.init(null, LocalIP);


           // Any earlier client is disconnected and dropped before the new one is built, so only
           // one connection is live at a time.
           if (m_Client != null)
            {
                m_Client.Disconnect();
                m_Client = null;
            }

            m_Client = new DebuggerTCPClient(m_LuaDebugger, this);

            m_Client.ClientConnected += new EventHandler(m_Client_ClientConnected);
            m_Client.ClientDisconncted += new EventHandler(m_Client_ClientDisconncted);

            lblStatus.Text = "";
            // Non-numeric text is reported and no connection is attempted; a number outside the
            // port range fails in the connection attempt, which reports it.
            int port;
            try
            {
                port = Int32.Parse(txtPort.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("Invalid port number.");
                return;
            }
            catch (OverflowException)
            {
                MessageBox.Show("Invalid port number.");
                return;
            }
            m_Client.Connect(txtIP.Text, port);

        }

        void m_Client_ClientConnected(object sender, EventArgs e)
        {
            ConnectDisconnect(true);
        }

        void m_Client_ClientDisconncted(object sender, EventArgs e)
        {
            // Invoke runs ConnectDisconnect on the thread that owns the form, so the control
            // updates happen there whatever thread raises the event.
            ConnectDisconnectDel del = new ConnectDisconnectDel(ConnectDisconnect);
            this.Invoke(del, new object[] { false });
        }

        /// <summary>
        /// Initialize and Refresh Files are enabled only while disconnected, and Start Debugging
        /// and Disconnect only while connected; the polling timer runs only while connected.
        /// </summary>
        private void ConnectDisconnect(bool connected)
        {
            btnStartDebugging.Enabled = connected;
            btnDisconnect.Enabled = connected;

            btnInitDebugging.Enabled = !connected;
            btnRefreshFiles.Enabled = !connected;

            lblStatus.Text = connected ? "Connected" : "Disconnected";

            tmrCheckConnection.Enabled = connected;
        }

        private string GetFilePath(string fileName)
        {
            // Joins the directory of the executing assembly's CodeBase with fileName using a
            // backslash, e.g. "x.lua" becomes that directory followed by "\x.lua".
            string result = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            result += "\\" + fileName;

            return result;
        }

        private void Form11_Load(object sender, EventArgs e)
        {

        }

        private void Form11_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any exception from Disconnect is ignored, so the form still closes.
            try
            {
                if (m_Client != null)
                {
                    m_Client.Disconnect();
                }
            }
            catch (Exception)
            {

            }
        }




        private void btnUseHostSyncPcIP_Click(object sender, EventArgs e)
        {
            try
            {
                txtIP.Text = Dns.GetHostEntry("PPP_Peer").AddressList[0].ToString();
            }
            catch (Exception)
            {

            }
        }

        private void btnStartDebugging_Click(object sender, EventArgs e)
        {
            try
            {
                // A file must be selected, and the script is run only while a client exists and
                // reports itself connected; any failure shows one generic message.
                if(lstFiles.SelectedItem == null)
                {
                    MessageBox.Show("You should select a file to load.");
                    return;
                }

                if(m_Client != null && m_Client.Connected)
                {
                    m_LuaDebugger.doScript("name", "script"); 
                }
            }
            catch(Exception)
            {
                MessageBox.Show("Error Starting to debug.");
            }

        }

        private void tmrCheckConnection_Tick(object sender, EventArgs e)
        {
            // Fires every 500 ms. When the connection drops, it stops itself and resets the
            // buttons to the disconnected state.
            if (!m_Client.Connected)
            {
                this.tmrCheckConnection.Enabled = false;
                ConnectDisconnect(false);
            }
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped before m_Client is cleared, because a tick reads
                // m_Client.Connected.
                tmrCheckConnection.Enabled = false;
                m_Client.Disconnect();
                m_Client = null;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Lets ConnectDisconnect be passed to Control.Invoke with its bool argument.
        /// </summary>
        private delegate void ConnectDisconnectDel(bool connected);
    }
}
