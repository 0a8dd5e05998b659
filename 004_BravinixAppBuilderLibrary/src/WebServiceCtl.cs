/*
 * Lets a user browse a web-service proxy type loaded by reflection and build a list of chosen
 * methods from it. init fills treeWsdl with the public methods of the type named sdName, and
 * selecting a method fills treeParameters with one node per parameter plus the return value, each
 * keeping its reflection info in Tag. The Add button runs canAddMethod and then copies the method
 * and parameter texts into treeSelectedFields under its Root node; Remove deletes a selected
 * non-root node. hash records which methods have been selected, and PK/SYNC child markers set
 * through grpFieldDetails are read back when a field node is selected.
 */
using System.Windows.Forms;
using System.Reflection;
using System;
using System.Collections;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public partial class WebServiceCtl : UserControl
    {
        /// <summary>
        /// Wrapper stored in a method node's Tag so treeWsdl_AfterSelect_1 can get the MethodInfo
        /// back from the selected node.
        /// </summary>
        public class methodtypeinfo
        {
            public MethodInfo methodinfo;
        }

        /// <summary>
        /// Wrapper stored in a parameter node's Tag; it holds either a method parameter or the
        /// method's ReturnParameter.
        /// </summary>
        public class paramtypeinfo
        {
            public ParameterInfo paraminfo;
        }

        /// <summary>
        /// Text of the method node last selected in treeWsdl, set in treeWsdl_AfterSelect_1.
        /// </summary>
        private string MethodName = "";
        /// <summary>
        /// Keys are trimmed method names and values are that method's ParameterInfo array. An entry
        /// is added the first time a method is selected and is never removed, so the Add button is
        /// enabled only on that first selection.
        /// </summary>
        private Hashtable hash = new Hashtable(20);

        /// <summary>
        /// Needed for shortcuts
        /// </summary>
		public WebServiceCtl()
		{
            InitializeComponent();
        }

        /// <summary>
        /// Init and load with service info
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="sdName"></param>
        public void init(Assembly assembly, string sdName)
        {
            // Kept for the handlers: treeParameters_AfterSelect_1 resolves parameter types against
            // this assembly.
            this.assembly = assembly;
            this.sdName = sdName;

            // treeSelectedFields always starts with a single "Root" node; added methods go under
            // it, and btnRemove_Click will not remove it because it has no parent.
            treeSelectedFields.Nodes.Clear();
            treeSelectedFields.Nodes.Add("Root");

            //add wsdl reference name to tree root node
            treeWsdl.Nodes.Add(sdName);
            // Assembly.GetType takes the type's full name, so sdName must include any namespace;
            // the root of treeWsdl is labelled with the same string.
            service = assembly.GetType(sdName);

            MethodInfo[] mInfo = service.GetMethods();
            foreach (MethodInfo info in mInfo)
            {
                // Listing stops at the first method named Discover, so methods that GetMethods
                // returns after it are not shown.
                if(info.Name == "Discover")
                    break;
                methodtypeinfo mtypeinfo = new methodtypeinfo();
                mtypeinfo.methodinfo = info;
                // Each method node keeps its MethodInfo in Tag and its name as Text; that name
                // later becomes the hash key.
                TreeNode methodNode = new TreeNode();
                methodNode.Tag = mtypeinfo;
                methodNode.Text = info.Name;

                treeWsdl.Nodes[0].Nodes.Add(methodNode);
            }


            System.Reflection.MemberInfo[] memInfo = service.GetMembers();


            treeWsdl.Nodes[0].Expand();

            System.Type[] typeInfo = assembly.GetTypes();
            // The type UNSPSCFamilyList may be absent from assembly, in which case packet_type
            // is null and its methods are not read.
            System.Type packet_type = assembly.GetType("UNSPSCFamilyList");
            if (packet_type != null)
            {
                System.Reflection.MethodInfo[] methods = packet_type.GetMethods();
            }

        }

        /// <summary>
        /// User has selected a parameter node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeParameters_AfterSelect_1(object sender, TreeViewEventArgs e)
        {


            // Only parameter nodes have a parent; selecting the root node, labelled with the
            // method name, turns the field details off.
            if (e.Node.Parent != null)
            {
                grpFieldDetails.Enabled = true;

                // Tag was set in treeWsdl_AfterSelect_1, including for the Return_Param node.
                paramtypeinfo pinfo = (paramtypeinfo)e.Node.Tag;

                object selectedType = cboTypes.SelectedItem;

                System.Type[] typeInfo = assembly.GetTypes();

                string tname = pinfo.paraminfo.ParameterType.Name;
                // By-reference parameters report a type name ending in "&", so "Int32&" becomes
                // "Int32" before the lookup.
                if (tname.EndsWith("&"))
                    tname = tname.Substring(0, tname.Length - 1);

                // Assembly.GetType with a bare name matches only a type declared without a
                // namespace; a miss returns null and the block is skipped.
                Type packet_type = assembly.GetType(tname);
                if (packet_type != null)
                {
                    System.Reflection.MethodInfo[] methods = packet_type.GetMethods();
                    System.Reflection.MemberInfo[] members = packet_type.GetMembers();
                }

                Type type_of_members = pinfo.paraminfo.ParameterType;

                System.Reflection.PropertyInfo[] prop = type_of_members.GetProperties();
                System.Reflection.FieldInfo[] fields = type_of_members.GetFields();
                System.Reflection.MethodInfo[] methods2 = type_of_members.GetMethods();
            }
            else
                grpFieldDetails.Enabled = false;

        }

       /// <summary>
       /// Load selected treenode with  method
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void treeWsdl_AfterSelect_1(object sender, TreeViewEventArgs e)
        {
            // The parameter view and type choice are reset on every selection, including selection
            // of the root node, so Add stays disabled until a new method node is chosen.
            treeParameters.Nodes.Clear();
            btnAddtoList.Enabled = false;
            //clear fields
            cboTypes.SelectedText = "";
            cboTypes.Enabled = false;
            if (e.Node.Parent != null)
            {//method selected
                // The root of treeParameters takes the method name and the parameter nodes hang
                // below it; canAddMethod and btnAddtoList_Click read them through Nodes[0].
                treeParameters.Nodes.Add(e.Node.Text);
                methodtypeinfo mtypeinfo = (methodtypeinfo)e.Node.Tag;

                MethodName = e.Node.Text;

                ParameterInfo[] mInfo = mtypeinfo.methodinfo.GetParameters();
                ParameterInfo returnInfo = mtypeinfo.methodinfo.ReturnParameter;

                // paramTypes is rebuilt for each selected method, one entry per parameter in
                // declaration order.
                paramTypes = new Type[mInfo.Length];
                for (int i = 0; i < paramTypes.Length; i++)
                {
                    paramTypes[i] = mInfo[i].ParameterType;

                    paramTypes[i].GetMembers();
                    paramTypes[i].GetProperties();
                }

                //load parameter type
                foreach (ParameterInfo info in mInfo)
                {

                    paramtypeinfo pinfo = new paramtypeinfo();
                    pinfo.paraminfo = info;

                    TreeNode paramNode = new TreeNode();
                    // Node text is the parameter name then the short type name, e.g. "quantity
                    // Int32"; canAddMethod searches this text.
                    paramNode.Text = info.Name + " " + info.ParameterType.Name;
                    paramNode.Tag = pinfo;

                    treeParameters.Nodes[0].Nodes.Add(paramNode);
                }

                //add return node type
                paramtypeinfo pinfo2 = new paramtypeinfo();
                pinfo2.paraminfo = returnInfo;
                TreeNode paramNode2 = new TreeNode();
                // The return node uses the full type name with every "System." removed, so
                // System.String gives "Return_Param String".
                paramNode2.Text = "Return_Param " + returnInfo.ParameterType.ToString().Replace("System.", "");
                paramNode2.Tag = pinfo2;
                treeParameters.Nodes[0].Nodes.Add(paramNode2);

                //add method to hashtable
                if (!hash.Contains(e.Node.Text.Trim()))
                {
                    btnAddtoList.Enabled = true;
                    hash.Add(e.Node.Text.Trim(), mInfo);
                }
                treeParameters.ExpandAll();
            }
        }

        /// <summary>
        /// Validation rules for ok to add method to tree
        /// </summary>
        /// <returns></returns>
        private bool canAddMethod()
        {
            bool retVal = true;
            try
            {
                if (treeWsdl.SelectedNode == null)
                {
                    MessageBox.Show("Select a node from methods list");
                    return false;
                }

                // treeParameters gets its root only after a method node has been selected, so an
                // empty tree means no method has been loaded.
                if (treeParameters.Nodes.Count == 0)
                {
                    MessageBox.Show("Method has no paramters, can not add");
                    return false;
                }
                //paramet texboxes values analisis
                for (int i = 0; i < treeParameters.Nodes[0].Nodes.Count && retVal != false; i++)
                {
                    // Each parameter node's text must contain one of these type words as a
                    // case-sensitive substring anywhere, the parameter name included. For example
                    // "startdate Int32" passes through "date", while "quantity Int32" fails and
                    // ends the check at that node.
                    if (treeParameters.Nodes[0].Nodes[i].Text.IndexOf("text") < 0 &&
                        treeParameters.Nodes[0].Nodes[i].Text.IndexOf("integer") < 0 &&
                        treeParameters.Nodes[0].Nodes[i].Text.IndexOf("date") < 0 &&
                        treeParameters.Nodes[0].Nodes[i].Text.IndexOf("boolean") < 0 &&
                        treeParameters.Nodes[0].Nodes[i].Text.IndexOf("datetime") < 0 &&
                        treeParameters.Nodes[0].Nodes[i].Text.IndexOf("gpslocation") < 0 &&
                        treeParameters.Nodes[0].Nodes[i].Text.IndexOf("bitmap") < 0 &&
                        treeParameters.Nodes[0].Nodes[i].Text.IndexOf("blob") < 0 &&
                        treeParameters.Nodes[0].Nodes[i].Text.IndexOf("real") < 0 &&
                        treeParameters.Nodes[0].Nodes[i].Text.IndexOf("time") < 0)
                    {
                        string warningText = "node with text '" + treeParameters.Nodes[0].Nodes[i].Text + "', its type is not changed.";
                        MessageBox.Show(warningText, "Important Question", MessageBoxButtons.OK);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised during the checks is shown to the user and turns into a
                // false result.
                retVal = false;
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return retVal;
        }

        /// <summary>
        /// If all good, add method to tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddtoList_Click(object sender, EventArgs e)
        {
            try
            {
                //validate before add
                if (canAddMethod())
                {
                    // The parameter nodes of the method currently loaded in treeParameters, copied
                    // below as text only.
                    TreeNodeCollection childCollection = treeParameters.Nodes[0].Nodes;

                    //clone
                    treeSelectedFields.Nodes[0].Nodes.Add(treeParameters.Nodes[0].Clone().ToString().Replace("TreeNode:", ""));
                    // The new method node is the last child of Root; its index is used to hang the
                    // parameter texts under it.
                    int addedInx = treeSelectedFields.Nodes[0].Nodes.Count - 1;

                    //add parameters nodes to new node
                    for (int i = 0; i < childCollection.Count; i++)
                    {
                        // Only node texts are copied, not Tags or deeper children.
                        treeSelectedFields.Nodes[0].Nodes[addedInx].Nodes.Add(childCollection[i].Clone().ToString().Replace("TreeNode:", ""));
                    }

                    treeSelectedFields.ExpandAll();
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// Remove top level item from selected standard selected tree
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode selectedNode = treeSelectedFields.SelectedNode;
                // Root has no parent and returns here; any deeper node is removed only after the
                // user confirms.
                if (selectedNode.Parent == null)
                    return;

                if (selectedNode.Parent.Text == "Root" || selectedNode.Parent != null)
                {
                    string warningText = "Confirm node delete?";
                    DialogResult result = MessageBox.Show(warningText, "Important Question", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                        treeSelectedFields.SelectedNode.Remove();
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void cboTables_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selected a field from standard selected tree, fill textboxes with nodes information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeSelectedFields_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Remove is enabled only for nodes below Root; the type combo is always disabled here.
            btnRemove.Enabled = false;
            cboTypes.Enabled = false;
            if (e.Node.Parent != null)
            {
                btnRemove.Enabled = true;
            }
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {

        }

        private void groupBox1_Validated(object sender, EventArgs e)
        {

            // Rebuilds the marker children of selecteNode, which treecboFields_AfterSelect sets.
            // PK is always added before SYNC, the order treecboFields_AfterSelect reads back.
            selecteNode.Nodes.Clear();
            if (chkPk.Checked)
                selecteNode.Nodes.Add("PK");

            if (chkSynch.Checked)
                selecteNode.Nodes.Add("SYNC");

            selecteNode.Expand();

            btnFillObject.Enabled = true;            
        }

        private void treecboFields_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only field nodes directly below a top-level node are handled; they become
            // selecteNode for groupBox1_Validated.
            if (e.Node.Parent != null && e.Node.Level == 1)
            {
                selecteNode = e.Node;
                
                bool addPkSync = false;
                string nodePkSync = "";
                int nodePkSyncIndex = -1;
                chkPk.Checked = false;
                chkSynch.Checked = false;
                // Finds the first sibling field that already has marker children, so only one
                // field per parent is treated as carrying PK/SYNC.
                for (int i = 0; i < e.Node.Parent.Nodes.Count && !addPkSync; i++)
                {
                    if (e.Node.Parent.Nodes[i].Nodes.Count > 0)
                    {
                        addPkSync = true;
                        nodePkSync = e.Node.Parent.Nodes[i].Text;
                        nodePkSyncIndex = i;
                    }
                }

                // The group box is shown with its checkboxes restored only when that marked
                // sibling is this node, compared by trimmed text.
                if (addPkSync && nodePkSync.Trim() == e.Node.Text.Trim())
                {
                    grpFieldDetails.Visible = true;                    

                    if (nodePkSyncIndex > -1)
                    {
                        //if two childs, first pk, seconds sync
                        if (e.Node.Parent.Nodes[nodePkSyncIndex].Nodes.Count == 2)
                        {
                            // With two markers, the first must be PK and the second SYNC, the
                            // order groupBox1_Validated writes them in.
                            if (e.Node.Parent.Nodes[nodePkSyncIndex].Nodes[0].Text.ToLower() == "PK".ToLower())
                                chkPk.Checked = true;
                            else
                                chkPk.Checked = false;

                            if (e.Node.Parent.Nodes[nodePkSyncIndex].Nodes[1].Text.ToLower() == "SYNC".ToLower())
                                chkSynch.Checked = true;
                            else
                                chkSynch.Checked = false;
                        }
                        else if (e.Node.Parent.Nodes[nodePkSyncIndex].Nodes.Count == 1)
                        {
                            // With one marker, the same child is tested against both words, so
                            // exactly one box ends checked when it reads PK or SYNC.
                            if (e.Node.Parent.Nodes[nodePkSyncIndex].Nodes[0].Text.ToLower() == "PK".ToLower())
                                chkPk.Checked = true;
                            else
                                chkPk.Checked = false;

                            if (e.Node.Parent.Nodes[nodePkSyncIndex].Nodes[0].Text.ToLower() == "SYNC".ToLower())
                                chkSynch.Checked = true;
                            else
                                chkSynch.Checked = false;
                        }
                    }
                }
                else
                {
                    // An unmarked node gets the group box only when no sibling is marked yet; when
                    // another sibling holds the markers the box is hidden.
                    if(nodePkSyncIndex == -1)
                        grpFieldDetails.Visible = true;
                    else
                        grpFieldDetails.Visible = false;

                }
            }
        }

        private void btnFillObject_Click(object sender, EventArgs e)
        {            

        }

        /// <summary>
        /// Maps the lowercase combo words to mapFieldDefType. Anything unmatched, including
        /// "gpslocation" from the combo list, falls back to Text.
        /// </summary>
        private mapFieldDefType getMapFieldType(string val)
        {
            if ("barcode" == val)
                return mapFieldDefType.Barcode;
            if ("bitmap" == val)
                return mapFieldDefType.Bitmap;
            if ("blob" == val)
                return mapFieldDefType.Blob;
            if ("boolean" == val)
                return mapFieldDefType.Boolean;
            if ("date" == val)
                return mapFieldDefType.Date;
            if ("datetime" == val)
                return mapFieldDefType.Datetime;
            if ("integer" == val)
                return mapFieldDefType.Integer;
            if ("real" == val)
                return mapFieldDefType.Real;
            if ("text" == val)
                return mapFieldDefType.Text;
            if ("time" == val)
                return mapFieldDefType.Time;

            return mapFieldDefType.Text;
        }

        private void cboTypes_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

    }
}
