namespace Bravinix.AppBuilder.Library
{
    using Infragistics.Win.UltraWinTree;
    using Bravinix.ProjectObjectModel;

    /// <summary>
    /// Project-tree node labelled "Data" for a mapMetaData object. It has two children, added in
    /// this order: secondary tables, then row objects.
    /// </summary>
    internal class MapMetaDataTreeNode : UltraTreeNode, IMapTreeNodeInterface
    {
        private mapMetaData _mapMetaData = null;

        public MapMetaDataTreeNode(mapMetaData mapMetaDataPar)
        {
            // With null metadata the node gets no text, no image and no children.
            if (mapMetaDataPar != null)
            {
                this._mapMetaData = mapMetaDataPar;
                this.Text = "Data";
                this.LeftImages.Add(Pictures.database);

                MapTablesTreeNode mapTablesSecTreeNode = new MapTablesTreeNode(new mapTableArray(null, _mapMetaData.secondarytables, "", tableTypes.Secondary, _mapMetaData));
                this.Nodes.Add(mapTablesSecTreeNode.GetTreeNode());

                MapTablesTreeNode mapTablesRowTreeNode = new MapTablesTreeNode(new mapTableArray(null, _mapMetaData.rowobjects, "", tableTypes.RowObject, _mapMetaData));
                this.Nodes.Add(mapTablesRowTreeNode.GetTreeNode());

            }
        }

        public mapObject GetMapObject()
        {
            return _mapMetaData;
        }

        public string GetMapObjectType()
        {
            return this._mapMetaData.GetType().ToString();
        }

        // return this
        public UltraTreeNode GetTreeNode()
        {
            return (this);
        }

        public void RefreshTreeNode()
        {
            // update only if not null: this should ALWAYS be the case
            if (_mapMetaData != null)
            {
                // Each child is refreshed through IMapTreeNodeInterface, so every child node must
                // implement it or the loop's cast fails.
                foreach (IMapTreeNodeInterface mapTreeNode in this.Nodes.All)
                {
                    mapTreeNode.RefreshTreeNode();
                }
            }
        }

        /// <summary>
        /// This node has no add or delete action of its own.
        /// </summary>
        public IMapTreeNodeInterface AddNew()
        {
            return null;
        }

        public void Delete()
        {
            // nothing to do
        }
    }
}
