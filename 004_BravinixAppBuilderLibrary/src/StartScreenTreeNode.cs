/*
 * Tree node labelled "StartScreen" that exposes the project's mapApplications object through the
 * map tree node interface. It cannot be refreshed, added to or deleted: those members do nothing,
 * and AddNew returns null.
 */
using Infragistics.Win.UltraWinTree;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class StartScreenTreeNode : UltraTreeNode, IMapTreeNodeInterface
    {
        mapApplications apps;

        public StartScreenTreeNode(mapApplications apps)
        {
            this.apps = apps;
            this.Text = "StartScreen";
            this.LeftImages.Add(Pictures.htmldoc);
        }

        public mapObject GetMapObject()
        {
            return apps;
        }

        public string GetMapObjectType()
        {
            // Reports the runtime type name of the wrapped object, so apps must not be null.
            return apps.GetType().ToString();
        }

        public string GetMapObjectDescription()
        {
            return "StartScreen";
        }

        public UltraTreeNode GetTreeNode()
        {
            return this;
        }

        public void RefreshTreeNode()
        {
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
