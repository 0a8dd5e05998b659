/*
 * Wraps one mapAction, and optionally the mapField that owns it, and exposes the action's settings
 * through System.ComponentModel attributes for editing. Each property reads and writes straight
 * through to the wrapped action, so edits change that object immediately. Optional values are kept
 * as a value plus a matching Specified flag: a null bool or the Transparent color clears the flag,
 * and any other value sets both. isPropertyHidden chooses between plain and localized forms of the
 * same setting from the project's localized flag, and hides the color settings for button fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Bravinix.AppBuilder.Library
{
	[DefaultProperty("Field")]
	[TypeConverter(typeof (MapExpandableObjectConverter<MapActionProperty>))]
	[TypeDescriptionProvider(typeof (MapPropertyTypeDescriptionProvider<MapFieldProperty>))]
	public class MapActionProperty : IMapPropertyInterface {
		/// <summary>
		/// Read by every property and by isPropertyHidden, so it must be set before any of them are
		/// used.
		/// </summary>
		private Bravinix.ProjectObjectModel.mapAction _mapAction;
		/// <summary>
		/// Null after the parameterless constructor; isPropertyHidden checks the field type only
		/// when this is set.
		/// </summary>
		private ProjectObjectModel.mapField ownerfield;


		public ProjectObjectModel.mapField getMapField( ) {
			return ownerfield;
		}


		/// <summary>
		/// Starts with a fresh action and no owner field, so setProperty can swap the action in
		/// later while the color settings stay visible for all field types.
		/// </summary>
		public MapActionProperty( ) {
			var newAction = new Bravinix.ProjectObjectModel.mapAction();
			if (newAction != null) {
				this._mapAction = newAction;
			}
		}

		public void setProperty( ProjectObjectModel.mapObject obj ) {
			// The cast throws InvalidCastException if obj is not a mapAction; ownerfield is left
			// as it was.
			this._mapAction = (ProjectObjectModel.mapAction)obj;
		}

		public ProjectObjectModel.mapAction getProperty( ) {
			return _mapAction;
		}

		public MapActionProperty( Bravinix.ProjectObjectModel.mapAction mapAction, ProjectObjectModel.mapField ownerfield ) {
			this._mapAction = mapAction;
			this.ownerfield = ownerfield;
		}


		/// <summary>
		/// Shares its display name with SetValue_localized; isPropertyHidden shows exactly one of
		/// the pair, depending on whether the project is localized.
		/// </summary>
		[DisplayName("Set New Value")]
		[Editor(typeof (NullableStringEditor), typeof (UITypeEditor))]
		[Description(
			"Set new value for field. Enclose strings in quote marks, leave blank to disable setting a new value")]
		[ReadOnly(false)]
		[TypeConverter(typeof (NullableStringConverter))]
		public string SetValue {
			get {
				return _mapAction.newvalue;
			}
			set {
				_mapAction.newvalue = value;
			}
		}

		/// <summary>
		/// The array form is stored separately in res_newvalues and is not derived from newvalue.
		/// </summary>
		[DisplayName("Set New Value")]
		[Description(
			"Set new value for field. Enclose strings in quote marks, leave blank to disable setting a new value")]
		[Editor(typeof (ResourceStringEditor), typeof (UITypeEditor))]
		[ReadOnly(false)]
		[TypeConverter(typeof (ResourceStringConverter))]
		public string[ ] SetValue_localized {
			get {
				return _mapAction.res_newvalues;
			}
			set {
				_mapAction.res_newvalues = value;
			}
		}



		[DisplayName("Hide Field")]
		[Description("Hides this field on the screen")]
		[ReadOnly(false)]
		public bool? HideField {
			// Returns null when the flag is off, so an unset value and an explicit false stay
			// distinct: after setting false, get returns false, not null.
			get {
				if (_mapAction.hidefieldSpecified)
					return  _mapAction.hidefield;
				else
					return null;
			}
			set {
				// Clearing only drops the Specified flag; the old hidefield value stays stored but
				// is no longer reported.
				if (value == null || !value.HasValue) {
					_mapAction.hidefieldSpecified = false;
				}
				else {
					_mapAction.hidefield = value.Value;
					_mapAction.hidefieldSpecified = true;
				}
			}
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
				// Transparent doubles as the unset marker: get returns it whenever the flag is
				// off, and setting it clears the flag, so Transparent can never be stored as a
				// chosen color.
				if(value == ProjectObjectModel.mapColors.Transparent) {
					_mapAction.backcolorSpecified = false;
				} else {
					_mapAction.backcolor = value;
					_mapAction.backcolorSpecified = true;
				}
			}
		}

		/// <summary>
		/// Same Specified-flag pattern as BackColor, applied to forecolor.
		/// </summary>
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

		/// <summary>
		/// Same Specified-flag pattern as BackColor, applied to focuscolor.
		/// </summary>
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


		[DisplayName("Set ReadOnly")]
		[Description("set field readonly")]
		[ReadOnly(false)]
		public bool? ReadOnly {
			// Same nullable pattern as HideField; the @ prefix is needed because readonly is a C#
			// keyword.
			get {
				if (_mapAction.readonlySpecified)
					return _mapAction.@readonly;
				else
					return null;
			}
			set {
				if (value == null || !value.HasValue) {
					_mapAction.readonlySpecified = false;
				}
				else {
					_mapAction.@readonly = value.Value;
					_mapAction.readonlySpecified = true;
				}
			}
		}



		/// <summary>
		/// Another plain/localized pair that isPropertyHidden shows one at a time, by the same rule
		/// as SetValue.
		/// </summary>
		[DisplayName("Set Validation String")]
		[Description(
			"Set validation string for field. Enclose strings in quote marks, leave blank to disable setting validation")]
		[Editor(typeof (NullableStringEditor), typeof (UITypeEditor))]
		[ReadOnly(false)]
		[TypeConverter(typeof (NullableStringConverter))]
		public string SetValidationStr {
			get {
				return _mapAction.validationstr;
			}
			set {
				_mapAction.validationstr = value;
			}
		}

		[DisplayName("Set Validation String")]
		[Description(
			"Set validation string for field. Enclose strings in quote marks, leave blank to disable setting validation")]
		[Editor(typeof (ResourceStringEditor), typeof (UITypeEditor))]
		[ReadOnly(false)]
		[TypeConverter(typeof (ResourceStringConverter))]
		public string[ ] SetValidationStr_localized {
			get {
				return _mapAction.res_validationStrs;
			}
			set {
				_mapAction.res_validationStrs = value;
			}
		}

		[DisplayName("FieldMenuAction")]
		[Description("Choose a field-type specific menu to run")]
		[ReadOnly(false)]
		[TypeConverter(typeof (MapFieldActionListConverter))]
		public string FieldMenuAction {
			get {
				return ProjectObjectModel.mapHelpers.FirstName(_mapAction.action);
			}
			set {
				// An empty value maps to mapActionTypes.none; anything else goes to Enum.Parse,
				// which is case-sensitive here and throws ArgumentException for a name that is not
				// in the enum.
				if (ProjectObjectModel.mapObject.IsEmpty(value)) {
					this._mapAction.action = ProjectObjectModel.mapActionTypes.none;
				}
				else {
					this._mapAction.action =(ProjectObjectModel.mapActionTypes)Enum.Parse(typeof (ProjectObjectModel.mapActionTypes), value);
				}
			}
		}


		/// <summary>
		/// Returns true to hide a property. Example: for a button field in a localized project,
		/// BackColor, FocusColor, Forecolor, SetValue and SetValidationStr are hidden, while
		/// SetValue_localized and SetValidationStr_localized stay visible.
		/// </summary>
		public bool isPropertyHidden( PropertyInfo Field ) {
			if (ownerfield != null) {
				var type = ownerfield.type;

				if (Field.Name == "BackColor" || Field.Name == "FocusColor" || Field.Name == "Forecolor") {
					if (type == ProjectObjectModel.mapFieldType.button) {
						return true;
					}
				}
			}
			// These four checks read _mapAction.project, so the action must belong to a project
			// before this is called.
			if (Field.Name == "SetValue" && _mapAction.project.localized) {
				return true;
			}
			if (Field.Name == "SetValue_localized" && !_mapAction.project.localized) {
				return true;
			}
			if (Field.Name == "SetValidationStr" && _mapAction.project.localized) {
				return true;
			}
			if (Field.Name == "SetValidationStr_localized" && !_mapAction.project.localized) {
				return true;
			}
			return false;

		}


		public ProjectObjectModel.mapObject GetMapParentObject( Type type ) {
			// Returns the wrapped action's mParent whatever type is passed in.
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
