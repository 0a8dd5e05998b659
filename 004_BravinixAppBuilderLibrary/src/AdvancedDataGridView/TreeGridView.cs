using System.Windows.Forms;

namespace AdvancedDataGridView
{
    /// <summary>
    /// A DataGridView whose rows form a tree: Nodes holds the top-level rows, and a TreeGridColumn
    /// shows the indent and the expand / collapse box of each row.
    /// </summary>
    public class TreeGridView : DataGridView
    {
        private TreeGridNode _root;
        private ImageList _imageList;

        public event ExpandingEventHandler NodeExpanding;
        public event ExpandedEventHandler NodeExpanded;
        public event CollapsingEventHandler NodeCollapsing;
        public event CollapsedEventHandler NodeCollapsed;

        public TreeGridView()
        {
            // The root is never a row; it is always expanded so its children are always shown.
            _root = new TreeGridNode();
            _root._grid = this;
            _root._isExpanded = true;
        }

        public TreeGridNodeCollection Nodes
        {
            get { return _root.Nodes; }
        }

        public ImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; }
        }

        /// <summary>
        /// Rows.Clear() empties the tree as well.
        /// </summary>
        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            if (this.Rows.Count == 0)
                _root.Nodes.Clear();
        }

        internal void OnNodeExpanding(ExpandingEventArgs e)
        {
            if (NodeExpanding != null)
                NodeExpanding(this, e);
        }

        internal void OnNodeExpanded(ExpandedEventArgs e)
        {
            if (NodeExpanded != null)
                NodeExpanded(this, e);
        }

        internal void OnNodeCollapsing(CollapsingEventArgs e)
        {
            if (NodeCollapsing != null)
                NodeCollapsing(this, e);
        }

        internal void OnNodeCollapsed(CollapsedEventArgs e)
        {
            if (NodeCollapsed != null)
                NodeCollapsed(this, e);
        }
    }
}
