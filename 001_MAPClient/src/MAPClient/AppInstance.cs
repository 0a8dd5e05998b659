/*
 * Hands scripts and UI code a weak reference to a RealAppInstance and forwards each call to it by
 * casting Target. Apart from getAppData, none of these methods check Target, so they need the real
 * instance to still be alive. As a LuaBindable it exposes `forms` and `tables` index wrappers and
 * a fixed list of callable methods to Lua. It also runs the application's global script, reusing
 * one cached script object, and queues Lua snippets to run later through the application's
 * InvokeLater.
 */
using System;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;
using Bravinix.DataRecordModel;
using Bravinix.TalroVik;
using System.Reflection;
using System.Windows.Forms;
using LuaInterfaceLite;

namespace MAPClient
{
    public class AppInstance : WeakReference, LuaBindable 
    {
        private Bravinix.TalroVik.TalroVik globalScript = null;
        private List<MethodInfo> luaMethods = null;
         
        /// <summary>
        /// The base WeakReference does not keep the RealAppInstance alive; something else must hold
        /// it.
        /// </summary>
        public AppInstance(RealAppInstance RealAppInstance):base(RealAppInstance)
        {
        }

        public ScreenInterface getMainScreenBase() {
            return ((RealAppInstance)Target).getMainScreenBase();
        }

        public ScreenInterface getGlobalFormByName(String name)
        {
            return ((RealAppInstance)Target).getGlobalFormByName(name);
        }

        public ScreenInterface getFormByName(String name)
        {
            return ((RealAppInstance)Target).getFormByName(name);
        }

        public AppData getAppData()
        {
            // A collected target makes Target null, so this returns null instead of throwing.
            if (Target == null)
            {
                return null;
            }
            
            return ((RealAppInstance)Target).getAppData();
        }

        public void addFormToAllFormsHash(String formID, BravinixPanelScreen panelScreen)
        {
            ((RealAppInstance)Target).addFormToAllFormsHash(formID, panelScreen);
        }

        public mapApplication getMapApp()
        {
            return ((RealAppInstance)Target).getMapApp();
        }

        public BravinixDataTable getDataTable(String tableName)
        {
            return ((RealAppInstance)Target).getDataTable(tableName);
        }

        public String getInitialScreen(AppData appdata) 
        {
            return ((RealAppInstance)Target).getInitialScreen(appdata);
        }

        /// <summary>
        /// Does nothing when the map application has no global script.
        /// </summary>
        public void runGlobalScript()
        {
            if (this.getMapApp().global != null)
            {
                if (this.globalScript == null)
                {
                    // Built once from the global script and reused on every later call.
                    this.globalScript = new Bravinix.TalroVik.TalroVik(this.getMapApp().global, "global");
                }
                AppData appData = ((RealAppInstance)Target).getAppData();
                if (this.getMapApp().global.type == mapScriptType.talrovik)
                {
                    // A talrovik global runs only while the global workspace is null or empty, so
                    // repeated calls do not rerun it. After a parse error the workspace stays
                    // unset and the next call tries again.
                    if (appData.getGlobalWorkSpaceData() == null || appData.getGlobalWorkSpaceData().isEmpty())
                    {
                        try {
                            // The script receives this wrapper, and the workspace it produces
                            // becomes the global workspace data.
                            appData.setGlobalWorkSpaceData(this.globalScript.runGlobalTalroVik(this).getWorkSpaceData());

                        }catch(Exception exc){ 
                            // Parse and run failures are only logged, so callers never see them.
                            Logger.error("Error in parse global script");
                        }
                    }
                }
                else if (this.getMapApp().global.type == mapScriptType.lua)
                {
                    // A Lua global runs again on every call, with no workspace check.
                    this.globalScript.runGlobalLuaScript(this);
                }
            }
        }

        public void runSynchRule(String ruleName)
        {
            try
            {
                ((RealAppInstance)Target).runSynchRule(ruleName);
            }
            catch (Exception ex) {
                // The new exception carries the original message prefixed by the method name, not
                // the original exception object.
                throw new Exception("runSynchRule " + ex.Message);
            }
        }


        public void runSynchRuleAfterDelay(String ruleName, int seconds)
        {
            try
            {
                ((RealAppInstance)Target).runSynchRuleAfterDelay(ruleName, seconds);
            }
            catch (Exception ex) {
                throw new Exception("runSynchRuleAfterDelay " + ex.Message);
            }
        }

