// Stand-in for Infragistics.Win.UltraWinListView: UltraListView on the plain WinForms ListView (list view
// style), its items with keys, and the selection-changed event.
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle { List, Details, Icons, Thumbnails, Tiles }
    public enum SelectionType { Default, None, Single, Extended }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
    }

    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

    public class UltraListViewItem : ListViewItem
    {
        public UltraListViewItem(string key, string text) : base(text)
        {
            Name = key;
        }

        public string Key { get { return Name; } }
    }

    public class UltraListViewItemSettings
    {
        private UltraListView owner;

        internal UltraListViewItemSettings(UltraListView owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Both appearances are only stored here, and nothing applies them to how items are drawn,
        /// whereas UltraListView uses them to draw items and hot-tracked items.
        /// </summary>
        public Appearance Appearance { get; set; }
        public Appearance HotTrackingAppearance { get; set; }
        public bool HotTracking { get { return owner.HotTracking; } set { owner.HotTracking = value; } }
        public SelectionType SelectionType { get { return owner.MultiSelect ? SelectionType.Extended : SelectionType.Single; } set { owner.MultiSelect = value == SelectionType.Extended; } }
    }

    public class UltraListViewSettingsList
    {
        /// <summary>
        /// Only stored here, so the List view wraps items into columns whatever its value, whereas
        /// UltraListView shows a single column in List style when it is false.
        /// </summary>
        public bool MultiColumn { get; set; }
    }

    public class UltraListViewItemsCollection : IEnumerable
    {
        private ListView.ListViewItemCollection items;

        internal UltraListViewItemsCollection(ListView.ListViewItemCollection items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }
        public UltraListViewItem this[int index] { get { return (UltraListViewItem)items[index]; } }

        public UltraListViewItem Add(string key, string text)
        {
            UltraListViewItem item = new UltraListViewItem(key, text);
            items.Add(item);
            return item;
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class UltraListView : ListView, ISupportInitialize
    {
        private UltraListViewItemsCollection items;
        private UltraListViewItemSettings itemSettings;
        private UltraListViewSettingsList viewSettingsList = new UltraListViewSettingsList();
        private ScrollBarLook scrollBarLook = new ScrollBarLook();
        private AppearanceHolder appearance;
        private UltraListViewStyle view;

        public new event ItemSelectionChangedEventHandler ItemSelectionChanged;

        public UltraListView()
        {
            items = new UltraListViewItemsCollection(base.Items);
            itemSettings = new UltraListViewItemSettings(this);
            View = UltraListViewStyle.List;
        }

        public new UltraListViewItemsCollection Items { get { return items; } }
        public UltraListViewItemSettings ItemSettings { get { return itemSettings; } }
        public UltraListViewSettingsList ViewSettingsList { get { return viewSettingsList; } }
        public ScrollBarLook ScrollBarLook { get { return scrollBarLook; } }
        public Appearance Appearance { get { return holder().get(); } set { holder().set(value); } }

        public new UltraListViewStyle View
        {
            get { return view; }
            set
            {
                view = value;
                // Icons and Thumbnails both map to the WinForms large-icon view, so the thumbnail
                // display of UltraListView is not reproduced in this stub.
                base.View = value == UltraListViewStyle.Details ? System.Windows.Forms.View.Details : value == UltraListViewStyle.List ? System.Windows.Forms.View.List : value == UltraListViewStyle.Tiles ? System.Windows.Forms.View.Tile : System.Windows.Forms.View.LargeIcon;
            }
        }

        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
            set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        /// <summary>
        /// The selected item, or the focused one when none is selected; setting it selects that item alone.
        /// </summary>
        public UltraListViewItem ActiveItem
        {
            get { return (UltraListViewItem)(SelectedItems.Count > 0 ? SelectedItems[0] : FocusedItem); }
            set
            {
                SelectedItems.Clear();
                FocusedItem = value;
                if (value != null)
                    value.Selected = true;
            }
        }

        public UltraListViewItem ItemFromPoint(int x, int y, bool ignoreItemArea)
        {
            return (UltraListViewItem)GetItemAt(x, y);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (ItemSelectionChanged != null)
                ItemSelectionChanged(this, new ItemSelectionChangedEventArgs());
        }

        private AppearanceHolder holder()
        {
            return appearance ?? (appearance = new AppearanceHolder(this));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
