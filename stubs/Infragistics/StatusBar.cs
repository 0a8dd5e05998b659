// Stand-in for Infragistics.Win.UltraWinStatusBar: UltraStatusBar on the plain WinForms StatusStrip, its text
// panels (status labels) and progress panels (progress bars).
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelStyle { Text, AutoStatusText, Button, ControlContainer, Date, Time, Progress, MDIList, KeyState, Marquee }

    public class UIElementMargins
    {
        public UIElementMargins(int left, int top, int right, int bottom)
        {
            Padding = new Padding(left, top, right, bottom);
        }

        internal Padding Padding { get; private set; }
    }

    /// <summary>
    /// One panel of the status bar: a label, or a progress bar when its Style is Progress.
    /// </summary>
    public class UltraStatusPanel
    {
        private ToolStripStatusLabel label = new ToolStripStatusLabel();
        private ToolStripProgressBar progress = new ToolStripProgressBar();
        private PanelStyle style;

        public UltraStatusPanel()
        {
            label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }

        public string Text { get { return label.Text; } set { label.Text = value; } }
        public int Width { get { return Item.Width; } set { label.AutoSize = false; Item.Width = value; progress.Width = value; } }
        public PanelStyle Style { get { return style; } set { style = value; } }

        internal ToolStripItem Item { get { return style == PanelStyle.Progress ? (ToolStripItem)progress : label; } }
    }

    public class UltraStatusPanelsCollection : List<UltraStatusPanel>
    {
        private UltraStatusBar owner;

        internal UltraStatusPanelsCollection(UltraStatusBar owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Only this AddRange puts panels on the strip, each as the item its Style picks at that
        /// moment; panels given by the list's own Add or Insert are kept but not shown, unlike
        /// Infragistics, which shows every panel added to Panels.
        /// </summary>
        public new void AddRange(IEnumerable<UltraStatusPanel> panels)
        {
            base.AddRange(panels);
            foreach (UltraStatusPanel panel in panels)
                owner.Items.Add(panel.Item);
        }
    }

    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        private UltraStatusPanelsCollection panels;

        public UltraStatusBar()
        {
            panels = new UltraStatusPanelsCollection(this);
        }

        public UltraStatusPanelsCollection Panels { get { return panels; } }

        public UIElementBorderStyle BorderStyle { get; set; }

        public new UIElementMargins Padding { get { return new UIElementMargins(base.Padding.Left, base.Padding.Top, base.Padding.Right, base.Padding.Bottom); } set { base.Padding = value.Padding; } }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
