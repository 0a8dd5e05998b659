// Stand-in for Infragistics.Win.UltraWinTabControl: UltraTabControl and UltraTabStripControl on the plain
// WinForms TabControl, UltraTab (a tab that can be hidden, disabled and coloured by its appearances),
// UltraTabPageControl (a TabPage) and the shared controls page whose controls show on every tab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { Default, Flat, PropertyPage, Wizard, Office2007Ribbon, OfficeXP, OutlookTechCompact, Excel, StateButtons, VisualStudio2005 }
    public enum ViewStyle { Default, Standard, Office2003, VisualStudio2005, Office2007, VisualStudio }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab previousSelectedTab, UltraTab tab)
        {
            PreviousSelectedTab = previousSelectedTab;
            Tab = tab;
        }

        public UltraTab PreviousSelectedTab { get; private set; }
        public UltraTab Tab { get; private set; }
    }

    public class ActiveTabChangingEventArgs : CancelEventArgs
    {
        public ActiveTabChangingEventArgs(UltraTab tab) { Tab = tab; }
        public UltraTab Tab { get; private set; }
    }

    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);
    public delegate void ActiveTabChangingEventHandler(object sender, ActiveTabChangingEventArgs e);

    public class UltraTabPageControl : TabPage
    {
        internal UltraTab Tab { get; set; }

        /// <summary>
        /// Mono scales a user control on a scaled page in place only, so that its anchors keep the page's
        /// growth as distances to its edges: its size is scaled with the page.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            foreach (Control c in Controls)
                if (c is UserControl && c.Dock == DockStyle.None)
                    c.Size = new Size((int)Math.Round(c.Width * factor.Width), (int)Math.Round(c.Height * factor.Height));
        }
    }

    /// <summary>
    /// Holds the controls every tab shows; they are moved onto whichever tab is selected.
    /// </summary>
    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTab
    {
        private UltraTabControl owner;
        private UltraTabPageControl page;
        private string text = "";
        private bool visible = true, enabled = true;
        private Appearance appearance, activeAppearance;
        private EventHandler repaint;
        private int fixedWidth;

        public UltraTab()
        {
            repaint = delegate { if (owner != null) owner.Invalidate(); };
        }

        public string Key { get; set; }
        public object Tag { get; set; }
        public int FixedWidth
        {
            get { return fixedWidth; }
            set
            {
                fixedWidth = value;
                if (owner != null)
                    owner.sync();
            }
        }
        public UltraTabControl TabControl { get { return owner; } }
        public int Index { get { return owner == null ? -1 : owner.Tabs.IndexOf(this); } }
        public Appearance Appearance { get { return appearance ?? (Appearance = new Appearance()); } set { appearance = watch(appearance, value); } }
        public Appearance ActiveAppearance { get { return activeAppearance ?? (ActiveAppearance = new Appearance()); } set { activeAppearance = watch(activeAppearance, value); } }

        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                TabPage.Text = text;
            }
        }

        public string ToolTipText { get { return TabPage.ToolTipText; } set { TabPage.ToolTipText = value; } }

        /// <summary>
        /// The page shown under the tab; a tab made without one gets an empty page.
        /// </summary>
        public UltraTabPageControl TabPage
        {
            get
            {
                if (page == null)
                    TabPage = new UltraTabPageControl();
                return page;
            }
            set
            {
                page = value;
                page.Tab = this;
                page.Text = text;
                page.Enabled = enabled;
                if (owner != null)
                    owner.sync();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (owner != null)
                    owner.sync();
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                TabPage.Enabled = value;
                repaint(this, EventArgs.Empty);
            }
        }

        public bool Selected
        {
            get { return owner != null && owner.SelectedTab == this; }
            set
            {
                if (value && owner != null)
                    owner.SelectedTab = this;
            }
        }

        internal void setOwner(UltraTabControl value)
        {
            owner = value;
        }

        private Appearance watch(Appearance old, Appearance value)
        {
            if (old != null)
                old.Changed -= repaint;
            if (value != null)
                value.Changed += repaint;
            repaint(this, EventArgs.Empty);
            return value;
        }
    }

    public class UltraTabsCollection : IEnumerable
    {
        private UltraTabControl owner;
        private List<UltraTab> tabs = new List<UltraTab>();

        internal UltraTabsCollection(UltraTabControl owner)
        {
            this.owner = owner;
        }

        public int Count { get { return tabs.Count; } }
        public UltraTab this[int index] { get { return tabs[index]; } }
        public UltraTab this[string key] { get { return tabs.Find(delegate(UltraTab t) { return t.Key == key; }); } }

        public int IndexOf(UltraTab tab)
        {
            return tabs.IndexOf(tab);
        }

        public UltraTab Add()
        {
            UltraTab tab = new UltraTab();
            AddRange(new UltraTab[] { tab });
            return tab;
        }

        public void Add(UltraTab tab)
        {
            AddRange(new UltraTab[] { tab });
        }

        public void AddRange(UltraTab[] range)
        {
            foreach (UltraTab tab in range)
            {
                tab.setOwner(owner);
                tabs.Add(tab);
            }
            owner.sync();
        }

        public void Remove(UltraTab tab)
        {
            tab.setOwner(null);
            tabs.Remove(tab);
            owner.sync();
        }

        public void RemoveAt(int index)
        {
            Remove(tabs[index]);
        }

        public void Clear()
        {
            foreach (UltraTab tab in tabs)
                tab.setOwner(null);
            tabs.Clear();
            owner.sync();
        }

        public IEnumerator GetEnumerator()
        {
            return tabs.GetEnumerator();
        }
    }

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        private UltraTabsCollection tabs;
        private UltraTabSharedControlsPage sharedControlsPage;
        private List<Control> sharedControls = new List<Control>();
        private Appearance appearance;
        private TabOrientation tabOrientation;
        private TabLayoutStyle tabLayoutStyle;
        private UltraTab lastSelected;
        private bool syncing;

        public event SelectedTabChangedEventHandler SelectedTabChanged;
        public event ActiveTabChangingEventHandler ActiveTabChanging;

        public UltraTabControl()
        {
            tabs = new UltraTabsCollection(this);
            DrawMode = TabDrawMode.OwnerDrawFixed;
            ShowToolTips = true;
        }

        public UltraTabsCollection Tabs { get { return tabs; } }
        public List<Control> SharedControls { get { return sharedControls; } }
        public UltraTabSharedControlsPage SharedControlsPage { get { return sharedControlsPage; } set { sharedControlsPage = value; placeSharedControls(); } }
        public new Appearance Appearance
        {
            get { return appearance ?? (Appearance = new Appearance()); }
            set
            {
                appearance = value;
                appearance.Changed += delegate { Invalidate(); };
                Invalidate();
            }
        }
        public Appearance ActiveTabAppearance { get; set; }
        public Appearance SelectedTabAppearance { get; set; }
        public Appearance TabHeaderAreaAppearance { get; set; }
        public Appearance ClientAreaAppearance { get; set; }
        public UltraTabControlStyle Style { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public UIElementButtonStyle TabButtonStyle { get; set; }
        public int TabsPerRow { get; set; }
        public int MaxVisibleTabRows { get; set; }

        public Size TabSize
        {
            get { return ItemSize; }
            set
            {
                if (value.Width > 0)
                {
                    SizeMode = TabSizeMode.Fixed;
                    // a height of 0 keeps the tabs as high as their text (ItemSize is empty until the tabs are laid out)
                    ItemSize = new Size(value.Width, value.Height > 0 ? value.Height : Font.Height + 2 * Padding.Y);
                }
            }
        }

        public TabOrientation TabOrientation
        {
            get { return tabOrientation; }
            set
            {
                tabOrientation = value;
                string name = value.ToString();
                Alignment = name.StartsWith("Bottom") ? TabAlignment.Bottom : name.StartsWith("Left") ? TabAlignment.Left : name.StartsWith("Right") ? TabAlignment.Right : TabAlignment.Top;
            }
        }

        public TabLayoutStyle TabLayoutStyle
        {
            get { return tabLayoutStyle; }
            set
            {
                tabLayoutStyle = value;
                Multiline = value.ToString().StartsWith("MultiRow");
            }
        }

        public new UltraTab SelectedTab
        {
            get
            {
                UltraTabPageControl page = base.SelectedTab as UltraTabPageControl;
                return page == null ? null : page.Tab;
            }
            set
            {
                if (value != null && value.Visible)
                    base.SelectedTab = value.TabPage;
            }
        }

        public UltraTab ActiveTab { get { return SelectedTab; } set { SelectedTab = value; } }

        public void BeginInit() { }

        public void EndInit()
        {
            placeSharedControls();
        }

        /// <summary>
        /// Shows the pages of the visible tabs, in the tabs' order.
        /// </summary>
        internal void sync()
        {
            List<TabPage> pages = new List<TabPage>();
            foreach (UltraTab tab in tabs)
                if (tab.Visible)
                    pages.Add(tab.TabPage);
            TabPage selected = base.SelectedTab;
            syncing = true;
            try
            {
                for (int i = TabPages.Count - 1; i >= 0; i--)
                    if (!pages.Contains(TabPages[i]))
                    {
                        // Mono makes the tab control the active control in place of one on a page
                        // it is removing while the page is half gone, and fails there: it is made so first.
                        ContainerControl container = GetContainerControl() as ContainerControl;
                        if (container != null && TabPages[i].Contains(container.ActiveControl))
                            container.ActiveControl = this;
                        TabPages.RemoveAt(i);
                    }
                for (int i = 0; i < pages.Count; i++)
                {
                    if (i < TabPages.Count && TabPages[i] == pages[i])
                        continue;
                    if (TabPages.Contains(pages[i]))
                        TabPages.Remove(pages[i]);
                    TabPages.Insert(i, pages[i]);
                }
                // Mono keeps the index of a removed selected page but leaves the page now there hidden:
                // it is selected anew.
                if (selected != null && !TabPages.Contains(selected) && SelectedIndex >= 0)
                {
                    int index = SelectedIndex;
                    SelectedIndex = -1;
                    SelectedIndex = index;
                }
            }
            finally
            {
                syncing = false;
            }
            // Tabs of a set width are all drawn as wide as the widest of them.
            int width = 0;
            foreach (UltraTab tab in tabs)
                width = Math.Max(width, tab.Visible ? tab.FixedWidth : 0);
            if (width > 0)
                TabSize = new Size(width, 0);
            selectionChanged();
        }

        /// <summary>
        /// Moves the shared controls onto the selected tab's page.
        /// </summary>
        private void placeSharedControls()
        {
            if (sharedControlsPage != null)
                foreach (Control c in sharedControlsPage.Controls)
                    if (!sharedControls.Contains(c))
                        sharedControls.Add(c);
            TabPage page = base.SelectedTab;
            if (page == null)
                return;
            // A page not laid out yet gets its area. An anchored shared control, hidden or not, keeps
            // its distances to the right and bottom edges of the page it leaves (the shared controls
            // page, or the page of a tab since removed).
            page.Bounds = DisplayRectangle;
            foreach (Control c in sharedControls)
            {
                if (c.Parent != page)
                {
                    Rectangle bounds = c.Bounds;
                    Size grow = c.Parent == null ? Size.Empty : page.ClientSize - c.Parent.ClientSize;
                    if ((c.Anchor & AnchorStyles.Right) != 0)
                    {
                        if ((c.Anchor & AnchorStyles.Left) != 0)
                            bounds.Width += grow.Width;
                        else
                            bounds.X += grow.Width;
                    }
                    if ((c.Anchor & AnchorStyles.Bottom) != 0)
                    {
                        if ((c.Anchor & AnchorStyles.Top) != 0)
                            bounds.Height += grow.Height;
                        else
                            bounds.Y += grow.Height;
                    }
                    c.Bounds = bounds;
                    page.Controls.Add(c);
                    c.BringToFront();
                }
            }
        }

        /// <summary>
        /// A tab selected before the control is created is reported once it is created, when the
        /// form's handlers are hooked up.
        /// </summary>
        private void selectionChanged()
        {
            placeSharedControls();
            if (!Created)
                return;
            UltraTab tab = SelectedTab;
            if (tab == lastSelected)
                return;
            UltraTab previous = lastSelected;
            lastSelected = tab;
            if (SelectedTabChanged != null)
                SelectedTabChanged(this, new SelectedTabChangedEventArgs(previous, tab));
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            selectionChanged();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!syncing)
                selectionChanged();
        }

        /// <summary>
        /// When a page left scrolled shows again, Mono lays it out as if still scrolled, which widens its
        /// anchored controls by the scroll: a page is scrolled back to its start as it is left.
        /// </summary>
        protected override void OnDeselecting(TabControlCancelEventArgs e)
        {
            base.OnDeselecting(e);
            if (e.TabPage != null)
                e.TabPage.AutoScrollPosition = Point.Empty;
        }

        /// <summary>
        /// A disabled tab cannot be selected; ActiveTabChanging may refuse the change.
        /// </summary>
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            UltraTabPageControl page = e.TabPage as UltraTabPageControl;
            if (syncing || e.Cancel || page == null)
                return;
            if (!page.Tab.Enabled)
            {
                e.Cancel = true;
                return;
            }
            if (ActiveTabChanging != null)
            {
                ActiveTabChangingEventArgs args = new ActiveTabChangingEventArgs(page.Tab);
                ActiveTabChanging(this, args);
                e.Cancel = args.Cancel;
            }
        }

        /// <summary>
        /// Draws a tab in its appearance (the active one when selected): back colour, text colour and font.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            UltraTabPageControl page = TabPages[e.Index] as UltraTabPageControl;
            UltraTab tab = page == null ? null : page.Tab;
            bool selected = e.Index == SelectedIndex;
            Appearance look = tab == null ? null : selected && tab.ActiveAppearance.BackColor != Color.Empty ? tab.ActiveAppearance : tab.Appearance;
            Color back = look != null && look.BackColor != Color.Empty ? look.BackColor : appearance != null && appearance.BackColor != Color.Empty ? appearance.BackColor : selected ? SystemColors.Window : SystemColors.Control;
            Color fore = tab != null && !tab.Enabled ? SystemColors.GrayText : look != null && look.ForeColor != Color.Empty ? look.ForeColor : SystemColors.ControlText;
            Font font = look == null ? Font : look.getFont(Font);
            using (Brush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, e.Bounds);
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, font, e.Bounds, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            base.OnDrawItem(e);
        }

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new TabsControlCollection(this);
        }

        /// <summary>
        /// Pages join the control through their tabs, and the shared controls page through SharedControlsPage,
        /// so adding either to Controls (as the forms' designer code does) does not make a tab.
        /// </summary>
        private class TabsControlCollection : TabControl.ControlCollection
        {
            private UltraTabControl owner;

            public TabsControlCollection(UltraTabControl owner) : base(owner)
            {
                this.owner = owner;
            }

            public override void Add(Control value)
            {
                if (value is UltraTabSharedControlsPage || (value is UltraTabPageControl && !owner.syncing))
                    return;
                base.Add(value);
            }
        }
    }

    /// <summary>
    /// A row of tabs over one shared panel: the tabs hold no pages of their own.
    /// </summary>
    public class UltraTabStripControl : UltraTabControl
    {
    }
}
