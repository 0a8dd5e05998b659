/*
 * Shows a mapTableArray as a tree node with one MapTableTreeNode child for each table in the
 * array. For an extsecurity array it also adds a node for the project's logon application table,
 * unless the application uses the activedirectory login type. Refresh is passed down to each child
 * node, and this node has no add or delete of its own.
 */
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinTree;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library {
	public class MapTablesTreeNode : UltraTreeNode, IMapTreeNodeInterface {
		private mapTableArray _mapTables = null;
		public string parentTableName
		{
			get
			{
				return _mapTables.tablename;
			}
		}
		public tableTypes tableType {
			get {
				return _mapTables.tabletype;
			}
		}



		public MapTablesTreeNode( mapTableArray mapTables ) {
			// A null array leaves the node empty, with no text and no backing data.
			if ( mapTables != null) {
				this._mapTables = mapTables;
				this.Text = mapTables.name;
				this.LeftImages.Add(Pictures.DataCollection_16x16);


				IMapTreeNodeInterface iresp = null;
				if(_mapTables.tables != null && _mapTables.tables.Length > 0)
				{
					for (int i = 0; i < _mapTables.tables.Length; i++) {
						iresp = new MapTableTreeNode(_mapTables.tables[i], "", mapTables.tabletype, _mapTables.tables[i].name);
						this.Nodes.Add(iresp.GetTreeNode());
					}
				}
				if (mapTables.tabletype == tableTypes.extsecurity)
				{
					mapTable mt = mapTables.mParent.project.getLogonAppTable();
					if(mt != null && mapTables.mParent.getApplication().logintype != mapAppLoginTypes.activedirectory)
					{
						iresp = new MapTableTreeNode(mt, "", mapTables.tabletype, mt.getLogonTableName(), true);
						this.Nodes.Add(iresp.GetTreeNode());
					}
				}
			}
		}

		public mapObject GetMapObject() {
			// Returns the array's parent, not the array itself, and GetMapObjectType reports that
			// parent's type.
			return _mapTables.mParent;
		}
		public string GetMapObjectType() {
			return _mapTables.mParent.GetType().ToString();
		}

		public UltraTreeNode GetTreeNode() {
			return this;
		}

		public void RefreshTreeNode() {
			if (this.Nodes.All != null) {
				// Each node from Nodes.All is cast to IMapTreeNodeInterface, so a node of any
				// other type here makes this throw InvalidCastException.
				foreach (var tn in this.Nodes.All) {
					((IMapTreeNodeInterface)tn).RefreshTreeNode();
				}
			}
		}
		public IMapTreeNodeInterface AddNew() {
			return null;
		}

		public void Delete() {}
	}
}
