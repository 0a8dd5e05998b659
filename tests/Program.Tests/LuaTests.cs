/*
 * Checks the Lua bridge from C#. A LuaBindable object registered as a global is read, written,
 * indexed and called from scripts, and its iterator wrappers drive generic for loops. Script and
 * bridge errors come back as LuaException with chunk name and line. The Debug helper feeds text
 * commands to a LuaDebugger in order, some before the script runs and others while it waits at a
 * stop. It records each stop and each non-empty answer in a log that the debugger tests assert on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LuaInterfaceLite;
using LuaInterfaceLite.Debugger;
using Xunit;

namespace Program.Tests
{
    public class LuaTests
    {
        /// <summary>
        /// Script-visible object: getMethods names the four callable methods, and
        /// getLuaIndexedValue answers the string key Name and any integer index.
        /// </summary>
        public class Counter : LuaBindable
        {
            public string Name { get; set; }
            public int total;

            public int add(int n) { total += n; return total; }

            /// <summary>
            /// Its message becomes the text of the LuaException the script run ends with.
            /// </summary>
            public void fail() { throw new LuaBridgeException("name not found fail"); }

            /// <summary>
            /// Yields two fresh counters, each with total 0.
            /// </summary>
            public IteratorWrapper all() { return new Items(new Counter[] { new Counter(), new Counter() }.GetEnumerator()); }

            public StringIteratorWrapper names() { return new Names(new string[] { "a", "b" }.GetEnumerator()); }

            public object getLuaIndexedValue(Lua lua, string name) { return name == "Name" ? Name : null; }

            /// <summary>
            /// Integer indexes give ten times the index, so obj[3] reads 30.
            /// </summary>
            public object getLuaIndexedValue(Lua lua, int index) { return index * 10; }

            public List<MethodInfo> getMethods()
            {
                List<MethodInfo> methods = new List<MethodInfo>();
                foreach (string name in new string[] { "add", "fail", "all", "names" })
                    methods.Add(typeof(Counter).GetMethod(name));
                return methods;
            }
        }

        class Items : IteratorWrapper
        {
            public Items(IEnumerator enumer) : base(enumer) { }
            /// <summary>
            /// Null when the enumerator is done, which ends the Lua for loop after the two
            /// counters.
            /// </summary>
            public override LuaBindable next() { return enumer.MoveNext() ? (LuaBindable)enumer.Current : null; }
        }

        class Names : StringIteratorWrapper
        {
            public Names(IEnumerator enumer) : base(enumer) { }
            public override string next() { return enumer.MoveNext() ? (string)enumer.Current : null; }
        }

        [Fact]
        public void ScriptReadsSetsAndCallsARegisteredObject()
        {
            Counter counter = new Counter() { Name = "x" };
            using (Lua lua = new Lua())
            {
                lua.registerGlobalObject("obj", counter);
                // Trace: Name goes from "x" to "x!"; add(2) returns 2 and add(3) returns 5, so
                // total is 7; obj[3] is 30. Lua numbers come back as double.
                lua.ExecuteScript("obj.Name = obj.Name .. '!'\ntotal = obj.add(2) + obj.add(3)\ntenth = obj[3]", "test");
                Assert.Equal("x!", counter.Name);
                Assert.Equal(7.0, lua["total"]);
                Assert.Equal(30.0, lua["tenth"]);
            }
        }

        [Fact]
        public void IteratorsReachScriptsAsGenericForFunctions()
        {
            using (Lua lua = new Lua())
            {
                lua.registerGlobalObject("obj", new Counter());
                // Each c is a new Counter, so c.add(1) returns 1 both times and n ends at 2; the
                // names loop concatenates "a" and "b".
                lua.ExecuteScript("n = 0\nfor c in obj.all() do n = n + c.add(1) end\ns = ''\nfor x in obj.names() do s = s .. x end", "test");
                Assert.Equal(2.0, lua["n"]);
                Assert.Equal("ab", lua["s"]);
            }
        }

        [Fact]
        public void ScriptErrorsSurfaceAsLuaExceptionWithTheScriptLine()
        {
            using (Lua lua = new Lua())
            {
                lua.registerGlobalObject("obj", new Counter());
                // The chunk name passed to ExecuteScript and the failing line prefix every
                // message.
                Assert.Equal("test:2: boom", Assert.Throws<LuaException>(() => lua.ExecuteScript("local a = 1\nerror('boom')", "test")).Message);
                // A C# exception in a called method or a wrong argument type ends the script, not the program.
                Assert.Equal("test:2: name not found fail", Assert.Throws<LuaException>(() => lua.ExecuteScript("local a = 1\nobj.fail()", "test")).Message);
                // A string where add expects an int is refused by the bridge.
                Assert.StartsWith("test:1: Invalid parameter type", Assert.Throws<LuaException>(() => lua.ExecuteScript("obj.add('x')", "test")).Message);
                // A syntax error also reports chunk name and line.
                Assert.StartsWith("test:1:", Assert.Throws<LuaException>(() => lua.ExecuteScript("x = = 1", "test")).Message);
                // The state is still usable afterwards.
                lua.ExecuteScript("ok = obj.add(1)", "test");
                Assert.Equal(1.0, lua["ok"]);
            }
        }

        /// <summary>
        /// Drives the debugger with the wire commands as the client's LuaExtendedDebugger does.
        /// </summary>
        static void Debug(Lua lua, List<string> log, string script, params string[] commands)
        {
            LuaDebugger debugger = new LuaDebugger(lua);
            List<LuaDebuggerCommand> known = new List<LuaDebuggerCommand>()
            {
                new LDCSetBreakPoint(debugger), new LDCRunDebugger(debugger), new LDCStepOver(debugger), new LDCStopDebugger(debugger),
                new LDCGetLocalVariables(debugger), new LDCSetLocalVariable(debugger), new LDCStackTrace(debugger), new LDCGetGlobalVariables(debugger)
            };
            // Commands are used strictly in the given order.
            Queue<string> pending = new Queue<string>(commands);
            LuaDebug stop = new LuaDebug();
            // With whileRunning false, commands run one after another until one needs a stopped
            // script; at each wait, exactly one command runs. A command for the other state ends
            // the pass and stays queued.
            Action<bool> run = (whileRunning) =>
            {
                while (pending.Count > 0)
                {
                    foreach (LuaDebuggerCommand command in known)
                    {
                        LuaDebuggerCommand accepted;
                        if (command.Accepts(pending.Peek(), out accepted))
                        {
                            if (accepted.OnlyWhileRunning != whileRunning)
                                return;
                            pending.Dequeue();
                            // stop is the frame from the latest Stopping event, so locals and
                            // stack commands act on it.
                            string ret = accepted.Execute(debugger, stop);
                            if (ret.Length > 0)
                                log.Add(accepted.GenerateCommandString() + "=" + ret);
                            if (whileRunning)
                                return;
                            break;
                        }
                    }
                }
            };
            // Keeps the stop's LuaDebug for the commands and logs file and line.
            debugger.Stopping += (s, e) => { stop = e.LuaDebug; log.Add("stop " + e.FileName + ":" + e.Line); };
            debugger.WaitingForAction += (s, e) => run(true);
            run(false);
            // Enabled only after the pre-run commands have been handled.
            debugger.Enabled = true;
            try
            {
                lua.ExecuteScript(script, "dbg");
            }
            finally
            {
                // Disabled even when the script ends by throwing, as it does after a stop command.
                debugger.Enabled = false;
            }
        }

        const string SCRIPT = "local function twice(x)\n  return x * 2\nend\nlocal a = 1\nlocal b = twice(a)\nresult = b\n";

        [Fact]
        public void BreakpointStopsAtItsLineWhereLocalsAreReadAndSet()
        {
            using (Lua lua = new Lua())
            {
                lua.registerGlobalObject("obj", new Counter() { Name = "x" });
                List<string> log = new List<string>();
                Debug(lua, log, SCRIPT, "SB|dbg|5", "GL", "SL|a|n|20", "ST", "GG", "SO", "RD");
                Assert.Equal("stop dbg:5", log[0]);
                Assert.Contains("a|1|System.Double", log[1]);
                Assert.StartsWith("ST=dbg|5|", log[2]);
                Assert.Contains("True|obj|CLR Object|", log[3]);
                // The global listing also shows the object's indexed Name property, with its value
                // x.
                Assert.Contains("False|obj*.*Name|x|System.String", log[3]);
                // Step over doesn't stop inside twice, but on the next line of the script.
                Assert.Equal("stop dbg:6", log[4]);
                // SB, SL and RD return empty answers and add no entries.
                Assert.Equal(5, log.Count);
                Assert.Equal(40.0, lua["result"]);
            }
        }

        [Fact]
        public void StopEndsTheScriptAndUnknownLocalsAreRefused()
        {
            using (Lua lua = new Lua())
            {
                List<string> log = new List<string>();
                LuaException stopped = Assert.Throws<LuaException>(() => Debug(lua, log, SCRIPT, "SB|dbg|4", "SL|nope|n|1", "SL|a|q|1", "SD"));
                Assert.Equal("Script stopped by the debugger", stopped.Message);
                Assert.Equal(new string[] { "stop dbg:4", "SL|nope|n|1=E|Invalid Value", "SL|a|q|1=E|Invalid Value Type" }, log);
                // The script stopped before result was assigned.
                Assert.Null(lua["result"]);
            }
        }
    }
}
