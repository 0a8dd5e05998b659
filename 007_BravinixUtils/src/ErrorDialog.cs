/*
 * Shows one error's message and stack trace in a modal window and collects the user's notes; the
 * constructor only lays out the controls, and ShowError fills the text, blocks until the window
 * closes, then sets notes.
 */
namespace Bravinix.Utils
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Shows an error with its stack trace and lets the user add notes to the report.
	/// </summary>
	public class ErrorDialog : Form
	{
		public string notes = "";

		private TextBox txtMessage = new TextBox();
		private TextBox txtNotes = new TextBox();
		private Button btnOk = new Button();

		public ErrorDialog()
		{
			Text = WhiteLabel.productName + " - Error";
			ClientSize = new Size(480, 320);
			StartPosition = FormStartPosition.CenterScreen;

			txtMessage.Multiline = true;
			txtMessage.ReadOnly = true;
			txtMessage.ScrollBars = ScrollBars.Both;
			txtMessage.SetBounds(8, 8, 464, 180);

			Label lblNotes = new Label();
			lblNotes.Text = "What were you doing when this happened?";
			lblNotes.SetBounds(8, 194, 464, 18);

			txtNotes.Multiline = true;
			txtNotes.SetBounds(8, 214, 464, 64);

			btnOk.Text = "OK";
			btnOk.DialogResult = DialogResult.OK;
			btnOk.SetBounds(396, 286, 76, 26);

			Controls.AddRange(new Control[] { txtMessage, lblNotes, txtNotes, btnOk });
			AcceptButton = btnOk;
		}

		public void ShowError(string msg, string stack)
		{
			// A blank line separates the message from the stack trace.
			txtMessage.Text = msg + Environment.NewLine + Environment.NewLine + stack;
			ShowDialog();
			// When the box is empty or only spaces, notes keeps its earlier value; otherwise it
			// starts on a new line.
			if (txtNotes.Text.Trim() != "")
				notes = Environment.NewLine + "notes: " + txtNotes.Text;
		}
	}
}
