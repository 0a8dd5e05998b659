using System;
using Bravinix.ProjectObjectModel;
using Infragistics.Win;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Conversions between the project model and what the designer shows: model arrays to and from
    /// arrays of their property-grid wrappers, toolbox keys to field types, and model settings to
    /// display settings.
    /// </summary>
    public class MapConvert
    {
        /// <summary>
        /// Wraps each model object in a new PROPERTY. A null array gives null.
        /// </summary>
        public static PROPERTY[] MapObjectArrayToMapPropertyArray<PROPERTY, ITEM>(ITEM[] items)
            where PROPERTY : IMapPropertyInterface, new()
            where ITEM : mapObject
        {
            if (items == null)
                return null;
            PROPERTY[] result = new PROPERTY[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                result[i] = new PROPERTY();
                result[i].setProperty(items[i]);
            }
            return result;
        }

        /// <summary>
        /// The model objects the wrappers hold, in the same order. A null or empty array gives null,
        /// as the model keeps no empty arrays.
        /// </summary>
        public static ITEM[] MapPropertyArrayToMapObjectArray<ITEM, PROPERTY>(PROPERTY[] properties)
            where ITEM : mapObject
            where PROPERTY : IMapPropertyInterface
        {
            if (properties == null || properties.Length == 0)
                return null;
            ITEM[] result = new ITEM[properties.Length];
            for (int i = 0; i < properties.Length; i++)
                result[i] = (ITEM)properties[i].GetMapObject();
            return result;
        }

        /// <summary>
        /// A toolbox key or field type name as a field type; "barcode" is a text box that the
        /// barcode menus fill. Names differing only in case match when no exact name does.
        /// </summary>
        public static mapFieldType StringToMapField(string key)
        {
            if (Enum.IsDefined(typeof(mapFieldType), key))
                return (mapFieldType)Enum.Parse(typeof(mapFieldType), key);
            if (key == "barcode")
                return mapFieldType.textbox;
            return (mapFieldType)Enum.Parse(typeof(mapFieldType), key, true);
        }

        public static DefaultableBoolean boolToDefaultableBoolean(bool value)
        {
            return value ? DefaultableBoolean.True : DefaultableBoolean.False;
        }

        /// <summary>
        /// Top and Bottom have no horizontal meaning and give the default.
        /// </summary>
        public static HAlign mapAlignToHAlign(mapAlign align)
        {
            switch (align)
            {
                case mapAlign.left:
                case mapAlign.Left:
                    return HAlign.Left;
                case mapAlign.center:
                case mapAlign.Center:
                    return HAlign.Center;
                case mapAlign.right:
                case mapAlign.Right:
                    return HAlign.Right;
            }
            return HAlign.Default;
        }
    }
}
