/*
 * Fetches the project definition from the server on a background thread and loads it, reporting
 * progress and errors through ProgressScreen. start() launches run(), which retries a login POST
 * up to four times. When the server rejects the user and the app is in the foreground, the retry
 * loop hands off to handleUnauthorized, which asks the user on the UI thread and may stop the load
 * with a message. If XML loading fails, the exception is kept in a field so that throwException()
 * can rethrow it later, instead of the generic "No applications found" error.
 */
using System;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

namespace MAPClient
{
    /**
     * Project reload thread
     */
    public class ReloadThread
    {
        /// <summary>
        /// Public field that run() never writes; the XML that gets loaded comes from the
        /// HttpReturnData.
        /// </summary>
        public string xmlData;
        private MapApp mapApp;
        private Thread reloader;
        /// <summary>
        /// Set only when loadProjectFromXml throws, and read by throwException().
        /// </summary>
        private SetupException error;
        /// <summary>
        /// Credentials are read from the project once per run and written back only after a
        /// successful request.
        /// </summary>
        private string userName;
        private string encryptedPassword;

        public ReloadThread(MapApp mapApp)
        {
            ProgressScreen.setString("Reload Applications");
            this.mapApp = mapApp;
        }
        public void start()
        {
            
            // run() executes on a new thread, so every UI step inside it goes through
            // ProgressScreen or InvokeLater.
            reloader = new Thread(new ThreadStart(run));
            reloader.Start();
        }

        public void run()
        {
            Logger.monitor("ReloadThread");
            Logger.monitor("ReloadThread");

            DataSync sync = new DataSync(null, null, false);
            HttpReturnData hrd = null;

            int tries = 0;
            userName = MapApp.project.getUserName();
            encryptedPassword = MapApp.project.getPassword();

            // The post-increment test allows attempts with tries at 0, 1, 2 and 3, so four tries
            // in all; a successful request ends the loop with break.
            while (tries++ < 4)
            {
                try
                {
                    // Builds a form-encoded body of the shape
                    // PIN=..&USER=..&PASS=..&DEV=WM&MODEL=..&OS=..&VER=..; USER and PASS are left
                    // out when null, and every value except PIN and VER is escaped first.
                    String loginData = "PIN=" + MapApp.project.getPIN();
                    if (userName != null)
                    {
                        loginData += "&USER=";
                        loginData += StringUtility.replaceForHTTPPost(userName);
                    }
                    if (encryptedPassword != null)
                    {
                        loginData += "&PASS=";
                        loginData += StringUtility.replaceForHTTPPost(encryptedPassword);
                    }

                    ProgressScreen.setString("requesting project");
                    ProgressScreen.clearErrorFlag();

                    loginData+="&DEV=WM&MODEL=";
                    loginData += StringUtility.replaceForHTTPPost(DeviceInfo.getDeviceName());
                    loginData+="&OS=";
                    loginData += StringUtility.replaceForHTTPPost(DeviceInfo.getPlatformVersion());
                    loginData += "&VER=";
                    loginData += MapApp.appVersion;

                    hrd = sync.sendDataWithLogin(MapApp.project.getServer() + "/ProjectXml", null, loginData);
                    // These lines run only when sendDataWithLogin returned without throwing, so
                    // the failed-login count is cleared only after the server has answered.
                    MapApp.project.loginTries = 0;
                    MapApp.project.setUserName(userName);
                    if (MapApp.project.getPassword() != null)
                    {
                        // The lockout is cleared only when the project's stored password now
                        // differs from the one that was sent.
                        if (MapApp.project.getPassword() != encryptedPassword)
                        {
                            MapApp.project.passwordLockout = false;
                        }
                    }
                    MapApp.project.setPassword(encryptedPassword);
                    break;
                }
                catch (UserUnauthorizedException e)
                {
                    try
                    {
                        handleUnauthorized(e);
                    }
                    catch (UserMessageException f)
                    {
                        ProgressScreen.setErrorString(f.Message);
                        ProgressScreen.setAllComplete(f.Message);
                        return;
                    }
                    // If handleUnauthorized returns without throwing (app in the background, or no
                    // message was produced), the loop retries with the same credentials.
                    continue;
                }
                catch (UserMessageException uex)
                {
                    ProgressScreen.setErrorString(uex.Message);
                    ProgressScreen.setAllComplete(uex.Message);
                    return;
                }
                catch (Exception ge)
                {
                    ProgressScreen.setAllComplete(ge.Message);
                    return;
                }

            }
            // Script-debug settings are applied even when the response carries an error.
            if (hrd != null)
            {
                MapApp.project.setScriptDebug(hrd.getScriptDebug());
            }

            if (hrd != null && hrd.lastError != null)
            {
                ErrorHandler.lastAppLoadError = hrd.lastError;
                Logger.log("load project File " + hrd.lastError);
                ProgressScreen.setErrorString("Error loading the project file: " + MapApp.project.getServer() + " " + hrd.lastError);
                ProgressScreen.setAllComplete();
            }
            else
            {
                // This also covers the case where all four attempts ended in unauthorized retries
                // and no response was ever received.
                if (hrd == null || hrd.error || hrd.xmlData == null)
                {
                    ProgressScreen.setAllComplete("Failed to load project");
                    return;
                }

                try
                {
                    MapApp.project.loadProjectFromXml(hrd.xmlData.getXml());
                }
                catch (Exception e)
                {
                    ErrorHandler.lastAppLoadError = e.ToString();
                    ProgressScreen.setErrorString(e.Message);
                    ProgressScreen.setAllComplete("");
                    Logger.log("Error loading project:" + e.ToString());

                    error = new SetupException(e.Message);
                    return;
                }

                // After a reload, the logged-on user row is cleared.
                mapApp.setLoggedOnUserDataRow(null);

                ProgressScreen.setAllComplete("loading applications");

                ProgressScreen.SClose();
            }
        }



