/*
 * Property-grid editor that, when its button is used, opens a modal database deployment wizard for
 * the map project that owns the edited property. The wizard's outcome is not read back, and
 * EditValue returns null.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library 
{
	public class DBReleaseSettingsEditor : UITypeEditor
	{
		private IWindowsFormsEditorService editorService;

		#region UITypeEditor overrides
		public override UITypeEditorEditStyle GetEditStyle
			(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;;
		}
		public override object EditValue(
			ITypeDescriptorContext context,
			IServiceProvider provider, object value)
		{
			//value is the current property value
			if(provider != null)
				editorService = provider.GetService(
					typeof(IWindowsFormsEditorService))
					as IWindowsFormsEditorService;
			// context.Instance must be a MapProjectProperty; any other instance throws
			// InvalidCastException, and a null context throws before the wizard opens.
			mapProject p = ((MapProjectProperty)context.Instance).MapProject;
			
			DBDeployWizard dbDeployWiz = new DBDeployWizard(p);

			dbDeployWiz.ShowDialog();

			return null;
		}
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}
		#endregion
	}
}
