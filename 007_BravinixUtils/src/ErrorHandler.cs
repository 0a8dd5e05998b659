/*
 * Routes the program's diagnostics through log4net and reports failures. A single static instance,
 * built during static initialization, loads log4net.xml from beside the executable and points the
 * rolling file appender at the log folder. The Info overloads log each message and also buffer up
 * to 100 timestamped entries in recentLogs. handleError logs a failure with its inner-exception
 * chain and may show an ErrorDialog. It then drains that buffer into a bug-report email when
 * setParams has given a bug address. The DEBUG define keeps this file's Debug.WriteLine and
 * Debug.Print calls compiled in every build.
 */
#define DEBUG
namespace Bravinix.Utils
{
	using System;
	using System.Security.Cryptography;
	using System.IO;
	using System.Web;
	using System.Diagnostics;
	using System.Windows.Forms;
	using Microsoft.Win32;
    using System.Collections.Generic;
    using System.Threading;

    using log4net;
    using log4net.Appender;
    using log4net.Layout;
    using log4net.Repository.Hierarchy;
    using log4net.Core;
    using log4net.Config;

    public class ErrorHandler
	{
		/// <summary>
		/// Bug-report recipient; the default empty string turns off the email step in handleError.
		/// </summary>
		private static string m_bugEmail = "";        
        /// <summary>
        /// Global switch for the error dialog; handleError also needs its own showDialog argument
        /// to be true before it shows one.
        /// </summary>
        private static bool m_showErrorBox=true;
        /// <summary>
        /// Gates the Info overloads that take a message; when false they write neither to log4net
        /// nor to the recent-log buffer.
        /// </summary>
        private static bool recentLoggingEnabled = true;       
        
        private static readonly ILog log = LogManager.GetLogger("ErrorHandler");
        /// <summary>
        /// Creating this instance during static initialization runs the constructor, which
        /// configures log4net; RollOverFile copies the settings of its fileAppender.
        /// </summary>
        private static ErrorHandler myHandler = new ErrorHandler();

        /// <summary>
        /// Used as the quoted display name in the first address passed to Mail.SendAttachment for
        /// bug reports.
        /// </summary>
        public static string root_msg_data="";        
        
        /// <summary>
        /// Placed directly before the exception message in the bug-report body.
        /// </summary>
        public static string messagePrefix = "";

        private RollingFileAppender fileAppender;

        /// <summary>
        /// Set while an ErrorDialog is open, so a second error raised meanwhile is logged and
        /// emailed without opening another dialog.
        /// </summary>
        private static bool showingDialog=false;
                

		
		/// <summary>
		/// An empty bugEmail disables bug emails, and showErrorBox=false suppresses every error
		/// dialog regardless of the caller's showDialog.
		/// </summary>
		public static void setParams(string bugEmail, bool showErrorBox)
		{
			m_bugEmail = bugEmail;			
			m_showErrorBox = showErrorBox;			
		}
        /// <summary>
        /// this needs to be called before setting the root directory as attempts will be made to archive any logs that are in the directory
        /// </summary>
        public static void RollOverFile(string filename)
        {
            // Requires that the constructor found an appender named RollingFileAppender; otherwise
            // myHandler.fileAppender is null and these property copies throw.
            myRollingFileAppender ap = new myRollingFileAppender();

            ap.File = myHandler.fileAppender.File;
            ap.AppendToFile = myHandler.fileAppender.AppendToFile;
            ap.LockingModel = myHandler.fileAppender.LockingModel;
            ap.Threshold = myHandler.fileAppender.Threshold;
            ap.RollingStyle = myHandler.fileAppender.RollingStyle;
            ap.MaxSizeRollBackups = myHandler.fileAppender.MaxSizeRollBackups;
            ap.MaximumFileSize = myHandler.fileAppender.MaximumFileSize;
            ap.StaticLogFileName = myHandler.fileAppender.StaticLogFileName;
            ap.Layout = myHandler.fileAppender.Layout;
            ap.Name = myHandler.fileAppender.Name;
                        
            // The copy is registered and activated before the rename, so it works with the same
            // file name, size limit and backup count as the configured appender; Close releases it
            // once the files are renamed.
            BasicConfigurator.Configure(ap);

            ap.ActivateOptions();            
            ap.RollOverFile(filename);            
            ap.Close();            
        }      

		
		public static void Warn(string msg)
		{
            log.Warn(msg);
		}

        public static void Warn(string msg, Exception e)
        {
            log.Warn(msg, e);
        }

		public static void WarnEmail(string msg)
		{
            WarnEmail(msg, null);
		}

