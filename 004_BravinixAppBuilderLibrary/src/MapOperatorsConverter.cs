using System;
using System.ComponentModel;
using Bravinix.ProjectObjectModel;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// operators converter. Its only standard value
    /// tells that operators are not set
    /// </summary>
    public class MapOperatorsConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

        public override TypeConverter.StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
        {
            // The picker always offers this single fixed text, whatever the instance.
            return new StandardValuesCollection(new String[] { "Operators not set" });
        }
    }
}
