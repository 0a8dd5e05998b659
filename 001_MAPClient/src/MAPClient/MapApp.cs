using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using GPSDLL;

namespace MAPClient
{
    /// <summary>
    /// The main form and controller of the client. It loads the cached project, shows the start
    /// screen (the project's start html, else the setup screen), opens the chosen application and
    /// keeps track of the application instance and the screen in front. Its static members are
    /// reached from every part of the client.
    /// </summary>
    public class MapApp : BaseMainForm
    {
        public static Project project;
        public static string appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public static IGPS globalGPS = null;
        public static bool gpsActive = false;

        private static MapApp theApp;

        public BgSynch bgSynch;

        private string appType;
        private string appPass;
        private AppInstance appInstance;
        private ScreenInterface activeScreen;
        private BravinixDataRow loggedOnUserDataRow;

        /// <summary>
        /// appType names the application to open and appPass is its user's password, both from the
        /// command line; either may be null.
        /// </summary>
        public MapApp(string appType, string appPass, string[] args)
        {
            theApp = this;
            this.appType = appType;
            this.appPass = appPass;
            this.Text = WhiteLabel.getAppName();
            this.MaximizeBox = false;

            project = new Project();
            if (appPass != null)
            {
                project.setPassword(project.encryptPw(appPass));
            }
            bgSynch = new BgSynch();

            // Shown, not Load: Mono reports InvokeRequired false on a form during its Load, and the client's
            // threads hand their work to the UI thread through this form.
            this.Shown += new EventHandler(MapApp_Shown);
        }

        public static MapApp getApp()
        {
            return theApp;
        }

        public Project getProject()
        {
            return project;
        }

        public static string getDeviceType()
        {
            return "WM";
        }

        /// <summary>
        /// The device keeps oversized tables in its onboard SQLite database.
        /// </summary>
        public static bool deviceHasDatabase()
        {
            return true;
        }

        /// <summary>
        /// Stops the background threads and ends the process.
        /// </summary>
        public static void exit(int code)
        {
            SynchQueue.killThread();
            BackgroundActionQueue.killThread();
            Environment.Exit(code);
        }

        private void MapApp_Shown(object sender, EventArgs e)
        {
            // Posted: Mono activates this form after its Shown handlers, which would put it over the screens
            // opened here.
            BeginInvoke(new MethodInvoker(delegate { showStartScreen(false); }));
        }

        /// <summary>
        /// Shows the start html when the project has one, else the setup screen, and opens the
        /// application chosen there. Closing the setup screen without Start ends the program.
        /// </summary>
        private void showStartScreen(bool setup)
        {
            string appName = null;
            if (!setup && project.getNumApplications() > 0 && project.getStartScreenHtml() != null)
            {
                appName = BrowserScreen.showDialog(project.getStartScreenHtml(), this);
            }
            if (appName == null)
            {
                SetupScreen setupScreen = new SetupScreen(this);
                setupScreen.ShowDialog();
                setupScreen.Dispose();
                appName = project.getDefaultAppName();
                if (appType != null && Array.IndexOf(project.getAppNames(), appType) != -1)
                {
                    appName = appType;
                }
            }
            if (appName == null)
            {
                showStartScreen(true);
                return;
            }
            AppData appData = project.getAppData(appName.Trim());
            AppData logonApp = project.shouldRunLoginApp(appData);
            if (logonApp != null && loggedOnUserDataRow == null)
            {
                appData = logonApp;
            }
            else if (appData.getMapApp().logintype == mapAppLoginTypes.reqlogon && project.getPassword() == null)
            {
                PasswordPopupScreen login = new PasswordPopupScreen(true, null);
                login.ShowDialog();
                bool cancelled = login.cancelled;
                login.Dispose();
                if (cancelled)
                {
                    showStartScreen(true);
                    return;
                }
            }
            startApp(appData, null, null, false, false);
        }

