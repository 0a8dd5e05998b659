/*
 * Sends a password change to the server on a background thread and reports the outcome to a
 * PasswordPopupScreen. start spawns a thread that runs run. run posts the username and the
 * encrypted password to the server's UpdatePassword endpoint through DataSync. Screen updates are
 * marshalled to the main form with InvokeLater. On success, setCredentialsAcceptedByServer stores
 * the credentials in the project and closes the screen.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace MAPClient
{
    public class UpdatePasswordThread
    {
        private Thread reloader;
	    private PasswordPopupScreen screen;
	    private DataSync datasync;

	    private String username;
	    private String password;

        public UpdatePasswordThread(PasswordPopupScreen screen, String username, String password)
	    {
		    this.screen = screen;
		    datasync = new DataSync(null, null, true);
		    this.username = username;
		    this.password = password;
	    }

	    public void start()
	    {
		    // Each call to start creates a new thread that runs run once.
		    reloader = new Thread(new ThreadStart(run));
		    reloader.Start();
	    }

	    public void run()
	    {
		    Logger.monitor("UpdatePasswordThread");

            // Returning from the first catch skips the finally below, so setThreadFinished is
            // called directly on that path.
            String server;
		    try
		    {
			    server = MapApp.project.getServer();
		    }
		    catch (Exception e)
		    {
			    ProgressScreen.setAllComplete(e.Message);
			    screen.setThreadFinished();
			    return;
		    }
		    try
		    {
			    // The post body has the form PIN=&USER=<encoded user>&PASS=<encoded encrypted
			    // password>, and PIN is sent empty.
			    String postdata = "PIN=";
			    postdata += "&USER=";
			    postdata += StringUtility.replaceForHTTPPost(username);
			    postdata += "&PASS=";
                postdata += StringUtility.replaceForHTTPPost(MapApp.project.encryptPw(password));
			    HttpReturnData retdata = datasync.sendDataWithLogin(server+"/UpdatePassword", null, postdata);
			    if (!retdata.error)
			    {
                    // run executes on the worker thread, so screen and project updates are posted
                    // to the form's thread.
                    BaseMainForm.getInstance().InvokeLater(new Action(() =>
                    {
                        setCredentialsAcceptedByServer();
                    }));
			    }
			    else
			    {
                    BaseMainForm.getInstance().InvokeLater(new Action(() =>
                    {
                        screen.setStatus(retdata.lastError);
                    }));
			    }
		    } 
		    catch (UserMessageException e)
		    {
			    BaseMainForm.getInstance().MessageBoxShowThreaded(e.Message);
		    } 
		    catch (UserUnauthorizedException e)
		    {
                BaseMainForm.getInstance().InvokeLater(new Action(() =>
                {
                    screen.setStatus(e.Message);
                }));
		    }
		    catch (Exception e)
		    {
			    // Other failures are only logged, so the screen's status is not updated.
			    Logger.error("update pw " + e.Message);
		    }
		    finally
		    {
			    // This runs on every outcome of the second try, so the screen always learns the
			    // thread ended.
			    screen.setThreadFinished();
		    }
	    }

	    /// <summary>
	    /// The lockout flag and login tries are reset, and the stored password is the encrypted
	    /// form. accepted is set before Close so the screen can read it when closing.
	    /// </summary>
	    public void setCredentialsAcceptedByServer()
	    {
		    MapApp.project.passwordLockout = false;
		    MapApp.project.setUserName(username);
		    MapApp.project.setPassword(MapApp.project.encryptPw(password));
            MapApp.project.loginTries = 0;

            screen.accepted = true;
            screen.Close();
	    }
    }
}
