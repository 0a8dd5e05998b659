/******************************************************

  File:
     MapOptionTreeNode.cs

  Description:
     The map option tree node has these subnodes
     Cancel menu and Context menu are MapMenuItemsTreeNode
     Map Grids are MapGridTreeNode
******************************************************/
using Infragistics.Win.UltraWinTree;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// a UltraTreeNode wrapper for mapOption objects
    /// </summary>
    public class MapOptionTreeNode : UltraTreeNode, IMapTreeNodeInterface
    {
        /// <summary>
        /// The option shown by this node; it stays null when null is passed, and then neither
        /// constructor sets text, image, children or the change handler.
        /// </summary>
        private mapOption _mapOption;
        
        /// <summary>
        /// constructor. Builds the menu and grid child nodes
        /// </summary>
        /// <param name="mapOption">the option shown by this node</param>
        public MapOptionTreeNode(mapOption mapOption)
        {
            // With a null option the node is left as a bare UltraTreeNode with no text or
            // children.
            if (mapOption != null)
            {
                _mapOption = mapOption;
                setName();
                this.Override.HotTracking = Infragistics.Win.DefaultableBoolean.True;
                this.LeftImages.Add(Pictures.htmldoc);
                // The cancel menu child gets three delegates over escapemenus: append, remove and
                // read. The results of InsertAtEnd and RemoveItem are assigned back to the
                // option's field, so after each change the option holds the current array.
                // Appending also returns that array to the child.
                MapMenuItemsTreeNode cancelMenusNode = new MapMenuItemsTreeNode(
                    delegate(mapMenuItem item)
                    {
                        mapOption.escapemenus = mapArrays.InsertAtEnd<mapMenuItem>
                            (mapOption.escapemenus, item);
                        return mapOption.escapemenus;
                    },
                    delegate(mapMenuItem item)
                    {
                        mapOption.escapemenus = mapArrays.RemoveItem<mapMenuItem>
                            (mapOption.escapemenus, item);
                    },
                    delegate() { return mapOption.escapemenus; },
                    mapOption);
                cancelMenusNode.Text = "Cancel Menu";
                this.Nodes.Add(cancelMenusNode);
                // Same pattern as the cancel menu, but every delegate works on contextmenus, so
                // the two menu nodes never share a list.
                MapMenuItemsTreeNode contextMenusNode = new MapMenuItemsTreeNode(
                    delegate(mapMenuItem item)
                    {
                        mapOption.contextmenus = mapArrays.InsertAtEnd<mapMenuItem>
                            (mapOption.contextmenus, item);
                        return mapOption.contextmenus;
                    },
                    delegate(mapMenuItem item)
                    {
                        mapOption.contextmenus = mapArrays.RemoveItem<mapMenuItem>
                            (mapOption.contextmenus, item);
                    },
                    delegate() { return mapOption.contextmenus; },
                    mapOption);
                contextMenusNode.Text = "Context Menu";
                this.Nodes.Add(contextMenusNode);
                // Grid nodes are added after the two menu nodes. The child order is therefore
                // Cancel Menu, then Context Menu, then one MapGridTreeNode per grid in tab and
                // field order.
                addChildGrids(delegate(mapGrid obj)
                    {
                        MapGridTreeNode child = new MapGridTreeNode(obj);
                        this.Nodes.Add(child);
                    });
                // The subscription lets RefreshTreeNode rebuild the children when the option's
                // items change. Only this constructor subscribes.
                _mapOption.propertyChanged +=
                    new mapObject.PropertyChangedHandler(_mapOption_propertyChanged);
                this.Expanded = true;
            }
        }

        /// <summary>
        /// Callback type used by addChildGrids, so the constructor and RefreshTreeNode can share
        /// the grid search and each add its own children.
        /// </summary>
        private delegate void handleGrid(mapGrid grid);
        /// <summary>
        /// pass every grid found in the option's tabs to the delegate
        /// </summary>
        private void addChildGrids(handleGrid delegate1)
        {
            // A missing tabs object, a missing tab array, or a tab without fields or Items is
            // skipped rather than failing. Among the items, only mapGrid instances reach the
            // delegate, and other field types are ignored.
            if (_mapOption.tabs != null)
            {
                mapTabs tabs = _mapOption.tabs;
                if (tabs.tab != null)
                {
                    foreach (mapTab tab in tabs.tab)
                        if (tab.fields != null && tab.fields.Items != null)
                        {
                            foreach (mapObject Item in tab.fields.Items)
                            {
                                if (Item is mapGrid)
                                {
                                   delegate1((mapGrid)Item);
                                } 

                            }
                        }
                }

            }         
        }

        // when map is updated, refresh display
        private void _mapOption_propertyChanged(mapObject owner, string propertyName)
        {
            // Only the "itemsField" notification rebuilds the node. Any other property name,
            // including a change of id, leaves the text and children as they are until the next
            // refresh.
            if (propertyName == "itemsField")
            {
                RefreshTreeNode();
            }
        }

        /// <summary>
        /// This constructor takes a caller-supplied label and a different image. It builds no menu
        /// or grid children and does not subscribe to propertyChanged, so the node is not rebuilt
        /// when items change.
        /// </summary>
        public MapOptionTreeNode(mapOption mapOption, string name)
        {
            if (mapOption != null)
            {
                _mapOption = mapOption;
                Text = name;
                base.Override.HotTracking = Infragistics.Win.DefaultableBoolean.True;
                this.LeftImages.Add(Pictures.MenuItemDefn);
            }
        }

        public mapObject GetMapObject()
        {
            return _mapOption;
        }

        /// <summary>
        /// Returns the option's full runtime type name.
        /// </summary>
        public string GetMapObjectType()
        {
            return _mapOption.GetType().ToString();
        }

        public UltraTreeNode GetTreeNode()
        {
            return this;
        }

        /// <summary>
        /// update the node
        /// </summary>
        private void setName()
        {
            if (_mapOption != null)
            {
                this.Text = _mapOption.id;
            }
        }

        public void RefreshTreeNode()
        {
            if (_mapOption != null)
            {
                // Clearing first means a rebuild replaces the children instead of adding
                // duplicates. The delegates below read the _mapOption field rather than a
                // constructor parameter, but the children are built in the same order as in the
                // first constructor.
                this.Nodes.Clear();
                setName();
                MapMenuItemsTreeNode cancelMenusNode = new MapMenuItemsTreeNode(
                            delegate(mapMenuItem item)
                            {
                                _mapOption.escapemenus = mapArrays.InsertAtEnd<mapMenuItem>
                                    (_mapOption.escapemenus, item);
                                return _mapOption.escapemenus;
                            },
                            delegate(mapMenuItem item)
                            {
                                _mapOption.escapemenus = mapArrays.RemoveItem<mapMenuItem>
                                    (_mapOption.escapemenus, item);
                            },
                            delegate() { return _mapOption.escapemenus; },
                            _mapOption);
                cancelMenusNode.Text = "Cancel Menu";
                this.Nodes.Add(cancelMenusNode);
                MapMenuItemsTreeNode contextMenusNode = new MapMenuItemsTreeNode(
                    delegate(mapMenuItem item)
                    {
                        _mapOption.contextmenus = mapArrays.InsertAtEnd<mapMenuItem>
                            (_mapOption.contextmenus, item);
                        return _mapOption.contextmenus;
                    },
                    delegate(mapMenuItem item)
                    {
                        _mapOption.contextmenus = mapArrays.RemoveItem<mapMenuItem>
                            (_mapOption.contextmenus, item);
                    },
                    delegate() { return _mapOption.contextmenus; },
                    _mapOption);
                contextMenusNode.Text = "Context Menu";

                this.Nodes.Add(contextMenusNode);
                addChildGrids(delegate(mapGrid obj)
                {
                    MapGridTreeNode child = new MapGridTreeNode(obj);
                    this.Nodes.Add(child);
                });
            }
        }


        /// <summary>
        /// This node creates no new child objects, so callers always receive null.
        /// </summary>
        public IMapTreeNodeInterface AddNew()
        {
            return null;
        }

        /// <summary>
        /// Deletion is forwarded to the option's DeleteMe. This method itself does not remove the
        /// node from the tree.
        /// </summary>
        public void Delete()
        {
            GetMapObject().DeleteMe();
        }
    }
}
