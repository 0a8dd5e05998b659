/*
 * Records timestamped messages and reports them. Log pairs a message with a time, formats it for
 * display and can post it to a server as an HTTP GET query. Logger is a static facade over shared
 * state: an error buffer created at load, a 200-entry debug buffer that exists only in debug mode,
 * and the server address set by setServer. Errors raised in debug mode or on the simulator are
 * shown in a message box and trigger sendAll, which hands both buffers to a new thread for upload.
 * Most Logger methods are Synchronized, so those static calls serialize on the Logger type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Threading;

namespace MAPClient
{
    public class Log
    {
        private string m_msg;
        private DateTime m_dt;
        private static string df;

        public Log(string msg, DateTime dt)
        {
            m_msg = msg;
            m_dt = dt;
        }

        public override String ToString()
        {
            // The format is set lazily and shared by all instances; for example 14 March
            // 09:05:07.042 renders as 03 14 09:05:07 042, followed by a colon and the message.
            if (df == null)
                df = "MM dd HH:mm:ss fff";
            return m_dt.ToString(df) + ":" + m_msg;
        }

        /// <summary>
        /// Returns false straight away without network coverage; otherwise returns true only when
        /// the server answers 200 OK, and every exception is swallowed so a failed upload reports
        /// false.
        /// </summary>
        public bool send(String server)
        {
            if (!ConnectionUtility.chkCoverage())
            {
                return false;
            }
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                // The message is escaped before being placed in the MSG query parameter; the date
                // is sent as raw DateTime ticks.
                string xml = StringUtility.replaceForHTTPPost(m_msg);

                ConnectionManager conMan = ConnectionManager.getInstance();
                request = conMan.getConnectionForGet(
                    server + "/Admin?req=sendlog&PIN=" +
                    DeviceInfo.getDeviceId() + "&DATE=" + m_dt.Ticks.ToString() + "&MSG=" + xml);
                response = (HttpWebResponse)request.GetResponse();

                HttpStatusCode httpRC = response.StatusCode;
                if (httpRC.Equals(HttpStatusCode.OK))
                {
                    return true;
                }
            }
            catch (IOException)
            {
            }
            catch (Exception)
            {
                // Don't log on this one since it could be an html 404 error
            }
            finally
            {
                try
                {
                    if (response != null) response.Close();
                }
                catch (Exception)
                {
                }
            }
            return false;
        }
    }

    public class Logger
    {
        public static bool debugMode = false;
        private static CircularArrayLogList debuglogs;
        private static CircularArrayLogList errorlogs = new CircularArrayLogList();
        private static string server;

        private static Logger theLogger = new Logger();

        private Logger() { }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void setServer(String srvr)
        {
            server = srvr;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void setDebugMode(bool val)
        {
            // Turning debug mode on always creates a fresh buffer, so entries from an earlier
            // debug session are discarded; turning it off drops the buffer.
            if (val)
                debuglogs = new CircularArrayLogList(200);
            else
                debuglogs = null;
            debugMode = val;
        }

        public static bool isDebugMode()
        {
            return debugMode;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void monitor(string msg)
        {
            if (debugMode == false) return;

            try
            {
                if (debuglogs != null)
                {
                    Log log = new Log(msg, DateTime.Now);
                    debuglogs.add(log);
                }
                // sendToSim with false shows nothing, so monitor only buffers the message.
                sendToSim(new Log(msg, new DateTime()).ToString(), false);
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void error(string msg, Exception e)
        {
            // Appends the exception's full ToString after a semicolon and routes the result
            // through the single-argument overload.
            msg = msg + ";" + e.ToString();
            error(msg);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void error(string msg)
        {
            try
            {
                Log log = new Log(msg, DateTime.Now);
                // Outside debug mode and off the simulator the error is dropped; it is never added
                // to errorlogs here, only to the debug buffer, a message box and an upload of all
                // buffers.
                if (debugMode == true || DeviceInfo.isSimulator())
                {
                    if (debuglogs != null)
                    {
                        debuglogs.add(log);
                    }
                    sendToSim(log.ToString(), true);
                    sendAll(server);
                }
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void log(string msg)
        {
            try
            {
                Log log = new Log(msg, DateTime.Now);
                if (debugMode)
                    debuglogs.add(log);
                // Every message logged here reaches errorlogs, which sendAll uploads; the debug
                // copy is added only in debug mode.
                errorlogs.add(log);
                sendToSim(msg, false);
            }
            catch (Exception)
            {
            }
        }

        private static void sendToSim(String msg, bool iserror)
        {
            // Only errors are displayed, and only in debug mode or on the simulator, via the main
            // form's threaded message box.
            if (iserror)
            {       
                if (isDebugMode() || DeviceInfo.isSimulator())
                {
                    BaseMainForm main = BaseMainForm.getInstance();
                    main.MessageBoxShowThreaded(msg);                    
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void log(string msg, Exception e)
        {
            // Unlike the single-argument log, this overload has no try/catch, so a failure while
            // building or buffering the entry propagates to the caller.
            msg = msg + ";" + e.ToString();
            errorlogs.add(new Log(msg, new DateTime()));
            sendToSim(msg, false);
        }

        public static String getLogs(List<String> attachments, List<String> names)
        {
            if (debuglogs != null)
            {
                return debuglogs.ToString();
            }
            return null;
        }

        public static string getErrorLogs(List<String> attachments, List<String> names)
        {
            if (errorlogs != null)
            {
                return errorlogs.ToString();
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void uncaughtException(string module, Exception e)
        {
            Logger.log(module + e.Message);
            MessageBox.Show("An error has occurred: Please go to the About screen to send the error details to tech support");
        }

        /// <summary>
        /// Captures the server address at construction, then uploads error logs before debug logs,
        /// skipping absent or empty buffers and swallowing any failure.
        /// </summary>
        private class SendLogsThread
        {
            private string server;
            public SendLogsThread(String server)
            {
                this.server = server;
            }

            public void run()
            {
                try
                {
                    if (Logger.errorlogs != null && !Logger.errorlogs.isEmpty())
                    {
                        Logger.errorlogs.sendAll(server);
                    }
                    if (Logger.debuglogs != null && !Logger.debuglogs.isEmpty())
                    {
                        Logger.debuglogs.sendAll(server);
                    }
                }
                catch (Exception) { }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void sendAll(String server)
        {
            // Returns as soon as the thread starts; run does not take the Logger lock while it
            // reads the buffers.
            Logger.monitor("sendAll");
            SendLogsThread slt = new SendLogsThread(server);
            ThreadStart ts = new ThreadStart(slt.run);
            Thread t = new Thread(ts);
            t.Start();
        }
    }
}
