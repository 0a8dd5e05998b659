/*
 * Lets a WinForms PropertyGrid edit one mapField through typed, attributed properties. Most
 * setters write straight to the wrapped field, but many also clear related members so that lookup,
 * list, title and color settings stay consistent with each other. isPropertyHidden decides for
 * each property whether the grid should hide it. It uses the field's type, list type, constraint
 * type, parent chain and the project's localized flag, and hands buttons, panels and maps to their
 * own helpers. The wrapped field must be set through a constructor or setProperty before any
 * property is touched, because nearly every accessor dereferences it. The interface members give
 * collection editors the wrapped object and its parent.
 */
using System;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;


namespace Bravinix.AppBuilder.Library
{
  /// <summary>
  /// The type description provider is registered on the class itself, so TypeDescriptor builds this
  /// type's property list through MapPropertyTypeDescriptionProvider, closed over this class,
  /// rather than by plain reflection.
  /// </summary>
  [TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapFieldProperty>))]
  public class MapFieldProperty : IMapCollectionContainerPropertyInterface, IMapPropertyInterface
  {
    #region Property grid operators


    /// <summary>
    /// Leaves _mapField null, so setProperty must run before any property or visibility check is
    /// used; otherwise the first accessor throws a NullReferenceException.
    /// </summary>
    public MapFieldProperty()
    {
    }

    /// <summary>
    /// settingDefaults stays false here, so isPropertyHidden applies its full per-type rules.
    /// </summary>
    public MapFieldProperty(mapField mapField)
    {
      _mapField = mapField;
    }

    /// <summary>
    /// With settingDefaults true, isPropertyHidden narrows the grid to a fixed set of style and
    /// behavior properties once its earlier type checks have run.
    /// </summary>
    public MapFieldProperty(mapField mapField, bool settingDefaults)
    {
      _mapField = mapField;
      this.settingDefaults = settingDefaults;
    }

    /// <summary>
    /// A null argument leaves the current field in place. A non-null argument must really be a
    /// mapField, or the cast throws InvalidCastException.
    /// </summary>
    public void setProperty(mapObject obj)
    {
      if (obj != null)
      {
        _mapField = (mapField)obj;
      }
    
    }

    #region "Data"

    /// <summary>
    /// Reads and writes fieldactions, the same array that ButtonActions exposes, so an edit through
    /// either property is seen by both. The visibility rules never show both for the same field
    /// type.
    /// </summary>
    [Category("Data"), DisplayName("Data Changed Actions"), Description("These actions will run when the data in this field changes. Can be used to change other fields based on the data in this field"), TypeConverter(typeof(MapArrayConverter<mapFieldAction>)), Editor(typeof(MapFieldActionEditor), typeof(UITypeEditor))]
    public mapFieldAction[] DataTriggers
    {
      get
      {
        return _mapField.fieldactions;
      }
      set
      {
        _mapField.fieldactions = value;
      }
    }

    /// <summary>
    /// Backed by focusactions. isPropertyHidden hides it for view fields, while the button and map
    /// whitelists show it.
    /// </summary>
    [Category("Behavior"), DisplayName("On Focus Actions"), Description("These actions will run when this field is getting focus. Can be used to change other fields values"), TypeConverter(typeof(MapArrayConverter<mapFieldAction>)), Editor(typeof(MapFieldActionEditor), typeof(UITypeEditor))]
    public mapFieldAction[] FieldOnFocusActions
    {
      get
      {
        return _mapField.focusactions;
      }
      set
      {
        _mapField.focusactions = value;
      }
    }


    /// <summary>
    /// Shares fieldactions with DataTriggers. Only the button whitelist shows this name; every
    /// other type path hides it.
    /// </summary>
    [Category("Data"), DisplayName("Button Actions"), Description("These actions will run when the button is clicked"), TypeConverter(typeof(MapArrayConverter<mapFieldAction>)), Editor(typeof(MapFieldActionEditor), typeof(UITypeEditor))]
    public mapFieldAction[] ButtonActions
    {
      get
      {
        return _mapField.fieldactions;
      }
      set
      {
        _mapField.fieldactions = value;
      }
    }

    /// <summary>
    /// Fixed choices for a list. A non-empty assignment switches the list away from table lookup by
    /// clearing the lookup column and table settings through their own setters.
    /// </summary>
    [Category("Lookup"), ReadOnly(false), DisplayName("List Values"), Description("Values for list"), TypeConverter(typeof(MapArrayConverter<mapListValue>)), Editor(typeof(MapListValuesConverterEditor), typeof(UITypeEditor))]
    public mapListValue[] ListValues
    {
      get
      {
        return _mapField.listvalues;
      }
      set
      {
        // When the grid clears the collection to an empty array, listvalues becomes null and the
        // method returns early, so the lookup settings are left as they were.
        if (value.Length == 0)
        {
          _mapField.listvalues = null;
          return;
        }
        _mapField.listvalues = value;
        // Refreshes the field's parent references using its current parent and project after the
        // new values are attached.
        _mapField.setParentReferences(_mapField.mParent, _mapField.project);
        // These go through the property setters rather than the raw members, so LookupTable's
        // empty-value branch is the one that clears lookuptable.
        LookupDatasource = null;
        LookupDisplayField = null;
        LookupTable = null;
      }
    }

    /// <summary>
    /// The type is exposed as a string so the sorted enum converter can present it.
    /// RefreshProperties.All makes the grid query every property again after a change, which is
    /// needed because almost every visibility rule depends on the type.
    /// </summary>
    [TypeConverter(typeof(SortedEnumConverter<mapFieldType>)), RefreshProperties(RefreshProperties.All), ReadOnly(false), Category("General"), DisplayName("Type"), Description("Type of Field")]
    public string Type
    {

      get
      {
        return _mapField.type.ToString();

      }

      set
      {
        // Only moves between the scalar types listed in IsTypeConvertible. For any other pair the
        // message box is shown and the current type is kept.
        if (IsTypeConvertible(value))
        {
          // Enum.Parse with ignoreCase false needs an exact, case-sensitive member name. The
          // assignment happens only when the parsed type differs from the stored one.
          if (_mapField.type != (mapFieldType)Enum.Parse(typeof(mapFieldType), value, false))
            _mapField.type = (mapFieldType)Enum.Parse(typeof(mapFieldType), value, false);
        }
        else
        {
          // The message names both the current type and the requested one, and the requested one
          // is parsed again the same way.
          MessageBox.Show("Can not switch Type between \"" + _mapField.type.ToString() + "\" and \"" + ((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)).ToString() + "\" .");
        }
      }
    }

    [Category("General"), ReadOnly(false), DisplayName("Format String"), Description("Format String (Dates and numbers")]
    public string FormatString
    {
      get
      {
        return _mapField.format;
      }
      set
      {
        _mapField.format = value;
      }
    }

    /// <summary>
    /// Column of DataTable that stores this field's data. The attribute marks it read-only in the
    /// grid, so it is chosen through MapTableFieldConverter.
    /// </summary>
    [TypeConverter(typeof(MapTableFieldConverter)), Category("Data"), ReadOnly(true), DisplayName("Table Column"), Description("Set the column in the Table that is linked to this field")]
    public string Datasource
    {
      get
      {
        return _mapField.datasource;
      }
      set
      {
        // An empty string is stored as null, so "no column" has only one representation.
        if (value == "") value = null;
        _mapField.datasource = value;

        // The title follows the column name only while it is unset or still equals the type name,
        // compared case-insensitively. For example, a field of type string titled "String" gets
        // the title "CustomerName" when that column is picked, but a custom title such as "Client"
        // is kept.
        if ((_mapField.title == null || _mapField.title.ToLower() == Type.ToString().ToLower()))
        {
          _mapField.title = value;
        } 
                
        // The id is recomputed after the column changes, through setUniqueId on the field.
        _mapField.setUniqueId();
      }
    }

    [ReadOnly(true), TypeConverter(typeof(MapTableConverter)), Category("Data"), DisplayName("Data Table"), Description("Set the Data Table")]
    public string DataTable
    {
      // A null table is shown as an empty string in the grid.
      get
      {
        if (_mapField.datatable == null)
          return "";
        return _mapField.datatable;
      }
      set
      {
        // Empty becomes null. The column is cleared afterwards because a column chosen for the
        // previous table cannot belong to the new one.
        if (value == "") value = null;
        _mapField.datatable = value;
        _mapField.datasource = null;
      }
    }

    [Category("Behavior"), DisplayName("Sort List"), Description("The values in the list will be sorted")]
    public bool Sortlist
    {
      get { return _mapField.sortlist; }
      set { _mapField.sortlist = value; }
    }


    [Category("Behavior"), DisplayName("Focusable"), Description("Field accepts Focus."), ReadOnly(false)]
    public bool Focusable
    {
      get { return _mapField.focusable; }
      set { _mapField.focusable = value; }
    }

    [Category("Behavior"), ReadOnly(false), DisplayName("Shortcut"), Description("Key combination to give focus to this field.")]
    public string Shortcut
    {
      get { return _mapField.shortcut; }
      set { _mapField.shortcut = value; }
    }

    [Category("Behavior"), ReadOnly(false), DisplayName("Geo Position Provider"), Description("Geo Position Provider tells the field where to retrieve the Geo Position from.  Either Satelites (Slow but accurate) or Cell Towers (Fast but less accurate)")]
    public mapGpsProviders GPSProvider
    {
      get { return _mapField.gpsProvider; }
      set { _mapField.gpsProvider = value; }
    }
    


    /// <summary>
    /// Changing the list mode clears the members that only the old mode used. RefreshProperties.All
    /// lets the grid reshow the lookup properties that depend on listtype.
    /// </summary>
    [Category("Lookup"), ReadOnly(false), DisplayName("Popup List Type"), Description("Choose either a popup choose list or a search dialog or search online"), RefreshProperties(RefreshProperties.All)]
    public mapListTypes ListType
    {
      get { return _mapField.listtype; }
      set
      {

        // Nothing is cleared when the same mode is assigned again.
        if (_mapField.listtype != value)
        {
          // This check and the next one exempt switches between listpopup and file in either
          // direction, so both keep all their settings.
          if (!(_mapField.listtype == mapListTypes.listpopup && value == mapListTypes.file))
          {
            if (!(_mapField.listtype == mapListTypes.file && value == mapListTypes.listpopup))
            {
              switch (value)
              {
                // The popup, listpopup and file modes drop the search page, which isPropertyHidden
                // only shows for link lists.
                case mapListTypes.popup:
                  _mapField.searchurl = null;
                  break;
                case mapListTypes.listpopup:
                  _mapField.searchurl = null;
                  break;
                // A link list uses a search page instead of a lookup, so the linked-list field,
                // lookup table and both lookup columns are cleared. listvalues and constraints are
                // kept.
                case mapListTypes.link:
                  _mapField.lookuplistfield = null;
                  _mapField.lookuptable = null;
                  _mapField.lookupdatasource = null;
                  _mapField.lookupdisplayfield = null;
                  break;
                case mapListTypes.file:
                  _mapField.searchurl = null;
                  break;
              }
            }
          }
        }

        // The new mode is stored whether or not anything was cleared above.
        _mapField.listtype = value;
      }
    }


    /// <summary>
    /// Column whose value gets stored when an option is picked. A non-empty value clears
    /// listvalues, because the options then come from the lookup table instead of a fixed list.
    /// POILocation reads and writes through here.
    /// </summary>
    [ReadOnly(false), DisplayName("Lookup Data Column"), Description("The column of the LookupTable, the value of this field in the selected option which will be stored in DataTable / Table Column"), TypeConverter(typeof(MapLookupTableFieldConverter)), Category("Lookup")]
    public string LookupDatasource
    {
      get
      {
        return _mapField.lookupdatasource;
      }
      set
      {
        _mapField.lookupdatasource = value;
        if (!mapObject.IsEmpty(value))
          _mapField.listvalues = null;
      }
    }


    /// <summary>
    /// Same rule as LookupDatasource: choosing a display column drops any fixed list values.
    /// POIDescriptionField proxies to this property.
    /// </summary>
    [ReadOnly(false), Category("Lookup"), DisplayName("Lookup Display Column"), Description("The table column that will be used to display the available options. If not set, Lookup Data Column values will be used"), TypeConverter(typeof(MapLookupTableFieldConverter))]
    public string LookupDisplayField
    {
      get { return _mapField.lookupdisplayfield; }
      set
      {
        _mapField.lookupdisplayfield = value;
        if (!mapObject.IsEmpty(value))
          _mapField.listvalues = null;
      }
    }

    /// <summary>
    /// A non-empty table replaces lookuptable and clears listvalues and both lookup columns,
    /// because those columns belonged to the previous table. An empty value only nulls lookuptable.
    /// DetailTable proxies here.
    /// </summary>
    [ReadOnly(false), TypeConverter(typeof(MapLookupTableConverter)), DisplayName("Lookup Table"), Category("Lookup"), Description("The table that will populate choices and provide translation between database field values and displayed values using the fields identified by LookupDisplay and LookupDataSource"), RefreshProperties(RefreshProperties.All)]
    public string LookupTable
    {
      get { return _mapField.lookuptable; }
      set {
        if(!mapObject.IsEmpty(value))
        {
          _mapField.lookuptable = value;
          _mapField.listvalues = null;
          _mapField.lookupdatasource = null;
          _mapField.lookupdisplayfield = null;
        }  

        else
          _mapField.lookuptable = null;
      }
    }

    /// <summary>
    /// Map fields reuse the lookup slots: the POI location column is stored as lookupdatasource, so
    /// setting it also clears listvalues.
    /// </summary>
    [TypeConverter(typeof(MapLookupTableFieldConverter)), ReadOnly(false), Category("Points Of Interest"), DisplayName("POI Location Column"), Description("Column in the detail table that holds POI Location Information")]
    public string POILocation
    {
      get
      {
        return LookupDatasource;
      }
      set
      {
        LookupDatasource = value;
      }
    }
    /// <summary>
    /// Stored in lookupdisplayfield through LookupDisplayField, with the same listvalues clearing.
    /// </summary>
    [TypeConverter(typeof(MapLookupTableFieldConverter)), ReadOnly(false), Category("Points Of Interest"), DisplayName("Description Column"), Description("A POI Can have a description displayed with it.  This column can be used to show a description associated with that POI")]
    public string POIDescriptionField
    {
      get
      {
        return LookupDisplayField;
      }
      set
      {
        LookupDisplayField = value;
      }
    }

    /// <summary>
    /// Stored in lookuplistfield, the same member as LookupList. Writing it directly, unlike
    /// LookupList, leaves the table, values and columns untouched.
    /// </summary>
    [TypeConverter(typeof(MapLookupTableFieldConverter)), ReadOnly(false), Category("Points Of Interest"), DisplayName("Label Column"), Description("A POI Can have a label displayed with it.  This column can be used to show a label associated with that POI")]
    public string POILabelField
    {
      get
      {
        return _mapField.lookuplistfield;
      }
      set
      {
        _mapField.lookuplistfield = value;
      }
    }

    /// <summary>
    /// Delegates to LookupTable, so choosing a detail table also clears the POI location and
    /// description columns.
    /// </summary>
    [TypeConverter(typeof(MapLookupTableConverter)), ReadOnly(false), Category("Points Of Interest"), DisplayName("Detail Table"), Description("A detail table containging points of interest in latitude and longitude."), RefreshProperties(RefreshProperties.All)]
    public string DetailTable
    {
      get { return LookupTable; }
      set { LookupTable = value; }
    }

    /// <summary>
    /// Writes the same lookuptable member as LookupTable, with the same clearing of listvalues and
    /// both columns. Only the converter differs, MapLookupDetailTableConverter instead of
    /// MapLookupTableConverter.
    /// </summary>
    [TypeConverter(typeof(MapLookupDetailTableConverter)), ReadOnly(false), Category("Lookup"), DisplayName("Lookup Detail Table"), Description("The detail table of LookupList that will populate displayed choices using the fields identified by LookupDisplay and LookupDataSource"), RefreshProperties(RefreshProperties.All)]
    public string LookupDetailTable
    {
      get { return _mapField.lookuptable; }
      set
      {
        if (!mapObject.IsEmpty(value))
        {
          _mapField.lookuptable = value;
          _mapField.listvalues = null;
          _mapField.lookupdatasource = null;
          _mapField.lookupdisplayfield = null;
        }
        else
          _mapField.lookuptable = null;
      }
    }


    /// <summary>
    /// Every assignment, including the same value again, resets the lookup table, fixed values and
    /// both lookup columns. Those depend on which linked list the choices come from.
    /// </summary>
    [TypeConverter(typeof(MapListFieldConverter)), ReadOnly(false), Category("Lookup"), DisplayName("Lookup Linked List Field"), Description("Identifies a linked list field on this form, the detail tables contained by the table in this linked list will provide a list of detail table to be used to provide the choices in this list"), RefreshProperties(RefreshProperties.All)]
    public string LookupList
    {
      get { return _mapField.lookuplistfield; }
      set
      {
        _mapField.lookuplistfield = value;
        _mapField.lookuptable = null;
        _mapField.listvalues = null;
        _mapField.lookupdatasource = null;
        _mapField.lookupdisplayfield = null;
      }
    }

    /// <summary>
    /// Selects where a list gets its options. isPropertyHidden uses this value to pick which lookup
    /// properties are shown.
    /// </summary>
    [ReadOnly(false), Category("Lookup"), DisplayName("Option List Source Type"), Description("Specifies the source of possible values for this list: from a lookup table, from a lookuptable constrained by another list, or from a hardcoded list of values"), RefreshProperties(RefreshProperties.All)]
    public mapConstraintTypes LookupType
    {
      get { return _mapField.constrainttype; }
      set
      {
        // Only a real change wipes the linked-list field, table, values, both columns and the
        // constraints. Assigning the current value keeps them.
        if (_mapField.constrainttype != value)
        {
          _mapField.lookuplistfield = null;
          _mapField.lookuptable = null;
          _mapField.listvalues = null;
          _mapField.lookupdatasource = null;
          _mapField.lookupdisplayfield = null;
          _mapField.constraints = null;
        }
        _mapField.constrainttype = value;

      }
    }

    /// <summary>
    /// Constraints filter this list's choices by the value of other fields.
    /// </summary>
    [ReadOnly(false), Category("Lookup"), Editor(typeof(ConstrainByTypeEditor), typeof(UITypeEditor)), DisplayName("Constraints"), Description("The value in this field will filter the choices in this field, e.g in a 'Floor' field,set this to 'Building' to show only the floors in the selected building"), TypeConverter(typeof(MapArrayConverter<mapConstraint>))]
    public mapConstraint[] ConstrainBy
    {
      get { return _mapField.constraints; }
      set {
        // Null clears the constraints. An empty array is stored as is, and the loop below then
        // does nothing.
        if (value == null)
        {
          _mapField.constraints = null;
          return;
        }
        _mapField.constraints = value;
        foreach (mapConstraint constraint in value)
        {
          // Each new constraint gets this field and its project as parent references before the
          // grid uses it.
          constraint.setParentReferences(_mapField, this._mapField.project);
          
        }
      }
    }

    /// <summary>
    /// Setting a dynamic GUI label column also clears the static title, so the label text comes
    /// only from the data table. isPropertyHidden shows this only when the field's grid has a label
    /// table.
    /// </summary>
    [ReadOnly(false), TypeConverter(typeof(MapDynamicGuiTableFieldConverter)), DisplayName("Label Text Data Field"), Category("Dynamic GUI"), Description("The field of the parent form's Dynamic GUI Data Table used to populate the label for this field")]
    public string LabelDataField
    {
      get { return _mapField.dglabelfield; }
      set { _mapField.dglabelfield = value;
      _mapField.title = null;
      }

    }

    [TypeConverter(typeof(MapDynamicGuiTableFieldConverter)), ReadOnly(false), Category("Dynamic GUI"), DisplayName("Field Visibility"), Description("The field of the parent form's Dynamic GUI Data Table used to control visibility of this field")]
    public string VisibilityDataField
    {
      get { return _mapField.dgvisiblefield; }
      set { _mapField.dgvisiblefield = value;
      }
    }

    #endregion

    #region "Appearance"

    [ReadOnly(false), Category("Appearance"), DisplayName("MaxChars"), Description("Max characters in Field.")]
    public string MaxChars
    {
      get { return _mapField.maxchars; }
      // The 0..1000 bounds and the flag go to MapPropertyHelpers.checkIntValue, and its return
      // value is stored as the string.
      set { _mapField.maxchars = MapPropertyHelpers.checkIntValue(0, 1000, value, true); }
    }

      
    [Description("Height (images only"), DisplayName("Height"), Category("Appearance"), ReadOnly(false)]
    public string Height
    {
      get { return _mapField.height; }
      // Validated with the same 0..1000 bounds and flag as MaxChars.
      set { _mapField.height = MapPropertyHelpers.checkIntValue(0, 1000, value, true); }
    }

    [ReadOnly(false), Category("Appearance"), DisplayName("Auto Touch Height"), Description("Automatically increase height on touch screen devices to facilitate touch input")]
    public bool AutoTouchHeight
    {
      get { return _mapField.autoTouchHeight; }
      set { _mapField.autoTouchHeight = value; }
    }


    [ReadOnly(false), Description("Font Size in Pixels.(6 .. 99)"), DisplayName("Font Size"), Category("Appearance")]
    public string Fontsize
    {
      get { return _mapField.fontsize; }
      // The range passed here, 6..99, matches the one given in the description.
      set { _mapField.fontsize = MapPropertyHelpers.checkIntValue(6, 99, value, true); }
    }


    [Description("Bold Text"), DisplayName("Bold"), Category("Appearance"), ReadOnly(false)]
    public bool Bold
    {
      get { return _mapField.bold; }
      set { _mapField.bold = value; }
    }

    /// <summary>
    /// Converts between mapPosition and the mapAlign member align by numeric cast. Each enum value
    /// maps to the member with the same underlying number, not the same name.
    /// </summary>
    [ReadOnly(false), Category("Appearance"), DisplayName("TextAlign"), Description("Set Horizontal alignment of the data field.")]
    public mapPosition Align
    {
      // Shares align with AlignButton, and both have the display name TextAlign. The button
      // whitelist shows only AlignButton, and the generic rules hide AlignButton, so the grid
      // never lists both.
      get { return (mapPosition)_mapField.align; }
      set { _mapField.align = (mapAlign)value; }
    }


    [DisplayName("TextAlign"), Category("Appearance"), ReadOnly(false), Description("Set alignment of the text field relative to the icon.")]
    public mapAlign AlignButton
    {
      get { return _mapField.align; }
      set { _mapField.align = value; }
    }

    [ReadOnly(false), Category("Appearance"), DisplayName("Icon Align"), Description("Set alignment of the icon field on the Button.")]
    public mapAlign AlignButtonIcon
    {
      // Stored separately from align, so the icon and the text on a button can be aligned
      // independently.
      get { return _mapField.alignicon; }
      set { _mapField.alignicon = value; }
    }


    [DisplayName("Position"), ReadOnly(false), Category("Appearance"), Description("Set Position of Field")]
    public mapPosition Position
    {
      get { return _mapField.position; }
      set { _mapField.position = value; }
    }


    [ReadOnly(false), Description("Set text for Label ."), Category("Appearance"), DisplayName("Label Text")]
    public string Title
    {
      // The getter resolves title through getResourceString, while the setter stores the raw text.
      // Title is hidden in localized projects, where Title_localized takes its place.
      get { return _mapField.getResourceString(_mapField.title); }
      set
      {
          // Empty text is stored as null, so an unset title stays null and Datasource can still
          // replace it with the column name.
          if (value == null || value == "") _mapField.title = null;
          else {
              _mapField.title = value;
          }
      }
    }


    [DisplayName("Label Text"), Editor(typeof(ResourceStringEditor), typeof(UITypeEditor)), TypeConverter(typeof(ResourceStringConverter)), Category("Appearance"), Description("Set text for Label ."), ReadOnly(false)]
    public string[] Title_localized
    {
      get
      {
        // Exposes the title as an array of strings from getResourceStrings. It is shown instead of
        // Title only when project.localized is true.
        return _mapField.getResourceStrings(_mapField.title);
      }
      set
      {
        // setResourceStrings receives the current title along with the edited strings, and its
        // return value replaces title.
        _mapField.title = _mapField.setResourceStrings(_mapField.title, value);
      }
    }

    [ReadOnly(false), Category("Appearance"), DisplayName("Border"), Description("Show or hide border")]
    public bool Border
    {
      get { return _mapField.border; }
      set { _mapField.border = value; }
    }


    [Description("Set # of Lines for Field. (Notefield only"), Category("Appearance"), ReadOnly(false), DisplayName("Lines")]
    public string Lines
    {
      get { return _mapField.lines; }
      // Lines are bounded 1..35 and pass false as the flag, unlike MaxChars and Height.
      set { _mapField.lines = MapPropertyHelpers.checkIntValue(1, 35, value, false); }
    }

    [ReadOnly(false), Category("Appearance"), DisplayName("Zoom Level"), Description("Sets the initial zoom level of the map field")]
    public string ZoomLevel
    {
      get { return _mapField.zoomlevel; }
      // Bounded 1..20, also with the flag false. It is shown only for map fields.
      set { _mapField.zoomlevel = MapPropertyHelpers.checkIntValue(1, 20, value, false); }
    }


    [DisplayName("Read Only"), Category("Behavior"), ReadOnly(false), Description("Indicate whether user input will be disabled or not. This setting can be changed by script or by a data trigger.")]
    public bool ReadOnly
    {
      // The model member is called readonly, a C# keyword, so it needs the @ prefix.
      get { return _mapField.@readonly; }
      set { _mapField.@readonly = value; }
    }

    #endregion

    #region "Data"

    [Category("Data"), ReadOnly(false), DisplayName("Initial Value"), Description("Set default value. The field will be initialized with this value, and may be overwritten by data from the database, if any")]
    public string Value
    {
      // Same split as Title: the getter resolves a resource string and the setter stores the raw
      // value. Unlike Title, an empty string is kept rather than turned into null.
      get { return _mapField.getResourceString(_mapField.value); }
      set { _mapField.value = value; }
    }

    [Category("Data"), ReadOnly(false), DisplayName("Initial Value"), Description("Set default value. The field will be initialized with this value, and may be overwritten by data from the database, if any"), Editor(typeof(ResourceStringEditor), typeof(UITypeEditor)), TypeConverter(typeof(ResourceStringConverter))]
    public string[] Value_localized
    {
      get
      {
        return _mapField.getResourceStrings(_mapField.value);
      }
      set
      {
        // Localized counterpart of Value. isPropertyHidden shows exactly one of the two, depending
        // on project.localized.
        _mapField.value = _mapField.setResourceStrings(_mapField.value, value);
      }
    }

    [Category("Data"), ReadOnly(false), Description("Set the default value for check box. This value will be used if the database returns null for this field"), DisplayName("Default Check Status")]
    public bool Checked
    {
      // The checkbox default is stored as the text "true" or "false" in the shared value member.
      get
      {
        // Reading turns a null value into "false" in the model itself, so merely showing the grid
        // can change the stored field.
        if(_mapField.value == null)
          _mapField.value = "false";
       
        // String.Equals is ordinal and case-sensitive, so a stored "True" reads as unchecked.
        return _mapField.value.Equals("true");
      }
      set
      {
        if (value)
          _mapField.value = "true";
        else
          _mapField.value = "false";        
      }
    }

    [Category("Lookup"), ReadOnly(false), DisplayName("Checked Value"), Description("Set corresponding database value when check box is checked.")]
    public string CheckedValue
    {
      // Checkbox database values live in listvalues: index 0 holds the checked value and index 1
      // the unchecked value.
      get
      {

        // Built on demand with the pair "1"/checked and "0"/unchecked. UnCheckedValue does not
        // create the array, so it relies on two entries already being there.
        if (_mapField.listvalues == null)
        {
          _mapField.listvalues = new mapListValue[2];
          mapListValue lv = new mapListValue();
          lv.dbname = "1";
          lv.text = "checked";
          _mapField.listvalues.SetValue(lv, 0);
          lv = new mapListValue();
          lv.dbname = "0";
          lv.text = "unchecked";
          _mapField.listvalues.SetValue(lv, 1);
        }
        return _mapField.listvalues[0].dbname;
      }
      set
      {
        // Writes index 0 of an array that must already exist. Reading CheckedValue first
        // guarantees that.
        _mapField.listvalues[0].dbname = value;
      }
    }

    [ReadOnly(false), Description("Set corresponding database value when check box is unchecked."), DisplayName("UnChecked Value"), Category("Lookup")]
    public string UnCheckedValue
    {
      get
      {
        // Index 1 is the unchecked value.
        return _mapField.listvalues[1].dbname;
      }
      set
      {
        _mapField.listvalues[1].dbname = value;
      }
    }

    [Category("Data"), ReadOnly(false), DisplayName("Initial Image"), Description("Set default image. This image will be used if the database returns null for this field"), Editor(typeof(PngPickerEditor), typeof(UITypeEditor)), TypeConverter(typeof(ImageTypeConverter))]
    public string ValueForImage
    {
      // Uses the same value member as Value but without resource resolution, so an image path is
      // stored and shown as is. It is visible only for image and imagejpeg fields.
      get { return _mapField.value; }
      set { _mapField.value = value; }
    }

    #endregion

    #region "Appearance"

    [Category("Appearance"), ReadOnly(false), DisplayName("EditField BackColor"), Description("Set Background Color for the Edit Field"), Editor(typeof(MapColorEditor), typeof(UITypeEditor))]
    public mapColors backcolor
    {
      // Reads the field's BackColor property rather than the raw backcolor member.
      get { return _mapField.BackColor; }
      set
      {
        // Choosing the parent's color clears backcolorSpecified instead of storing the color, so
        // the field keeps following its parent. For example, with a white parent, picking white
        // leaves backcolor unchanged and unflagged. The parent must be a mapGuiObject or the cast
        // throws.
        if (value == ((mapGuiObject)_mapField.mParent).BackColor)
          _mapField.backcolorSpecified = false;
        else
        {
          _mapField.backcolor = value;
          _mapField.backcolorSpecified = true;
        }
      }
    }


    [ReadOnly(false), Category("Appearance"), DisplayName("EditField ForeColor"), Description("Set Color for for the Edit Field"), Editor(typeof(MapColorEditor), typeof(UITypeEditor))]
    public mapColors Forecolor
    {
      get { return _mapField.ForeColor; }
      set
      {
        // Same inheritance rule as backcolor: matching the parent's ForeColor clears the specified
        // flag.
        if (value == ((mapGuiObject)_mapField.mParent).ForeColor)
          _mapField.forecolorSpecified = false;
        else
        {
          _mapField.forecolor = value;
          _mapField.forecolorSpecified = true;
        }

      }
    }

    [Category("Appearance"), Editor(typeof(MapColorEditor), typeof(UITypeEditor)), Description("Set Border Color for the Edit Field"), ReadOnly(false), DisplayName("EditField BorderColor")]
    public mapColors BorderColor
    {
      get { return _mapField.BorderColor; }
      set
      {
        // Matching the parent's BorderColor turns the override off. Any other color is stored and
        // flagged.
        if (value == ((mapGuiObject)_mapField.mParent).BorderColor)
          _mapField.bordercolorSpecified = false;
        else
        {
          _mapField.bordercolor = value;
          _mapField.bordercolorSpecified = true;
        }

      }
    }


    [Editor(typeof(MapColorEditor), typeof(UITypeEditor)), Category("Appearance"), ReadOnly(false), Description("Set Focus Color for the Edit Field"), DisplayName("EditField FocusColor")]
    public mapColors FocusColor
    {
      get { return _mapField.FocusColor; }
      set
      {
        // Same pattern for the focus color, compared with the parent's FocusColor.
        if (value == ((mapGuiObject)_mapField.mParent).FocusColor)
          _mapField.focuscolorSpecified = false;
        else
        {
          _mapField.focuscolor = value;
          _mapField.focuscolorSpecified = true;
        }

      }
    }

    [ReadOnly(false), DisplayName("Icon"), Description("Button Icon"), Category("Appearance"), Editor(typeof(PngPickerEditor), typeof(UITypeEditor)), TypeConverter(typeof(ImageTypeConverter))]
    public string Icon
    {
      get { return _mapField.icon; }
      // Empty input becomes null, so a cleared picker stores no icon at all.
      set { _mapField.icon = mapObject.IsEmpty(value) ? null : value; }
    }


    [DisplayName("FocusIcon"), ReadOnly(false), Category("Appearance"), Editor(typeof(PngPickerEditor), typeof(UITypeEditor)), TypeConverter(typeof(ImageTypeConverter)), Description("Button Icon when focussed")]
    public string FocusIcon
    {
      get { return _mapField.focusicon; }
      // Same normalization as Icon, for the image shown while the field has focus.
      set { _mapField.focusicon = mapObject.IsEmpty(value) ? null : value; }
    }

    [ReadOnly(false), Category("Behavior"), DisplayName("Empty List Selection string"), Description("If specified, sets the first entry in the list to either prompt the user to make a selection, or allow no selection. If not set, the list will default to the first item if it's a new record or the underlying database field has no value")]
    public string EmptyListSelection
    {
      // Raw text. The localized variant below is shown instead when the project is localized, and
      // both are shown only for list fields.
      get { return _mapField.emptyListSelection; }
      set { _mapField.emptyListSelection = value; }
    }


    [DisplayName("Empty List Selection string"), Editor(typeof(ResourceStringEditor), typeof(UITypeEditor)), TypeConverter(typeof(ResourceStringConverter)), ReadOnly(false), Category("Behavior"), Description("If specified, sets the first entry in the list to either prompt the user to make a selection, or allow no selection. If not set, the list will default to the first item if it's a new record or the underlying database field has no value")]
    public string[] EmptyListSelection_localized
    {
      get
      {
        return _mapField.getResourceStrings(_mapField.emptyListSelection);
      }
      set
      {
        // The return value of setResourceStrings replaces emptyListSelection, with the current
        // value passed in as the first argument.
        _mapField.emptyListSelection = _mapField.setResourceStrings(_mapField.emptyListSelection, value);
      }
    }

    [ReadOnly(false), Category("Behavior"), DisplayName("Allow Empty"), Description("If set to false, requires that the field is filled in before the record can be saved. For list boxes, the EmptySelection text will be shown")]
    public bool AllowEmpty
    {
      get { return _mapField.allowEmpty; }
      // The expression stores exactly the boolean it receives.
      set { _mapField.allowEmpty = (value ? 1 : 0) != 0; }
    }

    [ReadOnly(false), Category("Behavior"), DisplayName("Increments"), Description("Specifies amount to increment by while scrolling in edit mode")]
    public string Increments
    {
      // When no increment is stored, the getter shows the type's default: "1.0" for decimal, "1"
      // for integer, and "15" for anything else, which in practice means time and timestamp, the
      // other types that show this property.
      get
      {
        if (_mapField.incrementsSpecified)
          return _mapField.increments.ToString();
        else return (_mapField.type == mapFieldType.@decimal) ? "1.0" : (_mapField.type == mapFieldType.integer) ? "1" : "15";
      }
      set
      {
        try
        {
          // Null, empty, and any value equal to the type's default clear incrementsSpecified
          // rather than storing a number, so the getter falls back to the default text.
          if ((value == null) || (value == ""))
            _mapField.incrementsSpecified = false;
          else if (_mapField.type == mapFieldType.@decimal)
          {
            double d = Convert.ToDouble(value);
            if (d == 1.0)
              _mapField.incrementsSpecified = false;
            else
            {
              _mapField.incrementsSpecified = true;
              _mapField.increments = d;
            }
          }
          else if (_mapField.type == mapFieldType.integer)
          {
            // On integer fields the default is 1. For example, "5" stores 5 and "1" unsets the
            // flag.
            int i = Convert.ToInt32(value);
            if (i == 1)
              _mapField.incrementsSpecified = false;
            else
            {
              _mapField.incrementsSpecified = true;
              _mapField.increments = i;
            }
          }
          else 
          {
            // The remaining types default to 15. For example, "30" stores 30 and "15" unsets the
            // flag. Non-integer text throws here.
            int i= Convert.ToInt32(value);
            if (i == 15)
              _mapField.incrementsSpecified = false;
            else
            {
              _mapField.incrementsSpecified = true;
              _mapField.increments = i;
            }
          }
        }
        catch (Exception e)
        {
          // Parse errors such as FormatException or OverflowException are rethrown as
          // NotSupportedException, with the original message plus a prompt to enter a number.
          throw new NotSupportedException(e.Message + "\nPlease enter a number");
        }
      }
    }

    [Category("Appearance"), ReadOnly(false), Description("Set Label Width as either % of the containing field, or in pixels, e.g. 50px, 25%, defaults to 100px"), DisplayName("Label Width")]
    public string TitleWidth
    {
      get { return _mapField.titlewidth; }
      set
      {
        // A percentage always goes through mapHelpers.parseWidth with the same arguments as the
        // fallback branch below.
        if (value.EndsWith("%"))
        {
          _mapField.titlewidth = mapHelpers.parseWidth(value, 0, 2, 100, 0, 600);
        }
        else
          if (_mapField.width != null && !_mapField.width.EndsWith("%") && _mapField.width != "0")
          {
            // A pixel title width is bounded by the field's own fixed pixel width. For example,
            // with width "300", entering "120" calls checkIntValue(0, 300, "120", true).
            _mapField.titlewidth = MapPropertyHelpers.checkIntValue(0, _mapField.width_int, value, true);
          }
          else
          {
            // Used when the field has no width, a percentage width, or width "0".
            _mapField.titlewidth = mapHelpers.parseWidth(value, 0, 2, 100, 0, 600);
          } 
      }
    }

    [Category("Appearance"), ReadOnly(false), DisplayName("Left Offset Width"), Description("Set Left Offset Width as either % of the containing field, or in pixels, e.g. 50px, 25%, defaults to 100px")]
    public string LeftOffsetWidth
    {
      // Another name for TitleWidth, used for checkboxes, where TitleWidth is hidden and
      // LeftOffsetWidth is shown.
      get { return TitleWidth; }
      set { TitleWidth = value; }
    }

      [DisplayName("Width"), ReadOnly(false), Category("Appearance"), Description("Set width as % or in pixels, e.g. 50px, 25% - useful in horizontal panels, defaults to full screen width")]
    public string Width
    {
      get { 
        // A stored "0" is shown as empty, meaning no width set.
        if(_mapField.width == "0") 
          return "";
        else
          return _mapField.width; 
      }
      // Every input is normalized by mapHelpers.parseWidth, which uses a different third argument
      // from the title width calls.
      set { _mapField.width = mapHelpers.parseWidth(value, 0, 1, 100, 0, 600); }
    }


    [Description("Hide or show this field. This setting can be changed by script or by a data trigger"), DisplayName("Visible"), ReadOnly(false), Category("Appearance")]
    public bool Visible
    {
      get { return _mapField.visible; }
      set { _mapField.visible = value; }
    }

    [Category("Behavior"), Description("If set, the field will show current time"), ReadOnly(false), DisplayName("Clock Mode")]
    public bool Clock
    {
      get { return _mapField.clock; }
      set { _mapField.clock = value; }
    }

    [ReadOnly(false), DisplayName("Search Page"), Description("The page that will be used to select an item for this list"), Category("Lookup")]
    public string searchurl
    {
      get
      {
        // An unset search page is shown as the application name, an underscore, the field id and
        // ".jsp". For example, application "Sales" and id "customer" give "Sales_customer.jsp".
        return _mapField.searchurl == null ? _mapField.getApplication().name + "_" + _mapField.id + ".jsp" : _mapField.searchurl;
      }
      set
      {
        // Entering an empty string stores null, which brings back the default name in the getter.
        _mapField.searchurl = value == "" ? null : value;
      }
    }

    [Description("This is a unique identifier for each field used to identify the field in selection lists. It defaults to the datafield name"), DisplayName("Field Id"), Category("General"), ReadOnly(false)]
    public string id
    {
      // Reads through getId rather than the raw id member.
      get { return _mapField.getId(); }
      set {
        // Inside tabs, the id must be unique across the whole tab set. Otherwise the field must
        // sit in a mapFields whose parent is a mapHeader, and the id must be unique in that
        // header. These casts throw for any other parent chain.
        if (_mapField.getTabs() != null)
        {
          if (!_mapField.getTabs().checkFieldIdUnique(value, _mapField))
          {
            // A rejected id shows a message and returns, leaving the old id in place.
            MessageBox.Show("Id's must be unique for each option screen or series of tabs");
            return;
          }
        }
        else
        {
          mapFields list = (mapFields)_mapField.mParent;
          mapHeader header = (mapHeader)list.mParent;
          if (!header.checkFieldIdUnique(value, _mapField))
          {
            MessageBox.Show("Id's must be unique in the header");
            return;
          }
        }
        
        _mapField.id = value; 
      }
    }


    [Description("Properties of the Panel containing this field"), TypeConverter(typeof(MapExpandableObjectConverter<MapHeaderProperty>)), DisplayName("Panel Properties"), ReadOnly(false), Category("General")]
    public MapHeaderProperty HeaderContainer
    {
      get
      {
        // A new MapHeaderProperty wrapper is built on each read when the grandparent is a header,
        // and null otherwise. The empty setter means the grid can only expand and edit it through
        // that wrapper.
        return (this._mapField.mParent.mParent is mapHeader) ? new MapHeaderProperty((mapHeader)this._mapField.mParent.mParent) : null;
      }
      set
      {
      }
    }

    [ReadOnly(false), DisplayName("Panel Properties"), Category("General"), Description("Properties of the Panel containing this field"), TypeConverter(typeof(MapExpandableObjectConverter<MapHeaderProperty>))]
    public MapFieldProperty PanelContainer
    {
      get
      {
        // Wraps the enclosing panel field with the one-argument constructor, so the nested grid
        // uses full visibility rules rather than defaults mode.
        return (this._mapField.mParent.mParent is mapField) ? new MapFieldProperty((mapField)this._mapField.mParent.mParent) : null;
      }
      set
      {
      }
    }
    #endregion


    #region "Menus"

    [DisplayName("System Menu Override"), Category("Menus"), Description("Allows you to override the default choice for system menu visibility for this field. Default is taken from Show System Menu Default on the application level."), ReadOnly(false)]
    public mapSystemMenuOverride systemMenuOverride
    {
      get { return _mapField.systemmenuoverride; }
      set { _mapField.systemmenuoverride = value; }
    }

    [Category("Menus"), Description("Set OnClick Menu Items for this Field."), ReadOnly(false), TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>)), Editor(typeof(MapArrayEditor<MapMenuItemProperty, mapMenuItem, mapField>), typeof(UITypeEditor)), DisplayName("Click Menu")]
    public MapMenuItemProperty[] OnClickMenuItems
    {
      get
      {
        // MapConvert builds an array of property wrappers from menuitems on each read.
        return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(_mapField.menuitems);
      }
      set
      {
        // The edited wrappers are converted back, and the resulting array replaces menuitems as a
        // whole.
        _mapField.menuitems = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value);
      }
    }

    [Description("Set Menu Items for this grid."), Category("Menus"), DisplayName("Context Menu"), TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>)), ReadOnly(false), Editor(typeof(MapArrayEditor<MapMenuItemProperty, mapMenuItem, mapTabs>), typeof(UITypeEditor))]
    public MapMenuItemProperty[] ContextMenuItems
    {
      get
      {
        // Converted the same way as OnClickMenuItems, but backed by contextmenus.
        return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(_mapField.contextmenus);
      }
      set
      {
        _mapField.contextmenus = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value);
      }
    }

    #endregion


    #endregion
    #region Property grid visibility logic

    /// <summary>
    /// Set only by the two-argument constructor. It switches isPropertyHidden to a short whitelist
    /// of style and behavior properties.
    /// </summary>
    bool settingDefaults;
    /// <summary>
    /// The model object that every property reads and writes. Null until a constructor argument or
    /// setProperty supplies it.
    /// </summary>
    mapField _mapField;

    /// <summary>
    /// Whitelist for map fields. A listed name returns false, which means visible, and every other
    /// property is hidden.
    /// </summary>
    public bool isMapFieldPropertyHidden(PropertyInfo Field)
    {
      if (Field.Name == "Width" || Field.Name == "Height" || Field.Name == "Forecolor" || Field.Name == "BorderColor"
         || Field.Name == "backcolor" || Field.Name == "FocusColor" || Field.Name == "Title" || Field.Name == "id"
         || Field.Name == "Border" || Field.Name == "Fontsize" || Field.Name == "Bold" || Field.Name == "ContextMenuItems" || Field.Name == "PanelContainer" || Field.Name == "Visible" || Field.Name == "FieldOnFocusActions" || Field.Name == "Value" || Field.Name == "ZoomLevel" || Field.Name == "DataTable" || Field.Name == "Datasource" || Field.Name == "DetailTable" || Field.Name == "POILocation" || Field.Name == "POIDescriptionField" || Field.Name == "POILabelField")
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Whitelist for buttons, plus a layout-dependent rule for Position. Everything else is hidden.
    /// </summary>
    public bool isButtonPropertyHidden(PropertyInfo Field)
    {

      if (Field.Name == "Width" || Field.Name == "Height" || Field.Name == "ButtonActions"
         || Field.Name == "Forecolor" || Field.Name == "BorderColor" || Field.Name == "backcolor" || Field.Name == "FocusColor"
         || Field.Name == "Title" || Field.Name == "Title_localized" || Field.Name == "id" || Field.Name == "Border" || Field.Name == "Fontsize"
         || Field.Name == "Bold" || Field.Name == "Icon" || Field.Name == "AlignButtonIcon" || Field.Name == "OnClickMenuItems" || Field.Name == "ContextMenuItems"
         || Field.Name == "FocusIcon" || Field.Name == "AlignButton" || Field.Name == "HeaderContainer" || Field.Name == "PanelContainer" || Field.Name == "Visible" || Field.Name == "FieldOnFocusActions" || Field.Name == "systemMenuOverride")
      {
        return false;
      }
      else if (Field.Name == "Position" && _mapField.mParent is mapFields)//Only 1 position when not grid layout
      {
        mapFields fields = (mapFields)_mapField.mParent;
        // Fields directly under a header or a panel field are forced to the one layout, and all
        // others to multiple. The visibility query writes this layout into the model as a side
        // effect.
        if (fields.mParent is mapHeader || fields != null && fields.mParent is mapField)
        {
          if (fields.layout != mapGridLayout.one) fields.layout = mapGridLayout.one;
        }
        else
          if (fields.layout != mapGridLayout.multiple) fields.layout = mapGridLayout.multiple;

        // Returning true hides the property, so Position is visible only in the one layout, that
        // is, inside a header or panel.
        return fields.layout == mapGridLayout.multiple;
      }
      return true;
    }

    /// <summary>
    /// Panels, or container fields, show only these six properties.
    /// </summary>
    public bool isPanelPropertyHidden(PropertyInfo Field)
    {
      if (Field.Name == "Height" || Field.Name == "Border" || Field.Name == "BorderColor" || Field.Name == "backcolor" || Field.Name == "id" || Field.Name == "Visible")
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns true to hide a property. The first rule that matches decides, so the order of the
    /// checks matters: localized pairs, dynamic GUI, view, container links, unknown type, checkbox,
    /// images, GPS, defaults mode, then per-type dispatch and the generic rules.
    /// </summary>
    public bool isPropertyHidden(PropertyInfo Field)
    {
      
      // Handle Localized Hiding / Visibility.
      if (Field.Name == "Title" && _mapField.project.localized) return true;
      // For each localized pair, exactly one member is visible, depending on project.localized.
      if (Field.Name == "Title_localized" && !_mapField.project.localized) return true;
      if (Field.Name == "Value" && _mapField.project.localized) return true;
      if (Field.Name == "Value_localized" && !_mapField.project.localized) return true;
      if (Field.Name == "EmptyListSelection" && _mapField.project.localized) return true;
      if (Field.Name == "EmptyListSelection_localized" && !_mapField.project.localized) return true;
      
      

      // Parses the Type property's string back into the enum, which gives the same value as
      // _mapField.type.
      mapFieldType type = (mapFieldType)Enum.Parse(typeof(mapFieldType), Type, false);

      if (Field.Name == "LabelDataField" || Field.Name == "VisibilityDataField")
      {
        // The dynamic GUI columns need a grid that has a label table. Without one, both are
        // hidden.
        if (_mapField.getGrid() == null)
          return true;
        
        if (mapObject.IsEmpty(_mapField.getGrid().labeltable))
          return true;
      }

      // View fields never get focus-related settings.
      if (type == mapFieldType.view)
      {
        if (Field.Name == "FieldOnFocusActions" || Field.Name == "Shortcut" || Field.Name == "FocusColor"
          || Field.Name == "AutoTouchHeight")
        {
          return true;
        }
      }

      // The container links are shown only when the grandparent really has the matching kind,
      // header or panel field.
      if (Field.Name == "HeaderContainer" && _mapField.mParent != null && !(_mapField.mParent.mParent is mapHeader))
      {
        return true;
      }

      if (Field.Name == "PanelContainer" && _mapField.mParent != null && !(_mapField.mParent.mParent is mapField))
      {
        return true;
      }

      if (type == mapFieldType.unknown)
      {
        // A field with no type yet shows only Type, so the type must be chosen before anything
        // else appears.
        return Field.Name != "Type";
      }

      if (type != mapFieldType.checkbox)
      {
        // The checked flag and the checked and unchecked database values exist only for
        // checkboxes.
        if (Field.Name == "Checked" || Field.Name == "CheckedValue" || Field.Name == "UnCheckedValue")
        {
          return true;
        }
      }

      if (type == mapFieldType.checkbox)
      {
        // Checkboxes use Checked instead of Value and have no border or text alignment.
        if (Field.Name == "Border" || Field.Name == "Value" || Field.Name == "BorderColor" || Field.Name == "Align")
        {
          return true;
        }
      }

      if (Field.Name == "Value" || Field.Name == "AutoTouchHeight")
      {
        // Image fields use ValueForImage and never auto-grow for touch.
        if (type == mapFieldType.image	|| type == mapFieldType.imagejpeg) return true;
      }

      if (Field.Name == "ValueForImage" && type != mapFieldType.image && type != mapFieldType.imagejpeg)
      {
        return true;
      }

      // The GPS provider choice appears only for gps fields.
      if (Field.Name == "GPSProvider" && type != mapFieldType.gps)
      {
        return true;
      }

      // In defaults mode only these ten names stay visible, and only if an earlier check has not
      // already hidden them. For example, Border on a checkbox is hidden before this point.
      if (settingDefaults && !(Field.Name == "Bold" || Field.Name == "Border" || Field.Name == "Fontsize" || Field.Name == "backcolor" || Field.Name == "Forecolor" || Field.Name == "FocusColor" || Field.Name == "BorderColor" || Field.Name == "TitleWidth" || Field.Name == "Focusable" || Field.Name == "ReadOnly"))
      {
        return true;
      }

      if (Field.Name == "LabelDataField" || Field.Name == "VisibilityDataField")
      {
        if (_mapField.getGrid() == null)
          return true;
        
        if (mapObject.IsEmpty(_mapField.getGrid().labeltable))
          return true;
      }

      // Buttons, containers and maps are decided entirely by their whitelists. None of the generic
      // rules below apply to them.
      if (type == mapFieldType.button)
      {
        return isButtonPropertyHidden(Field);
      }

      if (type == mapFieldType.container)
      {
        return isPanelPropertyHidden(Field);
      }

      if (type == mapFieldType.map)
      {
        return isMapFieldPropertyHidden(Field);
      }

      // For the rest of the types, hide certain fields.

      if (Field.Name == "Icon" || Field.Name == "FocusIcon"
        || Field.Name == "AlignButton" || Field.Name == "AlignButtonIcon" ||
        Field.Name == "ButtonActions" || Field.Name == "DetailTable"
        || Field.Name == "POILocation" || Field.Name == "POIDescriptionField"
        || Field.Name == "POILabelField")
      {
        // Button and POI properties are hidden for every remaining type, since buttons and maps
        // have already returned above.
        return true;
      }
      

      if (Field.Name == "OnClickMenuItems" || Field.Name == "ContextMenuItems")
      {
        // Of the types that reach this point, only view hides the menus, because container has
        // already returned.
        if (_mapField.type == mapFieldType.container || _mapField.type == mapFieldType.view)
        {
          return true;
        }
      }
      

      // Clock mode is offered only for date, timestamp and time fields.
      if (Field.Name == "Clock" && type != mapFieldType.date && type != mapFieldType.timestamp && type != mapFieldType.@time)
      {
        return true;
      }

      if (Field.Name == "ZoomLevel" && type != mapFieldType.map)
      {
        return true;
      }

      // Position uses the same layout normalization as the button rule. If the parent is not a
      // mapFields, Position skips the block below and ends up visible.
      if (Field.Name == "Position")
      {
	      if (_mapField.mParent is mapFields)
	      {
	          mapFields fields = (mapFields)_mapField.mParent;
	          if (fields.mParent is mapHeader || fields != null && fields.mParent is mapField)
	          {
	            if (fields.layout != mapGridLayout.one) fields.layout = mapGridLayout.one;
	          }
	          else
	            if (fields.layout != mapGridLayout.multiple) fields.layout = mapGridLayout.multiple;
	
	          return fields.layout == mapGridLayout.multiple;
	      }
      }
      else
      {
        // Paragraph fields drop label, font, border, alignment and color settings in this group of
        // checks.
        if (Field.Name == "Bold" && type == mapFieldType.para)
        {
          return true;
        }

        if (Field.Name == "Border" && type == mapFieldType.para)
        {
          return true;
        }

        if (Field.Name == "Fontsize" && type == mapFieldType.para)
        {
          return true;
        }

        if (Field.Name == "Title" && type == mapFieldType.para)
        {
          return true;
        }

        if (Field.Name == "ReadOnly")
        {
          // Display-only types, para, label and image, never show the read-only switch.
          if (type == mapFieldType.para || type == mapFieldType.label || type == mapFieldType.image)
          {
            return true;
          }
        }

        if (Field.Name == "Align" && type == mapFieldType.para)
        {
          return true;
        }

        if (Field.Name == "BorderColor" && type == mapFieldType.para)
        {
          return true;
        }

        if (Field.Name == "Forecolor" && type == mapFieldType.para)
        {
          return true;
        }

        if (Field.Name == "AutoTouchHeight")
        {
          if (type == mapFieldType.para || type == mapFieldType.multistring)
          {
            return true;
          }
        }

        if (Field.Name == "DataTriggers" && type == mapFieldType.para)
        {
          return true;
        }

        if (Field.Name == "searchurl")
        {
          // The search page appears only for lists in link mode. AllowEmpty, next, is the reverse:
          // lists other than link mode.
          if (type != mapFieldType.list || _mapField.listtype != mapListTypes.link)
          {
            return true;
          }
        }
        if (Field.Name == "AllowEmpty")
        {
          if (type != mapFieldType.list || _mapField.listtype == mapListTypes.link)
          {
            return true;
          }
        }
        // The empty-selection text makes sense only for list fields.
        if (Field.Name == "EmptyListSelection" || Field.Name == "EmptyListSelection_localized")
        {
          if (type != mapFieldType.list)
          {
            return true;
          }
        }
        if (Field.Name == "Value" || Field.Name == "Value_localized")
        {
          if (type == mapFieldType.image)
          {
            return true;
          }
        }

        if (Field.Name == "Lines")
        {
          // Only note fields have a line count.
          return type != mapFieldType.note;
        }

        if (Field.Name == "MaxChars")
        {
          // Returning false shows the property, so MaxChars is visible for string, note and
          // integer fields. For example, a decimal field reaches the default branch and is hidden.
          switch (type)
          {
            case mapFieldType.@string:
            case mapFieldType.note: return false;
            default: return type != mapFieldType.integer;
          }
        }

        if (Field.Name == "Height")
        {
          // Height is visible for image, multistring, para and imagejpeg fields.
          switch (type)
          {
            case mapFieldType.image:
            case mapFieldType.multistring:
            case mapFieldType.para: return false;
            default: return type != mapFieldType.imagejpeg;
          }
        }

        if (Field.Name == "DownloadType")
        {
          return type != mapFieldType.image;
        }

        if (Field.Name == "FontAlign")
        {
          return type == mapFieldType.image || type != mapFieldType.multistring;
        }

        if (Field.Name == "Increments")
        {
          // Increments is visible for time, timestamp, integer and decimal. Time and timestamp use
          // the default of 15 in the setter.
          switch (type)
          {
            case mapFieldType.time:
            case mapFieldType.timestamp:
            case mapFieldType.integer:
            case mapFieldType.@decimal: return false;
            default: return true;
          }
        }

        if (Field.Name == "FormatString")
        {
          // Format strings apply only to the numeric and date or time types.
          return type != mapFieldType.integer && type != mapFieldType.@decimal && type != mapFieldType.date
              && type != mapFieldType.time && type != mapFieldType.timestamp;
        }

        if (type == mapFieldType.view)
        {
          if (Field.Name == "Focusable" || Field.Name == "ReadOnly" || Field.Name == "Title" || Field.Name == "DataTriggers")
          {
            return true;
          }
        }

        if (Field.Name == "TitleWidth")
        {
          // This branch returns false directly, so for the other types TitleWidth is shown without
          // reaching the list rules below.
          if (_mapField.type == mapFieldType.view || type == mapFieldType.checkbox || type == mapFieldType.para) return true;
          return false;
        }

        if (Field.Name == "LeftOffsetWidth")
        {
          // The left offset is shown only for checkboxes, which take TitleWidth's place there.
          if (type != mapFieldType.checkbox)
          {
            return true;
          }
        }

        if (_mapField.type == mapFieldType.list)
        {
          // For popup-style lists, the constraint type decides which lookup members are offered.
          // Switching between listpopup and file keeps settings, so they share these rules.
          if (_mapField.listtype == mapListTypes.listpopup || _mapField.listtype == mapListTypes.popup || _mapField.listtype == mapListTypes.file)//popupchoicelist properties
          {
            // Table mode hides LookupTable, ConstrainBy and ListValues. Without a linked list, the
            // detail table and both columns are hidden too. With a linked list but no table yet,
            // only the columns stay hidden. For example, once LookupList is set, LookupDetailTable
            // appears, and once that is set the two columns appear.
            if (_mapField.constrainttype == mapConstraintTypes.table)//popupchoicelist/tablelookup properties
            {
              if (Field.Name == "LookupTable" || Field.Name == "ConstrainBy" || Field.Name == "ListValues")
              {
                return true;
              }
              else if (mapObject.IsEmpty(_mapField.lookuplistfield) &&
                (Field.Name == "LookupDetailTable" || Field.Name == "LookupDisplayField" || Field.Name == "LookupDatasource")
              )//tablelookup(no lookuplist) properties
              {
                return true;
              }
              else if (mapObject.IsEmpty(_mapField.lookuptable) &&
                (Field.Name == "LookupDisplayField" || Field.Name == "LookupDatasource")
              )//tablelookup properties
              {
                return true;
              }
            }
            else if (_mapField.constrainttype == mapConstraintTypes.lookuplist)//popupchoicelist/lookuplist properties
            {
              // Lookuplist mode hides the linked-list field, the detail table and the fixed
              // values. Both columns stay hidden until a lookup table is chosen.
              if (Field.Name == "LookupList" || Field.Name == "LookupDetailTable" || Field.Name == "ListValues")
              {
                return true;
              }
              else if (mapObject.IsEmpty(_mapField.lookuptable) &&
                (Field.Name == "LookupDisplayField" || Field.Name == "LookupDatasource")//lookuplist properties
              )
              {
                return true;
              }

            }
            else if (_mapField.constrainttype == mapConstraintTypes.get)//popupchoicelist/get properties
            {
              // Get mode offers only the fixed ListValues, so every table-based member and
              // ConstrainBy are hidden.
              if (Field.Name == "ConstrainBy" || Field.Name == "LookupList" || Field.Name == "LookupDetailTable" 
                || Field.Name == "LookupTable" || Field.Name == "LookupDisplayField" || Field.Name == "LookupDatasource"
              )
              {
                return true;
              }
            }
          }
        }
        // Link lists use a search page, so every lookup and fixed-value member is hidden.
        if (_mapField.type == mapFieldType.list && _mapField.listtype == mapListTypes.link)//searchlist properties
        {
          if (Field.Name == "LookupTable" || Field.Name == "LookupDatasource" || Field.Name == "ConstrainBy" || Field.Name == "ListValues" || Field.Name == "LookupDisplayField"
              || Field.Name == "LookupDetailTable" || Field.Name == "LookupList"
              )//lookuplist, tablelookup, get properties
          {
            return true;
          }
        }
        else
        {
          if (_mapField.type != mapFieldType.list)
          {
            // Non-list fields hide every list and lookup setting.
            if (Field.Name == "Sortlist" || Field.Name == "EmptyListSelection" || Field.Name == "LookupTable" || Field.Name == "LookupDatasource" || Field.Name == "ConstrainBy" || Field.Name == "ListValues" || Field.Name == "LookupDisplayField" || Field.Name == "ListType" || Field.Name == "LookupDetailTable" || Field.Name == "LookupList" || Field.Name == "LookupType")
            {
              return true;
            }
          }
        }
      }


      // Any property that no rule above hides is shown.
      return false;//default to visible
    }
    #endregion

    #region IMapCollectionContainerPropertyInterface Members
    /// <summary>
    /// Collection editors ask for the owner of new items. Fields and menu items are owned by this
    /// field, as its sub-fields and menus, and any other type by this field's parent.
    /// </summary>
    public mapObject GetMapParentObject(Type type)
    {
      if (type == typeof(mapField) || type == typeof(mapMenuItem))
      {
        return _mapField;
      }
      else
        return GetMapObject().mParent;

    }
    #endregion

    #region IMapPropertyInterface Members

    public mapObject GetMapObject()
    {
      // Returns the wrapped model object itself.
      return _mapField;
    }

    public IMapPropertyInterface GetMapProperty()
    {
      return this;
    }
    public string GetMapObjectDescription()
    {
      // Relies on mapField's own ToString.
      return _mapField.ToString();
    }
   
    #endregion
    
        /// <summary>
        /// A type change is allowed only when both the current type and the requested one are among
        /// the nine scalar types listed twice below. For example, string to date passes, but string
        /// to list, or list to string, is rejected. The requested name is parsed by Enum.Parse,
        /// which throws ArgumentException for a name that is not a member.
        /// </summary>
        private bool IsTypeConvertible(string value)
    {
      return (
                (_mapField.type == mapFieldType.integer) ||
                (_mapField.type == mapFieldType.timeint) ||
                (_mapField.type == mapFieldType.@string) ||
                (_mapField.type == mapFieldType.timevalue) ||
                (_mapField.type == mapFieldType.password) ||
                (_mapField.type == mapFieldType.date) ||
                (_mapField.type == mapFieldType.timestamp) ||
                (_mapField.type == mapFieldType.@decimal) ||
                (_mapField.type == mapFieldType.@time)
            )
            &&
            (
                (((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)) == mapFieldType.integer) ||
                (((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)) == mapFieldType.timeint) ||
                (((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)) == mapFieldType.@string) ||
                (((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)) == mapFieldType.timevalue) ||
                (((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)) == mapFieldType.password) ||
                (((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)) == mapFieldType.date) ||
                (((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)) == mapFieldType.timestamp) ||
                (((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)) == mapFieldType.@decimal) ||
                (((mapFieldType)Enum.Parse(typeof(mapFieldType), value, false)) == mapFieldType.@time)
            );

    }
  }

}
