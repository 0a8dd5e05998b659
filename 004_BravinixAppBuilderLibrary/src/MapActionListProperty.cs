/*
 * Wraps a mapActionList so its name and action array can be edited through System.ComponentModel
 * attributes, with every property reading and writing straight through to the wrapped list. The
 * list comes from the one-argument constructor or from setProperty, and one of them must run
 * before any other member, since they all read that field.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Bravinix.AppBuilder.Library;

namespace Bravinix.AppBuilder.Library {
	[DefaultProperty("field")]
	[TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapActionListProperty>))]
	[TypeConverter(typeof(MapExpandableObjectConverter<MapActionListProperty>))]
	public class MapActionListProperty : IMapPropertyInterface
	{
		/// <summary>
		/// The wrapped list; edits made through Actions or name change this object at once.
		/// </summary>
		private ProjectObjectModel.mapActionList actionList;

		public MapActionListProperty( ) {
		}

		public void setProperty( ProjectObjectModel.mapObject obj ) {
			// The cast throws InvalidCastException if obj is not a mapActionList.
			actionList = (ProjectObjectModel.mapActionList)obj;
		}

		public MapActionListProperty( ProjectObjectModel.mapActionList obj) {
			actionList = obj;
		}


		[Category("Actions")]
		[Description("Push Actions")]
		[Editor(
			typeof(Bravinix.AppBuilder.Library.MapActionArrayEditor),
			typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Push Actions")]
		[ReadOnly(false)]
		[TypeConverter(typeof(MapCollectionConverter<ProjectObjectModel.mapAction>))]
		public ProjectObjectModel.mapAction[ ] Actions {
			get {
				return actionList.actions;
			}
			set {
				actionList.actions = value;
			}
		}

		[Category("Data")]
		[Description("Name of this action list - used by Push message")]
		[DisplayName("Name")]
		[ReadOnly(false)]
		public string name
		{
			get { return actionList.name; }
			set { actionList.name = value; }
		}

		public override string ToString() {
			return actionList.ToString();
		}


		public bool isPropertyHidden( PropertyInfo Field ) {
			// Every property except Actions and name is hidden; names are matched as strings, so
			// renaming either property would hide it.
			if (Field.Name == "Actions" || Field.Name == "name") {
				return false;
			}
			return true;
		}

		public ProjectObjectModel.mapObject GetMapParentObject( Type type ) {
			// Returns the wrapped list's mParent whatever type is passed in.
			return GetMapObject().mParent;
		}

		public ProjectObjectModel.mapObject GetMapObject( ) {
			return actionList;
		}

		public IMapPropertyInterface GetMapProperty( ) {
			return this;
		}

		public string GetMapObjectDescription( ) {
			return actionList.ToString();
		}
	}
}
