/*
 * Keeps one cached instance per application name in a static dictionary and builds it on first
 * request: a panel screen is created for each form of the application, registered in two form
 * maps, and one of them becomes the main screen. getAppInstanceByName is the lazy entry point; on
 * a cache miss it loads the app data from the project, builds and caches the instance,
 * synchronizes data that is not yet initialized, and then runs the global script. Other code finds
 * screens by id through the form maps, and allFormsHash can gain extra screens after creation.
 */
using System;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;
using System.Windows.Forms;

namespace MAPClient
{
   public class RealAppInstance
   {

        private ScreenInterface mainScreenBase;

        /// <summary>
        /// Shared by every caller and keyed by application name; clearAppInstances swaps in an
        /// empty dictionary, so later lookups rebuild instances.
        /// </summary>
        static private Dictionary<string, RealAppInstance> appInstances = new Dictionary<string, RealAppInstance>();

        private AppData appdata;

        /// <summary>
        /// formsHash holds only the screens built in createApp, while allFormsHash also receives
        /// screens registered later through addFormToAllFormsHash.
        /// </summary>
        private Dictionary<string, BravinixPanelScreen> formsHash = null;
        private Dictionary<string, BravinixPanelScreen> allFormsHash = null;

        public static RealAppInstance createAppInst(AppData appData)
        {
            // For a name that is already cached, the passed appData is ignored and the existing
            // instance is returned.
            if (!appInstances.ContainsKey(appData.getName()))
            {
                Cursor.Current = Cursors.WaitCursor;
                RealAppInstance instance = new RealAppInstance(appData);
                instance.createApp();
                // The instance is cached only after createApp returns, so an exception during the
                // build leaves nothing cached.
                appInstances.Add(appData.getName(), instance);
                MapApp.getApp().bgSynch.addTimerScript(appData);
                Cursor.Current = Cursors.Default;
                return instance;
            }

            return appInstances[appData.getName()];
        }

        public static void clearAppInstances()
        {
            appInstances = new Dictionary<string, RealAppInstance>();
        }

        private RealAppInstance(AppData appdata)
        {
            this.appdata  = appdata;
            formsHash = new Dictionary<string, BravinixPanelScreen>();
            allFormsHash = new Dictionary<string, BravinixPanelScreen>();
        }

        public ScreenInterface getMainScreenBase()
        {
            return mainScreenBase;
        }

        private BravinixPanelScreen getFormByName(String name, Dictionary<string, BravinixPanelScreen> hash)
        {
            BravinixPanelScreen panelScreen = null;
            bool isStored = hash.TryGetValue(name, out panelScreen);
            if (isStored)
                return panelScreen;
            return null;
        }

        public BravinixPanelScreen getGlobalFormByName(String name)
        {
            return getFormByName(name, formsHash);
        }

        public ScreenInterface getFormByName(String name)
        {
            return getFormByName(name, allFormsHash);
        }

        public AppData getAppData()
        {
            return appdata;
        }

        private void createApp()
        {
            mapApplication mapApp = appdata.getMapApp();
            MapApp app = MapApp.getApp();
            // formsHash is rebuilt here, but allFormsHash keeps any entries it already has.
            formsHash = new Dictionary<string, BravinixPanelScreen>();
            foreach (mapOption option in mapApp.forms)
            {
                BravinixPanelScreen panelScreen = new BravinixPanelScreen(new AppInstance(this));
                // The first form becomes the main screen by default, and a later form whose id
                // equals initialscreen replaces it. With forms A and B and initialscreen "B", the
                // main screen is first A and then B.
                if (mainScreenBase == null)
                    mainScreenBase = panelScreen;
                else if (option.id == mapApp.initialscreen)
                    mainScreenBase = panelScreen;
                panelScreen.setMapOption(option, null);
                // If two forms share an id, the later screen overwrites the earlier one in both
                // maps.
                formsHash[option.id] = panelScreen;
                allFormsHash[option.id] = panelScreen;
            }
        }