        public static void WarnEmail(string msg, Exception e)
        {
            // Despite the Warn name, this goes through handleError with a null exception, so msg
            // becomes the message of a new Exception, a dialog may appear and an email is sent
            // when a bug address is set.
            handleError(e, true, msg);
        }

        
	
		public static void Debug(string msg)
		{
            log.Debug(msg);
            // Also echoes the message to attached debug listeners, prefixed by a round-trip ("o")
            // ISO 8601 timestamp.
            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString("o") + " " + msg);
		}

        /// <summary>
        /// One buffered Info entry: its creation time, the base message, and the detail text
        /// followed by the id of the managed thread that logged it.
        /// </summary>
        internal class RecentLog
        {
            string m_basemsg;            
            string m_log;            
            DateTime m_dt;            
            public RecentLog(string basemsg, string msg)
            {
                m_dt = DateTime.Now;                
                m_log = msg + " " + Thread.CurrentThread.ManagedThreadId;
                m_basemsg = basemsg;               
            }
            
            public override string ToString()
            {
                // Renders the date, the time to the second, four fractional-second digits in
                // brackets, then the base message, detail and thread id, each separated by a
                // space.
                return m_dt.ToString("yyyy-MM-dd HH:mm:ss [ffff]")+" "+m_basemsg+" "+m_log;
            }
        }
        
        private static void addRecentLog(string basemsg)
        {
            log.Info(basemsg);
            // Every Info entry is logged at once and also kept in recentLogs, so it can be
            // attached to the next bug report.
            recentLogs.Add(new RecentLog(basemsg, ""));
        }

        private static void addRecentLog(string basemsg, string logmsg)
        {
            log.Info(basemsg + " " + logmsg);
            recentLogs.Add(new RecentLog(basemsg, logmsg));
        }
        
        [DebuggerStepThrough]  
        public static void Info(string obj1)
        {
            if (recentLoggingEnabled)
            {
                addRecentLog(obj1);
            }                        
        }

        [DebuggerStepThrough]  
        public static void Info(string obj1, Object obj2)
        {
            if (recentLoggingEnabled)
            {
                // Null arguments are rendered as the text "null", and all arguments are joined
                // with single spaces; the higher-arity overloads below follow the same pattern.
                addRecentLog(obj1, obj2 == null ? "null" : obj2.ToString());
            }
            // obj1 goes to Debug.Print as its format string, with the joined values as the single
            // format argument.
            System.Diagnostics.Debug.Print(obj1, obj2 == null ? "null" : obj2.ToString());
        }

        [DebuggerStepThrough]  
        public static void Info(string obj1, Object obj2, object obj3)
        {
            if (recentLoggingEnabled)
            {
                addRecentLog(obj1, (obj2 == null ? "null" : obj2.ToString()) + " " + (obj3 == null ? "null" : obj3.ToString()));
            }
            System.Diagnostics.Debug.Print(obj1, (obj2 == null ? "null" : obj2.ToString()) + " " + (obj3 == null ? "null" : obj3.ToString()));
        }

        [DebuggerStepThrough]  
        public static void Info(string obj1, Object obj2, object obj3, object obj4)
        {
            if (recentLoggingEnabled)
            {
                addRecentLog(obj1, (obj2 == null ? "null" : obj2.ToString()) + " " +
                    (obj3 == null ? "null" : obj3.ToString()) + " " +
                    (obj4 == null ? "null" : obj4.ToString()));
            }
            System.Diagnostics.Debug.Print(obj1, (obj2 == null ? "null" : obj2.ToString()) + " " +
                    (obj3 == null ? "null" : obj3.ToString()) + " " +
                    (obj4 == null ? "null" : obj4.ToString()));
        }

        [DebuggerStepThrough]  
        public static void Info(string obj1, Object obj2, object obj3, object obj4, object obj5)
        {
            if (recentLoggingEnabled)
            {
                addRecentLog(obj1, (obj2 == null ? "null" : obj2.ToString()) + " " +
                    (obj3 == null ? "null" : obj3.ToString()) + " " +
                    (obj4 == null ? "null" : obj4.ToString()) + " " +
                    (obj5 == null ? "null" : obj5.ToString()));
            }
            System.Diagnostics.Debug.Print(obj1, (obj2 == null ? "null" : obj2.ToString()) + " " +
                    (obj3 == null ? "null" : obj3.ToString()) + " " +
                    (obj4 == null ? "null" : obj4.ToString()) + " " +
                    (obj5 == null ? "null" : obj5.ToString()));
        }

