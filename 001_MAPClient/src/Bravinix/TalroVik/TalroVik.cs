/*
 * Runs a stored script either through the built-in TalroVik interpreter or through LuaScript,
 * depending on script.type. The public run methods build a WorkSpace (or an ActionData for Lua)
 * and pass it to runTalroVikPriv. That method parses the script text once through doParse, caches
 * the Parser in the parser field, then executes an entry procedure. The cached parser is reused by
 * later runs of the same instance, and it is dropped after a parse failure or a runtime error so
 * that the next run parses again. Callers get either the script's cancel flag or the WorkSpace it
 * filled.
 */
using System;
using System.IO;
using System.Text;

using MAPClient;
using Bravinix.ProjectObjectModel;


namespace Bravinix.TalroVik
{
    /**
	 * TalroVik is the main entry point to run a TalroVik.
	 *
	 */
    public class TalroVik
    {
        internal mapScript script;
        private String name;
        /// <summary>
        /// Cached output of doParse. Null means the next run parses script.script again. Every
        /// error path in runTalroVikPriv sets it back to null.
        /// </summary>
        internal Parser parser;

        public TalroVik(mapScript script, String name)
        {
            this.script = script;
            this.name = name;
        }

        /**
         * starts the script from a user event on the startScreen.
         */
        public bool runScriptMenu(ActionData actiondata)
        {
	        // Lua scripts report cancellation through actiondata, while TalroVik scripts report it
	        // through the WorkSpace.
	        if (script.type == mapScriptType.talrovik)
	        {
                // default to WorkSpace since this will be the normal call mode.
		        WorkSpace ws = new WorkSpace(actiondata);
		        runTalroVikPriv(ws);
		        // The bool from runTalroVikPriv is ignored here, so a parse failure looks the same
		        // as "not cancelled" unless the script set the cancel flag.
		        return ws.getCancel();
	        } else
	        {
		        MAPClient.LuaScript lua = new LuaScript(script, name);
		        lua.runScript(actiondata);
		        return actiondata.getCancel();
	        }
        }

        /**
         * starts the script from a user event on the startScreen.
         */
        public bool runScriptStartScreen(bool cancel_in)
        {
	        if (script.type == mapScriptType.talrovik)
	        {
		        WorkSpace ws = new WorkSpace();
		        // The WorkSpace has no ActionData on this path, so the caller's cancel state is
		        // preloaded for the script to read or change.
		        ws.cancel = cancel_in;
		        runTalroVikPriv(ws);
		        return ws.getCancel();
	        } else
	        {
		        // Lua scripts are not run from the start screen, and false means no cancel.
		        return false;
	        }
        }

        /**
         * starts the script from a user event on the startScreen.
         */
        public WorkSpace runNewRecordsScript(ActionData actiondata)
        {
	        if (script.type == mapScriptType.talrovik)
	        {
		        WorkSpace ws = new WorkSpace(actiondata);
		        runTalroVikPriv(ws);
		        // The caller reads the script's results from the returned WorkSpace. The Lua
		        // branch returns null, so callers must handle both cases.
		        return ws;
	        } else
	        {
		        LuaScript lua = new LuaScript(script, name);
		        lua.runScript(actiondata);
		        return null;
	        }
        }

        // ========================================================
        // legacy calls, these do not get called anymore.
        //    unless the science project is run.
        // ========================================================
        /**
         * @deprecated since application support auto startup
         */
        public WorkSpace runGlobalTalroVik(AppInstance appinst)
        {
	        // Only the app instance is supplied; the other four ActionData arguments are null.
	        ActionData actiondata = new ActionData(null, null, appinst, null, null);
	        WorkSpace ws = new WorkSpace(actiondata);
	        runTalroVikPriv(ws);

	        return ws;
        }

        /**
         * @deprecated since application support auto startup
         */
        public void runGlobalLuaScript(AppInstance appinst)
        {
	        ActionData actiondata = new ActionData(null, null, appinst, null, null);
	        LuaScript lua = new LuaScript(script, "global");
	        lua.runGlobalScript(actiondata);
        }

