/*
 * Shows a mapGrid as a tree node with three children in a fixed order: a "Click Menu" node bound
 * to the grid's menuitems array, a "Context Menu" node bound to its contextmenus array, and a
 * forms node. Each menu node gets delegates that add to, remove from and read the grid's array,
 * and each change writes the array returned by mapArrays back into the grid field. RefreshTreeNode
 * rebuilds all children. RefreshMenus replaces only the two menu nodes, so it depends on them
 * staying at positions 0 and 1.
 */
using Infragistics.Win.UltraWinTree;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapGridTreeNode : UltraTreeNode, IMapTreeNodeInterface
    {
        private mapGrid _mapGrid;

        public MapGridTreeNode(mapGrid mapGrid)
        {
            Override.HotTracking = Infragistics.Win.DefaultableBoolean.True;
            LeftImages.Add(Pictures.GridPlacement);

            _mapGrid = mapGrid;  
            RefreshTreeNode();
        }

        public void RefreshMenus(bool expand)
        {
            // The first RemoveAt shifts the context menu node down to index 0, so the second
            // RemoveAt(0) removes it. The node must already have both menu children.
            Nodes.RemoveAt(0); //assumed that click options are 1st
            Nodes.RemoveAt(0); //assumed that context options are 2nd

            // The click node is inserted at 0 and then the context node at 1, which restores the
            // original order ahead of the forms node.
            addClickMenuNode();
            addContextMenuNode();

            if (expand)
            {
                Expanded = true;
            }
        }

        public mapObject GetMapObject()
        {
            return _mapGrid;
        }

        public string GetMapObjectType()
        {
            return _mapGrid.GetType().ToString();
        }

        public UltraTreeNode GetTreeNode()
        {
            return this;
        }

        private void addClickMenuNode()
        {

            // The add and remove delegates store the returned array back in _mapGrid.menuitems.
            // The getter reads the field each time, so it sees the current array and not one
            // captured at creation.
            MapMenuItemsTreeNode clickmenus = new MapMenuItemsTreeNode(delegate(mapMenuItem item) { _mapGrid.menuitems = mapArrays.InsertAtEnd<mapMenuItem>(_mapGrid.menuitems, item); return _mapGrid.menuitems; }, delegate(mapMenuItem item) { _mapGrid.menuitems = mapArrays.RemoveItem<mapMenuItem>(_mapGrid.menuitems, item); }, delegate() { return _mapGrid.menuitems; }, _mapGrid);
            clickmenus.Text = "Click Menu";
            Nodes.Insert(0, clickmenus.GetTreeNode());
        }

        private void addContextMenuNode()
        {
            MapMenuItemsTreeNode contextmenus = new MapMenuItemsTreeNode(delegate(mapMenuItem item) { _mapGrid.contextmenus = mapArrays.InsertAtEnd<mapMenuItem>(_mapGrid.contextmenus, item); return _mapGrid.contextmenus; }, delegate(mapMenuItem item) { _mapGrid.contextmenus = mapArrays.RemoveItem<mapMenuItem>(_mapGrid.contextmenus, item); }, delegate() { return _mapGrid.contextmenus; }, _mapGrid);
            contextmenus.Text = "Context Menu";
            Nodes.Insert(1, contextmenus.GetTreeNode());
        }
          
        public void RefreshTreeNode()
        {
            // Clearing first keeps repeated refreshes from stacking duplicate children.
            Nodes.Clear();

            Text = _mapGrid.ToString();

            addClickMenuNode();
            addContextMenuNode();

            // forms
            MapFormsTreeNode forms = new MapFormsTreeNode(_mapGrid.forms, _mapGrid);
            Nodes.Add(forms.GetTreeNode());

           Expanded = true;
        }

        /// <summary>
        /// No child object can be created from this node, so this returns null.
        /// </summary>
        public IMapTreeNodeInterface AddNew()
        {
            return null;
        }

        public void Delete()
        {
            GetMapObject().DeleteMe();
        }

    }
}
