using System;
using System.ComponentModel;
using System.Globalization;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// String converter for properties where null means "not set": blank text is stored as null.
    /// </summary>
    public class NullableStringConverter : StringConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string && ((string)value).Length == 0)
                return null;
            return base.ConvertFrom(context, culture, value);
        }
    }
}
