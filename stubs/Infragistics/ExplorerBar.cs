// Stand-in for Infragistics.Win.UltraWinExplorerBar: UltraExplorerBar as a plain WinForms panel of groups, each
// a caption button that folds its items away, and items with keys that are clicked or dragged (the drag data
// is the UltraExplorerBarItem itself).
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Groups and items each keep their own caption button or label, and layoutGroups clears the
    /// bar's controls and stacks them again. It runs when a group or item is added through Add(key,
    /// text), when a group folds or when the bar is resized. An item learns its bar only during
    /// that layout, so a click on it raises ItemClick only after it has been laid out once.
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
        public UltraExplorerBarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

    public class UltraExplorerBarItem
    {
        private Label label = new Label();
        private UltraExplorerBar bar;
        private Point downAt;

        public UltraExplorerBarItem(string key, string text)
        {
            Key = key;
            label.Text = text;
            label.AutoSize = false;
            label.Height = 20;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Padding = new Padding(12, 0, 0, 0);
            label.Cursor = Cursors.Hand;
            label.MouseDown += delegate(object sender, MouseEventArgs e) { downAt = e.Location; };
            label.MouseMove += label_MouseMove;
            label.Click += delegate { if (bar != null) bar.onItemClick(this); };
        }

        public string Key { get; set; }
        public object Tag { get; set; }
        public string Text { get { return label.Text; } set { label.Text = value; } }
        /// <summary>
        /// Visible and ToolTipText take effect only at the next layout, unlike Infragistics, which
        /// updates the item at once.
        /// </summary>
        public bool Visible { get; set; } = true;

        public string ToolTipText { get; set; }

        internal Label Label { get { return label; } }

        internal void setBar(UltraExplorerBar value)
        {
            bar = value;
        }

        private void label_MouseMove(object sender, MouseEventArgs e)
        {
            Size drag = SystemInformation.DragSize;
            if (e.Button == MouseButtons.Left && (Math.Abs(e.X - downAt.X) > drag.Width || Math.Abs(e.Y - downAt.Y) > drag.Height))
                label.DoDragDrop(this, DragDropEffects.Copy | DragDropEffects.Move);
        }
    }

    public class UltraExplorerBarItemsCollection : List<UltraExplorerBarItem>
    {
        private UltraExplorerBarGroup group;

        internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group)
        {
            this.group = group;
        }

        public UltraExplorerBarItem this[string key] { get { return Find(delegate(UltraExplorerBarItem i) { return i.Key == key; }); } }

        public UltraExplorerBarItem Add(string key, string text)
        {
            UltraExplorerBarItem item = new UltraExplorerBarItem(key, text);
            Add(item);
            group.layout();
            return item;
        }
    }

    public class UltraExplorerBarGroup
    {
        private Button caption = new Button();
        private UltraExplorerBarItemsCollection items;
        private bool expanded = true;

        internal UltraExplorerBar Bar { get; set; }

        public UltraExplorerBarGroup(string key, string text)
        {
            Key = key;
            items = new UltraExplorerBarItemsCollection(this);
            caption.Text = text;
            caption.TextAlign = ContentAlignment.MiddleLeft;
            caption.Font = new Font(caption.Font, FontStyle.Bold);
            caption.Click += delegate { Expanded = !Expanded; };
        }

        public string Key { get; set; }
        public string Text { get { return caption.Text; } set { caption.Text = value; } }
        public UltraExplorerBarItemsCollection Items { get { return items; } }
        public bool Expanded { get { return expanded; } set { expanded = value; layout(); } }

        internal Button Caption { get { return caption; } }

        internal void layout()
        {
            if (Bar != null)
                Bar.layoutGroups();
        }
    }

    public class UltraExplorerBarGroupsCollection : List<UltraExplorerBarGroup>
    {
        private UltraExplorerBar bar;

        internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar)
        {
            this.bar = bar;
        }

        public UltraExplorerBarGroup this[string key] { get { return Find(delegate(UltraExplorerBarGroup g) { return g.Key == key; }); } }

        public UltraExplorerBarGroup Add(string key, string text)
        {
            UltraExplorerBarGroup group = new UltraExplorerBarGroup(key, text);
            group.Bar = bar;
            Add(group);
            bar.layoutGroups();
            return group;
        }
    }

    public class UltraExplorerBar : Panel, ISupportInitialize
    {
        private UltraExplorerBarGroupsCollection groups;
        private ToolTip toolTip = new ToolTip();

        public event ItemClickEventHandler ItemClick;

        public UltraExplorerBar()
        {
            groups = new UltraExplorerBarGroupsCollection(this);
            AutoScroll = true;
        }

        public UltraExplorerBarGroupsCollection Groups { get { return groups; } }

        internal void onItemClick(UltraExplorerBarItem item)
        {
            if (ItemClick != null)
                ItemClick(this, new ItemEventArgs(item));
        }

        /// <summary>
        /// Stacks each group's caption and, when the group is expanded, its visible items, top to bottom.
        /// </summary>
        internal void layoutGroups()
        {
            SuspendLayout();
            Controls.Clear();
            int y = 0, width = ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            foreach (UltraExplorerBarGroup group in groups)
            {
                group.Caption.SetBounds(0, y, width, 24);
                Controls.Add(group.Caption);
                y += 24;
                if (!group.Expanded)
                    continue;
                foreach (UltraExplorerBarItem item in group.Items)
                {
                    item.setBar(this);
                    if (!item.Visible)
                        continue;
                    item.Label.SetBounds(0, y, width, item.Label.Height);
                    toolTip.SetToolTip(item.Label, item.ToolTipText);
                    Controls.Add(item.Label);
                    y += item.Label.Height;
                }
            }
            ResumeLayout();
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            layoutGroups();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
