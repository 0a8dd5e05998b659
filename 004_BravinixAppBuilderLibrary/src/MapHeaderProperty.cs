/*
 * Wraps a mapHeader so a PropertyGrid can show and edit it through
 * MapPropertyTypeDescriptionProvider. Each displayed property reads from or writes to the wrapped
 * mapHeader, with some conversion on the way. Height blanks a stored zero, and Fields translates
 * between mapField objects and MapFieldProperty wrappers through MapConvert. isPropertyHidden
 * hides useglobal where the header's place in the option tree makes it meaningless. The
 * parameterless constructor leaves mapHeader null, so setProperty must run before any property or
 * method is used, or they throw NullReferenceException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Bravinix.ProjectObjectModel;
using Bravinix.Config;
using Bravinix.Utils;
using System.Resources;

namespace Bravinix.AppBuilder.Library
{
    [TypeDescriptionProviderAttribute(typeof(MapPropertyTypeDescriptionProvider<MapHeaderProperty>))]
    public class MapHeaderProperty : IMapPropertyInterface
    {
        mapHeader mapHeader;

        public MapHeaderProperty()
        {
        }

        public MapHeaderProperty(mapHeader mapHeader)
        {
            this.mapHeader = mapHeader;
        }

        public void setProperty(mapObject obj)
        {

            // Throws InvalidCastException if obj is not a mapHeader.
            mapHeader = (mapHeader)obj;
        }

        #region Layout

        [Category("Appearance"),
        ReadOnly(false),
        Description("Height"),
        DisplayName("Height")]
        public string Height
        {
            set
            {
                // The value is checked by checkIntValue against the range 0 to 1000 before it is
                // stored.
                mapHeader.height = MapPropertyHelpers.checkIntValue(0, 1000, value, true);
            }
            get
            {
                // A stored "0" is shown as an empty cell, so a height of zero looks unset; any
                // other stored string, such as "25", is returned unchanged.
                if (mapHeader.height == "0")
                    return "";
                else
                    return mapHeader.height;
            }

        }

        [ReadOnly(false),
        Category("Appearance"),
        Description("Use Parent Header/Footer"),
        DisplayName("Use Parent Header/Footer")]
        public bool useglobal
        {
            set
            {
                mapHeader.useparent = value;
            }

            get
            {
                return mapHeader.useparent;
            }
        }

        [Category("Appearance"),
        DisplayName("BackColor"),
        Editor(typeof(MapColorEditor), typeof(UITypeEditor)),
        Description("Set Background Color"),
        ReadOnly(false),]	
	    public mapColors backcolor
        {
            set
            {
                mapHeader.BackColor = value;
            }
            get
            {
                return mapHeader.BackColor;
            }
        }

        [Category("Behavior"),
        DisplayName("Shortcut"),
        Description("Key combination to give focus to the first field in the header."),
        ReadOnly(false),
        ]	
	    public string Shortcut
        {
            set
            {
                mapHeader.shortcut = value;
            }
            get
            {
                return mapHeader.shortcut;
            }
        }

        #endregion

        #region Fields
        [Category("Fields"),
        Editor(typeof(MapArrayEditor<MapFieldProperty,mapField,mapFields>), typeof(UITypeEditor)),
        TypeConverter(typeof(MapCollectionConverter<MapFieldProperty>)),
        Description("Fields"),
        DisplayName("Fields"),
        ReadOnly(false),]	
	    public MapFieldProperty[] Fields
        {
            set
            {
                // Replaces the whole Items array with the converted wrappers rather than merging
                // into the existing items.
                mapHeader.fields.Items = MapConvert.MapPropertyArrayToMapObjectArray<mapField, MapFieldProperty>(value);
            }
            get
            {

                // A null Items array gives size 0, so the grid gets an empty array instead of
                // null. Each element is cast to mapField, which throws if Items holds any other
                // type.
                int size = 0;
                if (mapHeader.fields.Items != null)
                    size = mapHeader.fields.Items.Length;

                mapField[] tfields = new mapField[size];
                for (int i = 0; i < size; i++)
                    tfields[i] = (mapField)mapHeader.fields.Items[i];

                return MapConvert.MapObjectArrayToMapPropertyArray<MapFieldProperty,mapField>(tfields);
                
            }
        }
        #endregion

        public bool isPropertyHidden(System.Reflection.PropertyInfo Field)
        {
            // useglobal is hidden when the header's option has a mapApplication as its parent. It
            // is also hidden when the header's grandparent is a mapOption and the option found
            // through getOption().mParent.getOption() has a null tabs.header. All other properties
            // are always shown.
            if (Field.Name == "useglobal")
            {
                if ((mapHeader.getOption()).mParent is mapApplication)
                    return true;
                if (mapHeader.mParent.mParent is mapOption && ((mapOption)mapHeader.getOption().mParent.getOption()).tabs.header == null)
                    return true;
            }
            return false;
        }

        public mapObject GetMapParentObject(Type type)
        {
            // A request for the mapFields parent returns the header's own fields collection,
            // matching the mapFields type the Fields array editor is built with; every other type
            // gets the header's mParent.
            if (type == typeof(mapFields)){
                return mapHeader.fields;
            }
            return GetMapObject().mParent;
        }

        public mapObject GetMapObject()
        {
            return mapHeader;
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        public string GetMapObjectDescription()
        {
            return mapHeader.ToString();
        }

    }
}
