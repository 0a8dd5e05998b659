/*
 * Prompts for an activation key in a modal form and keeps asking until LicenseActivation accepts
 * one; the form shows any error of the current license above the prompt.
 */
namespace Bravinix.Utils
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Asks for an activation key until one validates, or the user cancels.
	/// </summary>
	public class frmActivate : Form
	{
		private Label lblInfo = new Label();
		private TextBox txtKey = new TextBox();
		private Button btnOk = new Button();
		private Button btnCancel = new Button();

		public frmActivate(string title, LicenseActivation current)
		{
			// An empty title gives " - Activation" after the product name.
			Text = WhiteLabel.productName + (title != "" ? " - " + title : " - Activation");
			ClientSize = new Size(440, 170);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;

			lblInfo.Text = "Enter your activation key:";
			if (current != null && current.Error != null)
				lblInfo.Text = current.Error + Environment.NewLine + lblInfo.Text;
			lblInfo.SetBounds(8, 8, 424, 36);

			txtKey.Multiline = true;
			txtKey.SetBounds(8, 48, 424, 76);

			btnOk.Text = "Activate";
			btnOk.DialogResult = DialogResult.OK;
			btnOk.SetBounds(276, 134, 76, 26);
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(356, 134, 76, 26);

			Controls.AddRange(new Control[] { lblInfo, txtKey, btnOk, btnCancel });
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		/// <summary>
		/// Returns the license of a key that validates, or null on cancel.
		/// </summary>
		public static LicenseActivation activate(string title, LicenseActivation current)
		{
			using (frmActivate frm = new frmActivate(title, current))
			{
				// ShowDialog hides the form rather than disposing it, so the loop reshows it with
				// the typed key still there; Cancel or closing the window ends the loop with null.
				while (frm.ShowDialog() == DialogResult.OK)
				{
					LicenseActivation la = new LicenseActivation(frm.txtKey.Text.Trim());
					// A null Error is how LicenseActivation marks a valid key.
					if (la.Error == null)
						return la;

					MessageBox.Show(la.Error, frm.Text);
				}
			}
			return null;
		}
	}
}