        /// <summary>
        /// Opens the application (its screens are built once) on screenName, or on its initial
        /// screen when screenName is null. An application whose data were never loaded is synched
        /// first (RealAppInstance.getAppInstanceByName), or again when synch is set.
        /// </summary>
        public void startApp(AppData appData, string screenName, ScreenInterface parent, bool fromScript, bool synch)
        {
            if (appData == null)
            {
                return;
            }
            AppInstance inst = RealAppInstance.getAppInstanceByName(appData.getName());
            if (inst == null || inst.Target == null)
            {
                return;
            }
            if (activeScreen != null && appInstance != null && appInstance.Target != inst.Target)
            {
                hideAppScreens();
            }
            appInstance = inst;
            if (synch)
            {
                synchAll(false, inst);
            }
            if (screenName == null)
            {
                screenName = inst.getInitialScreen(appData);
            }
            ScreenInterface screen = null;
            string[] gridForm = null;
            if (screenName != null && screenName != "")
            {
                gridForm = StringUtility.split(screenName, "::");
                screen = inst.getGlobalFormByName(gridForm[0]);
            }
            if (screen == null)
            {
                screen = inst.getMainScreenBase();
            }
            if (screen == null)
            {
                Logger.error("startApp: no screen in " + appData.getName());
                return;
            }
            show(mapDataBindType.none, "", screen, fromScript);
            // "TopLevelGridForm: form::grid::form" opens the grid's detail form over its screen.
            if (gridForm != null && gridForm.Length >= 3)
            {
                ScreenFieldInterface grid = screen.getFieldList().getField(gridForm[1]);
                if (grid is BravinixDetailGrid)
                {
                    ((BravinixDetailGrid)grid).showDetailForm_mapDataBindType(gridForm[2], mapDataBindType.none);
                }
            }
        }

        public void switchMapApp(string appName, string screenName)
        {
            startApp(project.getAppData(appName), screenName, null, false, false);
        }

        /// <summary>
        /// Shows the screen over the one in front and binds its data.
        /// </summary>
        public void show(mapDataBindType databindtype, string title, ScreenInterface screen, bool fromScript)
        {
            screen.InitFocus();
            screen.showme(activeScreen, true);
            screen.dataBind_OnPanelShow(databindtype, fromScript);
        }

        public void closeScreen(ActionData actiondata)
        {
            actiondata.getScreen().hideme();
        }

        /// <summary>
        /// When the actions left no screen in front, the application was closed: back to the start
        /// screen.
        /// </summary>
        public void handleWhiteScreen(ActionData actiondata)
        {
            if (appInstance != null && activeScreen == null)
            {
                closeApplication();
            }
        }

        private void hideAppScreens()
        {
            foreach (Form f in this.OwnedForms)
            {
                f.Hide();
            }
            activeScreen = null;
        }

        /// <summary>
        /// Hides the application's screens and goes back to the start screen.
        /// </summary>
        public void closeApplication()
        {
            hideAppScreens();
            appInstance = null;
            showStartScreen(false);
        }

        public void restartApp(bool setup)
        {
            hideAppScreens();
            appInstance = null;
            showStartScreen(setup);
        }

        public void logout()
        {
            project.setPassword(null);
            setLoggedOnUserDataRow(null);
            closeApplication();
        }

        /// <summary>
        /// Sends the client to the background; the background synchs keep running.
        /// </summary>
        public void requestBackground()
        {
            if (activeScreen != null)
            {
                ((Form)activeScreen).WindowState = FormWindowState.Minimized;
            }
            this.WindowState = FormWindowState.Minimized;
        }

        public void requestBackgroundAction()
        {
            InvokeLater(new Action(requestBackground), 1);
        }

        /// <summary>
        /// Downloads the project from the server (ReloadThread, behind a progress screen) and keeps
        /// it in project.xml.
        /// </summary>
        public void reloadProject()
        {
            ProgressScreen progress = ProgressScreen.getProgressScreen("Loading", ProgressScreen.PROGRESS_NOBACKGROUND);
            ReloadThread reloader = new ReloadThread(this);
            progress.Load += delegate { reloader.start(); };
            progress.ShowDialog();
            appInstance = null;
            activeScreen = null;
            if (project.getNumApplications() == 0)
            {
                reloader.throwException();
            }
            project.saveToFile();
        }

