/*
 * Modal property-grid editor for arrays of mapFieldAction. It takes the map object from the
 * property-grid instance and opens MapFieldActionEditorDialog. The dialog is told whether the
 * property holds row-level actions. Check is then called on every returned action, and the array
 * the dialog produced becomes the property's new value.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using System.Collections.Generic;
    using Bravinix.ProjectObjectModel;

    public class MapFieldActionEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;

        public override System.Drawing.Design.UITypeEditorEditStyle
            GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Indicates that this editor can display a Form-based interface.
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
                     IServiceProvider provider, object value)
        {
            // Uses the IServiceProvider to get the IWindowsFormsEditorService.
            if (provider != null)
            {
                editorService =
                    provider.GetService(typeof(IWindowsFormsEditorService))
                    as IWindowsFormsEditorService;
            }

            // This cast runs before the service check, so context.Instance must implement
            // IMapPropertyInterface even when no dialog opens.
            IMapPropertyInterface field = (IMapPropertyInterface)(context.Instance);
            
            if (editorService != null)
            {
                string propName = context.PropertyDescriptor.Name;
                // Row-action mode is chosen by exact, case-sensitive property name. Only these two
                // names switch it on.
                bool isRowAction = propName == "RowDisplayActions" || propName == "rowFocusChangeActions";

                mapFieldAction[] actions = (mapFieldAction[])value;
                // Whatever the dialog returns, null included, is returned below as the new value.
                actions = MapFieldActionEditorDialog.edit(actions, field.GetMapObject(), isRowAction);

                if (actions != null)
                {
                    //check that the returned map actions are ok
                    foreach (mapFieldAction action in actions)
                    {
                        List<CheckError> errors = new List<CheckError>();
                        // Check is called on each action, but the array is returned whatever it
                        // reports.
                        action.Check(errors, false);
                    }
                }
                return actions;
            }
            // Without an editor service no dialog is shown and the value stays as it was.
            return value;
        }


        public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
