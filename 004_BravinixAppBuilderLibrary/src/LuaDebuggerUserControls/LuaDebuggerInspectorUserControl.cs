/*
 * Shows a Lua debugger's locals, globals and call stack in two tree grids and a list view, each
 * filled from newline-separated text whose fields are split on '|'. SetLocals and SetGlobals both
 * go through LoadGrid, which rebuilds a grid and its name-to-node dictionary from scratch.
 * SetStackTrace fills the list view. When a cell in the locals grid changes, the control builds a
 * VariableChangeArgs with a one-letter type guessed from the text and raises
 * LocalVariableValueChange. A double-click on the tab strip is passed on through
 * GlobalsDoubleClick only while the Globals tab is selected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using AdvancedDataGridView;

namespace Bravinix.AppBuilder.Library.LuaDebuggerUserControls
{
    public partial class LuaDebuggerInspectorUserControl : UserControl
    {
        #region Constructors
        public LuaDebuggerInspectorUserControl()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            // The handlers are attached after InitializeComponent because the tab control and grid
            // are created there.
            this.tpInpector.DoubleClick += new EventHandler(tpInpector_DoubleClick);
            this.dgvLocals.CellValueChanged += new DataGridViewCellEventHandler(dgvLocals_CellValueChanged);
        }
        #endregion

        #region Events
        #region GlobalsDoubleClick
        public event EventHandler GlobalsDoubleClick
        {
            add { globalTabClickEvent = value; }
            remove { globalTabClickEvent = null; }
        }
        private void tpInpector_DoubleClick(object sender, EventArgs e){
            TabControl tc = (TabControl)sender;
            TabPage currentPage = tc.SelectedTab;
            // A double-click while the Locals or Call Stack tab is selected raises nothing.
            if(currentPage == this.tpGlobals && globalTabClickEvent != null){
                globalTabClickEvent.Invoke(sender,e);
            }
        }
        
        private EventHandler globalTabClickEvent;
        #endregion
        #region LocalVariableChangeHandler
        public event VariableChangeHandler LocalVariableValueChange
        {
            add { localVariableValueChange += value; }
            remove { localVariableValueChange -= value; }
        }
        
        public delegate void VariableChangeHandler(object sender, VariableChangeArgs args);
        
        private VariableChangeHandler localVariableValueChange;
        #endregion

        #endregion
        #region Methods
        #region Public
        #region SetLocals
        public void SetLocals(string localsString)
        {
            // A lone newline returns before LoadGrid, so the current locals rows and their cache
            // stay as they are.
            if (localsString == ("\n"))
            {
                return;
            }
            LoadGrid(dgvLocals, ref m_LocalsNodes, localsString);

        }
        #endregion
        #region SetGlobals
        public void SetGlobals(string globalsString)
        {
            LoadGrid(dgvGlobals, ref m_GlobalsNodes, globalsString);
        }
        #endregion
        #region dgvLocals_CellValueChanged
        void dgvLocals_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // An index of -1 marks a header cell, which has no variable row behind it.
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                // The name comes from column 0 and the value from column 1, whichever column
                // changed. A value that is not a string becomes null and is therefore typed "nil".
                string name = (string)dgvLocals.Rows[e.RowIndex].Cells[0].Value;
                string newValue = dgvLocals.Rows[e.RowIndex].Cells[1].Value as string;
                if (localVariableValueChange != null)
                {
                    VariableChangeArgs arg = new VariableChangeArgs();
                    arg.VariableName = name;
                    arg.NewValue = newValue;
                    arg.TypeString = GetValueTypeString(newValue);
                    localVariableValueChange(this, arg);
                }
            }
        }
        #endregion
        #region GetValueTypeString
        /// <summary>
        /// return n - number or s string or b bool or nil
        /// </summary>
        private string GetValueTypeString(string newValue)
        {
            // The checks run in this order, so "nil" wins over the other tests and numbers win
            // over booleans. null or " NIL " gives "nil", "3.5" gives "n", "True" gives "b" and
            // "abc" gives "s". double.TryParse uses the current culture.
            if (newValue == null || string.Compare(newValue.Trim(), "nil", true) == 0)
            {
                return "nil";
            }
            double d;
            if (double.TryParse(newValue, out d))
            {
                return "n";
            }
            bool b;
            if (bool.TryParse(newValue, out b))
            {
                return "b";
            }
            return "s";
        }
        #endregion
        #region SetStackTrace
        /// <summary>
        /// get a string from debugger named StackTrace
        /// </summary>
        /// <param name="stackTrace">call stack trace</param>
        public void SetStackTrace(string stackTrace)
        {
            // The list is cleared first, so a null or empty trace leaves it empty.
            lvCallStack.Items.Clear();
            if (string.IsNullOrEmpty(stackTrace)) return;

            string[] tracelines = stackTrace.Split('\n');
            if (tracelines != null)
            {
                for (int i = 0; i < tracelines.Length; i++)
                {
                    string traceline = tracelines[i];
                    string[] split = traceline.Split('|');
                    // A line must have exactly three fields. Field 2 goes under Function Name,
                    // field 0 under File Name and field 1 under Line Number, so "main.lua|12|foo"
                    // shows foo, main.lua and 12. Lines with any other field count are skipped.
                    if (split != null && split.Length == 3)
                    {
                        try
                        {
                            ListViewItem item = lvCallStack.Items.Add(split[2]);
                            item.SubItems.Add(split[0]);
                            item.SubItems.Add(split[1]);
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(ex.Message);
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Handles clearing of the control
        /// </summary>
        public void clearAll()
        {
            //erase the previous "ginspector"
            dgvLocals.Rows.Clear();
            dgvGlobals.Rows.Clear();
            lvCallStack.Items.Clear();
        }
        #endregion
        #region Private
        #region LoadGrid
        /// <summary>
        /// In each line, field 1 becomes the name, field 2 the value and field 3 the type. Field 0
        /// is never displayed.
        /// </summary>
        private void LoadGrid(TreeGridView dgv, ref IDictionary<string, TreeGridNode> cache, string stringToParse)
        {
            dgv.Rows.Clear();
            // The cache is cleared together with the rows, so no entry can point at a node that
            // has been removed.
            cache.Clear();
            if (string.IsNullOrEmpty(stringToParse)) return;
            string[] headerAndValues = stringToParse.Split('\n');
            if (headerAndValues != null)
            {
                for (int i = 0; i < headerAndValues.Length; i++)
                {
                    if (!string.IsNullOrEmpty(headerAndValues[i]))
                    {
                        // A line containing "(*" adds no row.
                        if (!headerAndValues[i].Contains("(*"))
                        {
                            if (headerAndValues[i].Contains("*.*"))
                            {//its a hash object
                                // Such a line needs at least four fields, or the indexing throws.
                                string tag = headerAndValues[i].Split('|')[1];
                                string type = headerAndValues[i].Split('|')[2];
                                string data = headerAndValues[i].Split('|')[3];
                                // For example, "0|t*.*k|5|number" gives hashName "t" and header
                                // "k". A row "t" holding 5 and number is created if "t" is not
                                // cached yet. Then a child row k, 5, number is added under it.
                                int indexOfHash = tag.LastIndexOf("*.*");
                                string hashName = tag.Substring(0, indexOfHash);
                                // Only the first line with a given prefix creates the parent row,
                                // so that row shows that line's value and type.
                                if (!cache.ContainsKey(hashName))
                                {
                                    var hashNode = dgv.Nodes.Add(hashName, type, data);
                                    cache.Add(hashName, hashNode);
                                }
                                if (cache.ContainsKey(hashName))
                                {
                                    TreeGridNode node = null;
                                    TreeGridNode parent = (TreeGridNode)cache[hashName];
                                    string header = tag.Substring(indexOfHash + 3);
                                    node = AddValueNode(dgv, parent, headerAndValues[i].Replace(tag, header));
                                    node.Tag = tag;
                                    // The child is cached under its full tag. A deeper tag such as
                                    // "t*.*k*.*j" then finds "t*.*k" as its parent and nests one
                                    // level further.
                                    cache[tag] = node;
                                }
                            }
                            else
                            {
                                TreeGridNode node = null;
                                string headerAndValue = headerAndValues[i];
                                node = AddValueNode(dgv, null, headerAndValue);
                                node.Tag = headerAndValue;
                                // A plain line is keyed by its name field. A repeated name
                                // overwrites the cache entry, but both rows stay in the grid.
                                cache[headerAndValue.Split('|')[1]] = node;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Missing fields leave their cells null, so "0|x" gives a row x with an empty value and
        /// type.
        /// </summary>
        private TreeGridNode AddValueNode(TreeGridView dgv, TreeGridNode parent, string valueName)
        {
            TreeGridNode node = null;
            string type = null;
            string value = null;
            string dataType = null;
            string[] split = valueName.Split('|');
            if (split.Length > 1)
            {
                type = split[1];
            }
            if (split.Length > 2)
            {
                value = split[2];
            }
            if (split.Length > 3)
            {
                dataType = split[3];
            }
            if (parent == null)
            {
                node = dgv.Nodes.Add(type, value, dataType);
            }
            else
            {
                node = parent.Nodes.Add(type, value, dataType);
            }
            return node;
        }
        #endregion
        #endregion
        #endregion
        #region Data Items
        /// <summary>
        /// The keys are variable names or full *.* tags. LoadGrid gets each dictionary by ref and
        /// rebuilds it on every load.
        /// </summary>
        private IDictionary<string, TreeGridNode> m_GlobalsNodes = new Dictionary<string, TreeGridNode>();
        private IDictionary<string, TreeGridNode> m_LocalsNodes = new Dictionary<string, TreeGridNode>();
        #endregion

    }
}
