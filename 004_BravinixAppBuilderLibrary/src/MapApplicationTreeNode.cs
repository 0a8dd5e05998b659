/*
 * Shows a map application as the root of a tree. The constructor adds a metadata child when the
 * application has metadata and a forms child when it has forms, then expands the node.
 * RefreshTreeNode updates this node's caption and passes the refresh on to its child nodes through
 * the shared interface. Delete removes the underlying model object, not the tree node.
 */
using System.Windows.Forms;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapApplicationTreeNode : UltraTreeNode, IMapTreeNodeInterface
    {
        /// <summary>
        /// The model object behind this node; it stays null if the constructor got null, and
        /// RefreshTreeNode checks for that.
        /// </summary>
        private mapApplication _mapApplication;

        public MapApplicationTreeNode(mapApplication mapApplication)
        {
            // With a null application the node is left with no caption, image or children.
            if (mapApplication != null)
            {
                _mapApplication = mapApplication;
                Text = "Application: " + mapApplication.name;
                LeftImages.Add(Pictures.application_16_20);

                // The metadata child is handled through IMapTreeNodeInterface, so GetTreeNode
                // supplies the actual UltraTreeNode that gets added.
                IMapTreeNodeInterface metadataNode = null;
                if (_mapApplication.metadata != null)
                {
                    metadataNode = new MapMetaDataTreeNode(_mapApplication.metadata);
                    Nodes.Add(metadataNode.GetTreeNode());
                }
                if (_mapApplication.forms != null)
                {
                    MapFormsTreeNode formsNode = new MapFormsTreeNode(_mapApplication.forms, _mapApplication);
                    Nodes.Add(formsNode);
                }
                Expanded = true;
            }
        }

        /// <summary>
        /// Recursively appends to screenstabs one option node for each option that has tabs,
        /// captioned "Detail " plus the grid name. It then searches every tab's field items for
        /// grids and repeats the walk on each grid's forms, using the grid's table as the new name.
        /// For example, a grid on table "orders" yields "Detail orders" nodes for its options.
        /// </summary>
        void addDetailScreens(List<UltraTreeNode> screenstabs, mapOption[] opts, string gridname)
        {
            // The recursion stops on a grid with no forms.
            if (opts == null)
                return;
            foreach (mapOption opt in opts)
            {
                if (opt.tabs != null)
                {
                    mapTabs tabs = opt.tabs;
                    screenstabs.Add(new MapOptionTreeNode(opt, "Detail " + gridname));
                    if (tabs.tab != null)
                        foreach (mapTab tab in tabs.tab)
                        {
                            if (tab.fields != null)
                                if (tab.fields.Items != null)
                                    foreach (mapObject obj in ((object[])tab.fields.Items))
                                    {
                                        if (obj is mapGrid)
                                        {
                                            mapGrid g = (mapGrid)obj;
                                            addDetailScreens(screenstabs, g.forms, g.table);
                                        }
                                    }
                        }
                }
            }
        }

        #region IMapTreeNodeInterface Members

        public mapObject GetMapObject()
        {
            return _mapApplication;
        }
        public string GetMapObjectType()
        {
            return _mapApplication.GetType().ToString();
        }
        public string GetMapObjectDescription()
        {
            return _mapApplication.ToString();
        }
        public UltraTreeNode GetTreeNode()
        {
            return this;
        }
        public void RefreshTreeNode()
        {
            if (_mapApplication != null)
            {
                Text = "Application: " + _mapApplication.name;
                // Each node in Nodes.All must implement IMapTreeNodeInterface, or the cast below
                // throws InvalidCastException.
                foreach (object o in Nodes.All)
                {
                    IMapTreeNodeInterface mo = (IMapTreeNodeInterface)o;
                    mo.RefreshTreeNode();
                }
            }
        }

        /// <summary>
        /// This node offers no way to create a child, so it always returns null.
        /// </summary>
        public IMapTreeNodeInterface AddNew()
        {
            return null;
        }

        public void Delete()
        {
            // This deletes only through the model's DeleteMe; removing the node from the tree is
            // left to the caller.
            GetMapObject().DeleteMe();
        }

        #endregion
    }

}
