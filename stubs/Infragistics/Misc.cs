// Stand-in for Infragistics.Win.Misc: UltraButton, UltraLabel, UltraGroupBox, UltraExpandableGroupBox (and its
// panel) and UltraFlowLayoutManager, on the plain WinForms Button, Label, GroupBox and Panel.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraButton : Button, ISupportInitialize
    {
        private AppearanceHolder appearance;
        private UIElementButtonStyle buttonStyle;

        public UltraButton()
        {
            ShowFocusRect = true;
            AcceptsFocus = true;
        }

        public Appearance Appearance { get { return holder().get(); } set { holder().set(value); } }

        /// <summary>
        /// The flat styles draw the button flat, the others as a standard button.
        /// </summary>
        public UIElementButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                FlatStyle = value == UIElementButtonStyle.Flat || value == UIElementButtonStyle.FlatBorderless || value == UIElementButtonStyle.FlatBorderlessButton || value == UIElementButtonStyle.Borderless ? FlatStyle.Flat : FlatStyle.Standard;
                FlatAppearance.BorderSize = value == UIElementButtonStyle.Flat ? 1 : 0;
            }
        }

        public bool ShowFocusRect { get; set; }
        /// <summary>
        /// ShowOutline, UseOsThemes and WrapText are only stored and change nothing in this stub,
        /// while the Infragistics button uses them when it draws itself.
        /// </summary>
        public bool ShowOutline { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool WrapText { get; set; }

        /// <summary>
        /// A button that does not accept focus is clicked without taking it from the control that has it.
        /// </summary>
        public bool AcceptsFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }

        protected override bool ShowFocusCues { get { return ShowFocusRect && base.ShowFocusCues; } }

        private AppearanceHolder holder()
        {
            return appearance ?? (appearance = new AppearanceHolder(this));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraLabel : Label, ISupportInitialize
    {
        private AppearanceHolder appearance;
        private UIElementBorderStyle borderStyleOuter;

        public Appearance Appearance { get { return holder().get(); } set { holder().set(value); } }
        /// <summary>
        /// Only stored here and draws no border, unlike BorderStyleOuter below, whereas UltraLabel
        /// draws an inner border from it.
        /// </summary>
        public UIElementBorderStyle BorderStyleInner { get; set; }

        public UIElementBorderStyle BorderStyleOuter
        {
            get { return borderStyleOuter; }
            set
            {
                borderStyleOuter = value;
                BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default ? BorderStyle.None : BorderStyle.FixedSingle;
            }
        }

        public TextRenderingMode TextRenderingMode { get { return UseCompatibleTextRendering ? TextRenderingMode.GDIPlus : TextRenderingMode.GDI; } set { UseCompatibleTextRendering = value == TextRenderingMode.GDIPlus; } }

        private AppearanceHolder holder()
        {
            return appearance ?? (appearance = new AppearanceHolder(this));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        private AppearanceHolder appearance;

        public Appearance Appearance { get { return holder().get(); } set { holder().set(value); } }

        private AppearanceHolder holder()
        {
            return appearance ?? (appearance = new AppearanceHolder(this));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>
    /// A group box whose caption collapses it to its caption line or expands it to ExpandedSize.
    /// </summary>
    public class UltraExpandableGroupBox : GroupBox, ISupportInitialize
    {
        private bool expanded = true;
        private Size expandedSize;

        public UltraExpandableGroupBox()
        {
            expandedSize = Size;
        }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                    return;
                expanded = value;
                foreach (Control child in Controls)
                    child.Visible = value;
                Height = value ? expandedSize.Height : Font.Height + 6;
                Invalidate();
            }
        }

        public Size ExpandedSize
        {
            get { return expandedSize; }
            set
            {
                expandedSize = value;
                if (expanded)
                    Size = value;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < Font.Height + 4)
                Expanded = !Expanded;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(expanded ? "-" : "+", Font, Brushes.Black, Width - 14, 0);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraExpandableGroupBoxPanel : Panel
    {
    }

    /// <summary>
    /// Lays the controls of its container out one after another: top to bottom (Vertical) or left to right,
    /// starting a new column or row at the container's edge when WrapItems is set.
    /// </summary>
    public class UltraFlowLayoutManager : Component, ISupportInitialize
    {
        private Control container;

        public UltraFlowLayoutManager() { }
        public UltraFlowLayoutManager(IContainer components) { components.Add(this); }

        public Orientation Orientation { get; set; }
        public bool WrapItems { get; set; }
        /// <summary>
        /// Only stored here, so PerformLayout places every item from the leading edge of the
        /// container whatever its value, whereas the Infragistics flow layout manager aligns items
        /// by it.
        /// </summary>
        public Layout.FlowLayoutAlignment Alignment { get; set; }

        public Control ContainerControl
        {
            get { return container; }
            set
            {
                if (container != null)
                    container.Layout -= container_Layout;
                container = value;
                if (container != null)
                    container.Layout += container_Layout;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        private void container_Layout(object sender, LayoutEventArgs e)
        {
            PerformLayout();
        }

        public void PerformLayout()
        {
            if (container == null)
                return;
            Rectangle area = container.DisplayRectangle;
            int x = area.Left, y = area.Top, line = 0;
            foreach (Control c in container.Controls)
            {
                if (!c.Visible)
                    continue;
                if (Orientation == Orientation.Vertical)
                {
                    if (WrapItems && y > area.Top && y + c.Height > area.Bottom)
                    {
                        x += line;
                        y = area.Top;
                        line = 0;
                    }
                    c.Location = new Point(x + c.Margin.Left, y + c.Margin.Top);
                    y += c.Height + c.Margin.Vertical;
                    line = Math.Max(line, c.Width + c.Margin.Horizontal);
                }
                else
                {
                    if (WrapItems && x > area.Left && x + c.Width > area.Right)
                    {
                        y += line;
                        x = area.Left;
                        line = 0;
                    }
                    c.Location = new Point(x + c.Margin.Left, y + c.Margin.Top);
                    x += c.Width + c.Margin.Horizontal;
                    line = Math.Max(line, c.Height + c.Margin.Vertical);
                }
            }
        }
    }
}
