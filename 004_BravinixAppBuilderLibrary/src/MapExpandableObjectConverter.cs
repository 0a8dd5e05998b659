/*
 * Type converter that lets a property grid expand map properties and show them as text. A value
 * implementing IMapPropertyInterface is shown as its map object's ToString(), or as "none" when
 * there is no map object.
 */
using System;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapExpandableObjectConverter<T> : ExpandableObjectConverter
        where T : IMapPropertyInterface
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reports conversion to T itself as supported; any other target type falls back to
            // ExpandableObjectConverter.
            if (destinationType == typeof(T))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only string targets with a map property value are handled here; everything else goes
            // to the base converter.
            if (destinationType == typeof(string) && value is IMapPropertyInterface)
            {
                IMapPropertyInterface mapProperty = (IMapPropertyInterface)value;
                if (mapProperty != null)
                {
                    if (mapProperty.GetMapObject() == null) return "none";
                    return mapProperty.GetMapObject().ToString();
                }
                return "";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
