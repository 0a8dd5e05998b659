/*
 * Event argument types that carry the TreeGridNode being expanded or collapsed. The Collapsing and
 * Expanding arguments derive from CancelEventArgs, so they also carry a Cancel flag that a handler
 * may set. The Collapsed and Expanded arguments share TreeGridNodeEventBase, which holds only the
 * node.
 */
using System.ComponentModel;

namespace AdvancedDataGridView
{
    public class TreeGridNodeEventBase
    {
        /// <summary>
        /// Set once in the constructor and never changed, because the property has no setter.
        /// </summary>
        private TreeGridNode _node;

        public TreeGridNodeEventBase(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node
        {
            get
            {
                return _node;
            }
        }
    }

    public class CollapsingEventArgs: CancelEventArgs
    {
        private TreeGridNode _node;

        /// <summary>
        /// Because this constructor is private, callers must supply a node to create an instance.
        /// </summary>
        private CollapsingEventArgs(){}

        public CollapsingEventArgs(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node
        {
            get
            {
                return _node;
            }
        }
    }

    public class CollapsedEventArgs : TreeGridNodeEventBase
    {
        public CollapsedEventArgs(TreeGridNode node) : base(node){ }
    }

    public class ExpandingEventArgs : CancelEventArgs
    {
        private TreeGridNode _node;

        private ExpandingEventArgs() { }

        public ExpandingEventArgs(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node
        {
            get
            {
                return _node;
            }
        }
    }

    public class ExpandedEventArgs : TreeGridNodeEventBase
    {
        public ExpandedEventArgs(TreeGridNode node) : base(node) { }
    }
}
