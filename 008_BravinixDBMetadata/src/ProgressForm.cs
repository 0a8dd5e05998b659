using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bravinix.DBMetadata
{
    /// <summary>
    /// A modal window that lists progress messages under a title while work runs in the
    /// background; the work closes it when done, or the user does.
    /// </summary>
    public class ProgressForm : Form
    {
        private TextBox txtProgress = new TextBox();

        public ProgressForm(string title)
        {
            this.Text = title;
            this.Size = new Size(480, 240);
            this.StartPosition = FormStartPosition.CenterParent;
            txtProgress.Multiline = true;
            txtProgress.ReadOnly = true;
            txtProgress.ScrollBars = ScrollBars.Vertical;
            txtProgress.Dock = DockStyle.Fill;
            this.Controls.Add(txtProgress);
        }

        public void addText(string text)
        {
            txtProgress.AppendText(text + Environment.NewLine);
        }
    }
}
