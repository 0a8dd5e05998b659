/*
 * Turns a string property into a drop-down of option ids from the project model, leaving out ids
 * that start with App. It reaches the model through the object being edited, and builds a list
 * only when that object implements IMapPropertyInterface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    public class MapInitialScreenChooser : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context.Instance is IMapPropertyInterface)
            {
                IMapPropertyInterface relate = (IMapPropertyInterface)context.Instance;
                ProjectObjectModel.mapObject obj = relate.GetMapObject();

                // A changeMap action parented to the edited object is built only so
                // MapOptionListConverter can be asked for the option ids.
                ProjectObjectModel.mapAction paction = new ProjectObjectModel.mapAction();
                paction.action = ProjectObjectModel.mapActionTypes.changeMap;
                paction.setParentReferences(obj);

                List<string> ids = MapOptionListConverter.getOptionIds(paction);
                List<string> list = new List<string>();

                if (ids != null)
                {
                    for (int i = 0; i < ids.Count; i++)
                    {
                        string id = ids[i];
                        // For example, ids App1, Main and Detail yield Main and Detail.
                        if (!id.StartsWith("App"))
                        {
                            list.Add(ids[i]);
                        }
                    }
                }
                // When no id is left, the user gets a message and null is returned instead of an
                // empty collection.
                if (list.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("No forms available");
                    return null;
                }
                else
                    return new TypeConverter.StandardValuesCollection(list);
            }
            return null;
        }
    }
}