        /**
         * @deprecated
         */
        public void runBrowserScript(StringBuilder output)
        {
	        if (script.type == mapScriptType.talrovik)
	        {
		        WorkSpace ws = new WorkSpace();
		        ws.setAppInstance(MapApp.getApp().getAppInstance());
		        // Script output is appended to the caller's StringBuilder.
		        ws.setOutput(output);
		        runTalroVikPriv(ws);
	        } else
	        {
		        ActionData ad = new ActionData(null, null, MapApp.getApp().getAppInstance(), null, null);
		        MAPClient.LuaScript lua = new LuaScript(script, "Browser");
		        ad.setOutput(output);
		        lua.runScript(ad);
	        }
        }

        // private

        private void doParse(WorkSpaceData wsdata)
        {
            // Parsing happens once per instance, so only the first run's wsdata reaches the Parser
            // constructor; later WorkSpaces reuse that parser.
            if (parser == null)
            {
		        // The script text is turned into bytes and read back as UTF-8 for the parser's
		        // stream input.
		        MemoryStream stream = new MemoryStream(SupportClass.ToByteArray(script.script));
		        parser = new Parser(new StreamReader(stream, Encoding.UTF8), Logger.debugMode, wsdata);
		        parser.yyparse();

		        // The parser reports syntax errors through errorMsg rather than by throwing.
		        // Converting them to an exception routes them into runTalroVikPriv's catch.
		        if (parser.errorMsg!=null)
		        {
			        throw new Exception("error in parse script "+name+" " + parser.errorMsg);
		        }
	        }
        }

        private bool runTalroVikPriv(WorkSpace ws)
        {
	        WorkSpace.static_initialize();
	        try
	        {
                doParse(ws.getWorkSpaceData());
	        }
	        catch (System.Exception ex)
	        {
		        Logger.error("error in parse script "+ name + " " + ex.Message);
		        // Clearing the parser makes the next call retry the parse instead of using a
		        // failed one.
		        parser = null;
		        return false;
	        }
	        // Binds the workspace to the parsed program. It must follow a successful doParse,
	        // because parser is non-null only then.
	        ws.initialize(parser);
	        try
	        {
		        // Interpreter flags and the error list are cleared before execution, because
		        // ws.errors is checked after exec to detect script errors.
		        ws.inReady = false;
		        ws.breakFlag = false;
		        ws.contFlag = false;
		        ws.paramNumber = 0;
		        ws.errors = null;
		        ws.fill = false;

		        // if there is an entry point function, make the call
		        //
		        Node proc = parser.getProc("__ENTRYP__");
		        if (proc != null)
		        {
			        Value vallast = proc.exec(ws);
			        // Script errors are collected in ws.errors rather than thrown. Throwing here
			        // sends them to the onerror handling below.
			        if (ws.errors!=null)
			        {
				        throw new Exception("Script error " + name);
			        }
			        ws.setReturnValue(vallast);
		        } else
		        {
			        // look for a main, if found make the call, if not return that the script has nothing to call
			        proc = parser.getProc("main");
			        if (proc != null)
			        {
				        Value retval = proc.exec(ws);
				        if (ws.errors != null)
				        {
					        throw new Exception("Script error " + name);
				        }
				        ws.setReturnValue(retval);
				        return true;
			        } else
			        {
				        return false;
			        }
		        }
	        }
	        catch (ArgumentOutOfRangeException ex)
	        {
		        Logger.log("Script error in " + name + " " + ex.Message);
		        parser = null;
		        throw ex;
	        }
	        catch (System.Exception ex)
	        {
		        Logger.log("Script error "+name + " + error handler" + ex.Message);
		        try
		        {
			        // A script-defined onerror procedure gets the message through setLastError,
			        // which is cleared after it runs. A handled error makes the method return
			        // true, and the handler's own result is discarded.
			        Node errorTrap = parser.getProc("onerror");
			        if (errorTrap != null)
			        {
				        ws.setLastError(ex.Message);
				        // ignore return of this script
				        errorTrap.exec(ws);
				        ws.setLastError(null);
				        parser = null;
				        return true;
			        }
			        Logger.error("unhandled script error " + name + " " + ex.GetType().Name + " " + ex.Message);
			        parser = null;
		        }
		        catch (System.Exception)
		        {
			        // If the error handler itself throws, the original exception's message is the
			        // one logged.
			        Logger.error("Script error in "+name + " + error handler" + ex.Message);
			        parser = null;
		        }
	        }
	        return false;
        }
    }
}
