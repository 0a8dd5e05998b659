using System.Drawing;
using System.Windows.Forms;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// One named value: the name on the left, the value in a text box that stretches with the
    /// control.
    /// </summary>
    public class PropertyEditControl : UserControl
    {
        public Label lblName;
        public TextBox txtValue;

        public PropertyEditControl()
        {
            lblName = new Label();
            txtValue = new TextBox();
            SuspendLayout();
            lblName.Location = new Point(0, 3);
            lblName.Size = new Size(120, 20);
            lblName.Name = "lblName";
            txtValue.Location = new Point(124, 0);
            txtValue.Size = new Size(176, 20);
            txtValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtValue.Name = "txtValue";
            Controls.Add(lblName);
            Controls.Add(txtValue);
            Name = "PropertyEditControl";
            Size = new Size(300, 24);
            ResumeLayout(false);
        }
    }
}
