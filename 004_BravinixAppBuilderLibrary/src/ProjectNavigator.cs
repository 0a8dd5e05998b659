/*
 * A WinForms user control that shows a mapProject as a tree on the left and hosts a single editor
 * panel in the right half of the main splitter. Clicking or selecting a node calls updateNode,
 * which picks the panel type from the node's class and loads its map object. It then calls
 * handleMouseDown, which shows one floating Add or Delete button level with that node. The
 * buttons, context menus, Delete key and drag-drop change both the model arrays and the tree
 * nodes, and several of these paths set project.dirty. The dragNode field holds the current node
 * for all these handlers, and btnNode remembers which node the visible button is aligned with, so
 * scroll, expand and collapse can move the button back beside it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Infragistics.Win.UltraWinTree;
using Bravinix.Utils;
using System.Collections.Generic;
namespace Bravinix.AppBuilder.Library
{
    public partial class ProjectNavigator : UserControl
    {
        const int KEYSTATE_CONTROL = 0x0008;
        private IContainer components;
        private Panel frm_MainSMSAppBuilder_Fill_Panel;
        private SplitContainer spliMainScreen;
        private Infragistics.Win.UltraWinTabControl.UltraTabStripControl utsc_NavigatorTab;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage utsc_NavigatorPage;
        private SplitContainer splitNavigator;
        private Infragistics.Win.UltraWinTree.UltraTree ut_NavigatorTree;
        private Button btnDeleteItem;
        private Button btnAddNew;
        private ToolTip toolTip1;
        private ContextMenuStrip tablesMenu;
        private ToolStripMenuItem toolStripDeleteTable;
        private ToolStripMenuItem toolStripAddDetail;
        private ContextMenuStrip GridMenusMenu;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ContextMenuStrip FormMenu;
        private ToolStripMenuItem toolStripMenuDeleteForm;
        private ToolStripMenuItem toolStripMenuCopyform;
        /// <summary>
        /// The project being shown. It is set by the Project property and by
        /// NewLoadProjectIntoForm, and cleared by clear(); the add, delete and form-building
        /// methods read it without a null check.
        /// </summary>
        private mapProject project;

        /// <summary>
        /// Holds the wizard most recently created by AddNewAppNode; each call replaces it, and it
        /// stays referenced after its dialog closes.
        /// </summary>
        public NewProjectWizard skipWizard;

        /// <summary>
        /// Last mouse-down position in the tree's client coordinates. addNewForm and
        /// deleteThisGridToolStripMenuItem_Click resolve their target with GetNodeFromPoint at this
        /// point, so they act on the node under the last press, which may differ from the selected
        /// node.
        /// </summary>
        private int _x;
        private int _y;
        /// <summary>
        /// The current node that the buttons, menus and keys act on, and the source of a drag.
        /// Click, AfterSelect, AfterExpand and AfterCollapse set it to the tree's ActiveNode.
        /// </summary>
        private UltraTreeNode dragNode;
        /// <summary>
        /// The node passed to the previous handleMouseDown call; when a different node arrives,
        /// setPosition is turned back on so the button is placed again.
        /// </summary>
        private UltraTreeNode newNode;
        /// <summary>
        /// Latest pointer position over the tree, stored by the MouseMove handler.
        /// </summary>
        private int lastMouseX;
        private int lastMouseY;

        /// <summary>
        /// Disposes the components container first; the tooltip and the three context menus were
        /// created with it, so they are released along with it before the base control is disposed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout: a fill panel holds the main splitter. Its Panel1 contains a one-tab
        /// strip whose shared page holds splitNavigator, and splitNavigator's Panel2 holds the tree
        /// plus the two floating buttons. The main splitter's Panel2 is left empty here; the
        /// get*Panel methods put the editor panel there at run time. Both buttons start hidden, and
        /// each context menu item is wired to a handler further down.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectNavigator));
            Infragistics.Win.UltraWinTree.Override ultraTreeOverride1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.frm_MainSMSAppBuilder_Fill_Panel = new global::System.Windows.Forms.Panel();
            this.spliMainScreen = new global::System.Windows.Forms.SplitContainer();
            this.utsc_NavigatorTab = new Infragistics.Win.UltraWinTabControl.UltraTabStripControl();
            this.utsc_NavigatorPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.splitNavigator = new System.Windows.Forms.SplitContainer();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.btnDeleteItem = new System.Windows.Forms.Button();
            this.ut_NavigatorTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tablesMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripDeleteTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripAddDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.GridMenusMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.FormMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuDeleteForm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuCopyform = new System.Windows.Forms.ToolStripMenuItem();
            this.frm_MainSMSAppBuilder_Fill_Panel.SuspendLayout();
            this.spliMainScreen.Panel1.SuspendLayout();
            this.spliMainScreen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utsc_NavigatorTab)).BeginInit();
            this.utsc_NavigatorTab.SuspendLayout();
            this.utsc_NavigatorPage.SuspendLayout();
            this.splitNavigator.Panel2.SuspendLayout();
            this.splitNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ut_NavigatorTree)).BeginInit();
            this.tablesMenu.SuspendLayout();
            this.GridMenusMenu.SuspendLayout();
            this.FormMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // frm_MainSMSAppBuilder_Fill_Panel
            // 
            this.frm_MainSMSAppBuilder_Fill_Panel.AutoSize = true;
            this.frm_MainSMSAppBuilder_Fill_Panel.BackColor = System.Drawing.Color.Lavender;
            this.frm_MainSMSAppBuilder_Fill_Panel.Controls.Add(this.spliMainScreen);
            this.frm_MainSMSAppBuilder_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frm_MainSMSAppBuilder_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frm_MainSMSAppBuilder_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.frm_MainSMSAppBuilder_Fill_Panel.Name = "frm_MainSMSAppBuilder_Fill_Panel";
            this.frm_MainSMSAppBuilder_Fill_Panel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.frm_MainSMSAppBuilder_Fill_Panel.Size = new System.Drawing.Size(676, 490);
            this.frm_MainSMSAppBuilder_Fill_Panel.TabIndex = 5;
            // 
            // spliMainScreen
            // 
            this.spliMainScreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spliMainScreen.Location = new System.Drawing.Point(0, 3);
            this.spliMainScreen.Name = "spliMainScreen";
            this.spliMainScreen.Panel1.Controls.Add(this.utsc_NavigatorTab);
            this.spliMainScreen.Size = new System.Drawing.Size(676, 487);
            this.spliMainScreen.SplitterDistance = 147;
            this.spliMainScreen.TabIndex = 11;
            // 
            // utsc_NavigatorTab
            // 
            this.utsc_NavigatorTab.Controls.Add(this.utsc_NavigatorPage);
            this.utsc_NavigatorTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.utsc_NavigatorTab.Location = new System.Drawing.Point(0, 0);
            this.utsc_NavigatorTab.MaxVisibleTabRows = 2;
            this.utsc_NavigatorTab.Name = "utsc_NavigatorTab";
            this.utsc_NavigatorTab.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.splitNavigator});
            this.utsc_NavigatorTab.SharedControlsPage = this.utsc_NavigatorPage;
            this.utsc_NavigatorTab.Size = new System.Drawing.Size(147, 487);
            this.utsc_NavigatorTab.TabIndex = 4;
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            ultraTab1.Appearance = appearance4;
            ultraTab1.Text = "Navigator";
            ultraTab1.ToolTipText = "Navigator Tab";
            this.utsc_NavigatorTab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            this.utsc_NavigatorTab.TabsPerRow = 2;
            this.utsc_NavigatorTab.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // utsc_NavigatorPage
            // 
            this.utsc_NavigatorPage.Controls.Add(this.splitNavigator);
            this.utsc_NavigatorPage.Location = new System.Drawing.Point(1, 22);
            this.utsc_NavigatorPage.Name = "utsc_NavigatorPage";
            this.utsc_NavigatorPage.Size = new System.Drawing.Size(145, 464);
            // 
            // splitNavigator
            // 
            this.splitNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitNavigator.Location = new System.Drawing.Point(0, 0);
            this.splitNavigator.Name = "splitNavigator";
            this.splitNavigator.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitNavigator.Panel2
            // 
            this.splitNavigator.Panel2.Controls.Add(this.btnAddNew);
            this.splitNavigator.Panel2.Controls.Add(this.btnDeleteItem);
            this.splitNavigator.Panel2.Controls.Add(this.ut_NavigatorTree);
            this.splitNavigator.Panel2.Padding = new System.Windows.Forms.Padding(3);
            this.splitNavigator.Size = new System.Drawing.Size(145, 464);
            this.splitNavigator.SplitterDistance = 29;
            this.splitNavigator.TabIndex = 2;
            // 
            // btnAddNew
            // 
            this.btnAddNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddNew.Location = new System.Drawing.Point(88, 32);
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Size = new System.Drawing.Size(51, 23);
            this.btnAddNew.TabIndex = 1;
            this.btnAddNew.Text = "Menu";
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Visible = false;
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            // 
            // btnDeleteItem
            // 
            this.btnDeleteItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteItem.Location = new System.Drawing.Point(88, 3);
            this.btnDeleteItem.Name = "btnDeleteItem";
            this.btnDeleteItem.Size = new System.Drawing.Size(51, 23);
            this.btnDeleteItem.TabIndex = 0;
            this.btnDeleteItem.Text = "Delete";
            this.btnDeleteItem.UseVisualStyleBackColor = true;
            this.btnDeleteItem.Visible = false;
            this.btnDeleteItem.Click += new System.EventHandler(this.btnDeleteItem_Click);
            // 
            // ut_NavigatorTree
            // 
            this.ut_NavigatorTree.AllowDrop = true;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ut_NavigatorTree.Appearance = appearance1;
            this.ut_NavigatorTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraTreeColumnSet1.AllowCellEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.Full;
            ultraTreeColumnSet1.AllowCellSizing = Infragistics.Win.UltraWinTree.LayoutSizing.None;
            ultraTreeColumnSet1.AllowCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            ultraTreeColumnSet1.AllowColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            ultraTreeColumnSet1.AllowLabelSizing = Infragistics.Win.UltraWinTree.LayoutSizing.None;
            ultraTreeColumnSet1.AllowLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            ultraTreeColumnSet1.AllowSorting = Infragistics.Win.DefaultableBoolean.False;
            appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            ultraTreeColumnSet1.CellAppearance = appearance2;
            ultraTreeColumnSet1.CellWrapText = Infragistics.Win.DefaultableBoolean.False;
            this.ut_NavigatorTree.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
            this.ut_NavigatorTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ut_NavigatorTree.HideSelection = false;
            this.ut_NavigatorTree.ImagePadding = 1;
            this.ut_NavigatorTree.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ut_NavigatorTree.Location = new System.Drawing.Point(3, 3);
            this.ut_NavigatorTree.Name = "ut_NavigatorTree";
            this.ut_NavigatorTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
            this.ut_NavigatorTree.NodeConnectorStyle = Infragistics.Win.UltraWinTree.NodeConnectorStyle.Dotted;
            ultraTreeOverride1.HotTracking = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            appearance3.ForeColor = System.Drawing.Color.Black;
            ultraTreeOverride1.HotTrackingNodeAppearance = appearance3;
            ultraTreeOverride1.ShowEditorButtons = Infragistics.Win.UltraWinTree.ShowEditorButtons.Never;
            ultraTreeOverride1.TipStyleNode = Infragistics.Win.UltraWinTree.TipStyleNode.Show;
            this.ut_NavigatorTree.Override = ultraTreeOverride1;
            this.ut_NavigatorTree.Size = new System.Drawing.Size(139, 425);
            this.ut_NavigatorTree.TabIndex = 0;
            this.ut_NavigatorTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.ut_NavigatorTree_AfterSelect);
            this.ut_NavigatorTree.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ut_NavigatorTree_MouseMove_1);
            this.ut_NavigatorTree.SelectionDragStart += new System.EventHandler(this.ut_NavigatorTree_SelectionDragStart);
            this.ut_NavigatorTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ut_NavigatorTree_MouseDown);
            this.ut_NavigatorTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ut_NavigatorTree_KeyDown);
            this.ut_NavigatorTree.DragOver += new System.Windows.Forms.DragEventHandler(this.ut_NavigatorTree_DragOver);
            this.ut_NavigatorTree.AfterCollapse += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.ut_NavigatorTree_AfterCollapse);
            this.ut_NavigatorTree.AfterExpand += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.ut_NavigatorTree_AfterExpand);
            this.ut_NavigatorTree.Click += new System.EventHandler(this.ut_NavigatorTree_Click);
            this.ut_NavigatorTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.ut_NavigatorTree_DragDrop);
            // 
            // tablesMenu
            // 
            this.tablesMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDeleteTable,
            this.toolStripAddDetail});
            this.tablesMenu.Name = "contextMenuStrip1";
            this.tablesMenu.Size = new System.Drawing.Size(164, 48);
            // 
            // toolStripDeleteTable
            // 
            this.toolStripDeleteTable.Name = "toolStripDeleteTable";
            this.toolStripDeleteTable.Size = new System.Drawing.Size(163, 22);
            this.toolStripDeleteTable.Text = "Delete";
            this.toolStripDeleteTable.Click += new System.EventHandler(this.toolStripDeleteTable_Click);
            // 
            // toolStripAddDetail
            // 
            this.toolStripAddDetail.Name = "toolStripAddDetail";
            this.toolStripAddDetail.Size = new System.Drawing.Size(163, 22);
            this.toolStripAddDetail.Text = "Add Detail Table";
            this.toolStripAddDetail.Click += new System.EventHandler(this.toolStripAddDetail_Click);
            // 
            // GridMenusMenu
            // 
            this.GridMenusMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8});
            this.GridMenusMenu.Name = "contextMenuStrip1";
            this.GridMenusMenu.Size = new System.Drawing.Size(208, 92);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(207, 22);
            this.toolStripMenuItem5.Text = "Run Synch Menu Item";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.synchToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(207, 22);
            this.toolStripMenuItem6.Text = "Separator";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(207, 22);
            this.toolStripMenuItem7.Text = "Delete Record Menu Item";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.deleteItemToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(207, 22);
            this.toolStripMenuItem8.Text = "Run Script Menu Item";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.runScriptMenuItemToolStripMenuItem_Click);
            // 
            // FormMenu
            // 
            this.FormMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuDeleteForm,
            this.toolStripMenuCopyform});
            this.FormMenu.Name = "contextMenuStrip1";
            this.FormMenu.Size = new System.Drawing.Size(148, 48);
            // 
            // toolStripMenuDeleteForm
            // 
            this.toolStripMenuDeleteForm.Name = "toolStripMenuDeleteForm";
            this.toolStripMenuDeleteForm.Size = new System.Drawing.Size(147, 22);
            this.toolStripMenuDeleteForm.Text = "Delete";
            this.toolStripMenuDeleteForm.Click += new System.EventHandler(this.toolStripMenuDeleteForm_Click);
            // 
            // toolStripMenuCopyform
            // 
            this.toolStripMenuCopyform.Name = "toolStripMenuCopyform";
            this.toolStripMenuCopyform.Size = new System.Drawing.Size(147, 22);
            this.toolStripMenuCopyform.Text = "Make a Copy";
            this.toolStripMenuCopyform.Click += new System.EventHandler(this.toolStripMenuCopyform_Click);
            // 
            // ProjectNavigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.frm_MainSMSAppBuilder_Fill_Panel);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ProjectNavigator";
            this.Size = new System.Drawing.Size(676, 490);
            this.frm_MainSMSAppBuilder_Fill_Panel.ResumeLayout(false);
            this.spliMainScreen.Panel1.ResumeLayout(false);
            this.spliMainScreen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utsc_NavigatorTab)).EndInit();
            this.utsc_NavigatorTab.ResumeLayout(false);
            this.utsc_NavigatorPage.ResumeLayout(false);
            this.splitNavigator.Panel2.ResumeLayout(false);
            this.splitNavigator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ut_NavigatorTree)).EndInit();
            this.tablesMenu.ResumeLayout(false);
            this.GridMenusMenu.ResumeLayout(false);
            this.FormMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Set by the MouseDown handler together with _x and _y.
        /// </summary>
        private Point lastMouseDownPoint = Point.Empty;
        /// <summary>
        /// Gate for placing the floating button. It becomes true when handleMouseDown receives a
        /// node other than newNode, and false once the Add button has been placed or
        /// btnAddNew_Click finishes. Several node types in handleMouseDown only show a button while
        /// it is true.
        /// </summary>
        private bool setPosition = true;

        /// <summary>
        /// A plain accessor. Setting it neither rebuilds the tree nor changes the right panel; call
        /// Load_Navigation_Tree or NewLoadProjectIntoForm for that.
        /// </summary>
        public mapProject Project
        {
            get { return project; }
            set { project = value; }
        }
        /// <summary>
        /// The Scroll handler is attached here in code, unlike the tree's other events, which are
        /// attached in InitializeComponent.
        /// </summary>
        public ProjectNavigator()
        {
            InitializeComponent();
            ut_NavigatorTree.Scroll += new TreeScrollEventHandler(ut_NavigatorTree_Scroll);

        }
        /// <summary>
        /// Keeps the visible floating button level with btnNode while the tree scrolls. Only one
        /// button is moved: the Add button if it is visible, otherwise the Delete button. Both use
        /// the Delete button's width for right alignment; both are 51 pixels wide, so the same x
        /// works for either.
        /// </summary>
        private void ut_NavigatorTree_Scroll(object sender, TreeScrollEventArgs e)
        {
            if (btnAddNew.Visible)
            {
                int pos = getNodePosition(btnNode);
                btnAddNew.Location = new Point(ut_NavigatorTree.Right - btnDeleteItem.Width, pos);
            }
            else if (btnDeleteItem.Visible)
            {
                int pos = getNodePosition(btnNode);
                btnDeleteItem.Location = new Point(ut_NavigatorTree.Right - btnDeleteItem.Width, pos);
            }
        }

        /// <summary>
        /// Leaves the control blank: no project, no tree nodes and no editor panel. A later
        /// NewLoadProjectIntoForm fills it again.
        /// </summary>
        public void clear()
        {

            project = null;
            ut_NavigatorTree.Nodes.Clear();
            RemoveEditPanel();

        }
        /// <summary>
        /// Replaces the shown project; passing null just clears the tree and the right panel. For a
        /// real project it builds the root from MapProjectTreeNode, expands it, and makes it both
        /// active and selected. The selection must be set before updateNode(true), because
        /// updateNode reads SelectedNodes[0] to open the project's property editor.
        /// </summary>
        public void NewLoadProjectIntoForm(mapProject project)
        {
            if (project != null)
                ErrorHandler.Info("Usage: Opening project: " + project.name);

            this.project = project;

            ut_NavigatorTree.Nodes.Clear();
            RemoveEditPanel();
            if (project != null)
            {
                MapProjectTreeNode prj = new MapProjectTreeNode(project);
                UltraTreeNode edn = prj.GetTreeNode();
                ut_NavigatorTree.Nodes.Add(edn);
                edn.Expanded = true;
                ut_NavigatorTree.ActiveNode = edn;
                edn.Selected = true;
              
                updateNode(true);
            } 
        }

        /// <summary>
        /// Only records the press position; choosing the node and the button is left to the Click
        /// and AfterSelect handlers.
        /// </summary>
        internal void ut_NavigatorTree_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {

                lastMouseDownPoint = new Point(e.X, e.Y);
                _x = e.X;
                _y = e.Y;

            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }


        /// <summary>
        /// Shorthand for a normal selection that is not caused by a collapse, so matching node
        /// types get expanded.
        /// </summary>
        public void handleMouseDown(UltraTreeNode _dragNode)
        {
            handleMouseDown(_dragNode, true, false);
        }

        /// <summary>
        /// The node the currently visible floating button was last aligned with; the scroll, expand
        /// and collapse handlers reposition the button against this node.
        /// </summary>
        Infragistics.Win.UltraWinTree.UltraTreeNode btnNode;
        /// <summary>
        /// Chooses which floating button to show for a node, and its caption. Table nodes get
        /// "Menu", which opens tablesMenu. Form option nodes get the Delete button captioned
        /// "Menu", which opens FormMenu. Table lists get "Add", the project gets "New", an
        /// application gets "Delete", a forms list gets "Add Form", a menu item gets "Delete" and a
        /// menu-item list gets "Add Menu". Container nodes are expanded unless fromCollapse is
        /// true, so a user's collapse is not undone at once.
        /// </summary>
        public void handleMouseDown(UltraTreeNode __dragNode, bool selectNode, bool fromCollapse)
        {

            // A null node casts to null without error, so this cast before the null check is
            // harmless for the empty case.
            IMapTreeNodeInterface mapTreeNode = (IMapTreeNodeInterface)__dragNode;
            if (__dragNode == null)
            {
                btnAddNew.Visible = false;
                btnDeleteItem.Visible = false;
                return;
            }

            // A different node from the last call means the button must be placed again.
            if (newNode != __dragNode)
                setPosition = true;
            if (__dragNode != null)
            {
                // Both buttons are hidden first, so any type that matches none of the branches
                // below ends with no button.
                btnDeleteItem.Visible = false;
                btnAddNew.Visible = false;
                if (mapTreeNode is MapTableTreeNode)
                {
                    btnAddNew.Visible = true;
                    btnAddNew.Text = "Menu";
                    if (!fromCollapse)
                        __dragNode.Expanded = true;
                }
                else if (mapTreeNode is MapOptionTreeNode)
                {
                    btnDeleteItem.Visible = true;
                    btnDeleteItem.Text = "Menu";
                    if (!fromCollapse)
                        __dragNode.Expanded = true;
                    setPosition = true;
                }
                else
                {
                    // Restores the designer width of 51, so the right-alignment arithmetic further
                    // down stays valid.
                    btnAddNew.Width = 51;
                    if (mapTreeNode is MapTablesTreeNode)
                    {
                        btnAddNew.Text = "Add";
                        toolTip1.SetToolTip(btnAddNew, "Add Table");
                        btnAddNew.Visible = true;
                        if (!fromCollapse)
                            __dragNode.Expanded = true;
                    }
                    else if (mapTreeNode is MapProjectTreeNode)
                    {
                        btnAddNew.Text = "New";
                        btnAddNew.Visible = true;
                        if (!fromCollapse)
                            __dragNode.Expanded = true;
                    }
                    else if (mapTreeNode is MapGridTreeNode)
                    {
                        btnAddNew.Visible = false;
                    }
                    else if (mapTreeNode is MapTablesTreeNode)
                    {
                        btnAddNew.Text = "Menu";
                        btnAddNew.Visible = true;
                        if (!fromCollapse)
                            __dragNode.Expanded = true;
                    }
                    else if (mapTreeNode is MapApplicationTreeNode && setPosition)
                    {
                        btnDeleteItem.Visible = true;
                        btnDeleteItem.Text = "Delete";

                    }
                    else if (mapTreeNode is MapFormsTreeNode && setPosition)
                    {
                        btnAddNew.Text = "Add Form";
                        btnAddNew.Visible = true;
                        if (!fromCollapse)
                            __dragNode.Expanded = true;
                    }
                    else if (mapTreeNode is MapMenuItemTreeNode && setPosition)
                    {
                        btnAddNew.Visible = false;
                        btnDeleteItem.Visible = true;
                        btnDeleteItem.Text = "Delete";
                    }
                    else if (mapTreeNode is MapMenuItemsTreeNode && setPosition)
                    {
                        btnAddNew.Text = "Add Menu";
                        btnAddNew.Visible = true;
                        if (!fromCollapse)
                            __dragNode.Expanded = true;
                    }
                }

                // The node's top Y is used as the button's Y, so the button sits on the node's
                // row.
                int pos = getNodePosition(__dragNode);

                // Placing the Delete button records btnNode but leaves setPosition unchanged; only
                // placing the Add button below turns it off.
                if (btnDeleteItem.Visible && setPosition)
                {
                    btnNode = __dragNode;
                    btnDeleteItem.Location = new Point(ut_NavigatorTree.Right - btnDeleteItem.Width, pos);
                }
                if (btnAddNew.Visible && setPosition)
                {
                    btnNode = __dragNode;
                    btnAddNew.Location = new Point(ut_NavigatorTree.Right - btnDeleteItem.Width, pos);
                    setPosition = false;
                }
            }
            // Recorded so the next call can tell whether a different node was chosen.
            newNode = __dragNode;
            // Only one button is ever left showing, and the Add button takes precedence.
            if (btnAddNew.Visible)
                btnDeleteItem.Visible = false;
        }


        /// <summary>
        /// Returns the y used to line a floating button up with a node. A null node gives 0. A
        /// laid-out node gives node.Bounds.Y, the top of its row in the tree. A node with no
        /// UIElement takes the other branch and returns a fallback value instead of a row position.
        /// </summary>
        private int getNodePosition(UltraTreeNode node)
        {
            int yPos = 0;
            if (node == null)
                return 0;
            if (node.UIElement == null)
            {
                UltraTreeNode sibling = node.GetSibling(NodePosition.Next);
                if (sibling != null)
                    sibling = node.Parent;
                if (sibling != null && node.UIElement != null)
                {
                    Rectangle rect = sibling.UIElement.Rect;
                    yPos = rect.Bottom;

                }
                else
                {
                    return 40000;
                }
            }
            else
                yPos = node.Bounds.Y;

            return yPos;
        }
        /// <summary>
        /// Configures the right-hand panel for the first selected node, in three stages. First, a
        /// type switch prepares or fills a panel. Second, behindNode lets grid and option nodes
        /// finish their MapEditPanel setup. Third, enabledEditPanel decides whether the existing
        /// editor is enabled, or cleared and disabled. With no selection it does nothing.
        /// Exceptions are passed to ErrorHandler.handleError, so a bad cast here does not reach the
        /// caller.
        /// </summary>
        public void updateNode(bool checkErrors)
        {

            try
            {
                if (ut_NavigatorTree.SelectedNodes.Count < 1)
                    return;
                IMapTreeNodeInterface editNode = (IMapTreeNodeInterface)ut_NavigatorTree.SelectedNodes[0];
                bool behindNode = false;
                bool enabledEditPanel = false;
                if (editNode != null)
                {
                    // A table list changes no panel; enabledEditPanel stays false, so the last
                    // stage disables an existing MapEditPanel or clears a table panel's selection.
                    if (editNode is MapTablesTreeNode)
                    {
                    }
                    else if (editNode is MapFormsTreeNode)
                    {
                        // A forms list gets an application-less MapEditPanel with an empty error
                        // list. It is not marked enabled, so the last stage disables it.
                        MapEditPanel mapEditor = getMapEditPanel(true, null);
                        mapEditor.clearErrorList();
                    }
                    else if (editNode is StartScreenTreeNode)
                    {
                        // The start screen node's map object is the applications collection, which
                        // the StartScreenPanel is built from when one is created.
                        StartScreenTreeNode stStart = (StartScreenTreeNode)editNode;
                        mapApplications app = (mapApplications)stStart.GetMapObject();
                        StartScreenPanel mapEditor = getStartScreenPanel(true, app);
                    }
                    else if (editNode is MapMenuItemsTreeNode)
                    {
                        // The editor's error list is rebuilt from every menu item of the list; a
                        // null item array leaves it empty.
                        MapMenuItemsTreeNode dnode = (MapMenuItemsTreeNode)editNode;
                        mapMenuItem[] items = dnode.getItems();
                        mapObject mo = dnode.GetMapObject();
                        MapEditPanel mapEditor = getMapEditPanel(true, null);
                        mapEditor.MapOptionTreeNode = null;
                        mapEditor.clearErrorList();
                        if (items != null)
                        {
                            foreach (mapMenuItem mi in items)
                            {
                                mapEditor.updateErrorList(mi, false);
                            }
                        }
                        mapEditor.MapOptionFocus = null;
                        behindNode = true;
                    }
                    else if (editNode is MapTableTreeNode)
                    {
                        // The table panel is fetched with the table's own application, then given
                        // the table and the node's EditSuffix so it shows that table.
                        MapTableTreeNode tableNode = (MapTableTreeNode)editNode;
                        MapTablePanel mapTablePanel = getTablePanel(true, tableNode.GetMapObject().getApplication());
                        mapTablePanel.SetSelectedTable((mapTable)tableNode.GetMapObject(), tableNode.EditSuffix);
                        enabledEditPanel = true;
                    }
                    else if (editNode is MapProjectTreeNode)
                    {
                        // This local project shadows the field of the same name; the property
                        // editor is built from the node's own map object.
                        MapProjectTreeNode dnode = (MapProjectTreeNode)editNode;
                        mapProject project = (mapProject)dnode.GetMapObject();
                        MapEditPanel mapEditor = getMapEditPanel(true, null);
                        mapEditor.setPropertyObject(new MapProjectProperty((mapProject)dnode.GetMapObject()), checkErrors, dnode);
                        mapEditor.MapOptionTreeNode = null;
                        mapEditor.MapOptionFocus = null;
                        behindNode = true;
                        enabledEditPanel = true;
                    }
                    else if (editNode is MapApplicationTreeNode)
                    {
                        // The editor is fetched with this application, so getMapEditPanel stores
                        // it as the panel's app before the property object is set.
                        var dnode = (MapApplicationTreeNode)editNode;
                        var mapEditor = getMapEditPanel(true, (mapApplication)dnode.GetMapObject());
                        mapEditor.setPropertyObject(new MapApplicationProperty((mapApplication)dnode.GetMapObject()), dnode);
                        mapEditor.MapOptionTreeNode = null;
                        mapEditor.MapOptionFocus = null;
                        enabledEditPanel = true;
                    }
                    else if (editNode is MapGridTreeNode)
                    {
                        // Grid editing is finished in the second stage, which builds the editor
                        // from the grid's parent option node.
                        behindNode = true;
                        if (ut_NavigatorTree.SelectedNodes[0].Parent is MapOptionTreeNode)
                        {

                        }
                    }
                    else if (editNode is MapOptionTreeNode)
                    {
                        behindNode = true;
                    }
                    else if (editNode is MapMenuItemTreeNode)
                    {

                        MapEditPanel mapEditor = getMapEditPanel(true, null);
                        mapMenuItem mo = (mapMenuItem)editNode.GetMapObject();
                        mapEditor.setPropertyObject(new MapMenuItemProperty(mo), editNode);
                        mapEditor.MapOptionTreeNode = null;
                        mapEditor.MapOptionFocus = null;
                        behindNode = true;
                        enabledEditPanel = true;
                    }
                }
                // Project, menu-item list and menu item nodes also set behindNode, but this stage
                // only acts on grid and option nodes.
                if (behindNode)
                {
                    if (editNode is MapGridTreeNode)
                    {
                        // Expects the grid node to sit directly under a form option node; any
                        // other parent throws an InvalidCastException, which the catch below hands
                        // to ErrorHandler.
                        MapOptionTreeNode optionNode = (MapOptionTreeNode)editNode.GetTreeNode().Parent;
                        MapGridTreeNode grid = (MapGridTreeNode)editNode;
                        mapOption mo = (mapOption)optionNode.GetMapObject();
                        MapEditPanel mapEditor = getMapEditPanel(true, mo.getApplication());
                        mapEditor.Init(mo, optionNode, (mapGrid)grid.GetMapObject());
                        mapEditor.Visible = true;
                        mapEditor.layout();
                        enabledEditPanel = true;
                    }
                    // Init runs while SuspendLayoutFlag is set, and layout() is called explicitly
                    // once the flag is cleared and the panel is visible.
                    if (editNode is MapOptionTreeNode)
                    {
                        mapOption mo = (mapOption)editNode.GetMapObject();
                        MapEditPanel mapEditor = getMapEditPanel(true, mo.getApplication());
                        mapEditor.SuspendLayoutFlag = true;
                        mapEditor.Init(mo, (MapOptionTreeNode)editNode, null);
                        mapEditor.SuspendLayoutFlag = false;
                        mapEditor.Visible = true;
                        mapEditor.layout();
                        enabledEditPanel = true;
                    }
                }
                // If the right panel holds a MapEditPanel, it is emptied and disabled. Otherwise a
                // table panel, if present, has its selection cleared. A start screen panel is left
                // as it is.
                if (!enabledEditPanel)
                {
                    MapEditPanel mapEditor = getExistingMapEditPanel();
                    if (mapEditor != null)
                    {
                        mapEditor.setPropertyObject(null, null);
                        mapEditor.MapOptionFocus = null;
                        mapEditor.Enabled = false;
                    }
                    else
                    {
                        MapTablePanel table = getExistingTablePanel();
                        if (table != null)
                            table.SetSelectedTable(null, tableTypes.secondary);
                    }
                }
                else
                {
                    MapEditPanel mapEditor = getExistingMapEditPanel();
                    if (mapEditor != null)
                        mapEditor.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// The right panel holds at most one control, so only index 0 is checked. The result is
        /// null when the panel is empty or holds another panel type.
        /// </summary>
        public MapEditPanel getExistingMapEditPanel()
        {
            if (spliMainScreen.Panel2.Controls.Count == 0 ||
                  !(spliMainScreen.Panel2.Controls[0] is MapEditPanel))
                return null;
            return (MapEditPanel)spliMainScreen.Panel2.Controls[0];
        }

        /// <summary>
        /// Reuses the MapEditPanel already in the right panel, or, if newpnl is true, replaces
        /// whatever is there with a new one. The new panel is added hidden and then shown. The app
        /// field is assigned on every call, including reuse, so a null app clears one set earlier.
        /// For example, selecting an application sets app, and then selecting the project node sets
        /// it to null.
        /// </summary>
        public MapEditPanel getMapEditPanel(bool newpnl, mapApplication app)
        {
            if (spliMainScreen.Panel2.Controls.Count == 0 ||
                !(spliMainScreen.Panel2.Controls[0] is MapEditPanel))
            {
                if (!newpnl) return null;
                MapEditPanel mep = new MapEditPanel(this, app, new PropertyValueChangedEventHandler(pg_Properties_PropertyValueChanged));
                mep.Visible = false;
                spliMainScreen.Panel2.Controls.Clear();
                spliMainScreen.Panel2.Controls.Add(mep);
                mep.Visible = true;
            }

            ((MapEditPanel)spliMainScreen.Panel2.Controls[0]).app = app;
            return (MapEditPanel)spliMainScreen.Panel2.Controls[0];
        }
        /// <summary>
        /// Returns null unless the right panel currently holds a MapTablePanel.
        /// </summary>
        public MapTablePanel getExistingTablePanel()
        {
            if (spliMainScreen.Panel2.Controls.Count == 0 ||
                !(spliMainScreen.Panel2.Controls[0] is MapTablePanel))
                return null;
            return (MapTablePanel)spliMainScreen.Panel2.Controls[0];
        }
        /// <summary>
        /// The app argument is used only when a new panel is constructed; a reused MapTablePanel
        /// keeps the application it was created with. Any other panel type is removed before the
        /// new one is added.
        /// </summary>
        public MapTablePanel getTablePanel(bool newpnl, mapApplication app)
        {
            if (spliMainScreen.Panel2.Controls.Count == 0 ||
                !(spliMainScreen.Panel2.Controls[0] is MapTablePanel))
            {
                if (!newpnl) return null;
                MapTablePanel mep = new MapTablePanel(app);
                mep.Visible = true;
                spliMainScreen.Panel2.Controls.Clear();
                spliMainScreen.Panel2.Controls.Add(mep);
            }
            return (MapTablePanel)spliMainScreen.Panel2.Controls[0];
        }
        /// <summary>
        /// Works like getTablePanel: the applications argument matters only when the panel is
        /// created, and an existing panel of another type is replaced.
        /// </summary>
        public StartScreenPanel getStartScreenPanel(bool newpnl, mapApplications apps)
        {
            if (spliMainScreen.Panel2.Controls.Count == 0 ||
                !(spliMainScreen.Panel2.Controls[0] is StartScreenPanel))
            {
                if (!newpnl) return null;
                StartScreenPanel mep = new StartScreenPanel(apps);
                mep.Visible = true;
                spliMainScreen.Panel2.Controls.Clear();
                spliMainScreen.Panel2.Controls.Add(mep);
            }

            return (StartScreenPanel)spliMainScreen.Panel2.Controls[0];
        }
        /// <summary>
        /// Removes the current editor panel, whichever type it is.
        /// </summary>
        private void RemoveEditPanel()
        {
            spliMainScreen.Panel2.Controls.Clear();
        }
        /// <summary>
        /// Passed to every MapEditPanel this control creates. When an option array property grows,
        /// for example from 2 to 3 entries, the whole tree is rebuilt through Load_Navigation_Tree,
        /// which leaves it collapsed. Shrinking, equal length or a null new value leaves the tree
        /// untouched.
        /// </summary>
        private void pg_Properties_PropertyValueChanged
            (object s, PropertyValueChangedEventArgs e)
        {
            if (e.OldValue is MapOptionProperty[])
            {
                MapOptionProperty[] oldItems = (MapOptionProperty[])e.OldValue;
                MapOptionProperty[] newItems = (MapOptionProperty[])e.ChangedItem.Value;
                if (newItems != null)
                {
                    if (oldItems.Length < newItems.Length)
                        Load_Navigation_Tree();
                }
            }
        }

        /// <summary>
        /// Asks SelectTableDialog for a table name plus join, metadata-type, query and location
        /// values, returned through the ref arguments. It then builds a mapTable, appends it to the
        /// list that matches the list node's tableType, fixes parent references, and adds a child
        /// tree node. An empty or null name means the dialog was abandoned, and nothing is added.
        /// </summary>
        private void AddNewTableNode(MapTablesTreeNode tblsTreeNode)
        {
            if (tblsTreeNode != null)
            {
                String joinfield = "";
                String joinparentfield = "";
                var metatabletype = metatabletypes.unknown;
                string querysql = null;
                mapObject mapObject = tblsTreeNode.GetMapObject();
                mapTable parentTable = null;
                // parentTable is set only when the list belongs to a table, which is the case for
                // detail and join lists; those two branches dereference it.
                if (mapObject is mapTable)
                    parentTable = (mapTable)tblsTreeNode.GetMapObject();
                mapApplication application = tblsTreeNode.GetMapObject().getApplication();
                var tableLocation = mapTableLocation.unknown;

                String tableName = SelectTableDialog.getTableName(application.metadata, tblsTreeNode.parentTableName, ref joinfield,
                    ref joinparentfield, tblsTreeNode.tableType, ref metatabletype, ref querysql, 
                    ref tableLocation);

                if (tableName == "" || tableName == null)
                    return;
                mapTable newTable = new mapTable();
                newTable.project = project;
                newTable.metatabletype = metatabletype;
                newTable.name = tableName;
                newTable.joinfield = joinfield;
                newTable.joinparentfield = joinparentfield;
                newTable.tablelocation = tableLocation;
                newTable.querysql = querysql;
           
                // InsertAtEnd's result is assigned back to the array field, and parent references
                // are then reapplied from the parent table down, so the new table gets its parent
                // and project.
                if (tblsTreeNode.tableType == tableTypes.detail)
                {
                    newTable.type = tableTypes.detail;
                    parentTable.detailtables =
                       mapArrays.InsertAtEnd<mapTable>(parentTable.detailtables, newTable);
                    parentTable.setParentReferences(parentTable.mParent, project);
                }
                else if (tblsTreeNode.tableType == tableTypes.Join)
                {
                    newTable.type = tableTypes.Join;
                    parentTable.joinedtables =
                       mapArrays.InsertAtEnd<mapTable>(parentTable.joinedtables, newTable);
                    newTable.addPKField();
                    parentTable.setParentReferences(parentTable.mParent, project);
                }
                else if (tblsTreeNode.tableType == tableTypes.Secondary)
                {
                    // Secondary and row-object lists belong to the application's mapMetaData, so
                    // the new table is appended to the metadata's arrays instead.
                    mapMetaData metaData = (mapMetaData)tblsTreeNode.GetMapObject();
                    metaData.secondarytables =
                         mapArrays.InsertAtEnd<mapTable>(metaData.secondarytables, newTable);
                    metaData.setParentReferences(metaData.mParent, project);
                    newTable.type = tableTypes.Secondary;
                    newTable.addPKField();
                }
                else if (tblsTreeNode.tableType == tableTypes.RowObject)
                {
                    mapMetaData metaData = (mapMetaData)tblsTreeNode.GetMapObject();
                    metaData.rowobjects =
                         mapArrays.InsertAtEnd<mapTable>(metaData.rowobjects, newTable);
                    metaData.setParentReferences(metaData.mParent, project);
                    newTable.type = tableTypes.RowObject;
                    newTable.addPKField();
                }
                else
                    return;
                // Every table that reaches this line gets addPKField here; detail tables get it
                // only here.
                newTable.addPKField();

                // The node is created with an empty suffix and the table name as its label.
                IMapTreeNodeInterface treeNode = new MapTableTreeNode(
                    newTable, "", tblsTreeNode.tableType, newTable.name);
                tblsTreeNode.Nodes.Add((UltraTreeNode)treeNode);
                tblsTreeNode.ExpandAll();
                // The button is recomputed for the list node, which stays the current node after
                // the add.
                handleMouseDown(tblsTreeNode.GetTreeNode());
            }
        }
        /// <summary>
        /// Removal from the model is left to the node's own Delete. The tree node is then taken out
        /// of its parent's collection, and the project is marked dirty.
        /// </summary>
        private void DeleteNode(IMapTreeNodeInterface dragNode)
        {

            dragNode.Delete();

            dragNode.GetTreeNode().ParentNodesCollection.Remove(dragNode.GetTreeNode());
            project.dirty = true;
        }

        /// <summary>
        /// Acts only when the active node differs from the last one handled, so repeated clicks on
        /// one node do nothing. updateNode runs before dragNode is updated; it reads the tree's
        /// selection, not dragNode.
        /// </summary>
        private void ut_NavigatorTree_Click(object sender, EventArgs e)
        {
            try
            {
                if (dragNode != ut_NavigatorTree.ActiveNode)
                {
                    updateNode(true);
                    dragNode = ut_NavigatorTree.ActiveNode;
                    handleMouseDown((UltraTreeNode)dragNode, true, false);
                }
            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }


        /// <summary>
        /// Rebuilds the tree from the project with every node collapsed. Unlike
        /// NewLoadProjectIntoForm, it leaves the right panel and selection handling alone.
        /// </summary>
        public void Load_Navigation_Tree()
        {
            ut_NavigatorTree.Nodes.Clear();
            if (project != null)
            {
                MapProjectTreeNode prj = new MapProjectTreeNode(project);
                UltraTreeNode edn = prj.GetTreeNode();
                ut_NavigatorTree.Nodes.Add(edn);
                ut_NavigatorTree.Nodes[0].CollapseAll();
            }
        }

        /// <summary>
        /// Only stores the pointer position.
        /// </summary>
        private void ut_NavigatorTree_MouseMove_1(object sender, MouseEventArgs e)
        {
            try
            {
                lastMouseX = e.X;
                lastMouseY = e.Y;
            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }

        }

        /// <summary>
        /// Deletes the current node after a Yes/No confirmation. For a form option node, where this
        /// button is captioned "Menu", it opens FormMenu instead. The parent is selected before the
        /// node is removed. Afterwards the button is hidden, the editor panel removed, and the
        /// parent becomes the active node and the new dragNode, with its button recomputed.
        /// </summary>
        private void btnDeleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (dragNode == null)
                    return;
                UltraTreeNode parentNode = dragNode.Parent;
                if (dragNode is MapOptionTreeNode)
                {
                    FormMenu.Show(btnDeleteItem, new Point(btnDeleteItem.Width, 0));
                    return;
                }
                if (MessageBox.Show("Are you sure you want to delete " + dragNode.Text + "?", "",
                    MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                parentNode.Selected = true;
                DeleteNode((IMapTreeNodeInterface)dragNode);
                btnDeleteItem.Visible = false;
                spliMainScreen.Panel2.Controls.Clear();
                // dragNode still refers to the removed node here, so its application object can
                // still be read for the name check.
                if (dragNode is MapApplicationTreeNode)
                {
                    // remove reference from the StartScreen html page
                    string appId = ((mapApplication)((MapApplicationTreeNode)dragNode).GetMapObject()).name;
                    // If the start screen html contains "#?app-" followed by the application name,
                    // the user is warned with a message; the html itself is not edited.
                    if (project.applications.startscreen != null && project.applications.startscreen.html != null && project.applications.startscreen.html.Contains("#?app-" + appId))
                    {
                        MessageBox.Show("The link to this application should be removed from the StartScreen html page");
                    }
                }
                ut_NavigatorTree.ActiveNode = parentNode;
                handleMouseDown(parentNode);
                dragNode = parentNode;

            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Runs the add action for the current node's type. Table nodes open tablesMenu, table
        /// lists add a table, the project adds an application, forms lists add a form, and
        /// menu-item lists add an item. Exceptions go to ErrorHandler.
        /// </summary>
        private void btnAddNew_Click(object sender, EventArgs e)
        {
            try
            {
                IMapTreeNodeInterface mapTreeNode = (IMapTreeNodeInterface)dragNode;
                if (mapTreeNode is MapTableTreeNode)
                {
                    MapTableTreeNode aptreeNode = (MapTableTreeNode)mapTreeNode;
                    // The first tablesMenu entry, Delete, is disabled for a locked table.
                    tablesMenu.Items[0].Enabled = !aptreeNode.isLocked;
                    this.tablesMenu.Show(btnAddNew, new Point(btnAddNew.Width, 0));
                }
                else if (mapTreeNode is MapTablesTreeNode)
                {
                    AddNewTableNode((MapTablesTreeNode)dragNode);
                }
                else if (mapTreeNode is MapProjectTreeNode)
                {
                    AddNewAppNode((MapProjectTreeNode)dragNode);
                }
                else if (mapTreeNode is MapFormsTreeNode)
                {
                    // A forms list belongs either to an application, which gets a main form
                    // directly, or to a grid, whose new form is defined through NewFormWizard.
                    var mapObject = mapTreeNode.GetMapObject();
                    if (mapObject is mapApplication)
                    {
                        IMapTreeNodeInterface addedForm = addMainForm((MapFormsTreeNode)mapTreeNode);
                        ut_NavigatorTree.ActiveNode = addedForm.GetTreeNode();
                        addedForm.GetTreeNode().Selected = true;
                        dragNode = (UltraTreeNode)addedForm.GetTreeNode();
                        handleMouseDown(addedForm.GetTreeNode());
                    }
                    else
                    {
                        NewFormWizard nfw = new NewFormWizard((mapGrid)mapTreeNode.GetMapObject());
                        if (nfw.ShowDialog() == DialogResult.OK)
                        {
                            MapGridTreeNode grid = null;
                            // With NeedsForm, a new option node goes under the forms list and
                            // becomes dragNode, so the grid is two levels up (option, forms list,
                            // grid). Otherwise dragNode is still the forms list, and the grid is
                            // its parent.
                            if (nfw.NeedsForm)
                            {
                                MapOptionTreeNode mapOption = new MapOptionTreeNode(nfw.getOption());
                                mapTreeNode.GetTreeNode().Nodes.Add(mapOption);
                                ut_NavigatorTree.ActiveNode = mapOption.GetTreeNode();
                                mapOption.GetTreeNode().Selected = true;
                                handleMouseDown(mapOption.GetTreeNode());
                                dragNode = mapOption;
                                grid = (MapGridTreeNode)dragNode.Parent.Parent;
                            }
                            else
                            {
                                grid = (MapGridTreeNode)dragNode.Parent;
                            }

                            grid.RefreshMenus(false);

                        }

                        // This return skips the setPosition reset at the end of the method.
                        return;
                    }
                }
                else if (mapTreeNode is MapMenuItemsTreeNode)
                {
                    // Adds a plain item labelled "Unnamed" that belongs to the list owner's
                    // project; RefreshTreeNode then rebuilds the list's children to show it.
                    MapMenuItemsTreeNode dmnu = (MapMenuItemsTreeNode)mapTreeNode;
                    mapMenuItem mi = new mapMenuItem();
                    mi.menutype = mapMenuItemTypes.item;
                    mi.label = "Unnamed";
                    mi.project = dmnu.GetMapObject().project;
                    dmnu.addItem(mi);
                    dmnu.RefreshTreeNode();

                }

                // With setPosition false, a following handleMouseDown for the same node skips the
                // gated branches and does not move the button.
                setPosition = false;

            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Builds a main form with one tab "tab1", an empty field set, a default header, and the
        /// initial escape and context menus for the forms node's owner. It appends the form to the
        /// application's forms before choosing an id. The application is read from dragNode's
        /// parent; the only caller passes dragNode as the forms node.
        /// </summary>
        private IMapTreeNodeInterface addMainForm(MapFormsTreeNode formsNode)
        {
            mapOption form = new mapOption();
            form.name = "Form";
            mapTabs tabs = new mapTabs();
            form.escapemenus = mapMenuItem.initEscapeMenuForMain(formsNode.GetMapObject());
            form.contextmenus = mapMenuItem.initContextMenuForMain(formsNode.GetMapObject());
            form.tabs = tabs;
            form.tabs.tab = new mapTab[1];
            form.tabs.tab[0] = new mapTab();
            form.tabs.tab[0].name = "tab1";
            form.tabs.tab[0].fields = new mapFields();
            form.tabs.header = project.createDefaultHeader(form.name);
            UltraTreeNode parentApps = dragNode.Parent;
            mapApplication app = (mapApplication)((IMapTreeNodeInterface)parentApps).GetMapObject();
            form.setParentReferences((mapObject)app);
            app.forms = mapArrays.InsertAtEnd<mapOption>(app.forms, form);
            // set form name to be unique
            String name = "Form";
            int i = 1;
            bool unique = false;
            while (!unique)
            {
                if (i != 0) name = form.name + i;
                for (int j = 0; j < app.forms.Length; j++)
                {
                    String opId = app.forms[j].id;
                    if (opId.Equals(name))
                    {
                        unique = false;
                        i++;
                        break;
                    }
                    // Set true after each form that doesn't match, and reset to false on a match;
                    // it ends true only if the scan finishes with no match.
                    unique = true;
                }
                if (unique)
                {
                    // check menu uniqueness
                    if (!form.mParent.getApplication().checkOptionIdUnique(name, form))
                    {
                        unique = false;
                        i++;
                    }
                    else break;
                }
            }
            // The id is assigned only after the search. The form's tree node is then added under
            // the forms list, and the panel is refreshed for the current selection.
            form.id = name;
            MapOptionTreeNode optionTree = new MapOptionTreeNode(form);
            formsNode.GetTreeNode().Nodes.Add(optionTree.GetTreeNode());
            updateNode(true);
            return optionTree;
        }

        /// <summary>
        /// Creates an application with empty metadata and sets its parent references before the
        /// wizard runs. It is appended to the project's applications only if the wizard returns OK,
        /// so a cancel leaves the model untouched. After adding, parent references are set again,
        /// the node is added under the project, the project is marked dirty, and the node is
        /// scrolled into view and expanded.
        /// </summary>
        private void AddNewAppNode(MapProjectTreeNode appsTreeNode)
        {

            if (appsTreeNode != null)
            {
                mapApplications appsMap = project.applications;
                mapApplication application = new mapApplication();
                application.metadata = new mapMetaData();
                application.setParentReferences(appsMap, project);
                skipWizard = new NewProjectWizard(application);
                if (skipWizard.ShowDialog() != DialogResult.OK)
                    return;
                appsMap.application = mapArrays.InsertAtEnd<mapApplication>(appsMap.application, application);
                application.setParentReferences(appsMap, appsMap.project);
                IMapTreeNodeInterface aptreeNode = new MapApplicationTreeNode(application);
                appsTreeNode.GetTreeNode().Nodes.Add(aptreeNode.GetTreeNode());
                project.dirty = true;
                aptreeNode.GetTreeNode().BringIntoView();
                aptreeNode.GetTreeNode().Expanded = true;
            }
        }

        private enum addTypes
        {
            @new,
            copy,
            update,
            find,
        }


        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addNewForm(mapDataBindType.@new, false);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addNewForm(mapDataBindType.copy, false);
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addNewForm(mapDataBindType.update, false);
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addNewForm(mapDataBindType.@new, true);
        }

        private void synchToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void separatorToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Adds a form under the node at the last mouse-down point. The form is either a data form
        /// named after the bind type with its first letter in upper case, or a find form. The form
        /// is appended to its application's forms when the node's object belongs to an application;
        /// otherwise the node's object is treated as a grid. The new node is then added under the
        /// clicked node, selected, and shown in the editor.
        /// </summary>
        private void addNewForm(mapDataBindType optType, Boolean isFindScreen)
        {

            try
            {
                UltraTreeNode sd = ut_NavigatorTree.GetNodeFromPoint(new Point(_x, _y));
                IMapTreeNodeInterface parent = (IMapTreeNodeInterface)sd;
                mapObject mParent = parent.GetMapObject().mParent;
                mapObject obj = parent.GetMapObject();
                mapMenuItem item = new mapMenuItem();

                if (sd == null)
                    return;
                mapOption form = new mapOption();
                if (!isFindScreen)
                {
                    mapDataBindType datbindtype = optType;
                    form.name = optType.ToString();
                    // For example, mapDataBindType.copy becomes "copy" from ToString and then
                    // "Copy".
                    form.name = form.name.Substring(0, 1).ToUpper() + form.name.Substring(1);
                    if (optType == mapDataBindType.copy
                        || optType == mapDataBindType.update
                        || optType == mapDataBindType.@new)
                    {
                        mapTabs tabs = new mapTabs();

                        form.escapemenus = mapMenuItem.init(mParent);
                        form.tabs = tabs;
                        form.tabs.tab = new mapTab[1];
                        form.tabs.tab[0] = new mapTab();
                        form.tabs.tab[0].name = "tab1";
                        form.tabs.tab[0].fields = new mapFields();
                        form.tabs.header = project.createDefaultHeader(form.name);
                    }
                }
                else
                {
                    // A find form gets two escape menu items: "Find", running a synch action, and
                    // "Cancel", running a cancel action. The user is told to add the find fields
                    // and choose the synch rule.
                    mapTabs tabs = new mapTabs();
                    form.escapemenus = new mapMenuItem[2];
                    form.escapemenus[0] = new mapMenuItem();
                    form.escapemenus[0].menutype = mapMenuItemTypes.item;
                    form.escapemenus[0].label = "Find";
                    form.escapemenus[0].menuactions = new mapAction[1];
                    form.escapemenus[0].menuactions[0] = new mapAction();
                    form.escapemenus[0].menuactions[0].action = mapActionTypes.synch;
                    MessageBox.Show("Add the required find fields and select the Synch rule in the 'Find' menu item");
                    form.escapemenus[1] = new mapMenuItem();
                    form.escapemenus[1].menutype = mapMenuItemTypes.item;
                    form.escapemenus[1].menuactions = new mapAction[1];
                    form.escapemenus[1].menuactions[0] = new mapAction();
                    form.escapemenus[1].menuactions[0].action = mapActionTypes.cancel;
                    form.escapemenus[1].label = "Cancel";
                    form.tabs = tabs;
                    form.name = "Find";
                    form.tabs.tab = new mapTab[1];
                    form.tabs.tab[0] = new mapTab();
                    form.tabs.tab[0].name = "tab1";
                    form.tabs.tab[0].fields = new mapFields();
                    form.tabs.header = project.createDefaultHeader(form.name);
                }

                mapField field = new mapField();
                field.value = form.name;

                form.setParentReferences(obj, project);
                // The clicked node's map object is the owner; when that owner's parent is an
                // application the form goes into the application's forms.
                if (mParent is mapApplication)
                    ((mapApplication)mParent).forms = mapArrays.InsertAtEnd(((mapApplication)mParent).forms, form);
                else
                {
                    // For a grid owner, the same blank menu item instance is appended to both the
                    // grid's context menus and its menu items, next to the new form.
                    mapGrid mapGrid = (mapGrid)obj;
                    mapGrid.forms = mapArrays.InsertAtEnd(mapGrid.forms, form);
                    mapGrid.contextmenus =
                              mapArrays.InsertAtEnd<mapMenuItem>(mapGrid.contextmenus,
                              item);
                    mapGrid.menuitems =
                              mapArrays.InsertAtEnd<mapMenuItem>(mapGrid.menuitems,
                              item);

                }
                IMapTreeNodeInterface optionTree = new MapOptionTreeNode(form);
                form.setParentReferences(obj);
                parent.GetTreeNode().Nodes.Add(optionTree.GetTreeNode());
                optionTree.GetTreeNode().Selected = true;
                parent.GetTreeNode().ExpandAll();
                updateNode(true);
                handleMouseDown(optionTree.GetTreeNode());

            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void deleteItemToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void runScriptMenuItemToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only form option nodes can be dragged, and only as a move.
        /// </summary>
        private void ut_NavigatorTree_SelectionDragStart(object sender, EventArgs e)
        {
            MapOptionTreeNode trnode = dragNode as MapOptionTreeNode;
            if (trnode != null)
                ut_NavigatorTree.DoDragDrop(trnode, DragDropEffects.Move);
        }

        /// <summary>
        /// Reorders a form among its siblings when it is dropped on another form node. The target
        /// row is split into thirds: for Top 100 and Height 18, the third is 6, so y &lt; 106
        /// inserts before the target, y &gt; 112 inserts after it, and 106 to 112 does nothing. The
        /// dragged node is reinserted into its own parent's children, and the owner's forms array
        /// is then overwritten in the new tree order.
        /// </summary>
        private void ut_NavigatorTree_DragDrop(object sender, DragEventArgs e)
        {
            try
            {

                // Drag events give screen coordinates, so they are converted to the tree's client
                // area before the hit test.
                Point p = ut_NavigatorTree.PointToClient(new Point(e.X, e.Y));
                UltraTreeNode node = ut_NavigatorTree.GetNodeFromPoint(p);
                if (node == null)
                    return;
                if (node is MapOptionTreeNode)
                {
                    int index = dragNode.Index;
                    TreeNodeUIElement nodeUI = node.UIElement;
                    Rectangle rect = nodeUI.Rect;
                    int height = rect.Height / 3;
                    int nbr = 0;

                    if (p.Y < rect.Top + height)
                        nbr = 0;
                    else if (p.Y > rect.Top + height && p.Y > rect.Bottom - height)
                        nbr = 1;
                    else
                        return;
                    UltraTreeNode childNode = dragNode.Parent;
                    childNode.Nodes.RemoveAt(index);

                    // The target index is read after the dragged node has been removed, so a node
                    // dragged from above the target sees the target's index already reduced by
                    // one.
                    int targetIndex = node.Index;
                    childNode.Nodes.Insert(targetIndex + nbr, dragNode);
                    // The forms array of the grid or application is rewritten in the new tree order.
                    // The tree children and the array are expected to match one-to-one.
                    mapObject owner = ((IMapTreeNodeInterface)childNode).GetMapObject();
                    // The forms list's owner is either a grid or an application, and each keeps
                    // its forms in its own array.
                    mapOption[] forms = owner is mapGrid ? ((mapGrid)owner).forms : ((mapApplication)owner).forms;
                    int ndx = 0;
                    foreach (UltraTreeNode tNode in childNode.Nodes)
                    {
                        IMapTreeNodeInterface imf = (IMapTreeNodeInterface)tNode;
                        mapOption pOpt = (mapOption)imf.GetMapObject();
                        forms[ndx++] = pOpt;
                    }
                    owner.project.dirty = true;

                }
            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Allows a move only over the top or bottom third of a form node's row, matching the rule
        /// DragDrop applies; the middle third, other node types and empty space refuse the drop.
        /// </summary>
        private void ut_NavigatorTree_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                Point p = ut_NavigatorTree.PointToClient(new Point(e.X, e.Y));
                UltraTreeNode node = ut_NavigatorTree.GetNodeFromPoint(p);
                if (node == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                if (node is MapOptionTreeNode)
                {
                    TreeNodeUIElement nodeUI = node.UIElement;
                    Rectangle rect = nodeUI.Rect;
                    int height = rect.Height / 3;
                    if (p.Y < rect.Top + height)
                        e.Effect = DragDropEffects.Move;
                    else if (p.Y > rect.Top + height && p.Y > rect.Bottom - height)
                        e.Effect = DragDropEffects.Move;
                    else
                        e.Effect = DragDropEffects.None;
                    return;
                }
                e.Effect = DragDropEffects.None;
            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Deletes the grid under the last mouse-down point after an OK/Cancel prompt. The tree
        /// node is removed, and the grid is dropped from its parent mapFields' Items array.
        /// </summary>
        private void deleteThisGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show("Delete this grid?", "", MessageBoxButtons.OKCancel,
                    MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                if (dr == DialogResult.Cancel)
                    return;
                UltraTreeNode node = ut_NavigatorTree.GetNodeFromPoint(new Point(_x, _y));
                IMapTreeNodeInterface mn = (IMapTreeNodeInterface)node;
                IMapTreeNodeInterface mapOptionNode = (IMapTreeNodeInterface)node;
                mapGrid aGrid = (mapGrid)mn.GetMapObject();
                if (node == null)
                    return;
                mapFields fm = (mapFields)aGrid.mParent;
                node.Remove();
                fm.Items = mapArrays.RemoveItemObject(fm.Items, aGrid);
                btnAddNew.Visible = false;
            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// The Delete key removes a grid directly, after an OK/Cancel prompt. For a table or
        /// application it runs the same path as the Delete button. Other node types ignore the key.
        /// </summary>
        private void ut_NavigatorTree_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    if (dragNode == null)
                        return;
                    IMapTreeNodeInterface mapTreeNode = (IMapTreeNodeInterface)dragNode;
                    if (mapTreeNode is MapGridTreeNode)
                    {
                        DialogResult dr = MessageBox.Show("Delete this grid?", "", MessageBoxButtons.OKCancel,
                            MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        if (dr == DialogResult.Cancel)
                            return;

                        mapGrid aGrid = (mapGrid)mapTreeNode.GetMapObject();
                        mapFields fm = (mapFields)aGrid.mParent;
                        dragNode.Remove();
                        fm.Items = mapArrays.RemoveItemObject(fm.Items, aGrid);
                        btnAddNew.Visible = false;
                    }
                    else if (mapTreeNode is MapTableTreeNode || mapTreeNode is MapApplicationTreeNode)
                    {
                        // Called with null arguments, which the handler doesn't read.
                        btnDeleteItem_Click(null, null);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }



        /// <summary>
        /// Selects the first node whose map object is this same instance, searching the whole tree.
        /// </summary>
        public void selectMapOption(mapOption obj)
        {
            selectMapOption(ut_NavigatorTree.Nodes, obj);
        }

        /// <summary>
        /// A depth-first search by reference. On a match it selects the node, refreshes the panel
        /// and button, and returns true, which ends the search in every recursive caller.
        /// </summary>
        public bool selectMapOption(Infragistics.Win.UltraWinTree.TreeNodesCollection nodes, mapOption obj)
        {
            foreach (UltraTreeNode uNode in nodes)
            {

                IMapTreeNodeInterface mapNode = (IMapTreeNodeInterface)uNode;
                if (mapNode.GetMapObject() == obj)
                {
                    uNode.Selected = true;
                    updateNode(true);
                    handleMouseDown(uNode);
                    return true;
                }
                else if (uNode.Nodes != null)
                {
                    if (selectMapOption(uNode.Nodes, obj) == true)
                        return true;
                }
            }
            return false;

        }


        /// <summary>
        /// Deleting a table follows the same confirm-and-delete path as the Delete button.
        /// </summary>
        private void toolStripDeleteTable_Click(object sender, EventArgs e)
        {

            btnDeleteItem_Click(sender, e);
        }

        /// <summary>
        /// Adds a detail table under the current table node. The first child of a table node is
        /// taken as its detail list. When the table has no children, a "Detail Tables" list over
        /// the table's detailtables is created and added first.
        /// </summary>
        private void toolStripAddDetail_Click(object sender, EventArgs e)
        {
            MapTableTreeNode tbnode = (MapTableTreeNode)dragNode;
            mapTable tTab = (mapTable)tbnode.GetMapObject();
            MapTablesTreeNode detailnodes;
            if (tbnode.Nodes.Count > 0)
                detailnodes = (MapTablesTreeNode)tbnode.Nodes[0];
            else
            {
                detailnodes = new MapTablesTreeNode(new mapTableArray(tTab, tTab.detailtables, "Detail Tables", tableTypes.detail, null));
                tbnode.Nodes.Add(detailnodes.GetTreeNode());
            }

            AddNewTableNode(detailnodes);

            detailnodes.ExpandAll();

        }

        /// <summary>
        /// Refreshes the panel only when the active node changed; the button is recomputed on every
        /// selection.
        /// </summary>
        private void ut_NavigatorTree_AfterSelect(object sender, SelectEventArgs e)
        {
            if (dragNode != ut_NavigatorTree.ActiveNode)
            {
                dragNode = ut_NavigatorTree.ActiveNode;
                updateNode(true);
            }
            handleMouseDown(dragNode);

        }

        /// <summary>
        /// Refreshes every node in the tree that shows this menu item.
        /// </summary>
        public void refreshNode(mapMenuItem item)
        {
            refreshNode(ut_NavigatorTree.Nodes, item);
        }

        /// <summary>
        /// Unlike selectMapOption, this keeps walking after a match, so every node referencing the
        /// item is refreshed.
        /// </summary>
        public void refreshNode(Infragistics.Win.UltraWinTree.TreeNodesCollection nodes, mapMenuItem item)
        {
            foreach (UltraTreeNode uNode in nodes)
            {
                IMapTreeNodeInterface mapNode = (IMapTreeNodeInterface)uNode;
                if (mapNode.GetMapObject() == item)
                {

                    mapNode.RefreshTreeNode();
                }
                if (uNode.Nodes.Count > 0)
                    refreshNode(uNode.Nodes, item);
            }
        }

        /// <summary>
        /// Expanding moves the rows below, so the visible button is realigned with btnNode. If the
        /// active node changed in the meantime, both buttons are hidden and dragNode is updated
        /// first.
        /// </summary>
        private void ut_NavigatorTree_AfterExpand(object sender, NodeEventArgs e)
        {
            if (dragNode != ut_NavigatorTree.ActiveNode)
            {
                btnAddNew.Visible = false;
                btnDeleteItem.Visible = false;
                dragNode = ut_NavigatorTree.ActiveNode;
            }
            if (btnAddNew.Visible)
            {
                int pos = getNodePosition(btnNode);
                btnAddNew.Location = new Point(ut_NavigatorTree.Right - btnDeleteItem.Width, pos);
            }
            else if (btnDeleteItem.Visible)
            {
                int pos = getNodePosition(btnNode);
                btnDeleteItem.Location = new Point(ut_NavigatorTree.Right - btnDeleteItem.Width, pos);
            }
        }

        /// <summary>
        /// Copies the current form with deepcopyArray and points the copy at the original's parent.
        /// A grid's form goes through NewFormWizard; on OK the copy is added under the same forms
        /// list and the grid's menus are refreshed. An application's form is given an id from
        /// GetFormName, appended to the forms array, and the forms list is rebuilt with
        /// RefreshForms. Either way the copy is selected, and the Click handler runs to show it.
        /// </summary>
        void toolStripMenuCopyform_Click(object sender, System.EventArgs e)
        {
            mapOption mo = (mapOption)((IMapTreeNodeInterface)dragNode).GetMapObject();
            mapOption copy = (mapOption)mo.deepcopyArray(false);
            copy.setParentReferences(mo.mParent);

            List<mapScript> lst = new List<mapScript>();
            mo.getScripts(lst);

            if (mo.mParent is mapGrid)
            {
                NewFormWizard nfw = new NewFormWizard((mapGrid)mo.mParent, copy);
                if (nfw.ShowDialog() == DialogResult.OK)
                {
                    MapOptionTreeNode mapOption = new MapOptionTreeNode(copy);
                    dragNode.Parent.Nodes.Add(mapOption);
                    // dragNode is still the original form, so its parent is the forms list and the
                    // grid is one level above that.
                    MapGridTreeNode grid = (MapGridTreeNode)dragNode.Parent.Parent;

                    grid.RefreshMenus(true);
                    MapFormsTreeNode fnd = (MapFormsTreeNode)dragNode.Parent;
                    selectNodeFromParent(copy, fnd);
                    ut_NavigatorTree_Click(sender, e);
                }
            }
            else if (copy.mParent is mapApplication)
            {

                mapApplication app = (mapApplication)copy.mParent;

                GetFormName gfn = new GetFormName();
                if (gfn.ShowDialog() == DialogResult.OK)
                {
                    app.forms = mapArrays.InsertAtEnd<mapOption>(app.forms, copy);
                    copy.id = gfn.getId();
                    MapFormsTreeNode fnd = (MapFormsTreeNode)dragNode.Parent;
                    fnd.RefreshForms(app.forms);
                    selectNodeFromParent(copy, fnd);
                    ut_NavigatorTree_Click(sender, e);
                }

            }
        }
        /// <summary>
        /// Searches only the direct children of the parent, matching by reference; the first match
        /// becomes active, selected and scrolled into view.
        /// </summary>
        private void selectNodeFromParent(mapObject newobj, UltraTreeNode nodeparent)
        {
            foreach (UltraTreeNode node in nodeparent.Nodes)
            {
                if (((IMapTreeNodeInterface)node).GetMapObject() == newobj)
                {
                    ut_NavigatorTree.ActiveNode = node;

                    node.Selected = true;
                    node.BringIntoView(true);
                    break;
                }
            }
        }
        /// <summary>
        /// Deletes the current form after a Yes/No confirmation. A grid form also gets a reminder
        /// to remove its menu items from that grid. Afterwards the delete button is hidden, the
        /// editor panel removed and the parent made active. dragNode itself is not reset here.
        /// </summary>
        private void toolStripMenuDeleteForm_Click(object sender, System.EventArgs e)
        {
            try
            {

                UltraTreeNode parentNode = dragNode.Parent;
                if (dragNode == null)
                    return;
                if (MessageBox.Show("Are you sure you want to delete " + dragNode.Text + "?", "", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
                if (dragNode is MapOptionTreeNode
                    && ((MapOptionTreeNode)dragNode).GetMapObject() is mapOption
                    && ((mapOption)((MapOptionTreeNode)dragNode).GetMapObject()).getGrid() != null)
                {

                    MessageBox.Show("Do not forget to remove any menu items in Grid:" + ((mapOption)((MapOptionTreeNode)dragNode).GetMapObject()).getGrid().id + " associated with Form:" + dragNode.Text);
                }
                DeleteNode((IMapTreeNodeInterface)dragNode);

                btnDeleteItem.Visible = false;
                spliMainScreen.Panel2.Controls.Clear();
                ut_NavigatorTree.ActiveNode = parentNode;
            }
            catch (System.Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Collapsing moves the rows below just as expanding does, so this handler realigns the
        /// button in the same way.
        /// </summary>
        private void ut_NavigatorTree_AfterCollapse(object sender, NodeEventArgs e)
        {
            if (dragNode != ut_NavigatorTree.ActiveNode)
            {
                btnAddNew.Visible = false;
                btnDeleteItem.Visible = false;
                dragNode = ut_NavigatorTree.ActiveNode;
            }
            if (btnAddNew.Visible)
            {
                int pos = getNodePosition(btnNode);
                btnAddNew.Location = new Point(ut_NavigatorTree.Right - btnDeleteItem.Width, pos);
            }
            else if (btnDeleteItem.Visible)
            {
                int pos = getNodePosition(btnNode);
                btnDeleteItem.Location = new Point(ut_NavigatorTree.Right - btnDeleteItem.Width, pos);
            }

        }
    }

}
