// Stand-in for the Wizard.Controls part of the Wizard.UI framework fork (outside code, not
// available): the separator line and the page banner.
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.Controls
{
    public enum EtchEdge
    {
        Raised
    }

    /// <summary>
    /// A 3D line drawn along the top of the control.
    /// </summary>
    public class EtchedLine : UserControl
    {
        private EtchEdge edge;

        public EtchedLine()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public EtchEdge Edge
        {
            get { return edge; }
            set { edge = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Etched, Border3DSide.Top);
        }
    }

    /// <summary>
    /// The title and subtitle band at the top of an InternalWizardPage.
    /// </summary>
    public class WizardBanner : Control
    {
        private string title = "";
        private string subtitle = "";

        public WizardBanner()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            Height = 64;
        }

        public string Title
        {
            get { return title; }
            set { title = value; Invalidate(); }
        }

        public string Subtitle
        {
            get { return subtitle; }
            set { subtitle = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                e.Graphics.DrawString(title, bold, SystemBrushes.WindowText, 12, 8);
            }
            e.Graphics.DrawString(subtitle, Font, SystemBrushes.WindowText, new RectangleF(24, 26, Width - 32, Height - 28));
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Etched, Border3DSide.Bottom);
        }
    }
}
