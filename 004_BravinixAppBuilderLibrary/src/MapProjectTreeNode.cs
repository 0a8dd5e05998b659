using Infragistics.Win.UltraWinTree;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Root node of the navigator: the start screen node, then one node for each application.
    /// </summary>
    public class MapProjectTreeNode : UltraTreeNode, IMapTreeNodeInterface
    {
        private mapProject _mapProject;

        public MapProjectTreeNode(mapProject mapProject)
        {
            _mapProject = mapProject;
            Text = "Project: " + mapProject.name;
            LeftImages.Add(Pictures.ProjectOpen);
            if (mapProject.applications != null)
            {
                Nodes.Add(new StartScreenTreeNode(mapProject.applications));
                if (mapProject.applications.application != null)
                    foreach (mapApplication app in mapProject.applications.application)
                        Nodes.Add(new MapApplicationTreeNode(app));
            }
            Expanded = true;
        }

        #region IMapTreeNodeInterface Members

        public mapObject GetMapObject()
        {
            return _mapProject;
        }
        public string GetMapObjectType()
        {
            return _mapProject.GetType().ToString();
        }
        public UltraTreeNode GetTreeNode()
        {
            return this;
        }
        public void RefreshTreeNode()
        {
            Text = "Project: " + _mapProject.name;
            foreach (object o in Nodes.All)
                ((IMapTreeNodeInterface)o).RefreshTreeNode();
        }

        /// <summary>
        /// Applications are added by the navigator's New button, through the new application
        /// wizard, so nothing is created here.
        /// </summary>
        public IMapTreeNodeInterface AddNew()
        {
            return null;
        }

        /// <summary>
        /// The project is closed, not deleted.
        /// </summary>
        public void Delete()
        {
        }

        #endregion
    }
}
