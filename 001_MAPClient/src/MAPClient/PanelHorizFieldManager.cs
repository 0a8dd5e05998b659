using System.Windows.Forms;

namespace MAPClient
{
    /// <summary>
    /// The header or footer strip of a screen: its fields sit side by side in the order added,
    /// centred in the strip's height. A screen whose header uses its parent's takes the main screen's manager.
    /// </summary>
    public class PanelHorizFieldManager : PanelFieldManager
    {
        public PanelHorizFieldManager(int height, int width)
            : base(false)
        {
            Height = height;
            Width = width;
        }

        public void addScreenField(ScreenFieldInterface field)
        {
            field.addFieldsToManager(this, null, null);
        }

        public void layout()
        {
            int left = 0;
            foreach (Control c in Controls)
            {
                c.Left = left;
                c.Top = (Height - c.Height) / 2;
                left += c.Width;
            }
        }

        public void clear()
        {
            Controls.Clear();
        }
    }
}
