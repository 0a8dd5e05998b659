using System.ComponentModel;
using System.Reflection;

namespace Bravinix.AppBuilder.Library
{
	/// <summary>
	/// Property-grid view of an action that targets grid cells ("grid:" field): only the colours,
	/// which are all a grid row or cell takes from an action.
	/// </summary>
	[TypeDescriptionProvider(typeof (MapPropertyTypeDescriptionProvider<MapActionPropertyForGrid>))]
	public class MapActionPropertyForGrid : MapActionProperty, IMapPropertyInterface {
		public MapActionPropertyForGrid( Bravinix.ProjectObjectModel.mapAction mapAction ) : base(mapAction, null) {
		}

		public new bool isPropertyHidden( PropertyInfo Field ) {
			return Field.Name != "BackColor" && Field.Name != "Forecolor" && Field.Name != "FocusColor";
		}
	}
}
