using System;

namespace LuaInterfaceLite.Debugger
{
    /// <summary>
    /// The second argument is the exact argument count that Accepts requires.
    /// </summary>
    [CommandInfoAttribute("UAB", 0, "Remove All Breakpoints",false)]
    public class LDCRemoveAllBreakPoints : LuaDebuggerCommand
    {
    }

    /// <summary>
    /// Both arguments travel as plain text, for example "SB|main.lua|12".
    /// </summary>
    [CommandInfoAttribute("SB", 2, "Set a breakPoint(FileName,Line Number)",false)]
    public class LDCSetBreakPoint : LuaDebuggerCommand
    {
    }    
    
    [CommandInfoAttribute("CB", 2, "Clear a breakPoint(FileName,Line Number)",false)]
    public class LDCClearBreakPoint : LuaDebuggerCommand
    {
    }

    [CommandInfoAttribute("SD", 0, "Stop the debugger.",true)]
    public class LDCStopDebugger : LuaDebuggerCommand
    {
    }

    [CommandInfoAttribute("RD", 0, "Run the debugger, and continue.", true)]
    public class LDCRunDebugger : LuaDebuggerCommand
    {
    }

    [CommandInfoAttribute("SI", 0, "Step Into function.", true)]
    public class LDCStepInto : LuaDebuggerCommand
    {
    }

    [CommandInfoAttribute("SO", 0, "Step over function.", true)]
    public class LDCStepOver : LuaDebuggerCommand
    {
    }

    [CommandInfoAttribute("SOUT", 0, "Step out function.", true)]
    public class LDCStepOut : LuaDebuggerCommand
    {
    }
    
    /// <summary>
    /// The reply is lines of the form FileName:Line:FunctionName; the command itself takes no
    /// arguments.
    /// </summary>
    [CommandInfoAttribute("ST", 0, "Returns:String, Stack Trace, separated by NewLine.\n"+
        "FileName:Line:FunctioName", true)]
    public class LDCStackTrace : LuaDebuggerCommand
    {
    }

    [CommandInfoAttribute("GL", 0, "Get Local Variables.", true)]
    public class LDCGetLocalVariables : LuaDebuggerCommand
    {
    }

    /// <summary>
    /// Type codes are nil, s, b or n, so "SL|x|n|5" sets x to the number 5.
    /// </summary>
    [CommandInfoAttribute("SL", 3, "Set Local Variable(Name,Type,Value)\n"+
        "Type: nil for null, s for string, b for boolean, n for number.", true)]
    public class LDCSetLocalVariable : LuaDebuggerCommand    
    {
    }

    [CommandInfoAttribute("GG", 0, "Get Global Variables.", true)]
    public class LDCGetGlobalVariables : LuaDebuggerCommand
    {
    }
}
