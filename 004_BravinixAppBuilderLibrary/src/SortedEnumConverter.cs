using System;
using System.ComponentModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Drop-down of the names of enum T in alphabetical order, for a string property that holds
    /// one of them.
    /// </summary>
    public class SortedEnumConverter<T> : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            string[] names = Enum.GetNames(typeof(T));
            Array.Sort(names, StringComparer.OrdinalIgnoreCase);
            return new StandardValuesCollection(names);
        }
    }
}