        /// <summary>
        /// Does nothing when the app is not in the foreground. Otherwise it queues the dialog logic
        /// on the main form, using a StringBuilder shared with that delegate, and throws a
        /// UserMessageException when the builder holds text.
        /// </summary>
        private void handleUnauthorized(UserUnauthorizedException e)
        {
            if (MapApp.getApp().isForeground())
            {
                StringBuilder error = new StringBuilder();
                BaseMainForm.getInstance().InvokeLater(
                    new Action(delegate
                        {
                            handleUnauthorizedMainThread(error, e);
                        }
                    )
                );
                if (error.Length > 0)
                {
                    throw new UserMessageException(error.ToString());
                }
            }
        }
        /// <summary>
        /// Picks the message to put in the shared builder: an unknown PIN offers an access request,
        /// a pending user gets a fixed notice, and any other case passes on the exception's
        /// message. If displaying the dialog fails, the error is only logged, the builder stays
        /// empty, and the caller retries.
        /// </summary>
        private void handleUnauthorizedMainThread(StringBuilder error, UserUnauthorizedException e)
        {
            try
            {
                if (e.isUnknownPIN())
                {
                    DialogResult d = MessageBox.Show("This device is not yet authorized: do you wish to request access?",
                        "", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                    if (d == DialogResult.Yes)
                    {
                        startRequestUser();
                        error.Append("New user requested");
                    }
                    else
                    {
                        error.Append("Logon failed");
                    }
                }
                else if (e.isUserPendingAuth())
                {
                    error.Append("You have not yet been authorized to connect to this system");
                }
                else
                {
                    error.Append(e.Message);
                }
            }
            catch (Exception ex) // failure in displaying the error also.
            {
                Logger.error("error in user unauth ", ex);
            }
        }
        /// <summary>
        /// Opens Internet Explorer on the server's requestuser.jsp page, passing the project's
        /// escaped username, password and PIN as query parameters.
        /// </summary>
        private static void startRequestUser()
        {
            Process.Start("IExplore.exe",
                MapApp.project.getServer() + "/requestuser.jsp?username=" + StringUtility.replaceForHTTPPost(MapApp.project.getUserName()) +
                "&password=" + StringUtility.replaceForHTTPPost(MapApp.project.getPassword()) +
                "&deviceid=" + StringUtility.replaceForHTTPPost(MapApp.project.getPIN()));
        }
        /// <summary>
        /// Always throws: the stored load error if there is one, and otherwise a SetupException
        /// saying no applications were found.
        /// </summary>
        public void throwException()
        {
            if (error != null)
            {
                throw error;
            }
            throw new SetupException("No applications found");
        }


    }
}
