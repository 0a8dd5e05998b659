/*
 * Base class for debugger commands sent as text of the form NAME|arg1|arg2. The name, the argument
 * count and the running-only flag are read by reflection from the CommandInfoAttribute on the
 * concrete class each time they are asked for. Accepts parses incoming text into Info and reports
 * whether the text names this command with exactly the declared number of arguments. Execute then
 * runs DoExecute against the parsed Info and turns any exception into an "E|" reply.
 * GenerateCommandString turns a name and arguments back into that text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

namespace LuaInterfaceLite.Debugger
{
    public abstract class LuaDebuggerCommand
    {
        public const char SEPARATOR = '|';
        /// <summary>
        /// Every Accepts call overwrites this, whether or not the text matches. Execute must
        /// therefore follow the Accepts that matched, with no other Accepts on the same instance in
        /// between.
        /// </summary>
        private CommandInfo m_Info;

        public LuaDebuggerCommand(LuaDebugger debugger)
        {
        }

        #region Public Methods

        /// <summary>
        /// The command as last parsed by Accepts.
        /// </summary>
        public CommandInfo Info
        {
            get { return m_Info; }
        }

        public bool OnlyWhileRunning
        {
            get { return (bool)GetCommandInfo("OnlyWhileRunning"); }
        }

        /// <summary>
        /// Runs the command; an error comes back as the reply "E|message".
        /// </summary>
        public string Execute(LuaDebugger debugger, LuaDebug debug)
        {
            try
            {
                return DoExecute(debugger, debug);
            }
            catch (Exception ex)
            {
                // Only the message is kept: a bad line number in SB yields "E|" followed by the
                // FormatException text, and the caller never sees the exception.
                return "E|" + ex.Message;
            }
        }

        public abstract string DoExecute(LuaDebugger debugger, LuaDebug debug);

        public virtual string CommandName
        {
            get
            {
                string cmdName = GetCommandInfo("CommandName") as string;
                if (string.IsNullOrEmpty(cmdName))
                {
                    throw new LuaExtendedDebuggerException(
                        "CommandName Cannot be Empty or null.");
                }
                return cmdName;
            }
        }
        public virtual int CommandArgsNumber
        {
            get
            {
                int argsCount = (int)GetCommandInfo("CommandArgsNumber");                
                return argsCount;
            }
        }
        private object GetCommandInfo(string attributeName)
        {
            // inherit is true, so a subclass without its own attribute picks up the attribute of
            // its base command. Only the first attribute found is read, and the switch keys must
            // match the strings the callers pass exactly.
            object[] customAttributes = GetType().GetCustomAttributes(
                typeof(CommandInfoAttribute), true);
            if (customAttributes != null && customAttributes.Length > 0)
            {
                CommandInfoAttribute attr = customAttributes[0] as CommandInfoAttribute;
                switch (attributeName)
                {
                    case "CommandName":
                        return attr.CommandName;
                    case "CommandArgsNumber":
                        return attr.CommandArgsNumber;
                    case "OnlyWhileRunning":
                        return attr.OnlyWhileRunning;
                }
                throw new LuaExtendedDebuggerException(
                    "AttributeName not found or invalid: " + attributeName);
            }
            else
            {
                throw new LuaExtendedDebuggerException(
                    "The command class is not decorated with CommandInfoAttribute");
            }
        }

        public virtual bool Accepts(string commandText)
        {
            LuaDebuggerCommand command = null;
            return Accepts(commandText, out command);
        }

        public virtual bool Accepts(string commandText, out LuaDebuggerCommand command)
        {
            this.m_Info = this.Parse(commandText);
            command = null;
            // The name compare ignores case and the argument count must match exactly: for SB with
            // two arguments, "sb|a.lua|3" is accepted while "SB|a.lua" is not. Text that Parse
            // rejects throws out of Accepts instead of returning false.
            if (string.Compare(this.m_Info.Name, this.CommandName, true) == 0 &&
                this.m_Info.Args.Count == (int)this.CommandArgsNumber)
            {
                command = this;
                return true;
            }
            return false;
        }

        protected CommandInfo Parse(string command)
        {
            CommandInfo cmd = new CommandInfo();
            try
            {
                string[] commandParts = command.Split(SEPARATOR);
                // Split always returns at least one element, so "" becomes a single empty name and
                // fails here. A trailing separator adds an empty argument, so "SD|" has one
                // argument. A null command fails at Split and is rethrown, wrapped, below.
                if (commandParts.Length < 1 || string.IsNullOrEmpty(commandParts[0]))
                {
                    throw new LuaExtendedDebuggerException("No command name specified.");
                }
                cmd.Name = commandParts[0];
                for (int i = 1; i < commandParts.Length; i++)
                {
                    cmd.Args.Add(commandParts[i]);
                }
            }
            catch(LuaExtendedDebuggerException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new LuaExtendedDebuggerException(
                    "Error Parsing Incoming Command", ex);
            }
            return cmd;
        }

        public string GenerateCommandString()
        {
            StringBuilder commandString = new StringBuilder();
            commandString.Append(this.CommandName);
            commandString.Append(SEPARATOR);
            if (this.m_Info != null)
            {
                foreach (string arg in this.m_Info.Args)
                {
                    commandString.Append(arg);
                    commandString.Append(SEPARATOR);
                }
            }
            // Every part was followed by a separator, so the last character is dropped: name SB
            // with args a.lua and 3 gives "SB|a.lua|3|" and then "SB|a.lua|3". With no Info or no
            // arguments, only the name is left.
            commandString.Remove(commandString.Length - 1, 1);
            return commandString.ToString();
        }

        public string GenerateCommandString(params string[] paramsList)
        {
            StringBuilder commandString = new StringBuilder();
            commandString.Append(this.CommandName);
            commandString.Append(SEPARATOR);

            foreach (string s in paramsList)
            {
                commandString.Append(s);
                commandString.Append(SEPARATOR);
            }
            commandString.Remove(commandString.Length - 1, 1);
            return commandString.ToString();
        }
        #endregion
    }
}
