/*
 * Fills the property grid's drop-down for a field action with the action types the field's click
 * menu allows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapFieldActionListConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The instance is checked against IMapPropertyInterface but then cast to
            // MapActionProperty, so it must be the latter.
            if (context.Instance is IMapPropertyInterface)
            {
                mapField f = ((MapActionProperty)context.Instance).getMapField();
                List<mapActionTypes> actions = new List<mapActionTypes>();
                if (f == null)
                    return new TypeConverter.StandardValuesCollection(new string[] { "" });

                // getClickMenuItems fills the actions list for the field.
                mapField.getClickMenuItems(actions, false, f,null);
            
                List<string> l = new List<string>();

                // A new List has capacity 0 until its first Add, so zero capacity here means
                // getClickMenuItems added nothing.
                if (actions.Capacity == 0)
                {

                    MessageBox.Show("No Action Configured for this field");

                    return new TypeConverter.StandardValuesCollection(new string[] { "" });
                }

                // The leading empty entry lets the user choose no action; it comes before the
                // action names.
                l.Add("");
                    foreach (mapActionTypes s in actions)
                {
                    l.Add(s.ToString());
                }

                return new TypeConverter.StandardValuesCollection(l.ToArray());
            }
            // With any other instance type there are no standard values, and null is returned.
            return null;
        }
    }
}
