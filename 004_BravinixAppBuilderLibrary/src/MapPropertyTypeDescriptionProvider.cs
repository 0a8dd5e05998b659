using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Gives the property grid the properties of a wrapper less those its isPropertyHidden hides.
    /// The grid asks again on every refresh, so the visible set follows the object's settings. T
    /// only names the provider; the object described decides.
    /// </summary>
    public class MapPropertyTypeDescriptionProvider<T> : TypeDescriptionProvider
    {
        public MapPropertyTypeDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor descriptor = base.GetTypeDescriptor(objectType, instance);
            if (instance is IMapPropertyInterface)
                return new MapPropertyTypeDescriptor(descriptor, (IMapPropertyInterface)instance);
            return descriptor;
        }

        private class MapPropertyTypeDescriptor : CustomTypeDescriptor
        {
            private IMapPropertyInterface property;

            public MapPropertyTypeDescriptor(ICustomTypeDescriptor parent, IMapPropertyInterface property)
                : base(parent)
            {
                this.property = property;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                List<PropertyDescriptor> shown = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor pd in base.GetProperties(attributes))
                {
                    PropertyInfo pi = property.GetType().GetProperty(pd.Name);
                    if (pi == null || !property.isPropertyHidden(pi))
                        shown.Add(pd);
                }
                return new PropertyDescriptorCollection(shown.ToArray());
            }
        }
    }
}