        [DebuggerStepThrough]  
        public static void Info(string obj1, Object obj2, object obj3, object obj4, object obj5, object obj6)
        {
            if (recentLoggingEnabled)
            {
                addRecentLog(obj1, (obj2 == null ? "null" : obj2.ToString()) + " " +
                    (obj3 == null ? "null" : obj3.ToString()) + " " +
                    (obj4 == null ? "null" : obj4.ToString()) + " " +
                    (obj5 == null ? "null" : obj5.ToString()) + " " +
                    (obj6 == null ? "null" : obj6.ToString()));
            }
            System.Diagnostics.Debug.Print(obj1, (obj2 == null ? "null" : obj2.ToString()) + " " +
                    (obj3 == null ? "null" : obj3.ToString()) + " " +
                    (obj4 == null ? "null" : obj4.ToString()) + " " +
                    (obj5 == null ? "null" : obj5.ToString()) + " " +
                    (obj6 == null ? "null" : obj6.ToString()));
        }


        public static string getLogPath()
        {          
            // The folder comes from WhiteLabel; the constructor appends log.txt to it.
            return WhiteLabel.getDefaultLogPath();
        }        

        [DebuggerStepThrough]  
        public static void Info(string msg, Exception e)
        {
            log.Info(msg, e);            
        }
        

		public ErrorHandler()
		{
			// log4net.xml must sit in the same folder as the executable.
			string configpath = new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath).Directory + @"\log4net.xml";

			XmlConfigurator.Configure(new System.IO.FileInfo(configpath));

