/*
 * Two property-grid converters for arrays of map objects. When asked for a string, they return the
 * text mapHelpers.ArrayLengthString builds from the array. Every other conversion goes to
 * CollectionConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapCollectionConverter<T> : CollectionConverter
    {
        /// <summary>
        /// Reports List&lt;T&gt; as a supported target, but ConvertTo has no List&lt;T&gt; case, so
        /// that request falls to the base converter.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(List<T>))
                return true;

            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The is-test also rejects null, so null and non-array values fall through to the base
            // converter.
            if (destinationType == typeof(string) && value is T[] && value != null)
                return mapHelpers.ArrayLengthString<T>((T[])value);

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class MapArrayConverter<T> : CollectionConverter where T : mapObject
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(T[]))
                return true;

            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Unlike the collection converter, this casts without checking, so the value must be a
            // T[] or null.
            if (destinationType == typeof(string))
                return mapHelpers.ArrayLengthString<T>((T[])value);

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
