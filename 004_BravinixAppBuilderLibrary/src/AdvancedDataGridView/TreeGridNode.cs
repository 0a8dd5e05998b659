using System.Windows.Forms;

namespace AdvancedDataGridView
{
    /// <summary>
    /// A row of a TreeGridView that can hold child rows. Children are in the grid's rows only
    /// while every node above them is expanded.
    /// </summary>
    public class TreeGridNode : DataGridViewRow
    {
        internal TreeGridView _grid;
        internal TreeGridNode _parent;
        internal bool _isExpanded;
        private TreeGridNodeCollection _nodes;

        public TreeGridNode()
        {
            _nodes = new TreeGridNodeCollection(this);
        }

        public TreeGridNodeCollection Nodes
        {
            get { return _nodes; }
        }

        /// <summary>
        /// Top-level nodes are level 1; the grid's hidden root is level 0.
        /// </summary>
        internal int Level
        {
            get { return _parent == null ? 0 : _parent.Level + 1; }
        }

        /// <summary>
        /// True for the root and for a node whose row is in the grid.
        /// </summary>
        internal bool IsShown
        {
            get { return _parent == null || (_grid != null && base.DataGridView == _grid && this.Index >= 0); }
        }

        internal void Expand()
        {
            ExpandingEventArgs e = new ExpandingEventArgs(this);
            _grid.OnNodeExpanding(e);
            if (e.Cancel)
                return;
            _isExpanded = true;
            int rowIndex = this.Index + 1;
            foreach (TreeGridNode child in _nodes)
                rowIndex = child.ShowRows(rowIndex);
            _grid.OnNodeExpanded(new ExpandedEventArgs(this));
        }

        internal void Collapse()
        {
            CollapsingEventArgs e = new CollapsingEventArgs(this);
            _grid.OnNodeCollapsing(e);
            if (e.Cancel)
                return;
            foreach (TreeGridNode child in _nodes)
                child.HideRows();
            _isExpanded = false;
            _grid.OnNodeCollapsed(new CollapsedEventArgs(this));
        }

        /// <summary>
        /// Inserts this row, and the rows of its expanded children, at rowIndex; returns the index
        /// after the last one.
        /// </summary>
        internal int ShowRows(int rowIndex)
        {
            _grid.Rows.Insert(rowIndex++, this);
            if (_isExpanded)
            {
                foreach (TreeGridNode child in _nodes)
                    rowIndex = child.ShowRows(rowIndex);
            }
            return rowIndex;
        }

        internal void HideRows()
        {
            if (_isExpanded)
            {
                foreach (TreeGridNode child in _nodes)
                    child.HideRows();
            }
            if (IsShown)
                _grid.Rows.Remove(this);
        }

        /// <summary>
        /// The grid row index after this node and its shown descendants.
        /// </summary>
        internal int NextRowIndex()
        {
            int rowIndex = _parent == null ? 0 : this.Index + 1;
            if (_isExpanded)
            {
                foreach (TreeGridNode child in _nodes)
                {
                    if (child.IsShown)
                        rowIndex = child.NextRowIndex();
                }
            }
            return rowIndex;
        }
    }
}
