/*
 * A modal property-grid editor for a menu rule's condition array. It opens
 * MapMenuConditionEditorDialog with the current conditions and the owning rule, then runs Check on
 * each condition that comes back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;

using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class MapMenuConditionEditor : UITypeEditor
    {
        /// <summary>
        /// This is kept between calls, so if a later call gets a null provider, the service found
        /// earlier is used.
        /// </summary>
        private IWindowsFormsEditorService editorService;

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            //Important for the Modal Dialog we must use Modal
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            // The edited instance must be a MapMenuRuleProperty; its map object is passed to the
            // dialog as the owning rule.
            MapMenuRuleProperty mm = (MapMenuRuleProperty) context.Instance;
            if (editorService != null)
            {
                Bravinix.ProjectObjectModel.mapMenuCondition[] a = (Bravinix.ProjectObjectModel.mapMenuCondition[])value;
                Bravinix.ProjectObjectModel.mapMenuCondition[] result = MapMenuConditionEditorDialog.edit(
                    a, 
                    (Bravinix.ProjectObjectModel.mapMenuRule) mm.GetMapObject()
                    );
                // A fresh error list is created for each edit; the Check results go into it and
                // are not returned.
                List<CheckError> errors = new List<CheckError>();
                if (result != null)
                    foreach (Bravinix.ProjectObjectModel.mapMenuCondition cond in result)
                    {
                        cond.Check(errors,false);
                    }
                // Whatever the dialog returns, null included, replaces the property value.
                return result;
            }
            else
                return value;
        }

        /// <summary>
        /// Returning false means the grid draws no preview picture next to the value.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }

    }
}
