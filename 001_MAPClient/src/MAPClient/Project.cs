/*
 * Holds the client's loaded project: it parses the project XML, either from the local project file
 * at construction or from a downloaded string, and builds one RealAppData per application in a
 * case-insensitive dictionary. During the build it also collects background and cradle synch
 * rules, the GPS table and the logon application, and pushes color defaults down the form tree
 * from application to option, tab, header and footer, and field. Server URL, PIN and HTTP
 * credentials live in a ServerInfo object, while update flags and the new-project warning time
 * persist through ConfigReaderWriter.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;

using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// 
    /// </summary>
    public class Project
    {

        public string httpuser;
        public string httppassword;

        public List<AppDataRuleNamePair> getBGSynchRuleDefs()
        {
            return this.bgSynchRuleDefs;
        }

        public List<AppDataRuleNamePair> getCradleSynchRuleDefs()
        {
            return this.cradleSynchRuleDefs;
        }

        /// <summary>
        /// Whether there are background synch rules in the project
        /// </summary>
        public bool hasBGSynchs()
        {
            // True only when the list exists and has entries; it is null until buildProject runs
            // and again after deleteAllAppData.
            bool ret = this.bgSynchRuleDefs != null && this.bgSynchRuleDefs.Count > 0;
            return ret;
        }

        /// <summary>
        /// Returns the start html from project settings, if any.
        /// </summary>
        /// <returns></returns>
        public String getStartScreenHtml()
        {
            // Reads through mapProject.applications, so a loaded project with an applications
            // element is required.
            if (mapProject.applications.startscreen != null)
                return mapProject.applications.startscreen.html;
            return null;
        }

        /// <summary>
        /// Returns the server url
        /// </summary>
        /// <returns></returns>
        public string getServer()
        {
            return this.serverInfo.getServer();
        }

        /// <summary>
        /// Return http user name
        /// </summary>
        public string getHttpUser()
        {
            return serverInfo.getHttpUser();
        }

        public void setHttpUser(string val)
        {
            serverInfo.setUser(val);
        }

        /// <summary>
        /// Return http password
        /// </summary>
        public string getHttpPassword()
        {
            return serverInfo.getHttpPassword();
        }

        public void setHttpPassword(string val)
        {
            serverInfo.setPassword(val);
        }

        public ServerInfo getServerInfo()
        {
            return this.serverInfo;
        }

        bool scriptDebug = false;

        public static GpsThread gpsThread=null;

        public bool getScriptDebug()
        {
            return scriptDebug;
        }

        public void setScriptDebug(bool b)
        {
            scriptDebug = b;
        }

        public int loginTries = 0;

        public bool passwordLockout = false;

        public bool hasTimerScripts()
        {
            // Returns true at the first application whose map app defines a timer script; an empty
            // project returns false.
            foreach (RealAppData mad in appDatas.Values)
            {
                if (mad.getMapApp().timerscript != null)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// The pin of the logged in user or device.
        /// </summary>
        /// <returns></returns>
        public String getPIN()
        {
            return this.serverInfo.getPIN();
        }
        public void setPIN(String pin)
        {
            this.serverInfo.setPIN(pin);
        }

        public void loadAppIcon()
        {
        }

        /// <summary>
        /// Gets the names of all the applications
        /// </summary>
        /// <returns></returns>
        public String[] getAppNames()
        {
            // The array is sized to the dictionary count and filled in the dictionary's
            // enumeration order.
            String[] retval = new String[this.appDatas.Count];
            int i = 0;
            foreach (String key in this.appDatas.Keys)
            {
                retval[i++] = key;
            }
            return retval;
        }

        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so names such as "Sales" and "sales" address the
        /// same application; buildProject recreates the dictionary with the same comparer.
        /// </summary>
        private Dictionary<string, RealAppData> appDatas = new Dictionary<string, RealAppData>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);

        public string getUserName()
        {
            return this.username;
        }

        public void setUserName(String val)
        {
            this.username = val;
        }
        public String getPassword()
        {
            return this.password;
        }

        public void setPassword(String val)
        {
            this.password = val;
            // Records the moment of the change in DateTime ticks, read back by
            // getPasswordUpdateTime.
            lastPasswordSetTicks = DateTime.Now.Ticks;
        }

        public long getPasswordUpdateTime()
        {
            return lastPasswordSetTicks;
        }

        public void updateLastNewProjectWarning()
        {
            this.lastNewProjectWarning = DateTime.Now.Ticks;
        }

        public long getLastNewProjectWarning()
        {
            return lastNewProjectWarning;
        }

        private long lastNewProjectWarning
        {
            get
            {
                // Persisted in the config settings as a string; an absent or empty setting reads
                // as 0, and a non-numeric one makes long.Parse throw a FormatException.
                String last = (String)ConfigReaderWriter.GetConfigSetting("lastNewProjectWarning");
                if (last != null && !last.Equals(""))
                    return long.Parse(last);

                return 0;
            }

            set
            {
                ConfigReaderWriter.replaceConfigSettings("lastNewProjectWarning", value);
            }

        }

        public void resetLastNewProjectWarning()
        {
            lastNewProjectWarning = 0;
        }

        private String needsUpdatedRuntime
        {
            get
            {
                return (String)ConfigReaderWriter.GetConfigSetting("needsUpdatedRuntime");
            }

            set
            {
                ConfigReaderWriter.replaceConfigSettings("needsUpdatedRuntime", value);
            }

        }

        private bool needsUpdatedProject
        {
            get
            {
                String value = (String)ConfigReaderWriter.GetConfigSetting("needsUpdatedProject");
                // Only the exact, case-sensitive string "true" counts; null or any other text
                // reads as false.
                return value != null && value.Equals("true");
            }

            set
            {
                ConfigReaderWriter.replaceConfigSettings("needsUpdatedProject", value);
            }

        }

        public void setNeedsUpdatedProject(bool value)
        {
            needsUpdatedProject = value;
            if (!needsUpdatedProject)
            {
                if (value)
                    lastNewProjectWarning = 0;
            }
        }

        public bool getNeedsUpdatedProject()
        {
            return needsUpdatedProject;
        }

        public void setNeedsUpdatedRuntime(String value)
        {
            needsUpdatedRuntime = value;
            // When the project itself is not flagged for update and a runtime value is given, the
            // stored warning time is reset to 0.
            if (!needsUpdatedProject && value != null)
            {
                lastNewProjectWarning = 0;
            }

        }

        public String getNeedsUpdatedRuntime()
        {
            return needsUpdatedRuntime;
        }

        public String encryptPw(String pw)
        {
            return EncryptionUtility.md5Encrypt(pw);
        }

        /// <summary>
        /// Returns true if any one of the 'AppData objects' in appdata array has
        /// new records.
        /// </summary>
        /// <returns></returns>
        public bool getNewRecordsAnyApp()
        {
            // Stops at the first application reporting a non-zero new-record count; with no
            // applications the result is false.
            foreach (RealAppData mad in appDatas.Values)
            {
                if (mad.getNewRecords() != 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// private
        /// </summary>
        private ServerInfo serverInfo;

        /// <summary>
        /// Returns a proxy to the application with the given name
        /// </summary>
        /// <param name="name">application name</param>
        /// <returns>an appdata wrapper of the application</returns>
        public AppData getAppData(String name)
        {
            // An empty name yields null, an unknown name makes the indexer throw
            // KeyNotFoundException, and matching is case-insensitive; each call wraps the
            // RealAppData in a new AppData.
            if (name == "")
            {
                return null;
            }
            return new AppData(appDatas[name]);
        }
        /// <summary>
        /// Returns a proxy to the application with the login-app logic
        /// </summary>
        /// <returns>an appdata wrapper of the logon application(s?)</returns>
        public AppData getLogonApp()
        {
            // logonApp is null unless buildProject met an application with logintype logonapp, and
            // it is wrapped as it stands.
            return new AppData(logonApp);
        }

        /***** private vars ********/
        public Bravinix.ProjectObjectModel.mapProject mapProject;
        private String username;
        private String password;
        private long lastPasswordSetTicks;
        public long loginExpireTime;
        private RealAppData logonApp = null;

        private List<AppDataRuleNamePair> bgSynchRuleDefs;
        private List<AppDataRuleNamePair> cradleSynchRuleDefs;

        private Color errorIconBGColor = Color.Red;

        //gps
        private bool gpsRunningStatus;
        private int gpsReadInterval;
        private BravinixDataTable gpsTable;

        public Project()
        {
            // ServerInfo is created first so the getters that delegate to it work even when no
            // project file exists.
            serverInfo = new ServerInfo();
            // A found file is parsed with reload false, so table data on disk is kept; a parse
            // failure escapes the constructor as an exception.
            if (File.Exists(ApplicationGlobals.projectpath))
            {
                loadProjectFromXmlFile(ApplicationGlobals.projectpath);
            }

        }
        /// <summary>
        /// Constructor for a project
        /// </summary>
        /// <param name="serverurl"></param>
        public Project(String serverurl)
        {
            serverInfo = new ServerInfo();
            // Sets the server and a fixed user without reading the project file, so appDatas stays
            // empty until a project is loaded.
            serverInfo.setServer(serverurl);
            serverInfo.setUser("user1");
        }

        public String getVersion()
        {
            if (mapProject != null)
                return mapProject.version;
            return "";
        }


        /// <summary>
        /// returns true if there exists data to show
        /// There must be a connection configured,
        /// and the project xml file must be downloaded.
        /// </summary>
        /// <returns></returns>
        public bool hasAnyAppData()
        {

            // All three must hold: applications exist, a non-empty server URL is set, and at least
            // one application reports isInitialized.
            if (appDatas == null || appDatas.Count == 0){
                return false;
            }
            if (serverInfo == null || serverInfo.getServer() == null
                || serverInfo.getServer() == "")
                return false;
            foreach (RealAppData mad in appDatas.Values)
            {
                if (mad.isInitialized())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the logon application if there is one
        /// </summary>
        /// <param name="appData"></param>
        /// <returns></returns>
        public AppData shouldRunLoginApp(AppData appData)
        {
            // The logon app is returned only when the project validates devices with CustomApp and
            // the given application requires logon (reqlogon); otherwise null.
            if (mapProject != null &&
                mapProject.validatedevice == mapDeviceValidationTypes.CustomApp &&
                appData.getMapApp().logintype == mapAppLoginTypes.reqlogon)
            {
                AppData logonApp = this.getLogonApp();

                return logonApp;
            }
            return null;
        }


        /// <summary>
        /// Returns the name of the first application
        /// 
        /// </summary>
        /// <returns></returns>
        public String getDefaultAppName()
        {
            // Without applications or without a server URL the result is null; otherwise the loop
            // returns the first key the dictionary enumerates.
            if (appDatas.Count == 0)
            {
                return null;
            }
            if (serverInfo == null || serverInfo.getServer() == null
                || serverInfo.getServer() == "")
                return null;
            foreach (String appname in appDatas.Keys)
            {
                return appname;
            }
            return null;
        }

        /// <summary>
        /// Used by GUI only
        /// </summary>
        public int getNumApplications()
        {
            if (appDatas != null)
                return appDatas.Count;
            return 0;
        }

        /// <summary>
        /// This method deletes all loaded projects and resets the mapProject
        /// It does NOT delete all tabledata on existing on the disk.
        /// </summary>
        public void deleteAllAppData()
        {
            if (appDatas != null)
            {

                // Tables are emptied before the dictionary is cleared, since afterwards the
                // applications can no longer be reached.
                foreach (RealAppData mad in appDatas.Values)
                {
                    mad.emptyTables();
                }
            }
            appDatas.Clear();
            bgSynchRuleDefs = null;
            cradleSynchRuleDefs = null;
            logonApp = null;
            // An empty mapProject replaces the loaded one, so the field is not left null.
            mapProject = new mapProject();

            // The table data directory and the pictures directory are removed recursively; a
            // failure is logged and the method goes on.
            if (Directory.Exists(ApplicationGlobals.tableDataDir))
            {
                try
                {
                    Directory.Delete(ApplicationGlobals.tableDataDir, true);
                }
                catch (Exception e)
                {
                    Logger.error("failed to delete tbl dir " + e.Message);
                }
            }
            //also delete pictures

            if (Directory.Exists(ApplicationGlobals.picturesDir))
            {
                try
                {
                    Directory.Delete(ApplicationGlobals.picturesDir, true);
                }
                catch (Exception e)
                {
                    Logger.error("Failed to delete pictures dir " + e.Message);
                }
            }

            // The database reset runs even when a directory delete failed.
            BravinixDatabase.reset();
        }

        /// <summary>
        /// This method saves the project to the project xml file.
        /// </summary>
        public void saveToFile()
        {


            String xmlDataPath = ApplicationGlobals.projectpath;
            try
            {
                // The old file is deleted first; if that fails, the error is logged and nothing is
                // written, so the old file stays in place.
                if (File.Exists(xmlDataPath))
                {
                    File.Delete(xmlDataPath);
                }
            }
            catch (Exception e)
            {
                Logger.error("failed to delete project file " + e.Message);
                return;
            }

            FileStream fs = null;
            try
            {
                // Since the file was just deleted, OpenOrCreate creates a new one and no bytes of
                // the previous file remain.
                fs = new FileStream(xmlDataPath, FileMode.OpenOrCreate);
                XmlUtils.writeXML<Bravinix.ProjectObjectModel.mapProject>(mapProject, fs);
            }
            finally
            {
                // The stream is flushed and closed even when writeXML throws; that exception then
                // propagates to the caller.
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                }
            }


        }

        /// <summary>
        /// This method loads a project from a local xml file.
        /// </summary>
        /// <param name="xmlDataFile"></param>
        private void loadProjectFromXmlFile(String xmlDataFile)
        {

            Bravinix.ProjectObjectModel.mapProject p = null;
            try
            {
                // A parse error is rethrown as a plain Exception with "error in parse" and the
                // message; a null result becomes "Unable to load Project".
                p = XmlUtils.loadFromXmlFile<Bravinix.ProjectObjectModel.mapProject>(xmlDataFile);
            }
            catch (Exception e) { throw new Exception("error in parse " + e.Message); }
            if (p == null)
                throw new Exception("Unable to load Project");
            // reload false keeps the on-disk tables, since this path restores the project written
            // earlier by saveToFile.
            this.buildProject(p, false);
        }


        /// <summary>
        /// This method loads a project from a xml string, which is sent in the reply of a download-request.
        /// </summary>
        public void loadProjectFromXml(String xmlData)
        {

            ProgressScreen.setString("parsing application");
            Bravinix.ProjectObjectModel.mapProject p = null;
            try
            {
                // Unlike the file path, the rethrown message here also appends the inner
                // exception's text when there is one.
                p = XmlUtils.loadFromXML<Bravinix.ProjectObjectModel.mapProject>(xmlData);
            }
            catch (Exception e) { throw new Exception("error in parse " + e.Message + (e.InnerException == null ? "" : e.InnerException.ToString())); }
            if (p == null)
                throw new Exception("Unable to load Project");

            // reload true makes buildProject clear old applications, disk tables and app instances
            // before the downloaded project replaces them.
            this.buildProject(p, true);
        }


        public void buildProject(Bravinix.ProjectObjectModel.mapProject loadedProject, bool reload)
        {
            // Login attempts restart from zero on every build, local or downloaded.
            this.loginTries = 0;
            /************
             *   construct tables from mfiles
            *********************/
            if (reload)
            {
                this.deleteAllAppData();
                AppInstance.clearAppInstances();
            }

            // The rule lists are recreated here and filled only after all applications are built.
            bgSynchRuleDefs = new List<AppDataRuleNamePair>();
            cradleSynchRuleDefs = new List<AppDataRuleNamePair>();

            LuaScript.clearLuaWorkSpace();
            
            // A new dictionary replaces the old one even without reload, so a second build does
            // not collide with names from the first.
            appDatas = new System.Collections.Generic.Dictionary<string, RealAppData>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);
            mapProject = loadedProject;
            try
            {
                ProgressScreen.setString("..");
                if (mapProject.applications != null && mapProject.applications.application != null)
                {
                    for (int i = 0; i < mapProject.applications.application.Length; i++)
                    {
                        mapApplication app = mapProject.applications.application[i];
                        RealAppData realApp = new RealAppData(app.name, app);
                        // Add throws on a name already present, case-insensitively; that exception
                        // is caught below and rethrown as "error in parse".
                        appDatas.Add(app.name, realApp);
                        // Each application starts from a new default color object, which setColors
                        // pushes down to every form element lacking its own colors.
                        mapColorsCType mColors = new mapColorsCType();
                        setColors(app, mColors);

                        realApp.buildTablesFromXml(app.metadata);
                        
                        //Realapp gps

                        String gpstable = app.gpstable;
                        if (gpstable != null)
                        {
                            // If several applications name an existing GPS table, the last one
                            // processed wins; a name with no matching table leaves gpsTable
                            // unchanged.
                            BravinixDataTable gpsTableLocal = realApp.getDataTable(gpstable);
                            if (gpsTableLocal != null)
                            {
                                this.gpsTable = gpsTableLocal;
                            }
                        }
                        // Likewise, the last application with logintype logonapp becomes logonApp.
                        if (realApp.getMapApp().logintype == mapAppLoginTypes.logonapp)
                            this.logonApp = realApp;
                    }
                }

                // Any exception from this block, including a duplicate name, is rethrown as a
                // plain Exception with "error in parse" and the original message.
                setGpsReadInterval(mapProject.gpsreadinterval);
            }

            catch (Exception exc) { throw new Exception("error in parse " + exc.Message); }
            Logger.monitor("buildProject");
            ProgressScreen.setString("creating tables");


            loadAppIcon();
            foreach (RealAppData mad in this.appDatas.Values)
            {
                mapSynchPolicySettings[] list = mad.getMapApp().metadata.synchsettingslist;
                if (list != null)
                {
                    for (int i = 0; i < list.Length; i++)
                    {
                        mapSynchPolicySettings setting = list[i];
                        // A setting with a non-zero synch interval becomes a background rule and
                        // one marked runoncradle a cradle rule; one setting can land in both
                        // lists, each with its own AppData wrapper.
                        if (setting.getSynchSecs() != 0)
                        {
                            bgSynchRuleDefs.Add(new AppDataRuleNamePair(setting.name, new AppData(mad)));
                        }
                        if (setting.runoncradle)
                        {
                            cradleSynchRuleDefs.Add(new AppDataRuleNamePair(setting.name, new AppData(mad)));
                        }
                    }
                }
            }
            // GPS is marked inactive after every build; startGPS starts it separately.
            MapApp.gpsActive = false;

        }



        /// <summary>
        /// This method returns the gps data table.
        /// </summary>

        public BravinixDataTable getGPSTable()
        {
            return gpsTable;
        }
        public void startGPS()
        {
            // GPS starts only when at least one application exists and the project's
            // gpsreadinterval is non-zero; MoveNext just tests for a first element.
            if (this.appDatas.Values.GetEnumerator().MoveNext() && getMapProject().gpsreadinterval != 0)
            {
                GpsThread.getInstance().startGPS();

            }
        }

        /// <summary>
        /// Each form without colors takes the application default, then its own tree is processed
        /// with the form's resolved colors.
        /// </summary>
        private static void setColors(mapApplication app, mapColorsCType defcolors)
        {
            if (app.forms != null)
                for (int l = 0; l < app.forms.Length; l++)
                {
                    mapOption opt = app.forms[l];
                    if (opt.colors == null)
                        opt.colors = defcolors;
                    setColors(opt, opt.colors);
                }
        }
        private static void setColors(mapGrid grid, mapColorsCType defcolors)
        {
            // A grid's forms inherit the colors of the element that contains the grid, passed in
            // as defcolors.
            if (grid.forms != null)
                for (int l = 0; l < grid.forms.Length; l++)
                {
                    mapOption opt = grid.forms[l];
                    if (opt.colors == null)
                        opt.colors = defcolors;
                    setColors(opt, opt.colors);
                }
        }

        private static void setColors(mapOption opt, mapColorsCType defcolors)
        {
            if (opt != null && opt.tabs != null)
            {
                // Each tab without colors inherits the option's colors, and its fields and title
                // use the tab's colors; header and footer get the option's colors instead.
                for (int k = 0; k < opt.tabs.tab.Length; k++)
                {
                    mapTab tab = opt.tabs.tab[k];
                    if (tab.colors == null)
                        tab.colors = defcolors;
                    setColors(tab.fields, tab.colors);
                    if (tab.tabtitle != null)
                    {
                        tab.tabtitle.setDefaultColors(tab.colors);
                    }
                }
                setColors(opt.tabs.header, defcolors);
                setColors(opt.tabs.footer, defcolors);
            }

        }

        private static void setColors(mapHeader hdrftr, mapColorsCType defcolors)
        {
            if (hdrftr != null)
            {
                if (hdrftr.Colors == null)
                {
                    // A header or footer whose backcolor differs from the inherited one gets a
                    // clone, so setting its backcolor leaves the shared color object of other
                    // elements untouched; otherwise it shares the inherited object.
                    if (hdrftr.backcolor != defcolors.backcolor)
                    {
                        hdrftr.Colors = defcolors.clone();
                        hdrftr.Colors.backcolor = hdrftr.backcolor;
                    }
                    else
                        hdrftr.Colors = defcolors;
                }
                // The header's or footer's fields then inherit the colors resolved just above.
                setColors(hdrftr.fields, hdrftr.Colors);
            }
        }

        private static void setColors(mapFields fields, mapColorsCType defcolors)
        {
            if (fields!=null&&fields.Items != null)
            {
                for (int k = 0; k < fields.Items.Length; k++)
                {
                    // Grids recurse into their nested forms; every other item is cast to mapField,
                    // so an item of another type throws InvalidCastException.
                    if (fields.Items[k] is mapGrid)
                        setColors((mapGrid)fields.Items[k], defcolors);
                    else
                    {
                        mapField fld = (mapField)fields.Items[k];
                        fld.setDefaultColors(defcolors);
                    }
                }
            }
        }

        public Color getErrorIconBGColor()
        {
            return errorIconBGColor;
        }

        public void setErrorIconBGColor(Color color)
        {
            errorIconBGColor = color;
        }


        /// <summary>
        /// Returns the live dictionary, so changes made by callers act on the project itself.
        /// </summary>
        public Dictionary<String, RealAppData> getAppDatas()
        {
            return appDatas;
        }

        public Bravinix.ProjectObjectModel.mapProject getMapProject()
        {
            return mapProject;
        }

        /// <summary>
        /// gps--
        /// </summary>
        /// <param name="isGpsRunning"></param>
        public void setGpsRunning(bool isGpsRunning)
        {
            this.gpsRunningStatus = isGpsRunning;
        }

        public bool shouldStartGps()
        {
            // Reports the flag last set by setGpsRunning, not the state of the GPS thread.
            return gpsRunningStatus;
        }

        public void setGpsReadInterval(int gpsReadInterval)
        {
            // buildProject sets this from mapProject.gpsreadinterval.
            this.gpsReadInterval = gpsReadInterval;
        }
        /// <summary>
        ///gps-- 
        /// </summary>
        public int getGpsReadInterval()
        {
            return this.gpsReadInterval;
        }

    }
}
