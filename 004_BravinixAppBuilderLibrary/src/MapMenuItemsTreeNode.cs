/*
 * Tree node that shows a map object's menu items as child nodes and reads or changes them only
 * through three delegates supplied by its owner. RefreshTreeNode pulls the current array from the
 * getter and builds one MapMenuItemTreeNode per item. The constructor calls RefreshTreeNode, so
 * the delegates must be ready before construction. getItems returns the cached array, which is
 * replaced only by a refresh or by addItem.
 */
using Bravinix.ProjectObjectModel;
using Infragistics.Win.UltraWinTree;

namespace Bravinix.AppBuilder.Library
{
    public class MapMenuItemsTreeNode :UltraTreeNode, IMapTreeNodeInterface
    {
        public delegate mapMenuItem[] addMenuItems(mapMenuItem updatedelegate);
        public delegate void deleteMenuItem(mapMenuItem todelete);
        public delegate mapMenuItem[] getMenuItems();
        addMenuItems updater;
        deleteMenuItem deleter;
        getMenuItems getter;
        mapMenuItem[] _mapMenuItems;
        mapObject parent;

        public MapMenuItemsTreeNode(addMenuItems updatedg, deleteMenuItem deleter,getMenuItems getter, mapObject parent)
        {
            this.LeftImages.Add(Pictures.Menu);
            this.updater = updatedg;
            this.deleter = deleter;
            this.getter = getter;
            this.parent = parent;
            RefreshTreeNode();
        }

        #region IMapTreeNodeInterface Members

        public void addItem(mapMenuItem newitem)
        {
            _mapMenuItems = updater(newitem);
            // addItem leaves the child nodes untouched; call RefreshTreeNode to show the new item.
            parent.setParentReferences(parent.mParent);
        }

        public void deleteItem(mapMenuItem newitem)
        {
            // Neither the cached array nor the child nodes change here, so getItems can still list
            // the deleted item until the next refresh.
            deleter(newitem);
        }

        public mapMenuItem[] getItems()
        {
            return _mapMenuItems;
        }

        public mapObject GetMapObject()
        {
            return parent;
        }

        public string GetMapObjectType()
        {
            return this.Text;
        }

        public UltraTreeNode GetTreeNode()
        {
            return this;
        }

        public void RefreshTreeNode()
        {
            // Clearing first makes a refresh replace the children rather than append them; a null
            // array from the getter leaves the node empty.
            this.Nodes.Clear();
            _mapMenuItems = getter();
            if (_mapMenuItems != null)
            {
                IMapTreeNodeInterface child = null;
                if (_mapMenuItems.Length > 0)
                {
                    for (int k = 0; k < _mapMenuItems.Length; k++)

                    {
                        child = new MapMenuItemTreeNode(_mapMenuItems[k]);
                        this.Nodes.Add(child.GetTreeNode());
                    }
                }
            }
        }

        #endregion

        #region IMapTreeNodeInterface Members


        public IMapTreeNodeInterface AddNew()
        {
            return null;
        }

        #endregion






        #region IMapTreeNodeInterface Members

        public void Delete()
        {
        }

        #endregion
    }
}