        /// <summary>
        /// Uses the appdata argument, not the field. Null, empty and unprefixed values are returned
        /// unchanged. A recognised prefix is stripped, and null is returned after logging when
        /// nothing usable follows it.
        /// </summary>
        public String getInitialScreen(AppData appdata)
        {
            mapApplication mapApp = appdata.getMapApp();
            String startForm = mapApp.initialscreen;

            if (startForm != null && startForm != "")
            {
                if (startForm.StartsWith("Form: "))
                {
                    // 6 is the length of "Form: ", and only this branch trims the remainder.
                    startForm = startForm.Substring(6).Trim();
                    if (startForm == "")
                    {
                        Logger.error("initialScreen: no formname");
                        return null;
                    }
                    return startForm;
                }
                if (startForm.StartsWith("Toplevel: "))
                {
                    // 10 is the length of "Toplevel: ".
                    startForm = startForm.Substring(10);
                    if (startForm == "")
                    {
                        Logger.error("initialScreen: no formname");
                        return null;
                    }
                    return startForm;
                }
                if (startForm.StartsWith("TopLevelGridForm: "))
                {
                    // 18 is the length of "TopLevelGridForm: ". For example, "TopLevelGridForm:
                    // Orders::Lines::Edit" yields "Orders::Lines::Edit", which is returned whole
                    // and not split.
                    startForm = startForm.Substring(18);
                    if (startForm == "")
                    {
                        Logger.error("initialScreen: no formname");
                        return null;
                    }
                    String[] arr = StringUtility.split(startForm, "::");
                    // At least three "::" parts are required, and only the first three are checked
                    // for being empty.
                    if (arr.Length < 3)
                    {
                        Logger.error("initialScreen: invalid form/grid/form name");
                        return null;
                    }
                    if (arr[0] == "")
                    {
                        Logger.error("initialScreen: no formname");
                        return null;
                    }
                    if (arr[1] == "")
                    {
                        Logger.error("initialScreen: no gridname");
                        return null;
                    }
                    if (arr[2] == "")
                    {
                        Logger.error("initialScreen: no gridformname");
                        return null;
                    }
                    return startForm;
                }
            }

            return startForm;
        }

        
        public void addFormToAllFormsHash(String formID, BravinixPanelScreen panelScreen)
        {
            allFormsHash[formID] = panelScreen;
        }

        public mapApplication getMapApp()
        {
            return appdata.getMapApp();
        }

        public BravinixDataTable getDataTable(String tableName)
        {
            return appdata.getDataTable(tableName);
        }

        /// <summary>
        /// A cached instance is wrapped in a new AppInstance on every call. The global script runs
        /// only on the load path here, after the synch, so it sees synchronized data.
        /// </summary>
        public static AppInstance getAppInstanceByName(String key)
        {
            RealAppInstance instance = null;
            appInstances.TryGetValue(key, out instance);
            if (instance == null)
            {
                try
                {
                    AppData appDataNew = MapApp.project.getAppData(key);
                    instance = createAppInst(appDataNew);
                    AppInstance inst = new AppInstance(instance);
                    if (!appDataNew.isInitialized())
                    {
                        MapApp.getApp().synchAll(false, inst);
                    }
                    inst.runGlobalScript();
                    return inst;
                }
                catch (Exception e)
                {
                    // Any failure while loading, creating, synching or scripting is logged, and
                    // the method then returns null.
                    Logger.error("Error Creating App Inst", e);
                }
            }
            // If creation failed above, the instance is still null at this point and null is
            // returned.
            if (instance == null)
                return null;
            return new AppInstance(instance);
        }

        public void runSynchRule(String rulename)
        {
            try
            {
                getAppData().runSynch(rulename);
            }
            catch (Exception e)
            {
                // The error is rethrown as a plain Exception whose message has "runSynchRule"
                // prepended, and the original exception is not attached.
                throw new Exception("runSynchRule " + e.Message);
            }
        }

        public void runSynchRuleAfterDelay(String rulename, int seconds)
        {
            try
            {
                getAppData().runSynch(rulename,seconds);
            }
            catch (Exception e)
            {
                // This uses the same "runSynchRule" prefix as runSynchRule.
                throw new Exception("runSynchRule " + e.Message);
            }
        }


   }
}
