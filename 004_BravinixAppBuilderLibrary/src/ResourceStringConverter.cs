using System;
using System.ComponentModel;
using System.Globalization;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Shows a localized string array (one entry per project language) by its default-language
    /// text. The array itself is edited through ResourceStringEditor, so no text converts back.
    /// </summary>
    public class ResourceStringConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                string[] values = value as string[];
                return (values == null || values.Length == 0) ? "" : values[0];
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
