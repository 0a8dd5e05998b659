/*
 * Wraps a single project-model mapGrid so its settings can be edited as annotated properties in a
 * designer property grid, with nearly every property reading or writing a field of that one
 * object. Array-valued settings (columns, chart lines, chart colors and both menu lists) are
 * converted through MapConvert between model objects and property wrappers on each get and set.
 * Nested color and font settings are created on the model the first time they are read.
 * isPropertyHidden decides per property whether the grid should show it, from two menu-mode flags,
 * the grid's detail status and its layout. The wrapped object must be supplied by a constructor or
 * setProperty before any property or Get method is used, because every member dereferences it.
 */
using Bravinix.ProjectObjectModel;
using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing.Design;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// TypeDescriptor routes descriptor lookups for this class through the named provider instead
    /// of plain reflection; the ComponentModel attributes on each property (Category, DisplayName,
    /// Description, Editor, TypeConverter, RefreshProperties) are what a PropertyGrid reads to
    /// group, label and edit them.
    /// </summary>
    [TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapMenuItemProperty>))]
	public class MapGridProperty : IMapCollectionContainerPropertyInterface {

        /// <summary>
        /// A null argument leaves _mapGrid at its default null, so every property and Get method
        /// would throw NullReferenceException until setProperty supplies an object. The menu flags
        /// stay false, so the full property set is offered.
        /// </summary>
        public MapGridProperty(ProjectObjectModel.mapGrid mapGrid):base() {
	        if (mapGrid != null)
	        { 
		        _mapGrid = mapGrid;
	        }
        }
        /// <summary>
        /// Unlike the first constructor this stores mapGrid without a null check. The two flags
        /// switch isPropertyHidden into a menu-only mode where just one menu list remains visible.
        /// </summary>
        public MapGridProperty(ProjectObjectModel.mapGrid mapGrid, bool forCntextMenu, bool forClickMenu):base()
		{
			_mapGrid = mapGrid;
			this.forCntextMenu = forCntextMenu;
			this.forClickMenu = forClickMenu;
		}
		/// <summary>
		/// The cast throws InvalidCastException for any mapObject that is not a mapGrid; a null
		/// argument passes the cast and leaves the wrapper empty again. The menu flags keep
		/// whatever value the constructor set.
		/// </summary>
		public void setProperty(mapObject obj)
		{
			this._mapGrid = (mapGrid)obj;
		}
		/// <summary>
		/// The single backing store for every property below; no value is cached in this class, so
		/// reads always reflect the current model.
		/// </summary>
		private mapGrid _mapGrid;
		/// <summary>
		/// When true, isPropertyHidden hides everything except ContextMenuItems; it is checked
		/// before forClickMenu, so it wins if both are set.
		/// </summary>
		private bool forCntextMenu;
		/// <summary>
		/// When true (and forCntextMenu is false), isPropertyHidden hides everything except
		/// ClickMenuItems.
		/// </summary>
		private bool forClickMenu;
		[Category("General"),DisplayName("Fields") ,TypeConverter(typeof(MapCollectionConverter<MapColumnProperty>)) ,Description("Add, Edit and Remove Columns.") ,Editor(typeof(MapArrayEditor<MapColumnProperty, mapColumn, mapGrid>), typeof(UITypeEditor)) ,ReadOnly(false)]
        public MapColumnProperty[] column
        {
            get
            {
                // Converts the model's column objects into MapColumnProperty wrappers for display;
                // the editor named in the attribute hands the edited list back through the setter.
                return MapConvert.MapObjectArrayToMapPropertyArray<MapColumnProperty, mapColumn>(this._mapGrid.columns);
            }
            set
            {
                // The whole column list is replaced from the incoming wrappers, so column changes
                // only reach the model when an array is assigned here.
                this._mapGrid.columns = MapConvert.MapPropertyArrayToMapObjectArray<mapColumn, MapColumnProperty>(value);
            }
        }

        [ReadOnly(false) ,DisplayName("Horiz Column Span") ,Category("Appearance") ,Description("Sets the number of horizontally scrollable grid cells. Set to 1 (default) for a single vertically scrollable grid, set to 2 for a grid that shows a cell array 2 wide")]
        public string horizspan
        {
            get
            {
                return this._mapGrid.horizspan;
            }
            set
            {
                // The text is passed through MapPropertyHelpers.checkIntValue with bounds 0 and 50
                // and that call's result, not the raw input, is what gets stored. This property is
                // hidden unless the layout is horiz.
                this._mapGrid.horizspan = MapPropertyHelpers.checkIntValue(0, 50, value, true);
            }
        }
		[ReadOnly(false) ,DisplayName("Shortcut") ,Category("General") ,Description("Character to select this grid from anywhere on the screen")]
        public string shortcut
        {
            get
            {
                return this._mapGrid.shortcut;
            }
            set
            {
                // Stored as given; no length or character check happens here.
                this._mapGrid.shortcut = value;
            }
        }
		[ReadOnly(false), Category("Appearance"), DisplayName("Position"), Description("Set Position of Grid")]
        public mapPosition Position
        {
            get
            {
                return this._mapGrid.position;
            }
            set
            {
                this._mapGrid.position = value;
            }
        }
        [Category("Data") ,ReadOnly(false) ,DisplayName("On Display Script") ,Description("Define a script to run after this grid is displayed (or redisplayed)") ,Editor(typeof(ScriptEditor), typeof(UITypeEditor)) ,TypeConverter(typeof(ScriptConverter))]
        public mapScript onDisplay
        {
            get
            {
                return this._mapGrid.onDisplay;
            }
            set
            {
                // A null script object or one whose script text counts as empty under
                // mapObject.IsEmpty is stored as null, so the model never keeps an empty script
                // entry.
                if (value == null || mapObject.IsEmpty(value.script))
                {
                    this._mapGrid.onDisplay = null;
                }
                else
                {
                    this._mapGrid.onDisplay = value;
                }
            }
        }
		[ReadOnly(false) ,DisplayName("Cell Colors"), Category("Appearance") ,TypeConverter(typeof(MapExpandableObjectConverter<MapColorsProperty>)) ,Description("Set Cell Colors. If not set, the default colors from the screen will be used")]
        public MapColorsProperty cellscolor
        {
            get
            {
                // Reading the property has a side effect: a missing colors object is created and
                // attached to the model so the expandable editor always has something to show.
                if (_mapGrid.cellscolor == null)
                {
                    _mapGrid.cellscolor = new mapColorsCType();
                }
                // The PropertyInfo names mapGrid's own property, so the string must match that
                // model member exactly or GetProperty returns null.
                PropertyInfo forProperty = typeof(mapGrid).GetProperty("cellscolor");
                return new MapColorsProperty(_mapGrid.cellscolor, forProperty);
            }
            set
            {
                // A null value throws here. When the incoming colors report isDefault the model
                // field is reset to null, undoing the empty object the getter may have created;
                // any non-default value is not stored by this setter.
                mapColorsCType mapColors = (mapColorsCType)value.GetMapObject();
                if (mapColors.isDefault())
                {
                    this._mapGrid.cellscolor = null;
                }
            }
        }
		[ReadOnly(false) ,DisplayName("Header Colors") ,Category("Appearance") ,TypeConverter(typeof(MapExpandableObjectConverter<MapColorsProperty>)) ,Description("Set Header Colors. If not set, the default colors from the screen will be used")]
        public MapColorsProperty hdrcolors
        {
            get
            {
                // Same lazy creation as cellscolor: reading header colors attaches a new
                // mapColorsCType to the model when none exists.
                if (_mapGrid.hdrcolor == null)
                {
                    _mapGrid.hdrcolor = new mapColorsCType();
                }
                // The model property is named hdrcolor while this wrapper property is hdrcolors;
                // isPropertyHidden matches the wrapper name.
                PropertyInfo forProperty = typeof(mapGrid).GetProperty("hdrcolor");
                return new MapColorsProperty(_mapGrid.hdrcolor, forProperty);
            }
            set
            {
                // Same rule as cellscolor: only a default value has an effect, and it clears the
                // model's hdrcolor back to null.
                mapColorsCType mapColors = (mapColorsCType)value.GetMapObject();
                if (mapColors.isDefault())
                {
                    this._mapGrid.hdrcolor = null;
                }
            }
        }
        [Category("Data") ,DisplayName("Row Display Actions") ,Description("These actions will run when a data row is displayed, use these to change the characteristics of the row, e.g background color") ,Editor(typeof(MapFieldActionEditor), typeof(UITypeEditor)) ,TypeConverter(typeof(MapArrayConverter<mapFieldAction>))]
        public mapFieldAction[] RowDisplayActions
        {
            get
            {
                // The array is handed out and taken back as the model's own mapFieldAction array,
                // without conversion through MapConvert.
                return this._mapGrid.rowactions;
            }
            set
            {
                this._mapGrid.rowactions = value;
            }
        }
        [Category("Data") ,DisplayName("Table Change Actions") ,Description("These actions will run when any data in the grid changes, for example on initial load, after a synch changes some data, or a row is changed by an update screen.") ,Editor(typeof(MapFieldActionEditor), typeof(UITypeEditor)) ,TypeConverter(typeof(MapArrayConverter<mapFieldAction>))]
        public mapFieldAction[] TableChangeActions
        {
            get
            {
                return this._mapGrid.fieldactions;
            }
            set
            {
                this._mapGrid.fieldactions = value;
            }
        }
        [Category("Data") ,DisplayName("Row Focus Change Actions") ,Description("These actions will run when the focus moves to another row") ,Editor(typeof(MapFieldActionEditor), typeof(UITypeEditor)) ,TypeConverter(typeof(MapArrayConverter<mapFieldAction>))]
        public mapFieldAction[] rowFocusChangeActions
        {
            get
            {
                // Hidden in chart layout by isPropertyHidden.
                return this._mapGrid.focusactions;
            }
            set
            {
                this._mapGrid.focusactions = value;
            }
        }
		[Category("Appearance") ,ReadOnly(false) ,TypeConverter(typeof(MapExpandableObjectConverter<MapCellsFontProperty>)) ,Description("Set Default Font for each Cell.") ,DisplayName("Cells Font")]
        public MapCellsFontProperty cellsfont
        {
            get
            {
                // Reading the font lazily attaches an empty mapCellsFont to the model when none
                // exists.
                if (_mapGrid.cellsfont == null)
                {
                    _mapGrid.cellsfont = new mapCellsFont();
                }
                return new MapCellsFontProperty(_mapGrid.cellsfont);
            }
            set
            {
                // Unlike the color setters, the font object returned by the wrapper is always
                // stored, even when it holds default values; a null value throws.
                this._mapGrid.cellsfont = (mapCellsFont)value.GetMapObject();
            }
        }
	    [Category("Appearance") ,ReadOnly(false) ,TypeConverter(typeof(MapExpandableObjectConverter<MapCellsFontProperty>)) ,Description("Set Default Font for the Header Cells") ,DisplayName("Header Font")]
        public MapCellsFontProperty hdrfont
        {
            get
            {
                // Same lazy creation as cellsfont, applied to the header font.
                if (_mapGrid.hdrfont == null)
                {
                    _mapGrid.hdrfont = new mapCellsFont();
                }
                return new MapCellsFontProperty(_mapGrid.hdrfont);
            }
            set
            {
                this._mapGrid.hdrfont = (mapCellsFont)value.GetMapObject();
            }
        }
		[Category("Appearance") ,ReadOnly(false) ,DisplayName("Rows") ,Description("Set maximum number of rows to be displayed on screen (i.e. the height of the grid field). Leave blank or 0 to fulfill available space of screen.")]
        public string rows
        {
            get
            {
                // Both an unset value and "0" are shown as an empty string, so the designer
                // presents "fill the available space" one way regardless of how the model stores
                // it.
                if (_mapGrid.rows == null || _mapGrid.rows == "0")
                {
                    return "";
                }
                return this._mapGrid.rows;
            }
            set
            {
                // The allowed upper bound depends on whether the grid shares the screen: 50 when
                // it does, 100 otherwise. For example "80" is within range only for a grid that
                // has the screen to itself; the checked result from
                // MapPropertyHelpers.checkIntValue is what is stored.
                if (_mapGrid.sharesScreenWithOtherFields)
                {
                    this._mapGrid.rows = MapPropertyHelpers.checkIntValue(0, 50, value, true);
                }
                else
                {
                    this._mapGrid.rows = MapPropertyHelpers.checkIntValue(0, 100, value, true);
                }
            }
        }
        [Category("Appearance") ,DisplayName("Visible") ,Description("Hide or show this field. This setting can be changed by script or by a data trigger") ,ReadOnly(false)]
        public bool Visible
        {
            get
            {
                return this._mapGrid.visible;
            }
            set
            {
                this._mapGrid.visible = value;
            }
        }
        [Category("Appearance") ,DisplayName("Cells Border") ,Description("Hide or show each cells border of vertical grid") ,ReadOnly(false)]
        public bool vertcellborder
        {
            get
            {
                return this._mapGrid.vertcellborder;
            }
            set
            {
                this._mapGrid.vertcellborder = value;
            }
        }
		[Category("General") ,DisplayName("Id") ,ReadOnly(false) ,Description("Used to select a screen in Start Screen app links")]
        public string Id
        {
            get
            {
                return this._mapGrid.id;
            }
            set
            {
                this._mapGrid.id = value;
            }
        }

        [ReadOnly(false) ,Category("Data") ,TypeConverter(typeof(MapTableConverterForGrid)) ,Description("The table connected to this grid") ,DisplayName("Table")]
        public string Table
        {
            get
            {
                return this._mapGrid.table;
            }
            set
            {
                // Stored as given; this setter does not check that the table exists.
                this._mapGrid.table = value;
            }
        }
		[Category("Appearance") ,ReadOnly(false) ,DisplayName("Display Style") ,Description("Vert: a vertical list of rows, full screen width (or greater), the row with focus can expand; horiz: a table of cells scrollable vertically and/or horizontally, each containing field data") ,RefreshProperties(RefreshProperties.All) ,TypeConverter(typeof(SortedEnumConverter<mapGridLayout>))]
        public string DisplayStyle
        {
            get
            {
                // The layout enum is shown by the name mapHelpers.FirstName returns for it, and
                // the setter parses that text back.
                return mapHelpers.FirstName(this._mapGrid.layout);
            }
            set
            {
                // Enum.Parse is case-sensitive here and throws ArgumentException for text that is
                // not a mapGridLayout name (ArgumentNullException for null). The parsed layout
                // goes through MapPropertyHelpers.checkGridProperty with an empty first argument
                // and its result is stored. RefreshProperties.All makes the grid re-query every
                // property, which matters because isPropertyHidden depends on layout.
                this._mapGrid.layout = MapPropertyHelpers.checkGridProperty("", (mapGridLayout)Enum.Parse(typeof(mapGridLayout), value));
            }
        }
		[ReadOnly(false) ,Category("Appearance") ,RefreshProperties(RefreshProperties.All) ,DisplayName("Chart Style") ,Description("Line: Draws a line between the column values of a column for multiple rows.Bar: Stacks values in mutliple columns for multiple rowsPie: Shows percent occupied by different values across different rows.")]
        public mapChartType ChartType
        {
            get
            {
                return this._mapGrid.charttype;
            }
            set
            {
                // Chart-only setting; hidden by isPropertyHidden whenever the layout is not chart.
                this._mapGrid.charttype = value;
            }
        }
        [Category("Appearance") ,ReadOnly(false) ,DisplayName("Display X Scale") ,Description("Line and Bar Charts: Displays the scale on the X axis") ,RefreshProperties(RefreshProperties.All)]
        public bool DisplayXScale
        {
            get
            {
                return this._mapGrid.displayxscale;
            }
            set
            {
                this._mapGrid.displayxscale = value;
            }
        }
		[Category("Appearance") ,ReadOnly(false) ,DisplayName("Display Y Scale") ,Description("Line and Bar Charts: Displays the scale on the Y axis") ,RefreshProperties(RefreshProperties.All)]
        public bool DisplayYScale
        {
            get
            {
                return this._mapGrid.displayyscale;
            }
            set
            {
                this._mapGrid.displayyscale = value;
            }
        }
		[Category("Appearance") ,ReadOnly(false) ,DisplayName("Display Legend") ,Description("Pie Charts: Displays a legend for the colors.") ,RefreshProperties(RefreshProperties.All)]
        public bool DisplayLegend
        {
            get
            {
                return this._mapGrid.showlegend;
            }
            set
            {
                this._mapGrid.showlegend = value;
            }
        }
		[Category("Appearance") ,ReadOnly(false) ,DisplayName("Legend Title") ,Description("Sets the title for the legend.") ,RefreshProperties(RefreshProperties.All)]
        public string LegendLabel
        {
            get
            {
                return this._mapGrid.legendlabel;
            }
            set
            {
                this._mapGrid.legendlabel = value;
            }
        }
		[Category("Appearance") ,ReadOnly(false) ,DisplayName("X-Axis Label") ,Description("Sets the label for the x-axis, if any.") ,RefreshProperties(RefreshProperties.All)]
        public string XAxisLabel
        {
            get
            {
                return this._mapGrid.xaxislabel;
            }
            set
            {
                // The chart label, legend and scale strings are stored as raw text with no range
                // or format check, unlike horizspan and rows.
                this._mapGrid.xaxislabel = value;
            }
        }
		[Category("Appearance") ,ReadOnly(false) ,DisplayName("Y-Axis Label") ,Description("Sets the label for the y-axis, if any.") ,RefreshProperties(RefreshProperties.All)]
        public string YAxisLabel
        {
            get
            {
                return this._mapGrid.yaxislabel;
            }
            set
            {
                this._mapGrid.yaxislabel = value;
            }
        }

        [Category("Appearance") ,ReadOnly(false) ,DisplayName("Auto Touch Height") ,Description("Automatically increase height on touch screen devices to facilitate touch input")]
        public bool AutoTouchHeight {
            get
            {
                return _mapGrid.autoTouchHeight;
            }
            set
            {
                this._mapGrid.autoTouchHeight = value;
            }
        }
        [Category("General") ,ReadOnly(false) ,RefreshProperties(RefreshProperties.All) ,TypeConverter(typeof(MapTableFieldConverter)) ,DisplayName("Target Field") ,Description("Pie Charts: The field for which you want to know the distribution.")]
        public string TargetField
        {
            get
            {
                return this._mapGrid.charttarget;
            }
            set
            {
                // An empty string is normalized to null so an unset target field is represented
                // only one way in the model.
                if (value == "")
                {
                    value = null;
                }
                this._mapGrid.charttarget = value;
            }
        }
        [Category("General") ,ReadOnly(false) ,RefreshProperties(RefreshProperties.All) ,Editor(typeof(MapArrayEditor<MapLinesProperty, mapChartLine, mapGrid>), typeof(UITypeEditor)) ,TypeConverter(typeof(MapCollectionConverter<MapLinesProperty>)) ,DisplayName("Chart Lines") ,Description("The columns to draw lines")]
        public MapLinesProperty[] ChartLines
        {
            get
            {
                // Chart lines follow the same conversion pattern as columns: wrappers are built
                // from the model's mapChartLine array.
                MapLinesProperty[] result = MapConvert.MapObjectArrayToMapPropertyArray<MapLinesProperty, mapChartLine>(_mapGrid.chartlines);
                return result;
            }
            set
            {
#pragma warning disable CS0219 // The variable 'length' is assigned but its value is never used
                int length = value.Length;
#pragma warning restore CS0219 // The variable 'length' is assigned but its value is never used
                // The whole mapChartLine array is rebuilt from the incoming wrappers and replaces
                // the model's array.
                _mapGrid.chartlines = MapConvert.MapPropertyArrayToMapObjectArray<mapChartLine, MapLinesProperty>(value);
            }
        }
        [Category("General") ,ReadOnly(false) ,RefreshProperties(RefreshProperties.All) ,TypeConverter(typeof(MapTableFieldConverter)) ,DisplayName("Label Field") ,Description("Pie Charts: The field that gets color listed in the legend")]
        public string LabelField
        {
            get
            {
                return this._mapGrid.chartlabelfield;
            }
            set
            {
                // As with TargetField, an empty selection is stored as null.
                if (value == "")
                {
                    value = null;
                }
                this._mapGrid.chartlabelfield = value;
            }
        }
        [Category("Appearance") ,ReadOnly(false) ,Editor(typeof(MapArrayEditor<MapColorsProperty, mapChartColor, mapGrid>), typeof(UITypeEditor)) ,TypeConverter(typeof(MapCollectionConverter<MapColorsProperty>)) ,DisplayName("Chart Colors") ,Description("Set the color order for pie charts. If empty, colors are randomly generator")]
        public MapColorsProperty[] ChartColors
        {
            get
            {
                // Chart colors reuse MapColorsProperty as the wrapper type for mapChartColor
                // items.
                MapColorsProperty[] result = MapConvert.MapObjectArrayToMapPropertyArray<MapColorsProperty, mapChartColor>(_mapGrid.chartcolors);
                return result;
            }
            set
            {
#pragma warning disable CS0219 // The variable 'length' is assigned but its value is never used
                int length = value.Length;
#pragma warning restore CS0219 // The variable 'length' is assigned but its value is never used
                _mapGrid.chartcolors = MapConvert.MapPropertyArrayToMapObjectArray<mapChartColor, MapColorsProperty>(value);
            }
        }
	    [Category("Appearance") ,ReadOnly(false) ,RefreshProperties(RefreshProperties.All) ,DisplayName("Chart Width") ,Description("Sets the percent of the screen width to draw the chart.")]
        public string ChartWidth
        {
            get
            {
                return this._mapGrid.chartwidth;
            }
            set
            {
                // Percent values are stored as raw strings without checking that they lie between
                // 0 and 100.
                this._mapGrid.chartwidth = value;
            }
        }
		[ReadOnly(false) ,Category("Appearance") ,DisplayName("Chart Height") ,Description("Sets the percent of the screen height to draw the chart.") ,RefreshProperties(RefreshProperties.All)]
        public string ChartHeight
        {
            get
            {
                return this._mapGrid.chartheight;
            }
            set
            {
                this._mapGrid.chartheight = value;
            }
        }
		[ReadOnly(false) ,Category("Appearance") ,RefreshProperties(RefreshProperties.All) ,DisplayName("Chart X Scale") ,Description("Line and Bar Charts: The size of the chart's X-axis")]
        public string ChartXScale
        {
            get
            {
                return this._mapGrid.chartxscale;
            }
            set
            {
                this._mapGrid.chartxscale = value;
            }
        }
        [Category("Appearance") ,ReadOnly(false) ,DisplayName("Chart X Increment") ,Description("Line and Bar Charts: The measurement spacing on the x-axis.") ,RefreshProperties(RefreshProperties.All)]
        public string ChartXIncrement
        {
            get
            {
                return this._mapGrid.chartxincrement;
            }
            set
            {
                this._mapGrid.chartxincrement = value;
            }
        }
		[ReadOnly(false) ,Category("Appearance") ,RefreshProperties(RefreshProperties.All) ,DisplayName("Chart Y Scale") ,Description("Line and Bar Charts: The size of the chart's Y-axis")]
        public string ChartYScale
        {
            get
            {
                return this._mapGrid.chartyscale;
            }
            set
            {
                this._mapGrid.chartyscale = value;
            }
        }
        [Category("Appearance") ,ReadOnly(false) ,DisplayName("Chart Y Increment") ,Description("Line and Bar Charts: The measurement spacing on the Y-axis.") ,RefreshProperties(RefreshProperties.All)]
        public string ChartYIncrement
        {
            get
            {
                return this._mapGrid.chartyincrement;
            }
            set
            {
                this._mapGrid.chartyincrement = value;
            }
        }
        [Category("Dynamic GUI") ,ReadOnly(false) ,DisplayName("Data Table") ,Description("The table that contains data to modify the Gui for this grid and its children forms. Each record contains fields to populate label text, control visibilty of form fields and labels") ,TypeConverter(typeof(MapLookupTableConverter))]
        public string DynamicGuiDisplayFieldTable
        {
            get
            {
                return this._mapGrid.labeltable;
            }
            set
            {
                // The table is written first and then reconciled: a non-empty name clears
                // labelselectrowfield, since a match field chosen for the old table no longer
                // applies, while null or "" stores null. For example setting "Orders" leaves
                // labeltable "Orders" and labelselectrowfield null, so
                // DynamicGuiDataTableMatchField must be set after this property.
                this._mapGrid.labeltable = value;
                if (value != null && value != "")
                {
                    this._mapGrid.labelselectrowfield = null;
                }
                else
                {
                    this._mapGrid.labeltable = null;
                }
            }
        }
        [Category("Dynamic GUI") ,ReadOnly(false) ,DisplayName("Lookup Table Match Field") ,Description("Used to select a row in the lookup table by matching the contents of this field with the data in the 'Datatable Table Match Field' for the selected data record") ,TypeConverter(typeof(MapDynamicGuiTableFieldConverter))]
        public string DynamicGuiDataTableMatchField
        {
            get
            {
                return this._mapGrid.labelselectrowfield;
            }
            set
            {
                // Writes the same model field that DynamicGuiDisplayFieldTable clears whenever a
                // table is chosen.
                this._mapGrid.labelselectrowfield = value;
            }
        }
		[Category("Dynamic GUI") ,ReadOnly(false) ,DisplayName("Data Table Match Field") ,Description("Used to select a row in the lookup table by matching the contents of this field for the selected data record against the records in the lookup table in the 'Lookup Table Match Field'") ,TypeConverter(typeof(MapTableFieldConverter))]
        public string DynamicGuiSelectRowValue
        {
            get
            {
                return this._mapGrid.labelparentvaluefield;
            }
            set
            {
                // Not touched by the table setter, so it survives a change of lookup table.
                this._mapGrid.labelparentvaluefield = value;
            }
        }
        /// <summary>
        /// Returns true when the designer should hide the property named by Field.Name (the C#
        /// property name, not its DisplayName). The checks run in a fixed order and the first match
        /// decides: menu modes, then detail status, then the horiz layout, then the chart layout.
        /// For example with layout chart on a grid that is not a detail,
        /// DynamicGuiDisplayFieldTable is hidden by the detail check, horizspan by the non-horiz
        /// branch, column by the chart branch, while ChartType falls through to false and stays
        /// visible.
        /// </summary>
        public bool isPropertyHidden(PropertyInfo Field)
        {
            // In a menu-only mode every property except the one menu list is hidden, regardless of
            // layout.
            if (this.forCntextMenu)
            {
                return !(Field.Name == "ContextMenuItems");
            }
            if (this.forClickMenu)
            {
                return !(Field.Name == "ClickMenuItems");
            }
            // Dynamic GUI properties are only offered on grids that isDetail reports as detail
            // grids.
            if (!this._mapGrid.isDetail())
            {
                if (Field.Name == "DynamicGuiDataTableMatchField" || Field.Name == "DynamicGuiDisplayFieldTable" || Field.Name == "DynamicGuiSelectRowValue")
                {
                    return true;
                }
            }
            // Horiz layout hides the vertical-only appearance settings; every other layout, chart
            // included, hides horizspan instead.
            if (this._mapGrid.layout == mapGridLayout.horiz)
            {
                if (Field.Name == "vertcellborder" || Field.Name == "vertgridborder" || Field.Name == "hdrcolors" || Field.Name == "hdrfont")
                {
                    return true;
                }
            }
            else if (Field.Name == "horizspan")
            {
                return true;
            }
            // Chart layout hides the ordinary grid settings such as columns, rows and fonts; any
            // non-chart layout hides the chart settings listed in the else branch.
            if (this._mapGrid.layout == mapGridLayout.chart)
            {
                if (Field.Name == "DisplayStyle" || Field.Name == "cellscolor" || Field.Name == "cellsfont" || Field.Name == "hdrcolors" || Field.Name == "rows" || Field.Name == "Fields" || Field.Name == "vertcellborder" || Field.Name == "column" || Field.Name == "rowFocusChangeActions" || Field.Name == "hdrfont")
                {
                    return true;
                }
            }
            else if (Field.Name == "ChartType" || Field.Name == "ChartColors" || Field.Name == "DisplayYScale" || Field.Name == "ChartXScale" || Field.Name == "DisplayLegend" || Field.Name == "LegendLabel" || Field.Name == "XAxisLabel" || Field.Name == "YAxisLabel" || Field.Name == "TargetField" || Field.Name == "LabelField" || Field.Name == "DisplayXScale" || Field.Name == "ChartYScale" || Field.Name == "ChartYIncrement" || Field.Name == "ChartXIncrement")
            {
                return true;
            }
            // Anything not matched above, such as Id, Table or Visible, is always shown outside
            // the menu-only modes.
            return false;
        }
		[ReadOnly(false) ,Category("Menus") ,DisplayName("On Click Menu") ,Description("Set OnClick Menu Items for this grid.") ,TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>)) ,Editor(typeof(MapArrayEditor<MapMenuItemProperty, mapMenuItem, mapTabs>), typeof(UITypeEditor))]
        public MapMenuItemProperty[] ClickMenuItems
        {
            get
            {
                // Click menu items live in the model's menuitems array, separate from contextmenus
                // used by ContextMenuItems.
                return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(this._mapGrid.menuitems);
            }
            set
            {
                // The click menu array is replaced wholesale from the incoming wrappers.
                this._mapGrid.menuitems = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value);
            }
        }
	    [Category("Menus") ,ReadOnly(false) ,DisplayName("Context Menu") ,Description("Set Menu Items for this grid.") ,TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>)) ,Editor(typeof(MapArrayEditor<MapMenuItemProperty, mapMenuItem, mapTabs>), typeof(UITypeEditor))]
        public MapMenuItemProperty[] ContextMenuItems
        {
            get
            {
                // Reads the model's contextmenus array; this is the only property left visible
                // when the wrapper was built for context-menu editing.
                return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(this._mapGrid.contextmenus);
            }
            set
            {
                // The context menu array is replaced wholesale from the incoming wrappers.
                this._mapGrid.contextmenus = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value);
            }
        }
        [Category("Menus") ,DisplayName("System Menu Override") ,Description("Allows you to override the default choice for system menu visibility for this field. Default is taken from Show System Menu Default on the application level.") ,ReadOnly(false)]
        public mapSystemMenuOverride systemMenuOverride
        {
            get
            {
                return this._mapGrid.systemmenuoverride;
            }
            set
            {
                // Stored as given; the enum value decides how this grid departs from the
                // application-level system menu default.
                this._mapGrid.systemmenuoverride = value;
            }
        }
        
        /// <summary>
        /// Returns the object that should own a new child of the given type. The grid itself owns
        /// columns, chart lines and mapGrid requests; any other type, including mapMenuItem and
        /// mapChartColor, gets the grid's own mParent.
        /// </summary>
        public mapObject GetMapParentObject(Type type) {
	        if( typeof(mapGrid) == type || typeof(mapColumn) == type || typeof(mapChartLine) == type )
		        return _mapGrid;
	        // Throws NullReferenceException if no grid has been supplied yet.
	        return this.GetMapObject().mParent;
        }	

        /// <summary>
        /// Returns the wrapped model instance itself, so changes made through this wrapper are
        /// changes to that object.
        /// </summary>
        public mapObject GetMapObject() {
	        return _mapGrid;
        }
        /// <summary>
        /// The wrapper is its own property interface; no separate object is created.
        /// </summary>
        public IMapPropertyInterface GetMapProperty() {
	        return this;
        }
        /// <summary>
        /// The description is whatever mapGrid.ToString returns.
        /// </summary>
        public string GetMapObjectDescription() {
	        return _mapGrid.ToString();
        }	
    }

}
