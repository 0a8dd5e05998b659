/*
 * A tree node labelled "Forms" shows an array of mapOption entries as child MapOptionTreeNode
 * nodes. The constructor stores the options and the owning mapObject, sets the icon, builds the
 * children when options are given, and expands the node. RefreshForms replaces the array and
 * rebuilds the children. RefreshTreeNode passes the refresh down to each existing child.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapFormsTreeNode : UltraTreeNode, IMapTreeNodeInterface
    {
        private mapOption[] _mapOptions;
        private mapObject parent;

        public MapFormsTreeNode(mapOption[] mapOptions, mapObject parent) : base()
        {
            _mapOptions = mapOptions;
            this.parent = parent;
            Text = "Forms";

            LeftImages.Add(Pictures.forms);

            if (mapOptions != null)
                RefreshForms(_mapOptions);
            Expanded = true;
        }

        public void RefreshForms(mapOption[] mapOptions)
        {
            this._mapOptions = mapOptions;
            // Clearing first means each call rebuilds the children from scratch, so repeated
            // refreshes never duplicate nodes.
            Nodes.Clear();
            IMapTreeNodeInterface node = null;

            // The array must be non-null, because Length is read without a check. An empty array
            // leaves the node with no children after the Clear.
            if (_mapOptions.Length > 0)
            {
                for (int i = 0; i < this._mapOptions.Length; i++)
                {
                    node = new MapOptionTreeNode(this._mapOptions[i]);
                    Nodes.Add(node.GetTreeNode());
                }
            }
        }

        public mapObject GetMapObject()
        {
            // Returns the mapObject given to the constructor, not the options.
            return this.parent;
        }

        public string GetMapObjectType()
        {
            return "Forms";
        }

        public UltraTreeNode GetTreeNode()
        {
            return this;
        }

        public void RefreshTreeNode()
        {
            // The foreach casts every node in Nodes.All to IMapTreeNodeInterface, so each one must
            // implement it.
            if (_mapOptions != null)
                foreach (IMapTreeNodeInterface node in this.Nodes.All)
                    node.RefreshTreeNode();
        }

        public IMapTreeNodeInterface AddNew()
        {
            return null;
        }

        public void Delete()
        {
        }
    }
}
