using System.Collections;
using System.Collections.Generic;

namespace AdvancedDataGridView
{
    /// <summary>
    /// The children of a TreeGridNode (or the top-level nodes of a TreeGridView). A node added
    /// under a shown, expanded parent gets its row in the grid at once.
    /// </summary>
    public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
    {
        private TreeGridNode _owner;
        private List<TreeGridNode> _list = new List<TreeGridNode>();

        internal TreeGridNodeCollection(TreeGridNode owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Adds a node whose cells hold values, one per column in column order.
        /// </summary>
        public TreeGridNode Add(params object[] values)
        {
            TreeGridNode node = new TreeGridNode();
            node._grid = _owner._grid;
            node._parent = _owner;
            node.CreateCells(_owner._grid, values);
            if (_owner.IsShown && _owner._isExpanded)
                node.ShowRows(_owner.NextRowIndex());
            _list.Add(node);
            return node;
        }

        internal int Count
        {
            get { return _list.Count; }
        }

        internal void Clear()
        {
            _list.Clear();
        }

        public IEnumerator<TreeGridNode> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
