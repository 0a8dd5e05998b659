using System;
using System.Windows.Forms;
using System.Drawing;

namespace MAPClient {
    public class BravinixMenuItem:MenuItem {
        public static String DEFAULT_TEXT = "";

        private bool isdefault;

        /// <summary>
        /// A menu item supporting a default text and an isdefault property
        /// </summary>
        private BravinixMenuItem() { }
        /// <summary>
        /// Text goes through the hiding setter below, so an empty label or one starting with "*"
        /// becomes DEFAULT_TEXT.
        /// </summary>
        public BravinixMenuItem(String label, bool isdefault) {
            Text = label;
            this.isdefault = isdefault;
        }

        public string getText() {
            return base.Text;
        }

        public bool isDefault() {
            return isdefault;
        }

        public new String Text {
            get {
                return base.Text;
            }
            set {
                // null, "" and any value starting with "*" are all stored as DEFAULT_TEXT.
                String val = DEFAULT_TEXT;
                if (value != null && value != "" && !value.StartsWith("*"))
                    val = value;

                base.Text = val;
            }
        }

        public void DoClick() {
            // Raises the Click event as if the user had picked the item.
            base.OnClick(new EventArgs());
        }

        /// <summary>
        /// Convenience method, executes IF there is only ONE contextmenu item not equal to '-',
        /// and that item has the defaultfunction property set. It then performs
        /// the DoClick method of that menu item and returns true.
        /// Otherwisw, menu's Show method is executed at the given coordinates.
        /// if the menuitems collection is empty, the method does nothing, and returns false.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="menu"></param>
        /// <returns></returns>
        public static Boolean doTheMenu(Control parent, int x, int y, ContextMenu menu) {
            int c = 0;
            BravinixMenuItem singleCase = null;
            // "-" items are separators and are not counted. Every other item is cast to
            // BravinixMenuItem, so a plain MenuItem in the menu throws InvalidCastException.
            for (int i = 0; i < menu.MenuItems.Count; i++) {
                MenuItem temp = menu.MenuItems[i];
                if (temp.Text != "-") {
                    c++;
                    if (singleCase == null)
                        singleCase = (BravinixMenuItem)temp;
                }
            }
            if (c == 1) {
                // A lone item runs directly when it is flagged default or its text is
                // DEFAULT_TEXT. Otherwise the menu is shown, even with just one entry.
                if (singleCase.isDefault() || singleCase.Text == BravinixMenuItem.DEFAULT_TEXT) {
                    singleCase.DoClick();
                    return true;
                }
            }
            if (c > 0) {
                menu.Show(parent, new Point(x, y));
                return true;
            }
            // Reached only when the menu holds nothing but separators, or no items at all.
            return false;
        }
    }
}
