/*
 * Declares the two contracts shared by the map property wrappers and the map tree nodes, each
 * giving access to the underlying mapObject.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Bravinix.AppBuilder.Library {
	public interface IMapPropertyInterface {
		ProjectObjectModel.mapObject GetMapObject( );
		IMapPropertyInterface GetMapProperty( );
		string GetMapObjectDescription( );
		void setProperty( ProjectObjectModel.mapObject obj );
		ProjectObjectModel.mapObject GetMapParentObject( Type type );
		/// <summary>
		/// Implementations return true to hide the named property from editing.
		/// </summary>
		bool isPropertyHidden( System.Reflection.PropertyInfo Field );
	}

	public interface IMapTreeNodeInterface {
		ProjectObjectModel.mapObject GetMapObject( );
		string GetMapObjectType( );
		UltraTreeNode GetTreeNode( );
		void RefreshTreeNode( );
		IMapTreeNodeInterface AddNew( );
		void Delete( );

	}
}