        public object getLuaIndexedValue(Lua lua, string name)
        {
            // Lua reads of `forms` and `tables` get a fresh wrapper each time; any other name
            // yields null.
            if (name == "forms") 
            {
                return new MapFormsWrapper(this);
            }
            else if (name == "tables") 
            {
                return new MapTablesWrapper(this);
            }
            return null;
        }

        public object getLuaIndexedValue(Lua lua, int index)
        {
            return null;
        }

        /// <summary>
        /// Built once and cached. GetMethod(string) searches only public members, so the private
        /// runTimedScript(Object[]) overload is not found and the lookup is not ambiguous.
        /// </summary>
        public List<MethodInfo> getMethods() {
            if (this.luaMethods == null) 
            {
                this.luaMethods = new List<MethodInfo>();
                this.luaMethods.Add(typeof(AppInstance).GetMethod("getAppInstanceByName"));
                this.luaMethods.Add(typeof(AppInstance).GetMethod("runTimedScript"));
                this.luaMethods.Add(typeof(AppInstance).GetMethod("runSynchRule"));
                this.luaMethods.Add(typeof(AppInstance).GetMethod("runSynchRuleAfterDelay"));
            }
            return this.luaMethods;
        }


        public void runTimedScript(int wait, String script) {
            // Only the app instance slot of the action data is filled; the other four are null.
            ActionData actionData = new ActionData(null,null,this,null, null);
            mapScript mscript = new mapScript();
            mscript.script = script;
            mscript.type = mapScriptType.lua;
            mscript.title = "timedscript";
            Bravinix.TalroVik.TalroVik talrovik = new Bravinix.TalroVik.TalroVik(mscript, "timedscript");

            // The talrovik object and action data are handed back to the private runTimedScript
            // after the wait, which is passed to InvokeLater unchanged.
            Action action = new Action(this.runTimedScript, new object[]{talrovik, actionData});
            MapApp.getApp().InvokeLater(action, wait);
        }

        private void runTimedScript(Object[] objects) {
            // Anything other than exactly a TalroVik followed by an ActionData is silently ignored.
            if (objects != null && objects.Length == 2 && 
                objects[0] is Bravinix.TalroVik.TalroVik && 
                objects[1] is ActionData) {
                    Bravinix.TalroVik.TalroVik scriptX = (Bravinix.TalroVik.TalroVik)objects[0];
                    ActionData ad = (ActionData)objects[1];
                    scriptX.runScriptMenu(ad);
            }
        }

        public static AppInstance getAppInstanceByName(String key)
        {
            return RealAppInstance.getAppInstanceByName(key);
        }

        public static void clearAppInstances()
        {
            RealAppInstance.clearAppInstances();
        }

        public static AppInstance createAppInst(AppData appdata){
          // Each call wraps the newly created real instance in a new AppInstance.
          return new AppInstance(RealAppInstance.createAppInst(appdata));
        }

        /// <summary>
        /// Lets Lua read data tables by name; getMethods returns null, so no methods are offered.
        /// </summary>
        private class MapTablesWrapper : LuaBindable 
        {
            private AppInstance appinst;
            private List<MethodInfo> luaMethods;

            public MapTablesWrapper(AppInstance appinst) {
                this.appinst = appinst;
            }

            public object getLuaIndexedValue(Lua lua, String name) {
                return appinst.getDataTable(name);
            }

            public object getLuaIndexedValue(Lua lua, int index) {
                return null;
            }

            public List<MethodInfo> getMethods() {
                
                return null;

            }
        }

        /// <summary>
        /// Lets Lua read forms by name; getMethods returns a cached empty list.
        /// </summary>
        private class MapFormsWrapper : LuaBindable 
        {
            private AppInstance appinst;
            private List<MethodInfo> luaMethods;

            public MapFormsWrapper(AppInstance appinst) {
                this.appinst = appinst;
            }

            public object getLuaIndexedValue(Lua lua, String name) {
                return appinst.getFormByName(name);
            }

            public object getLuaIndexedValue(Lua lua, int index) {
                return null;
            }

            public List<MethodInfo> getMethods() {
                if (this.luaMethods == null) 
                {
                    this.luaMethods = new List<MethodInfo>();
                }
                return this.luaMethods;
            }
        }

    }
}
