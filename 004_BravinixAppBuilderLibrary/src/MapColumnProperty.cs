/*
 * Wraps one mapColumn project object so a WinForms property grid can edit it. Each public property
 * reads from or writes to the wrapped column, converting between the stored strings and
 * grid-friendly types such as enums, ints and property wrappers. Nested border, font and color
 * objects are created on first read and returned inside new wrapper objects built around the same
 * underlying instance. Menu arrays go through MapConvert in both directions on every access.
 * isPropertyHidden reports, for each property, whether it is hidden, based on project
 * localization, whether a field is chosen, the required flag and the parent grid's layout.
 */
namespace Bravinix.AppBuilder.Library
{
    using Bravinix.ProjectObjectModel;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Windows.Forms;

    [DefaultProperty("field"), TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapProjectProperty>)), TypeConverter(typeof(MapExpandableObjectConverter<MapColumnProperty>))]
    public class MapColumnProperty : IMapPropertyInterface
    {
        /// <summary>
        /// The wrapped column; every accessor dereferences it, so it must be supplied by a
        /// constructor or setProperty before any property is read.
        /// </summary>
        private mapColumn _mapColumn;
        /// <summary>
        /// Set only by the two-argument constructor; when true and a field is chosen,
        /// isPropertyHidden leaves just field, OnClickMenuItems and label visible.
        /// </summary>
        private bool required;

        /// <summary>
        /// Leaves the column null, so setProperty has to be called before the instance is used.
        /// </summary>
        public MapColumnProperty()
        {
        }

        /// <summary>
        /// The object must be a mapColumn or the cast throws InvalidCastException. A missing width
        /// is filled with "50", the same value as the DefaultValue on width, so the grid treats it
        /// as unchanged.
        /// </summary>
        public void setProperty(mapObject obj)
        {
            this._mapColumn = (mapColumn)obj;
            if (this._mapColumn.width == null)
            {
                this._mapColumn.width = "50";
            }
        }

        /// <summary>
        /// Unlike setProperty, this does not fill in a default width.
        /// </summary>
        public MapColumnProperty(mapColumn mapColumn)
        {
            this._mapColumn = mapColumn;
        }

        /// <summary>
        /// required stays false when either of the other constructors is used.
        /// </summary>
        public MapColumnProperty(mapColumn mapColumn, bool required)
            : this()
        {
            this._mapColumn = mapColumn;
            this.required = required;
        }

        [TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>)), ReadOnly(false), DisplayName("Header Click Menu"), Editor(typeof(MapArrayEditor<MapMenuItemProperty, mapMenuItem, mapField>), typeof(UITypeEditor)), Category("Menus"), Description("Set OnClick Menu Items for this Field.")]
        public MapMenuItemProperty[] OnClickMenuItems
        {
            // A new wrapper array is built on every read; the setter converts the edited array
            // back and replaces menuitems as a whole.
            get
            {
                return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(this._mapColumn.menuitems);
            }
            set
            {
                this._mapColumn.menuitems = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value);
            }
        }

        [DisplayName("Header Context Menu"), Category("Menus"), ReadOnly(false), Description("Set Menu Items for this grid."), Editor(typeof(MapArrayEditor<MapMenuItemProperty, mapMenuItem, mapTabs>), typeof(UITypeEditor)), TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>))]
        public MapMenuItemProperty[] ContextMenuItems
        {
            get
            {
                return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(this._mapColumn.contextmenus);
            }
            set
            {
                this._mapColumn.contextmenus = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value);
            }
        }

        [ReadOnly(false), Category("Appearance"), DisplayName("Cell Border"), TypeConverter(typeof(MapExpandableObjectConverter<MapCellBorderProperty>)), Description("Set Cell Border")]
        public MapCellBorderProperty cellsborder
        {
            get
            {
                // The border is created on first read so the grid always has an object to expand,
                // and setParentReferences links it back to this column; cellfont and cellcolor
                // below are created without that call.
                if (this._mapColumn.cellborder == null)
                {
                    this._mapColumn.cellborder = new mapCellBorder();
                    this._mapColumn.cellborder.setParentReferences(this._mapColumn);
                }
                return new MapCellBorderProperty(this._mapColumn.cellborder);
            }

            set
            {
                // Stores the mapCellBorder unwrapped from the given wrapper; GetMapObject is
                // called on value, so a null value throws here.
                this._mapColumn.cellborder = (mapCellBorder)value.GetMapObject();
            }
        }

        [Description("Set Cell Border when Focused"), DisplayName("Cell Border (Focused"), ReadOnly(false), Category("Appearance"), TypeConverter(typeof(MapExpandableObjectConverter<MapCellBorderProperty>))]
        public MapCellBorderProperty cellsborderfocus
        {
            get
            {
                if (this._mapColumn.cellborderfocus == null)
                {
                    this._mapColumn.cellborderfocus = new mapCellBorder();
                    this._mapColumn.cellborderfocus.setParentReferences(this._mapColumn);
                }
                return new MapCellBorderProperty(this._mapColumn.cellborderfocus);
            }

            set
            {
                this._mapColumn.cellborderfocus = (mapCellBorder)value.GetMapObject();
            }
        }

        [Description("Set Font for each Cell."), ReadOnly(false), Category("Appearance"), DisplayName("Cell Font"), TypeConverter(typeof(MapExpandableObjectConverter<MapCellsFontProperty>))]
        public MapCellsFontProperty cellfont
        {
            get
            {
                if (this._mapColumn.cellfont == null)
                {
                    this._mapColumn.cellfont = new mapCellsFont();
                }
                return new MapCellsFontProperty(this._mapColumn.cellfont);
            }

            set
            {
                this._mapColumn.cellfont = (mapCellsFont)value.GetMapObject();
            }
        }

        [DisplayName("Cell Colors"), Category("Appearance"), TypeConverter(typeof(MapExpandableObjectConverter<MapColorsProperty>)), ReadOnly(false), Description("Set Cell Colors. If not set, the default colors from the grid will be used")]
        public MapColorsProperty cellcolor
        {
            get
            {
                if (this._mapColumn.cellcolor == null)
                {
                    this._mapColumn.cellcolor = new mapColorsCType();
                }
                return new MapColorsProperty(this._mapColumn.cellcolor, typeof(mapColumn).GetProperty("cellcolor"));
            }

            set
            {
                mapColorsCType mapObject = (mapColorsCType)value.GetMapObject();
                if (mapObject.isDefault())
                {
                    this._mapColumn.cellcolor = null;
                }
            }
        }

        [TypeConverter(typeof(MapTableFieldConverter)), DefaultValue("[Select One]"), Description("Set the Table Field."), DisplayName("Field"), ReadOnly(false), RefreshProperties(RefreshProperties.All), Category("Data")]
        public string field
        {
            get
            {
                return this._mapColumn.field;
            }

            set
            {
                // A value is accepted only if it names a field of the column's own table: the
                // table name comes from the column, the table is looked up in the application
                // metadata, and its field names are collected into tablefields. If there is no
                // table name or no such table, an exception is thrown; if the value matches no
                // collected name, the setter returns without changing field. With fields "id" and
                // "name", setting "name" stores it, while "nme" keeps the old value.
                string tableName = this._mapColumn.getTableName();
                System.Collections.Generic.List<string> tablefields = new System.Collections.Generic.List<string>();
                if (tableName == null)
                {
                    throw new Exception("Field name does not exist in table.");
                }
                mapTable table = this._mapColumn.getApplication().metadata.findTable(tableName);
                if (table == null)
                {
                    throw new Exception("Field name does not exist in table.");
                }
                table.AddTableFieldNames(tablefields, true, false);
                // The comparison uses string ==, so it is exact and case-sensitive.
                foreach (string str2 in tablefields)
                {
                    if (value == str2)
                    {
                        this._mapColumn.field = value;
                        return;
                    }
                }
            }
        }

        [DisplayName("Text Alignment"), Description("Set the horizontal alignment of the column"), ReadOnly(false), Category("Appearance"), DefaultValue(default(mapAlign))]
        public mapPosition textalign
        {
            get
            {
                // Stored as mapAlign and shown as mapPosition by casting the underlying number, so
                // the two enums need matching numeric values for a round-trip to keep the same
                // alignment.
                return (mapPosition)this._mapColumn.textalign;
            }

            set
            {
                this._mapColumn.textalign = (mapAlign)value;
            }
        }

        [Description("Set cell width in % or pixels, e.g. 50px, 25%. Range: %(0-100); pixels(0-6000)"), Category("Appearance"), DefaultValue("50"), DisplayName("Width"), ReadOnly(false)]
        public string width
        {
            get
            {
                return this._mapColumn.width;
            }

            set
            {
                // Normalized by parseWidth with bounds 0–100 and 0–6000, the percent and pixel
                // ranges listed in the Description.
                this._mapColumn.width = mapHelpers.parseWidth(value, 24, 0, 100, 0, 6000);
            }
        }

        [Description("Set cell height, defaults to Font height"), Category("Appearance"), DisplayName("Height"), ReadOnly(false)]
        public string height
        {
            get
            {
                return this._mapColumn.height;
            }

            set
            {
                // Checked by checkIntValue against the range 0–640 before it is stored.
                this._mapColumn.height = MapPropertyHelpers.checkIntValue(0, 640, value, true);
            }
        }

        [DisplayName("WordWrap"), Description("Activates wordwrapping on columns. If value is greater than width of the column, will expand the height as needed."), Category("Appearance"), ReadOnly(false)]
        public bool wordWrap
        {
            get
            {
                return this._mapColumn.wordwrap;
            }

            set
            {
                this._mapColumn.wordwrap = value;
            }
        }

        [Category("Appearance"), Description("Set format string for dates, times"), DisplayName("FormatString"), ReadOnly(false)]
        public string formatstring
        {
            get
            {
                return this._mapColumn.formatstring;
            }

            set
            {
                // Empty text is stored as null, so an unset format string has one representation.
                if ((value == "") || (value == null))
                {
                    this._mapColumn.formatstring = null;
                }
                else
                {
                    this._mapColumn.formatstring = value;
                }
            }
        }

        [ReadOnly(false), Description("Hides this column if there is no data for thsi column in any of the data rows"), Category("Appearance"), DisplayName("Hide If Empty")]
        public bool hideifempty
        {
            get
            {
                return this._mapColumn.hideifempty;
            }

            set
            {
                this._mapColumn.hideifempty = value;
            }
        }

        [Category("Label"), DisplayName("Label Text"), ReadOnly(false), Description("Set Field Label.")]
        public string label
        {
            get
            {
                // The grid shows whatever getResourceString returns for the stored label, not
                // necessarily the raw stored value.
                return this._mapColumn.getResourceString(this._mapColumn.label);
            }

            set
            {
                if ((value == null) || (value == ""))
                {
                    this._mapColumn.label = null;
                }
                else
                {
                    this._mapColumn.label = value;
                    // A non-empty label clears labeldisplayfield; clearing the label to null
                    // leaves labeldisplayfield as it was.
                    this._mapColumn.labeldisplayfield = null;
                }
            }
        }

        [Description("Set Field Label."), Editor(typeof(ResourceStringEditor), typeof(UITypeEditor)), TypeConverter(typeof(ResourceStringConverter)), DisplayName("Label Text"), Category("Label"), ReadOnly(false)]
        public string[] label_localized
        {
            get
            {
                return this._mapColumn.getResourceStrings(this._mapColumn.label);
            }

            set
            {
                if (value == null)
                {
                    this._mapColumn.label = null;
                }
                else
                {
                    // setResourceStrings takes the current label and the edited strings and
                    // returns the value stored as the new label. The same label field backs both
                    // this property and label; isPropertyHidden shows only one of them, depending
                    // on project.localized.
                    this._mapColumn.label = this._mapColumn.setResourceStrings(this._mapColumn.label, value);
                    this._mapColumn.labeldisplayfield = null;
                }
            }
        }

        [Description("Sets default sort priority for columns"), DisplayName("Default Sort Priority"), Category("Behavior"), ReadOnly(false)]
        public sortpriority sortorder
        {
            get
            {
                // An empty value reads as None. Otherwise the text is parsed and cast: "2" gives
                // Second, and text that does not parse leaves result at 0, which is None.
                if (mapObject.IsEmpty(this._mapColumn.sortorder))
                {
                    return sortpriority.None;
                }
                int result = 0;
                int.TryParse(this._mapColumn.sortorder, out result);
                return (sortpriority)result;
            }

            set
            {
                // Stored as the enum's number in text form, e.g. First becomes "1" and None
                // becomes "0"; both "0" and an empty value read back as None.
                this._mapColumn.sortorder = ((int)value).ToString();
            }
        }

        [Description("Sets default sort order for columns ( 1 is highest"), Category("Behavior"), ReadOnly(false), DisplayName("Default Sort Order")]
        public ascdesc sortascdesc
        {
            get
            {
                // sortasc false maps to Descending, true to Ascending.
                if (!this._mapColumn.sortasc)
                {
                    return ascdesc.Descending;
                }
                return ascdesc.Ascending;
            }

            set
            {
                this._mapColumn.sortasc = value == ascdesc.Ascending;
            }
        }

        [DisplayName("X Position"), Category("Appearance"), ReadOnly(false), Description("Defines the X position at which to show this field on. Range: %(0-100); pixels(0-6000).")]
        public string XPos
        {
            get
            {
                return this._mapColumn.xpos;
            }

            set
            {
                // Uses the same parseWidth bounds as width.
                this._mapColumn.xpos = mapHelpers.parseWidth(value, 24, 0, 100, 0, 6000);
            }
        }

        [ReadOnly(false), Description("(Pixels) Defines the Y position to show this field. Fields with non-zero Y positions are only shown when the row is selected."), Category("Appearance"), DisplayName("Y Position")]
        public int YPos
        {
            get
            {
                // ypos is kept as text and parsed on every read.
                return int.Parse(this._mapColumn.ypos);
            }

            set
            {
                this._mapColumn.ypos = value.ToString();
            }
        }

        /// <summary>
        /// The grid's text for this object is the column's own ToString.
        /// </summary>
        public override string ToString()
        {
            return this._mapColumn.ToString();
        }

        /// <summary>
        /// The order of checks decides the result. The localization checks come first, so whichever
        /// of label and label_localized does not match project.localized is hidden even before a
        /// field is chosen. With no field, only field is shown; with required, only field,
        /// OnClickMenuItems and label pass. Otherwise a horizontal parent layout hides the two
        /// border properties and any other layout hides the two menu properties; for example,
        /// ContextMenuItems on a non-required column with a field in a non-horizontal layout
        /// returns true.
        /// </summary>
        public bool isPropertyHidden(PropertyInfo Field)
        {
            if ((Field.Name == "label") && this._mapColumn.project.localized)
            {
                return true;
            }
            if ((Field.Name == "label_localized") && !this._mapColumn.project.localized)
            {
                return true;
            }
            if (mapObject.IsEmpty(this._mapColumn.field))
            {
                return (Field.Name != "field");
            }
            if (this.required)
            {
                return (Field.Name != "field") && (Field.Name != "OnClickMenuItems") && (Field.Name != "label");
            }
            if (this._mapColumn.parent.layout == mapGridLayout.horizontal)
            {
                if ((Field.Name == "cellsborder") || (Field.Name == "cellsborderfocus"))
                {
                    return true;
                }
            }
            else if ((Field.Name == "OnClickMenuItems") || (Field.Name == "ContextMenuItems"))
            {
                return true;
            }
            return false;
        }

        public mapObject GetMapParentObject(Type type)
        {
            // Menu items are parented to this column itself; objects of any other type get the
            // column's own mParent as their parent.
            if (type == typeof(mapMenuItem))
            {
                return this.GetMapObject();
            }
            return this.GetMapObject().mParent;
        }

        public mapObject GetMapObject()
        {
            return this._mapColumn;
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        public string GetMapObjectDescription()
        {
            return this._mapColumn.ToString();
        }

        /// <summary>
        /// Mapped to the column's sortasc flag: Ascending is true, Descending is false.
        /// </summary>
        public enum ascdesc
        {
            Ascending,
            Descending
        }

        /// <summary>
        /// The numbers matter: sortorder stores them as text, None = 0 through Third = 3.
        /// </summary>
        public enum sortpriority
        {
            None,
            First,
            Second,
            Third
        }
    }
}
