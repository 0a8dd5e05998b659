/*
 * Defines the concrete debugger commands. Each class's CommandInfoAttribute supplies its wire
 * name, its required argument count and a flag for commands that apply only while a script is
 * running. The base class matches incoming text against these before DoExecute runs. The
 * breakpoint commands pass a file name and a parsed line number to the debugger, the run, stop and
 * step commands only set debugger.Action, and ST formats the call stack. Every reply is empty
 * except the one from ST.
 */
using System;
using System.Text;

namespace LuaInterfaceLite.Debugger
{
    [CommandInfoAttribute("UAB", 0, "Remove All Breakpoints",false)]
    public class LDCRemoveAllBreakPoints : LuaDebuggerCommand
    {
        public LDCRemoveAllBreakPoints(LuaDebugger debugger)
            : base(debugger)
        {
        }

        /// <summary>
        /// This command takes no arguments, so only the bare text "UAB" is accepted; "UAB|" carries
        /// one empty argument and is refused.
        /// </summary>
        public override string DoExecute(LuaDebugger debugger, LuaDebug debug)
        {
            debugger.RemoveAllBreakpoints();
            return string.Empty;
        }
    }

    [CommandInfoAttribute("SB", 2, "Set a breakPoint(FileName,Line Number)",false)]
    public class LDCSetBreakPoint : LuaDebuggerCommand
    {
        public LDCSetBreakPoint(LuaDebugger debugger)
            : base(debugger)
        {
        }

        public override string DoExecute(LuaDebugger debugger, LuaDebug debug)
        {
            debugger.SetBreakpoint(Info.Args[0], int.Parse(Info.Args[1]));
            return string.Empty;
        }
    }    
    
    [CommandInfoAttribute("CB", 2, "Clear a breakPoint(FileName,Line Number)",false)]
    public class LDCClearBreakPoint : LuaDebuggerCommand
    {
        public LDCClearBreakPoint(LuaDebugger debugger)
            : base(debugger)
        {
        }

        public override string DoExecute(LuaDebugger debugger, LuaDebug debug)
        {
            // Takes the same two arguments as SB and parses them the same way.
            debugger.ClearBreakpoint(Info.Args[0], int.Parse(Info.Args[1]));
            return string.Empty;
        }
    }

    [CommandInfoAttribute("SD", 0, "Stop the debugger.",true)]
    public class LDCStopDebugger : LuaDebuggerCommand
    {
        public LDCStopDebugger(LuaDebugger debugger)
            : base(debugger)
        {
        }

        public override string DoExecute(LuaDebugger debugger, LuaDebug debug)
        {
            // No stopping or stepping happens inside DoExecute; it records the request in Action
            // and replies with an empty string. The run and step commands below work the same way.
            debugger.Action = DebuggerActions.Stop;
            return string.Empty;
        }
    }

    [CommandInfoAttribute("RD", 0, "Run the debugger, and continue.", true)]
    public class LDCRunDebugger : LuaDebuggerCommand
    {
        public LDCRunDebugger(LuaDebugger debugger)
            : base(debugger)
        {
        }

        public override string DoExecute(LuaDebugger debugger, LuaDebug debug)
        {
            debugger.Action = DebuggerActions.Run;
            return string.Empty;
        }
    }

    [CommandInfoAttribute("SI", 0, "Step Into function.", true)]
    public class LDCStepInto : LuaDebuggerCommand
    {
        public LDCStepInto(LuaDebugger debugger)
            : base(debugger)
        {
        }

        public override string DoExecute(LuaDebugger debugger, LuaDebug debug)
        {
            debugger.Action = DebuggerActions.StepInto;
            return string.Empty;
        }
    }

    [CommandInfoAttribute("SO", 0, "Step over function.", true)]
    public class LDCStepOver : LuaDebuggerCommand
    {
        public LDCStepOver(LuaDebugger debugger)
            : base(debugger)
        {
        }

        public override string DoExecute(LuaDebugger debugger, LuaDebug debug)
        {
            debugger.Action = DebuggerActions.StepOver;
            return string.Empty;
        }
    }

    [CommandInfoAttribute("SOUT", 0, "Step out function.", true)]
    public class LDCStepOut : LuaDebuggerCommand
    {
        public LDCStepOut(LuaDebugger debugger)
            : base(debugger)
        {
        }

        public override string DoExecute(LuaDebugger debugger, LuaDebug debug)
        {
            debugger.Action = DebuggerActions.StepOut;
            return string.Empty;
        }
    }
    
    /// <summary>
    /// The reply is lines of the form FileName|Line|FunctionName; the command itself takes no
    /// arguments.
    /// </summary>
    [CommandInfoAttribute("ST", 0, "Returns:String, Stack Trace, separated by NewLine.\n"+
        "FileName:Line:FunctioName", true)]
    public class LDCStackTrace : LuaDebuggerCommand
    {
        public LDCStackTrace(LuaDebugger debugger)
            : base(debugger)
        {
        }

        public override string DoExecute(LuaDebugger debugger, LuaDebug debug)
        {
            StringBuilder result = new StringBuilder();
            // Builds one line per call stack entry, each ending in a newline, such as
            // "main.lua|12|init\n"; an empty stack gives an empty reply rather than an error.
            foreach (CallStackEntry entry in debugger.GetCallStack())
            {
                result.Append(entry.FileName + "|" + entry.Line + "|" + entry.FunctionName + "\n");
            }
            return result.ToString();
        }
    }
}
