using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// The panel the fields of a tab (or a subtitle, header or panel field) are added to. A
    /// vertical manager scrolls and leaves placing to DataFieldManager, which stacks the fields;
    /// a horizontal one places each field to the right of the one before.
    /// </summary>
    public class PanelFieldManager : Panel
    {
        protected bool vertical;

        public PanelFieldManager(bool vertical)
        {
            this.vertical = vertical;
            AutoScroll = vertical;
        }

        public void Add(Control field)
        {
            if (!vertical)
            {
                int left = 0;
                foreach (Control c in Controls)
                {
                    if (c.Right > left)
                    {
                        left = c.Right;
                    }
                }
                field.Left = left;
            }
            Controls.Add(field);
        }

        public void setColors(mapColorsCType colors)
        {
            BackColor = mapColorConvert.mapColorToColor(colors.BackColor);
            Invalidate();
        }

        public void showField(Control field, bool show)
        {
            field.Visible = show;
        }
    }
}
