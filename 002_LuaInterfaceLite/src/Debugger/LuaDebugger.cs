/*
 * Pauses a running script inside a Lua line hook. Enabled installs or removes the hook, which
 * reaches Hook through the global __luadebughook. Hook decides from the breakpoints and the
 * current step action whether to stop. When it stops, it raises Stopping and then blocks until
 * Action is set, raising WaitingForAction about every 100 ms. Breakpoints have their own lock,
 * apart from the lock on this that Action and the wait share. While the script is paused,
 * GetCallStack, GetLocalVars and SetLocalVar read and change its stack through the Lua C debug
 * API.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Lua511;

namespace LuaInterfaceLite.Debugger
{
    /// <summary>
    /// Stops a script of its Lua state at breakpoints and steps, and waits there for an Action.
    /// The line hook is a Lua function (debug.sethook) calling back here, so that a Stop can end
    /// the script with a Lua error.
    /// </summary>
    public class LuaDebugger
    {
        /// <summary>
        /// Stack level of the stopped function seen from the hook: 0 is the hook's C function,
        /// 1 the Lua function wrapping it, 2 the Lua hook function.
        /// </summary>
        private const int HOOK_LEVEL = 3;
        /// <summary>
        /// Mask 'l' runs the function on each new line with the line number; error level 0 gives
        /// the stop message with no position prefix.
        /// </summary>
        private const string SET_HOOK = "debug.sethook(function(event, line) if __luadebughook(line) then error('Script stopped by the debugger', 0) end end, 'l')";

        [DllImport(LuaDLL.LUADLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int lua_getstack(IntPtr luaState, int level, ref LuaDebug ar);

        [DllImport(LuaDLL.LUADLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern int lua_getinfo(IntPtr luaState, string what, ref LuaDebug ar);

        /// <summary>
        /// Pushes the value of local n and returns its name, or zero once n is past the last local.
        /// </summary>
        [DllImport(LuaDLL.LUADLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr lua_getlocal(IntPtr luaState, ref LuaDebug ar, int n);

        /// <summary>
        /// Pops the value on top of the stack into local n.
        /// </summary>
        [DllImport(LuaDLL.LUADLL, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr lua_setlocal(IntPtr luaState, ref LuaDebug ar, int n);

        private Lua m_Lua;
        private bool m_Enabled;
        private DebuggerActions m_Action = DebuggerActions.Run;
        private bool m_Waiting;
        /// <summary>
        /// Stack depth at the last stop: StepOver then stops at that depth or shallower, StepOut
        /// only shallower.
        /// </summary>
        private int m_StepDepth;
        private List<Breakpoint> m_Breakpoints = new List<Breakpoint>();

        public event EventHandler<StoppingEventArgs> Stopping;
        public event EventHandler<EventArgs> WaitingForAction;

        public LuaDebugger(Lua lua)
        {
            m_Lua = lua;
            // Hook is private, so it is looked up with NonPublic binding flags.
            m_Lua.RegisterGlobalFunction("__luadebughook", this, typeof(LuaDebugger).GetMethod("Hook", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));
        }

        public Lua Lua
        {
            get { return m_Lua; }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set
            {
                m_Enabled = value;
                // Runs under WRAPPER_NAME so that Hook ignores the rest of this chunk's own lines
                // once the hook is set; sethook with no arguments removes it.
                m_Lua.ExecuteScript(value ? SET_HOOK : "debug.sethook()", Lua.WRAPPER_NAME);
            }
        }

        /// <summary>
        /// Setting it lets a stopped script go on.
        /// </summary>
        public DebuggerActions Action
        {
            get { return m_Action; }
            set
            {
                // Clearing m_Waiting under the lock and pulsing ends Hook's wait loop at once
                // instead of after its timeout.
                lock (this)
                {
                    m_Action = value;
                    m_Waiting = false;
                    Monitor.PulseAll(this);
                }
            }
        }

        public void SetBreakpoint(string fileName, int line)
        {
            lock (m_Breakpoints)
            {
                // An existing entry is reused, so a file and line are never listed twice;
                // ClearBreakpoint only disables the entry.
                Breakpoint breakpoint = FindBreakpoint(fileName, line);
                if (breakpoint == null)
                {
                    breakpoint = new Breakpoint(fileName, line);
                    m_Breakpoints.Add(breakpoint);
                }
                breakpoint.Enabled = true;
            }
        }

        public void ClearBreakpoint(string fileName, int line)
        {
            lock (m_Breakpoints)
            {
                Breakpoint breakpoint = FindBreakpoint(fileName, line);
                if (breakpoint != null)
                    breakpoint.Enabled = false;
            }
        }

        public void RemoveAllBreakpoints()
        {
            lock (m_Breakpoints)
            {
                m_Breakpoints.Clear();
            }
        }

        /// <summary>
        /// Callers hold the m_Breakpoints lock; matching uses exact string equality on the short
        /// source name and the line.
        /// </summary>
        private Breakpoint FindBreakpoint(string fileName, int line)
        {
            foreach (Breakpoint breakpoint in m_Breakpoints)
            {
                if (breakpoint.getFileName() == fileName && breakpoint.getLineNumber() == line)
                    return breakpoint;
            }
            return null;
        }

        /// <summary>
        /// Called on every line of a script while Enabled; true ends the script.
        /// </summary>
        private bool Hook(int line)
        {
            LuaDebug debug = new LuaDebug();
            // Level HOOK_LEVEL is the function running the line; "nSl" fills name, source, short
            // source and current line.
            lua_getstack(m_Lua.luaState, HOOK_LEVEL, ref debug);
            lua_getinfo(m_Lua.luaState, "nSl", ref debug);
            string fileName = AnsiMarshal.AnsiFromUnicode(debug.shortsrc);
            // Lines of the binding's own wrapper code never stop.
            if (fileName == Lua.WRAPPER_NAME)
                return false;

            int depth = HOOK_LEVEL;
            LuaDebug caller = new LuaDebug();
            // Probes ever deeper levels until lua_getstack returns 0, so depth is the deepest
            // valid level. Example: after a StepOver stop at depth 4, a line in a function called
            // from there is at depth 5 and runs on, and the next line at depth 4 or less stops.
            while (lua_getstack(m_Lua.luaState, depth + 1, ref caller) != 0)
                depth++;

            bool atBreakpoint;
            lock (m_Breakpoints)
            {
                Breakpoint breakpoint = FindBreakpoint(fileName, line);
                atBreakpoint = breakpoint != null && breakpoint.Enabled;
            }
            // m_Action keeps its last value, so Run stops only at enabled breakpoints, and Stop
            // does not pause here but ends the script through the return below.
            if (atBreakpoint
                || m_Action == DebuggerActions.StepInto
                || (m_Action == DebuggerActions.StepOver && depth <= m_StepDepth)
                || (m_Action == DebuggerActions.StepOut && depth < m_StepDepth))
            {
                m_StepDepth = depth;
                m_Waiting = true;
                if (Stopping != null)
                    Stopping(this, new StoppingEventArgs(debug, fileName, line, m_Action));
                // m_Waiting is checked again under the lock before waiting, so a pulse from Action
                // set between the loop test and the wait is not lost.
                while (m_Waiting)
                {
                    if (WaitingForAction != null)
                        WaitingForAction(this, EventArgs.Empty);
                    lock (this)
                    {
                        if (m_Waiting)
                            Monitor.Wait(this, 100);
                    }
                }
            }
            // The Action chosen while paused decides whether the Lua hook raises its error.
            return m_Action == DebuggerActions.Stop;
        }

        public CallStackEntry[] GetCallStack()
        {
            List<CallStackEntry> entries = new List<CallStackEntry>();
            LuaDebug debug = new LuaDebug();
            // Levels count from the hook frames, so the first entry is the stopped function and
            // the last is the outermost.
            for (int level = HOOK_LEVEL; lua_getstack(m_Lua.luaState, level, ref debug) != 0; level++)
            {
                lua_getinfo(m_Lua.luaState, "nSl", ref debug);
                entries.Add(new CallStackEntry(debug));
            }
            return entries.ToArray();
        }

        public LuaVar[] GetLocalVars(LuaDebug debug)
        {
            List<LuaVar> vars = new List<LuaVar>();
            IntPtr name;
            // Local numbering starts at 1, and the frame is the one the given record was filled
            // for.
            for (int i = 1; (name = lua_getlocal(m_Lua.luaState, ref debug, i)) != IntPtr.Zero; i++)
            {
                // Names in parentheses are Lua's own stack slots, not variables.
                string varName = AnsiMarshal.StringFromIntPtr(name);
                if (!varName.StartsWith("("))
                    vars.Add(new LuaVar(i, varName, m_Lua.getValue(-1)));
                // Every lua_getlocal pushes a value, so the value is popped even for skipped names
                // to keep the stack balanced.
                LuaDLL.lua_pop(m_Lua.luaState, 1);
            }
            return vars.ToArray();
        }

        public void SetLocalVar(LuaDebug debug, string name, object value)
        {
            // The last one of that name is the one in scope.
            int index = 0;
            foreach (LuaVar var in GetLocalVars(debug))
            {
                if (var.Name == name)
                    index = var.Index;
            }
            // Index 0 means no match, since real local indices start at 1.
            if (index == 0)
                throw new LuaExtendedDebuggerException("No local variable " + name);
            m_Lua.pushValue(value);
            lua_setlocal(m_Lua.luaState, ref debug, index);
        }
    }
}
