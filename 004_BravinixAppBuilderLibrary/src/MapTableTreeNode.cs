/*
 * Shows a mapTable as a tree node labelled with a prefix plus a name. It has at most one child
 * node, which lists the table's detail tables. A null table gives an unlabelled, childless node
 * whose _mapTable is null. isLocked and EditSuffix are stored for callers and are not read here.
 */
using Infragistics.Win.UltraWinTree;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapTableTreeNode : UltraTreeNode, IMapTreeNodeInterface
    {
        private mapTable _mapTable;
        private tableTypes editSuffix;

        private string nodeprefix;

        public tableTypes EditSuffix
        {
            get { return editSuffix; }
            set { editSuffix = value; }
        }

        public bool isLocked;
        /// <summary>
        /// isLocked defaults to false.
        /// </summary>
        public MapTableTreeNode(mapTable _mapTable, string nodeprefix, tableTypes editSuffix, string name) : this(_mapTable, nodeprefix, editSuffix, name, false) { }

        public MapTableTreeNode(mapTable mapTable, string nodeprefix, tableTypes editSuffix, string name, bool isLocked)
        {
            this.isLocked = isLocked;
            this.editSuffix = editSuffix;
            this.nodeprefix = nodeprefix;

            if (mapTable != null)
            {
                this._mapTable = mapTable;

                // For example, prefix "T:" and name "Orders" give "T:Orders". RefreshTreeNode
                // later uses _mapTable.name instead of this argument.
                Text = nodeprefix + name;

                LeftImages.Add(Pictures.TableDefn);

                // At construction a child is added only for a non-empty array. RefreshTreeNode
                // adds one for any non-null array, including an empty one.
                if (_mapTable.detailtables != null && _mapTable.detailtables.Length > 0)
                { 
                    IMapTreeNodeInterface detailNode = new MapTablesTreeNode(new mapTableArray(_mapTable,_mapTable.detailtables, "Detail Tables", tableTypes.detailtable, null));
                    Nodes.Add(detailNode.GetTreeNode());
                    Expanded = true;
                }
                else if(mapTable.mParent is mapApplication)
                {
                    Expanded = true;
                }

                Override.HotTracking = Infragistics.Win.DefaultableBoolean.True;
            }
        }

        public mapObject GetMapObject()
        {
            return _mapTable;
        }

        public string GetMapObjectType()
        {
            return _mapTable.GetType().ToString();
        }

        public UltraTreeNode GetTreeNode()
        {
            return this;
        }

        public void RefreshTreeNode()
        {
            // If the table or its detailtables is null, the node ends with no children and its
            // Text is left unchanged.
            Nodes.Clear();

            if (_mapTable != null && _mapTable.detailtables != null)
            {
                Text = nodeprefix + _mapTable.name;

                IMapTreeNodeInterface detailNode = new MapTablesTreeNode(new mapTableArray(_mapTable, _mapTable.detailtables, "Detail Tables", tableTypes.detailtable, null));
                Nodes.Add(detailNode.GetTreeNode());
            }
        }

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