			// Of the root logger's appenders, only the one named RollingFileAppender is redirected
			// to log.txt in the log folder. It is reactivated so the new path takes effect, and
			// any failure there is ignored.
			Hierarchy h = (Hierarchy)LogManager.GetRepository();
			int x = h.Root.Appenders.Count;
			foreach (IAppender a in h.Root.Appenders)
			{
				if (a.Name == "RollingFileAppender")
				{
					try
					{
						fileAppender = (RollingFileAppender)a;
						fileAppender.File = getLogPath() + @"\log.txt";
						fileAppender.ActivateOptions();
					}
					catch (Exception)
					{
					}
				}
			}
		}


        //-------------------------------------------------
        /// <summary> Handle error e, show dialog if m_ShowErrorBox is true,
        /// attach any previously thrown exceptions to the exception log </summary>
        public static void handleError(Exception e)
		{   
			handleError(e, true);	
		}

        //-------------------------------------------------
        /// <summary> Handle Error e
        /// </summary>
        public static void handleError(Exception e, bool showDialog)
        {
            handleError(e, showDialog, "");
        }

        public static void handleError(Exception e, bool showDialog, string extra)
        {
            // A null exception is replaced by one built from extra, so callers such as WarnEmail
            // can report a plain message.
            if (e == null)
                e = new Exception(extra);

            // Only the exact RuntimeException type, not a subclass, matches here; its message is
            // shown in a message box, and the method returns without logging or emailing.
            if (e.GetType() == typeof(RuntimeException))
            {
                MessageBox.Show("Error: " + e.Message);
                return;
            }
            try
            {
                Exception inner_excp = null;

                // eStackTrace becomes the report body: extra (when non-empty) and the stack trace,
                // then an "inner" marker with the message and trace of each nested inner
                // exception. An exception that wraps one inner exception yields exactly one inner
                // section.
                string eStackTrace = (extra != "" ? ("\n" + extra + "\n" + e.StackTrace + "\n") : ("\n" + e.StackTrace + "\n"));

                inner_excp = e;

                while (inner_excp.InnerException != null)
                {
                    inner_excp = inner_excp.InnerException;

                    eStackTrace += "\ninner\n" + inner_excp.Message + "\n" + inner_excp.StackTrace;
                }

                if (m_showErrorBox && showDialog == true && showingDialog == false)
                {
                    // The dialog is shown only on a foreground thread; errors on background
                    // threads are still logged and emailed.
                    if (!Thread.CurrentThread.IsBackground)
                    {
                        showingDialog = true;                        

                        ErrorDialog ed = new ErrorDialog();
                        try
                        {
                            ed.ShowError(e.Message, e.StackTrace);

                            // Notes the user types into the dialog are appended to the report, and
                            // the finally clears showingDialog even if the dialog throws.
                            eStackTrace = eStackTrace + ed.notes;
                        }
                        finally
                        {
                            showingDialog = false;
                        }
                    }
                }

                // LOG!!!
                log.Fatal(eStackTrace, e);

                // The buffer is drained on every handled error, whether or not an email follows,
                // so each report carries only the entries logged since the previous one.
                string recent = recentLogs.RemoveAndContatenate();
                
                if (m_bugEmail != "")
                {
                    string message_last_bit;
                    // The subject carries at most the first 50 characters of the message; an
                    // 80-character message is cut to characters 0 through 49.
                    if (e.Message.Length > 50)
                        message_last_bit = e.Message.Substring(0, 50);
                    else
                        message_last_bit = e.Message;


                    string m_bugEmail_with_name = "\"" + root_msg_data + "\"<bugs@vendorco.example>";
                    string m_bugEmail_no_name = (m_bugEmail);
                    // The body runs in this order: system info, messagePrefix, the exception
                    // message, the trace text with inner exceptions and dialog notes, then the
                    // recent entries. A null result from getSystemInfo concatenates as empty.
                    Mail.SendAttachment(m_bugEmail_with_name, m_bugEmail_no_name, "", "ex: " + message_last_bit, getSystemInfo() + messagePrefix+e.Message + Environment.NewLine + eStackTrace + Environment.NewLine + recent, null, true);
                }
            }
            catch
            {
                // Any failure while building the trace, showing the dialog, logging or sending
                // ends here with only this log line.
                log.Error("Error sending bug email");                
            }
            
        }

        private static string getSystemInfo()
        {
            try
            {
                // The version is the file version of the entry assembly, and the user name comes
                // from the current license. Until LicenseActivation.curLicense is set, the lookup
                // throws and this returns null.
                FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location);

                string theProductName = WhiteLabel.productName;

                string theProductVersion = myFileVersionInfo.FileVersion;

                string theUsername = LicenseActivation.curLicense.LicenseName;

                string OSVersion = Environment.OSVersion.ToString();


                return "Product Name: " + theProductName
                  + "\nProduct Version: " + theProductVersion
                  + "\nUser Name: " + theUsername
                  + "\nOS Version: " + OSVersion
                  + "\n";

            }
            catch (Exception ex)
            {
                log.Error("Error building system info", ex);
                return null;
            }
        }

        /// <summary>
        /// Exists only to expose the appender's protected RollOverRenameFiles to RollOverFile.
        /// </summary>
        internal class myRollingFileAppender : RollingFileAppender
        {
            public myRollingFileAppender()
            {
            }

            public void RollOverFile(string filename)
            {
                RollOverRenameFiles(filename);
            }
        }

        /// <summary>
        /// A fixed circular buffer of MAXSIZE (100) slots: start marks the oldest kept slot and end
        /// the next write position. start advances whenever end catches up with it, so old entries
        /// are overwritten once the buffer is full.
        /// </summary>
        public class FixedLIFOList<T>
        {
            const int MAXSIZE = 100;
            T[] array = new T[MAXSIZE];
            int start = 0;
            int end = 0;

            public FixedLIFOList()
            {

            }

            public void Add(T obj)
            {
                
                    if (end < MAXSIZE)
                    {
                        array[end++] = obj;
                    }
                    else
                    {
                        end = 0;
                    }

                    if (end == MAXSIZE)
                        end = 0;

                    if (end == start)
                        start = (start + 1) % MAXSIZE;

                    array[end] = obj;                
            }

            public List<T> RemoveAll()
            {
                List<T> lst = new List<T>(MAXSIZE);
                for (int i = start; i < end && i<MAXSIZE; i++)
                {
                    lst.Add(array[i]);
                }

                if (start > end)
                {
                    for (int i = 0; i < end; i++)
                    {
                        lst.Add(array[i]);
                    }
                }                
                
                return lst;
            }

            public string RemoveAndContatenate()
            {
                string str = "";
                List<T> lst = new List<T>(MAXSIZE);

                // When the indexes have wrapped (start > end), the text runs from start to the end
                // of the array and then from slot 0 up to end, keeping oldest-first order;
                // otherwise it covers start up to end.
                if (start > end)
                {
                    for (int i = start; i < MAXSIZE; i++)
                    {
                        str = str + array[i].ToString() + Environment.NewLine;
                    }

                    for (int i = 0; i < end; i++)
                    {
                        str = str + array[i] + Environment.NewLine;
                    }
                }
                else
                {
                    for (int i = start; i < end&&i<MAXSIZE; i++)
                    {
                        str = str + array[i].ToString() + Environment.NewLine;
                    }                    
                }

                // Resetting both indexes empties the buffer, which handleError relies on by
                // calling this once per report.
                start = 0;
                end = 0;
                
                return str;
            }
        }

        /// <summary>
        /// Shared by every Info call that adds entries and drained by handleError.
        /// </summary>
        private static FixedLIFOList<RecentLog> recentLogs = new FixedLIFOList<RecentLog>();
        
	}
}
