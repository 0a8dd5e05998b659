/*
 * Supplies the drop-down values for a property of a field. It follows the field's lookuplistfield
 * to a list field on the same option, finds that list field's lookuptable in the application
 * metadata, and offers that table's detail table names in sorted order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Lists, sorted, the detail tables of the lookup table of the list field that the edited
    /// field is linked to (its LookupList).
    /// </summary>
    public class MapLookupDetailTableConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (!(context.Instance is IMapPropertyInterface))
                return null;

            // The cast throws InvalidCastException if the wrapped object is not a mapField.
            mapField fi = (mapField)((IMapPropertyInterface)context.Instance).GetMapObject();
            mapField listField = mapObject.IsEmpty(fi.lookuplistfield) ? null : fi.getOption().tabs.findFieldId(fi.lookuplistfield);
            if (listField == null || mapObject.IsEmpty(listField.lookuptable))
            {
                // When no list field is linked or it has no lookup table, the only entry is a hint
                // text; StringConverter does not make the values exclusive, so the user can still
                // type a value.
                return new StandardValuesCollection(new String[] { "Lookup List not set" });
            }

            mapTable lookupTable = fi.getApplication().metadata.findTable(listField.lookuptable);
            if (lookupTable == null)
            {
                MessageBox.Show("Table " + listField.lookuptable + " not found. Please check the lookup table of the list field " + listField.id);
                return null;
            }

            List<string> tables = new List<string>();
            lookupTable.getDetailTableNames(tables);
            tables.Sort();
            return new StandardValuesCollection(tables);
        }
    }
}
