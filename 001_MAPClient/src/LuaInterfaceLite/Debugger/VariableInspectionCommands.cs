/*
 * Turns Lua debugger state into newline-separated text records and lets a client change a local. A
 * container record is "True|path|name|type" and a leaf record is "False|path|value|type||", with
 * path segments joined by "*.*". GetVarsGraph walks a Lua table depth first. When it meets a table
 * tagged with __clr_id__, it hands the resolved object to InspectClrObject, which expands public
 * properties and fields by reflection. Two counters, m_NestDepth and m_ClrDepth, cap how far CLR
 * objects are expanded; the global command resets m_NestDepth after each run.
 */
namespace LuaInterfaceLite.Debugger {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;

    public abstract class VariableInspectionCommand : LuaDebuggerCommand {
        private const int NEST_DEPTH = 5;

        /// <summary>
        /// Counts CLR objects expanded from __clr_id__ entries. It is checked with &lt;= before it
        /// is incremented, so the values 0 through 5 each allow one expansion, six in all. Later
        /// __clr_id__ entries produce no record.
        /// </summary>
        protected int m_NestDepth;

        /// <summary>
        /// Current reflection nesting level. It is raised before each recursive InspectClrObject
        /// call and lowered in a finally, so it returns to its earlier value even when a getter
        /// throws.
        /// </summary>
        private int m_ClrDepth;

        /// <summary>
        /// Checked against the key of every child table at any depth, not only under _G, so a local
        /// table's field named math is skipped too.
        /// </summary>
        private string[] excludeList = new string[] { "debug", "_G", "string", "package", "preload", "coroutine", "luanet", "io", "os", "math" };

        public VariableInspectionCommand(LuaDebugger debugger)
            : base(debugger) {
        }

