using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library {
	/// <summary>
	/// A modal property-grid editor that opens the script editor window for a mapScript property.
	/// </summary>
	public class ScriptEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// This field is kept between calls, so a call with a null provider reuses the service from
		/// an earlier call.
		/// </summary>
		IWindowsFormsEditorService editorService = null;

		public override  UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return	UITypeEditorEditStyle.Modal;
		}
    
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			/* The object we're given is the value in the field.
			 * The context is the object that actually owns this property, which is either
			 * the application itself, a form, a field, a menu item, or a dialog choice.
			 */

			if (provider != null)
			{
				editorService = 
					provider.GetService(typeof(IWindowsFormsEditorService)) 
					as IWindowsFormsEditorService;
			}

			if (editorService != null) 
			{
				mapScript myScript = (mapScript) value;
				// The grid instance must implement IMapPropertyInterface; otherwise this cast
				// throws.
				mapObject parent = ((IMapPropertyInterface) context.Instance).GetMapObject();
				String propName = context.PropertyDescriptor.Name;

				// An onload script belongs to the option's tabs rather than to the option itself,
				// so the parent is redirected first.
				if (propName == "onload") parent = ((mapOption) parent).tabs;

				// No script exists yet, so one is created and tied to its owner before it is
				// shown.
				if (myScript == null) 
				{
					myScript = new mapScript();
					myScript.setParentReferences( parent, propName );
					// Global script titles start with "*", so for an application they read like
					// "*Global Script: App".
					if (context.PropertyDescriptor.DisplayName == "Global Script")
					{
						myScript.ScriptTitle = "*"+context.PropertyDescriptor.DisplayName+": "+parent.ToString();
					}
					else
					{
						myScript.ScriptTitle = parent.ToString()+": "+context.PropertyDescriptor.DisplayName;
					}
				}

				// SHOW THE EDITOR
				ScriptEditorMdiContainer.editScript( myScript ,parent.getApplication());

				// Returns the new or edited script; the property setter then stores null if its
				// text is empty.
				return myScript;
			}
			return null;
		}


		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context) 
		{
			return false;
		}

	}
}