        /// <summary>
        /// Runs the application's "Get All" rule behind a progress screen; in the background it
        /// does not wait.
        /// </summary>
        public void synchAll(bool background, AppInstance appInst)
        {
            ProgressScreen progress = ProgressScreen.getProgressScreen("Synch", ProgressScreen.PROGRESS_ALLOWBACKGROUND);
            SynchQueue.getSynchQueue().getsetSynchIsRunning(true, true);
            if (background)
            {
                progress.Show();
                SynchGetAll.startThread(progress, this, appInst);
                return;
            }
            progress.Load += delegate { SynchGetAll.startThread(progress, this, appInst); };
            progress.ShowDialog();
        }

        public void runSynchRule(string ruleName, AppData appData, bool noAlerts)
        {
            SynchQueue.getSynchQueue().ManualRunRule(ruleName, appData, null, noAlerts);
        }

        public void runSynchRuleWithFindData(string ruleName, AppData appData, string findData)
        {
            SynchQueue.getSynchQueue().ManualRunRule(ruleName, appData, findData, false);
        }

        public ScreenInterface getActiveScreenInterface()
        {
            return activeScreen;
        }

        public void setActiveScreenInterface(ScreenInterface screen)
        {
            activeScreen = screen;
        }

        public AppInstance getAppInstance()
        {
            return appInstance;
        }

        public BravinixDataRow getLoggedOnUserDataRow()
        {
            return loggedOnUserDataRow;
        }

        public void setLoggedOnUserDataRow(BravinixDataRow row)
        {
            loggedOnUserDataRow = row;
        }

        private static MenuItem addMenuItem(Menu menu, string text, EventHandler click)
        {
            MenuItem item = new MenuItem();
            item.Text = text;
            item.Click += click;
            menu.MenuItems.Add(item);
            return item;
        }

        /// <summary>
        /// The setup screen's menu: log in / change password, about and exit.
        /// </summary>
        public void getAltMenuSetup(MenuItem menu)
        {
            addMenuItem(menu, "Login", delegate {
                PasswordPopupScreen login = new PasswordPopupScreen(true, null);
                login.ShowDialog();
                login.Dispose();
            });
            addMenuItem(menu, "About", delegate { TormenoAbout.ShowAbout(); });
            addMenuItem(menu, "Exit", delegate { exit(0); });
        }

        /// <summary>
        /// The system menu of the screens and the start screen: synch, setup, about and exit.
        /// </summary>
        public void doAltMenu(AppInstance appInst, MenuItem menu)
        {
            if (appInst == null)
            {
                appInst = appInstance;
            }
            if (appInst != null)
            {
                AppInstance inst = appInst;
                addMenuItem(menu, "Synch All", delegate { synchAll(false, inst); });
            }
            addMenuItem(menu, "Setup", delegate { doAltMenuSetup(appInstance); });
            addMenuItem(menu, "About", delegate { TormenoAbout.ShowAbout(); });
            addMenuItem(menu, "Exit", delegate { exit(0); });
        }

        /// <summary>
        /// Leaves the application for the setup screen; Start there opens it again.
        /// </summary>
        public void doAltMenuSetup(AppInstance appInst)
        {
            restartApp(true);
        }

        /// <summary>
        /// The menu offered when the start html is closed.
        /// </summary>
        public void addBrowserScreenExitMenuItems(ContextMenu menu, bool background)
        {
            if (background || project.hasBGSynchs())
            {
                addMenuItem(menu, "Background", delegate { requestBackground(); });
            }
            addMenuItem(menu, "Exit", delegate { exit(0); });
            addMenuItem(menu, "Cancel", delegate { });
        }
    }
}
