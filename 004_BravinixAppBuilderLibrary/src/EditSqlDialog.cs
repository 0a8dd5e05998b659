/*
 * Modal editor for a piece of SQL text in a highlighting code box. Its constructor is private, so
 * editText is the only way in.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    public partial class EditSqlDialog : Form
    {
        private EditSqlDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pulls the position back inside the working area: a 780-wide dialog at x=1000 on a screen
        /// ending at 1600 moves to x=820. Returns true, and rewrites text, only on OK with changed
        /// text.
        /// </summary>
        public static bool editText(ref string text, Control parent, int x, int y)
        {
            EditSqlDialog esd = new EditSqlDialog();
            esd.textBox1.Text = text;

            Rectangle wa = Screen.GetWorkingArea(parent);
            if (x + esd.Width > wa.Right) x = wa.Right - esd.Width;
            if (y + esd.Height > wa.Bottom) y = wa.Bottom - esd.Height;

            esd.Location = new Point(x, y);

            esd.ShowDialog();
            if (esd.DialogResult == DialogResult.OK)
            {
                if (text != esd.textBox1.Text)
                {
                    text = esd.textBox1.Text;
                    return true;
                }
            }            
            return false;
        }
    }
}
