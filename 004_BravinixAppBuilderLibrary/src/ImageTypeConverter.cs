/*
 * Controls how an image-valued property appears as text. Any non-empty value shows as "Image", and
 * a null or empty-string value shows as "None". Strings are accepted as input and returned
 * unchanged. Other source types go to the base converter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace Bravinix.AppBuilder.Library
{
    public class ImageTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return false; }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            else
                return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertTo(ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture,
                                         object value, Type destinationType)
        {
            // Only string output is produced. Any other destination type yields null rather than a
            // base conversion.
            if (destinationType == typeof(string))
            {
                if (value == null || (value is string && ((string)value).Length == 0))
                    return "None";

                return "Image";
            }
            return null;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, 
            System.Globalization.CultureInfo culture,
            object value)
        {
            // A string is passed through as-is, so the stored value stays the raw string and is
            // not turned into an image.
            if (value.GetType() == typeof(string))
            {
                return value;
            }
            else
                return base.ConvertFrom(context, culture, value);
        }



        public ImageTypeConverter() : base() { }
    }
}