        private bool isAllowedTable(string tableName) {
            foreach (string excluded in this.excludeList) {
                if (excluded == tableName) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Values of these exact types print as leaf lines; any other non-null value is expanded by
        /// reflection up to NEST_DEPTH levels, unless it has the type of the object holding it (an
        /// enum's values, DateTime.Date). Boxed enums, chars and bytes count as not basic.
        /// </summary>
        protected bool IsBasicType(object obj) {
            Type type = obj.GetType();
            return type == typeof(int)
                || type == typeof(uint)
                || type == typeof(short)
                || type == typeof(ushort)
                || type == typeof(long)
                || type == typeof(ulong)
                || type == typeof(decimal)
                || type == typeof(double)
                || type == typeof(float)
                || type == typeof(string)
                || type == typeof(bool);
        }

        /// <summary>
        /// Only the top-level call writes a header: a bare "_G" line for globals, which is removed
        /// later, or a container record otherwise. Null keys and function values are skipped. A
        /// nested table gets a container record followed by its own entries.
        /// </summary>
        protected void GetVarsGraph(LuaTable table, string tableName, Lua lua, StringBuilder ret, bool isRecursing) {
            if (!isRecursing) {
                if (tableName == "_G") {
                    ret.Append(tableName + "\n");
                } else {
                    ret.Append(this.FormatForSending(true, tableName, "Lua Table", "Lua Table"));
                }
            }

            foreach (object key in table.Keys) {
                if (key != null) {
                    object value = table[key];
                    if (value.GetType() == typeof(LuaTable)) {
                        if (this.isAllowedTable(key.ToString())) {
                            string containerName = "Lua Table";
                            string containerType = "Lua Table";
                            LuaTable child = (LuaTable)value;
                            // A table carrying __clr_id__ stands for a CLR object, so the id is
                            // resolved to give the container record the object's runtime type
                            // instead of Lua Table.
                            object clrId = child["__clr_id__"];
                            if (clrId != null) {
                                object clrObject = lua.GetObject(int.Parse(clrId.ToString()));
                                containerName = "CLR Object";
                                containerType = clrObject.GetType().ToString();
                            }
                            string childName = this.GetValueString(tableName, key.ToString(), null, true);
                            ret.Append(this.FormatForSending(true, childName, containerName, containerType));
                            this.GetVarsGraph((LuaTable)value, childName, lua, ret, true);
                        }
                    } else if (value.GetType() != typeof(LuaFunction)) {
                        if (key.ToString() != "__clr_id__") {
                            string valueString = this.GetValueString(tableName, key.ToString(), value, false);
                            ret.Append(this.FormatForSending(false, valueString, "", ""));
                        } else {
                            // Reached only inside a table that stands for a CLR object. Its
                            // members are listed under that table's path with no second container
                            // record, but only while the nest budget lasts.
                            object clrObject = lua.GetObject(int.Parse(value.ToString()));
                            if (this.m_NestDepth <= NEST_DEPTH) {
                                this.InspectClrObject(tableName, null, clrObject, ret);
                                this.m_NestDepth++;
                            }
                        }
                    }
                }

                // Strips the _G prefix, so "False|_G*.*x|..." becomes "False|x|..." and
                // "_G*.*t*.*y" becomes "t*.*y". The match needs a preceding newline, which the
                // "_G\n" header supplies for the first record before it is itself turned into a
                // blank line. This runs after every key, so each pass rewrites the records added
                // since the last one.
                if (!isRecursing && tableName == "_G") {
                    ret.Replace("\nTrue|" + tableName + "*.*", "\nTrue|");
                    ret.Replace("\nFalse|" + tableName + "*.*", "\nFalse|");
                    ret.Replace(tableName + "\n", "\n", 0, Math.Min(ret.Length, tableName.Length + 1));
                }
            }
        }

        /// <summary>
        /// Writes a container record for the path when name is given, then one record per public
        /// readable non-indexed property and public field. A member is expanded under
        /// "parent*.*name" unless it is null, basic, of oObj's own type, or m_ClrDepth has reached
        /// NEST_DEPTH.
        /// </summary>
        protected void InspectClrObject(string parent, string name, object oObj, StringBuilder ret) {
            IDictionary<string, object> members = new Dictionary<string, object>();
            string path = parent;
            if (name != null) {
                path = this.GetValueString(parent, name, null, true);
                ret.Append(this.FormatForSending(true, path, "CLR Object", oObj.GetType().ToString()));
            }

            if (oObj != null) {
                PropertyInfo[] properties = oObj.GetType().GetProperties();
                FieldInfo[] fields = oObj.GetType().GetFields();
                foreach (PropertyInfo property in properties) {
                    // Properties and fields share one dictionary, so a duplicate name throws; a
                    // property getter that throws also propagates. Write-only properties and
                    // indexers are skipped.
                    if (property.CanRead && property.GetIndexParameters().Length == 0)
                        members.Add(property.Name, property.GetValue(oObj, null));
                }
                foreach (FieldInfo field in fields) {
                    members.Add(field.Name, field.GetValue(oObj));
                }
            }

            foreach (KeyValuePair<string, object> member in members) {
                // With m_ClrDepth starting at 0, objects up to five levels below the first are
                // expanded; members at that fifth level are written as leaves using ToString.
                if (member.Value == null || this.IsBasicType(member.Value) || member.Value.GetType() == oObj.GetType() || this.m_ClrDepth >= NEST_DEPTH) {
                    string valueString = this.GetValueString(path, member.Key, member.Value, false);
                    ret.Append(this.FormatForSending(false, valueString, "", ""));
                } else {
                    this.m_ClrDepth++;
                    try {
                        this.InspectClrObject(path, member.Key, member.Value, ret);
                    } finally {
                        this.m_ClrDepth--;
                    }
                }
            }
        }

        /// <summary>
        /// Turns tableName's "*.*" back into dots, appends the key, then turns every dot into
        /// "*.*", so dots inside keys also become separators. Example: "a*.*b", key "c", value 3
        /// gives "a*.*b*.*c|3|System.Int32"; containers stop after the path.
        /// </summary>
        private string GetValueString(string tableName, string curKey, object value, bool isContainer) {
            string result = "";
            result = result + tableName.Replace("*.*", ".") + "." + curKey.ToString();
            result = result.Replace(".", "*.*");
            if (!isContainer) {
                result += "|";
                result = result + (value != null ? value.ToString() : "null") + "|";
                result += value != null ? value.GetType().FullName : "null";
            }
            return result;
        }

        protected string FormatForSending(bool isContainer, string valueString, string containerName, string containerType) {
            string format = "{0}|{1}|{2}|{3}\n";
            return string.Format(format, isContainer.ToString(), valueString, containerName, containerType);
        }
    }

    [CommandInfo("GL", 0, "Get Local Variables.", true)]
    public class LDCGetLocalVariables : VariableInspectionCommand {
        public LDCGetLocalVariables(LuaDebugger debugger)
            : base(debugger) {
        }

        /// <summary>
        /// A table is written as a graph rooted at the variable name, followed by a blank line. Any
        /// other value becomes one leaf record whose path is the bare name. Each variable is
        /// followed by an extra newline.
        /// </summary>
        public override string DoExecute(LuaDebugger debugger, LuaDebug debug) {
            string result = string.Empty;
            LuaVar[] vars = debugger.GetLocalVars(debug);
            foreach (LuaVar var in vars) {
                if (var.Value != null) {
                    if (var.Value is LuaTable) {
                        StringBuilder graph = new StringBuilder();
                        this.GetVarsGraph((LuaTable)var.Value, var.Name, debugger.Lua, graph, false);
                        result += graph.ToString();
                        result += "\n";
                    } else {
                        result += this.FormatForSending(false, string.Format("{0}|{1}|{2}", var.Name, var.Value, var.Value.GetType().FullName), "", "");
                    }
                } else {
                    // Same layout as the non-null leaf line above.
                    result += this.FormatForSending(false, string.Format("{0}|null|null", var.Name), "", "");
                }
                result += "\n";
            }
            return result;
        }
    }

    [CommandInfo("SL", 3, "Set Local Variable(Name,Type,Value)\nType: nil for null, s for string, b for boolean, n for number.", true)]
    public class LDCSetLocalVariable : LuaDebuggerCommand {
        public LDCSetLocalVariable(LuaDebugger debugger)
            : base(debugger) {
        }

        /// <summary>
        /// Args are name, type code and value text, and the code is lowercased. ("x", "n", "3.5")
        /// sets x to the double 3.5, parsed under the current culture; "nil" sets null. Success
        /// returns an empty string, an unknown code returns "E|Invalid Value Type", and a parse or
        /// SetLocalVar exception returns "E|Invalid Value".
        /// </summary>
        public override string DoExecute(LuaDebugger debugger, LuaDebug debug) {
            string result = string.Empty;
            try {
                object value = null;
                switch (Info.Args[1].ToLower()) {
                    case "nil":
                        break;
                    case "s":
                        value = Info.Args[2];
                        break;
                    case "b":
                        value = bool.Parse(Info.Args[2]);
                        break;
                    case "n":
                        value = double.Parse(Info.Args[2]);
                        break;
                    default:
                        return "E|Invalid Value Type";
                }
                debugger.SetLocalVar(debug, Info.Args[0], value);
            } catch (Exception e) {
                result = "E|Invalid Value";
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
            return result;
        }
    }

    [CommandInfo("GG", 0, "Get Global Variables.", true)]
    public class LDCGetGlobalVariables : VariableInspectionCommand {
        public LDCGetGlobalVariables(LuaDebugger debugger)
            : base(debugger) {
        }

        public override string DoExecute(LuaDebugger debugger, LuaDebug debug) {
            string result = string.Empty;
            StringBuilder graph = new StringBuilder();
            this.GetVarsGraph((LuaTable)debugger.Lua["_G"], "_G", debugger.Lua, graph, false);
            result = graph.ToString();
            // m_ClrDepth needs no reset here because its finally blocks restore it.
            this.m_NestDepth = 0;
            return result;
        }
    }
}
