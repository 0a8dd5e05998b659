using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;

namespace Bravinix.AppBuilder.Library
{
	/// <summary>
	/// Property-grid view of an action that targets grid cells ("grid:" field): only the colours,
	/// which are all a grid row or cell takes from an action.
	/// </summary>
	[TypeDescriptionProvider(typeof (MapPropertyTypeDescriptionProvider<MapActionPropertyForGrid>))]
	public class MapActionPropertyForGrid : IMapPropertyInterface {
		private Bravinix.ProjectObjectModel.mapAction _mapAction;

		public MapActionPropertyForGrid( Bravinix.ProjectObjectModel.mapAction mapAction ) {
			this._mapAction = mapAction;
		}

		[DisplayName("Set BackColor")]
		[Description("Set new Background Color")]
		[Editor(typeof (MapColorEditor), typeof (UITypeEditor))]
		[ReadOnly(false)]
		public ProjectObjectModel.mapColors BackColor {
			get {
				if (_mapAction.backcolorSpecified) {
					return _mapAction.backcolor;
				}
				else {
					return ProjectObjectModel.mapColors.Transparent;
				}
			}
			set {
				if(value == ProjectObjectModel.mapColors.Transparent) {
					_mapAction.backcolorSpecified = false;
				} else {
					_mapAction.backcolor = value;
					_mapAction.backcolorSpecified = true;
				}
			}
		}

		[DisplayName("Set ForeColor")]
		[Description("Set new Foreground Color")]
		[Editor(typeof (MapColorEditor), typeof (UITypeEditor))]
		[ReadOnly(false)]
		public ProjectObjectModel.mapColors Forecolor {
			get {
				if (_mapAction.forecolorSpecified) {
					return _mapAction.forecolor;
				}
				else {
					return ProjectObjectModel.mapColors.Transparent;
				}
			}
			set {
				if(value == ProjectObjectModel.mapColors.Transparent) {
					_mapAction.forecolorSpecified = false;
				} else {
					_mapAction.forecolor = value;
					_mapAction.forecolorSpecified = true;
				}
			}
		}

		[DisplayName("Set FocusColor")]
		[Description("Set new FocusColor Color")]
		[Editor(typeof (MapColorEditor), typeof (UITypeEditor))]
		[ReadOnly(false)]
		public ProjectObjectModel.mapColors FocusColor {
			get {
				if (_mapAction.focuscolorSpecified) {
					return _mapAction.focuscolor;
				}
				else {
					return ProjectObjectModel.mapColors.Transparent;
				}
			}
			set {
				if (value == ProjectObjectModel.mapColors.Transparent) {
					_mapAction.focuscolorSpecified = false;
				}
				else {
					_mapAction.focuscolor = value;
					_mapAction.focuscolorSpecified = true;
				}
			}
		}

		public void setProperty( ProjectObjectModel.mapObject obj ) {
			this._mapAction = (ProjectObjectModel.mapAction)obj;
		}

		public bool isPropertyHidden( PropertyInfo Field ) {
			return false;
		}

		public ProjectObjectModel.mapObject GetMapParentObject( Type type ) {
			return GetMapObject().mParent;
		}

		public ProjectObjectModel.mapObject GetMapObject( ) {
			return _mapAction;
		}

		public IMapPropertyInterface GetMapProperty( ) {
			return this;
		}

		public string GetMapObjectDescription( ) {
			return _mapAction.ToString();
		}
	}
}
