using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Bravinix.AppBuilder.Library
{
	/// <summary>
	/// Property grid editor that opens a modal file dialog which accepts only a file named adt.bat.
	/// </summary>
	public class FilePickerTypeEditorAdobeAIRSDK : UITypeEditor
	{
		IWindowsFormsEditorService editorService;
		
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider != null)
				editorService =
					(IWindowsFormsEditorService)provider.GetService(
						typeof(IWindowsFormsEditorService));

			// editorService can be null when you click
			// the button in the grid
			// when the host is not active
			if (editorService != null)
			{
				string inputStr = (string)value;
				string outputString = chooseFile(ref inputStr);
				if (outputString != null)
					return outputString;
			}

			// The original value is returned both when no editor service is available and when the
			// dialog is cancelled.
			return value;
		}

		/// <summary>
		/// Returns the chosen path and also writes it back through filename. On cancel, filename is
		/// left as it was and null is returned.
		/// </summary>
		public static string chooseFile(ref string filename)
		{
			OpenFileDialog dlgOpenFile = new OpenFileDialog();
			// The current property value is used as the dialog's starting location.
			dlgOpenFile.InitialDirectory = filename;
			// The pattern matches only the exact file name adt.bat, not other batch files.
			dlgOpenFile.Filter = "adt.bat file|adt.bat";
			dlgOpenFile.CheckFileExists = true;
			dlgOpenFile.Title = "Locate the adt.bat file (in Flex SDK bin folder";
			if (dlgOpenFile.ShowDialog() == DialogResult.OK)
			{
				filename = dlgOpenFile.FileName;
				return filename;
			}

			return null;
		}

		// Indicates whether the UITypeEditor supports painting a
		// representation of an object's value.
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}
	}

}
