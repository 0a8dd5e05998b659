// Stand-in for Infragistics.Win.UltraWinTree: UltraTree and UltraTreeNode on the plain WinForms TreeView and
// TreeNode, with node collections, node images (LeftImages), selection and expand events and the Scroll event.
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public enum AllowCellEdit { Default, Disabled, ReadOnly, Full }
    public enum LayoutSizing { Default, None, Horizontal, Vertical, Both }
    public enum NodeConnectorStyle { Default, None, Dotted, Dashed, Solid, Inset, Raised }
    public enum ShowEditorButtons { Default, Never, ActiveAndHotTracked, Always }
    public enum TipStyleNode { Default, Show, Hide }
    public enum NodePosition { First, Last, Next, Previous }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; private set; }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class TreeScrollEventArgs : EventArgs
    {
    }

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void TreeScrollEventHandler(object sender, TreeScrollEventArgs e);

    /// <summary>
    /// Settings of nodes: hot tracking lights the node under the mouse in HotTrackingNodeAppearance.
    /// </summary>
    public class Override
    {
        public DefaultableBoolean HotTracking { get; set; }
        public Appearance HotTrackingNodeAppearance { get; set; }
        public ShowEditorButtons ShowEditorButtons { get; set; }
        public TipStyleNode TipStyleNode { get; set; }
    }

    public class UltraTreeColumnSet
    {
        /// <summary>
        /// These column settings are only stored in this stub; nothing reads them and the tree
        /// shows no columns.
        /// </summary>
        public AllowCellEdit AllowCellEdit { get; set; }
        public LayoutSizing AllowCellSizing { get; set; }
        public Layout.GridBagLayoutAllowSpanSizing AllowCellSpanSizing { get; set; }
        public Layout.GridBagLayoutAllowMoving AllowColMoving { get; set; }
        public LayoutSizing AllowLabelSizing { get; set; }
        public Layout.GridBagLayoutAllowSpanSizing AllowLabelSpanSizing { get; set; }
        public DefaultableBoolean AllowSorting { get; set; }
        public Appearance CellAppearance { get; set; }
        public DefaultableBoolean CellWrapText { get; set; }
    }

    public class ColumnSettings
    {
        public UltraTreeColumnSet RootColumnSet { get; set; }
    }

    /// <summary>
    /// The row a visible node takes on screen.
    /// </summary>
    public class TreeNodeUIElement : UIElement
    {
        public TreeNodeUIElement(UltraTreeNode node) : base(node.Bounds, node) { }
    }

    /// <summary>
    /// The children of a node or the roots of a tree, over the TreeView's own collection.
    /// </summary>
    public class TreeNodesCollection : IEnumerable
    {
        private TreeNodeCollection nodes;

        internal TreeNodesCollection(TreeNodeCollection nodes)
        {
            this.nodes = nodes;
        }

        public int Count { get { return nodes.Count; } }
        public UltraTreeNode this[int index] { get { return (UltraTreeNode)nodes[index]; } }

        /// <summary>
        /// The nodes as an array, a copy that stays valid while the collection changes.
        /// </summary>
        public object[] All
        {
            get
            {
                object[] all = new object[nodes.Count];
                nodes.CopyTo(all, 0);
                return all;
            }
        }

        public UltraTreeNode Add()
        {
            return Add(new UltraTreeNode());
        }

        public UltraTreeNode Add(UltraTreeNode node)
        {
            nodes.Add(node);
            node.attached();
            return node;
        }

        public void Insert(int index, UltraTreeNode node)
        {
            nodes.Insert(index, node);
            node.attached();
        }

        public void Remove(UltraTreeNode node)
        {
            nodes.Remove(node);
        }

        public void RemoveAt(int index)
        {
            nodes.RemoveAt(index);
        }

        public void Clear()
        {
            nodes.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return nodes.GetEnumerator();
        }
    }

    public class SelectedNodesCollection
    {
        private UltraTree tree;

        internal SelectedNodesCollection(UltraTree tree)
        {
            this.tree = tree;
        }

        /// <summary>
        /// Only the TreeView's single selected node is counted, so Count is 0 or 1, unlike
        /// UltraTree, which can hold several selected nodes; a negative index is not checked and
        /// gives that node.
        /// </summary>
        public int Count { get { return tree.SelectedNode == null ? 0 : 1; } }

        public UltraTreeNode this[int index]
        {
            get
            {
                if (index >= Count)
                    throw new ArgumentOutOfRangeException("index");
                return (UltraTreeNode)tree.SelectedNode;
            }
        }
    }

    /// <summary>
    /// The images shown left of a node's text.
    /// </summary>
    public class ImagesCollection : List<object>
    {
        private UltraTreeNode node;

        internal ImagesCollection(UltraTreeNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// Only Add refreshes what the node shows; the list's own Insert, indexer, Remove and Clear
        /// change the list without updating the node, and only a first entry that is an Image is
        /// drawn, where UltraTree draws each of the left images.
        /// </summary>
        public new void Add(object image)
        {
            base.Add(image);
            node.attached();
        }
    }

    public class UltraTreeNode : TreeNode
    {
        private TreeNodesCollection nodes;
        private ImagesCollection leftImages;
        private Override nodeOverride = new Override();

        public UltraTreeNode()
        {
            nodes = new TreeNodesCollection(base.Nodes);
            leftImages = new ImagesCollection(this);
        }

        public new TreeNodesCollection Nodes { get { return nodes; } }
        public new UltraTreeNode Parent { get { return (UltraTreeNode)base.Parent; } }
        public ImagesCollection LeftImages { get { return leftImages; } }
        public Override Override { get { return nodeOverride; } }
        public UltraTree Control { get { return (UltraTree)TreeView; } }

        /// <summary>
        /// The collection that holds this node: its parent's children or the tree's roots.
        /// </summary>
        public TreeNodesCollection ParentNodesCollection
        {
            get
            {
                if (Parent != null)
                    return Parent.Nodes;
                return Control == null ? null : Control.Nodes;
            }
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }

        public bool Selected
        {
            get { return TreeView != null && TreeView.SelectedNode == this; }
            set
            {
                if (TreeView == null)
                    return;
                if (value)
                    TreeView.SelectedNode = this;
                else if (IsSelected)
                    TreeView.SelectedNode = null;
            }
        }

        /// <summary>
        /// The node's row on screen, or null when the node is not shown.
        /// </summary>
        public TreeNodeUIElement UIElement
        {
            get
            {
                if (TreeView == null || !IsVisible)
                    return null;
                return new TreeNodeUIElement(this);
            }
        }

        public UltraTreeNode GetSibling(NodePosition position)
        {
            switch (position)
            {
                case NodePosition.Next: return (UltraTreeNode)NextNode;
                case NodePosition.Previous: return (UltraTreeNode)PrevNode;
                case NodePosition.First: return ParentNodesCollection == null ? this : ParentNodesCollection[0];
                default: return ParentNodesCollection == null ? this : ParentNodesCollection[ParentNodesCollection.Count - 1];
            }
        }

        public void CollapseAll()
        {
            Collapse(false);
        }

        public void BringIntoView()
        {
            EnsureVisible();
        }

        /// <summary>
        /// Scrolls the node into view, with its shown children below it when includeChildren is set.
        /// </summary>
        public void BringIntoView(bool includeChildren)
        {
            if (includeChildren && IsExpanded && base.Nodes.Count > 0)
                base.Nodes[base.Nodes.Count - 1].EnsureVisible();
            EnsureVisible();
        }

        /// <summary>
        /// Shows the node's first left image once the node is in a tree; called when either happens.
        /// </summary>
        internal void attached()
        {
            UltraTree tree = TreeView as UltraTree;
            if (tree == null)
                return;
            if (leftImages.Count > 0 && leftImages[0] is Image)
                ImageKey = SelectedImageKey = tree.imageKey((Image)leftImages[0]);
            foreach (UltraTreeNode child in base.Nodes)
                child.attached();
        }
    }

    public class UltraTree : TreeView, ISupportInitialize
    {
        private TreeNodesCollection nodes;
        private SelectedNodesCollection selectedNodes;
        private ImageList images = new ImageList();
        private Dictionary<Image, string> imageKeys = new Dictionary<Image, string>();
        private AppearanceHolder appearance;
        private ColumnSettings columnSettings = new ColumnSettings();
        private UIElementBorderStyle borderStyle;
        private TreeNode lastTopNode, hotNode;
        private UltraTreeNode activeNode;
        private Color hotBackColor, hotForeColor;

        public new event AfterNodeSelectEventHandler AfterSelect;
        public new event AfterNodeChangedEventHandler AfterExpand;
        public new event AfterNodeChangedEventHandler AfterCollapse;
        public event TreeScrollEventHandler Scroll;
        public event EventHandler SelectionDragStart;

        public UltraTree()
        {
            nodes = new TreeNodesCollection(base.Nodes);
            selectedNodes = new SelectedNodesCollection(this);
            Override = new Override();
            images.ColorDepth = ColorDepth.Depth32Bit;
            // Nodes without an image of their own show this blank one.
            images.Images.Add(new Bitmap(16, 16));
            ImageList = images;
        }

        public new TreeNodesCollection Nodes { get { return nodes; } }
        public SelectedNodesCollection SelectedNodes { get { return selectedNodes; } }
        // the node the user last picked; a node's Selected alone leaves it, as in UltraTree
        public UltraTreeNode ActiveNode { get { return activeNode; } set { activeNode = value; SelectedNode = value; } }
        public Appearance Appearance { get { return holder().get(); } set { holder().set(value); } }
        public ColumnSettings ColumnSettings { get { return columnSettings; } }
        public Override Override { get; set; }
        /// <summary>
        /// Stored only: this stub puts no padding between a node's image and its text, unlike
        /// UltraTree.
        /// </summary>
        public int ImagePadding { get; set; }
        public Color ImageTransparentColor { get { return images.TransparentColor; } set { images.TransparentColor = value; } }
        public Color NodeConnectorColor { get { return LineColor; } set { LineColor = value; } }
        /// <summary>
        /// Every style other than None becomes the TreeView's one kind of line and reads back as
        /// Dotted, unlike UltraTree, which draws and returns the style that was set.
        /// </summary>
        public NodeConnectorStyle NodeConnectorStyle { get { return ShowLines ? NodeConnectorStyle.Dotted : NodeConnectorStyle.None; } set { ShowLines = value != NodeConnectorStyle.None; } }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                // Every border style other than None becomes a single line here, where UltraTree
                // draws each style as set.
                base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public UltraTreeNode GetNodeFromPoint(Point point)
        {
            return (UltraTreeNode)GetNodeAt(point);
        }

        public UltraTreeNode GetNodeFromPoint(int x, int y)
        {
            return (UltraTreeNode)GetNodeAt(x, y);
        }

        internal string imageKey(Image image)
        {
            string key;
            if (!imageKeys.TryGetValue(image, out key))
            {
                key = "image" + imageKeys.Count;
                imageKeys[image] = key;
                images.Images.Add(key, image);
            }
            return key;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
                activeNode = (UltraTreeNode)e.Node;
            base.OnAfterSelect(e);
            if (AfterSelect != null)
                AfterSelect(this, new SelectEventArgs(selectedNodes));
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (AfterExpand != null)
                AfterExpand(this, new NodeEventArgs((UltraTreeNode)e.Node));
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            if (AfterCollapse != null)
                AfterCollapse(this, new NodeEventArgs((UltraTreeNode)e.Node));
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // UltraTree activates the node pressed before its drag starts
            ActiveNode = (UltraTreeNode)e.Item;
            base.OnItemDrag(e);
            if (SelectionDragStart != null)
                SelectionDragStart(this, e);
        }

        /// <summary>
        /// Lights the node under the mouse when the tree's or the node's Override asks for hot tracking.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            TreeNode node = GetNodeAt(e.Location);
            if (node != hotNode)
            {
                if (hotNode != null && hotNode.TreeView == this)
                {
                    hotNode.BackColor = hotBackColor;
                    hotNode.ForeColor = hotForeColor;
                }
                hotNode = null;
                UltraTreeNode unode = node as UltraTreeNode;
                // Only the BackColor and ForeColor of the tree's HotTrackingNodeAppearance are
                // applied, by setting them on the node and putting the old ones back when the
                // mouse leaves it; a node's own HotTrackingNodeAppearance is not looked at.
                if (unode != null && Override.HotTrackingNodeAppearance != null && (unode.Override.HotTracking == DefaultableBoolean.True || (unode.Override.HotTracking == DefaultableBoolean.Default && Override.HotTracking == DefaultableBoolean.True)))
                {
                    hotNode = node;
                    hotBackColor = node.BackColor;
                    hotForeColor = node.ForeColor;
                    node.BackColor = Override.HotTrackingNodeAppearance.BackColor;
                    node.ForeColor = Override.HotTrackingNodeAppearance.ForeColor;
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Raises Scroll whenever the first shown node changes, whatever scrolled the tree.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (Scroll != null && IsHandleCreated && TopNode != lastTopNode)
            {
                lastTopNode = TopNode;
                Scroll(this, new TreeScrollEventArgs());
            }
        }

        private AppearanceHolder holder()
        {
            return appearance ?? (appearance = new AppearanceHolder(this));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
