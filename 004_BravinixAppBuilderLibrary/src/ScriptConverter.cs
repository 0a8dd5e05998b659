/*
 * Displays a script property in the property grid as "<<Script>>" when it holds non-empty script
 * text, and as an empty string otherwise. Conversion from text is reported as unsupported.
 * ConvertFrom still maps null or an empty string to null and hands any other value to
 * StringConverter.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class ScriptConverter : StringConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(System.String))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.String))
            {
                // The value is cast to mapScript, so a value of any other type throws here; a null
                // value or null or empty script text shows as empty.
                if (((mapScript)value) != null &&
                    ((mapScript)value).script != null &&
                    ((mapScript)value).script.ToString() != "")
                {
                    return "<<Script>>";
                }
                else
                {
                    return "";
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // No source type, string included, is reported as convertible.
            return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
            {
                return null;
            }

            if (value is string)
            {
                if (value.ToString() == "")
                {
                    return null;
                }
            }
            
            // Any other string or value is handled by StringConverter.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
