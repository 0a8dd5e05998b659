using System;
using System.Collections.Generic;

namespace LuaInterfaceLite.Debugger
{
    /// <summary>
    /// A debugger command as it came over the wire: its name and arguments.
    /// </summary>
    public class CommandInfo
    {
        public string Name;
        public List<string> Args = new List<string>();
    }

    /// <summary>
    /// Name, exact argument count and help text of a debugger command, and whether it runs only
    /// while a script is being debugged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CommandInfoAttribute : Attribute
    {
        public string CommandName { get; private set; }
        public int CommandArgsNumber { get; private set; }
        public bool OnlyWhileRunning { get; private set; }

        public CommandInfoAttribute(string commandName, int commandArgsNumber, string help, bool onlyWhileRunning)
        {
            CommandName = commandName;
            CommandArgsNumber = commandArgsNumber;
            OnlyWhileRunning = onlyWhileRunning;
        }
    }
}
