/*
 * Builds a Windows Forms data-entry screen from a mapOption description and keeps it bound to a
 * parent grid's row. setMapOption creates the header, the footer, a tab strip and one scrolling
 * DataFieldManager per tab, and registers every built field in the fieldList/fieldNameVector pair.
 * Showing the screen queues a data bind on the main form. The bind picks or creates the row to
 * edit, pushes table rows into the fields, replays each field's change actions with change
 * tracking inhibited, and then runs the onload actions. User edits flow through fieldChanged into
 * processFieldChanged, which sets the shared dirty flag. saveRecord validates, writes field values
 * back into rows and queues the root tables for writing, while menus, shortcuts, arrow-key
 * navigation, barcode filtering and the Lua-exposed methods all read this same state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LuaInterfaceLite;
using Bravinix.ProjectObjectModel;
using Bravinix.TalroVik;
using MAPClient;
using System.Reflection;
using MAPClient.BarcodeInterface;

namespace MAPClient {
    /// <summary>
    /// The form is its own field list, since getFieldList and getScreenFieldList return this. Lua,
    /// the menu actions and the row-change notifications all reach the screen through the
    /// interfaces declared here.
    /// </summary>
    public class BravinixPanelScreen : System.Windows.Forms.Form, ScreenInterface, ScreenFieldList, LuaBindable, RowChangeListenerInterface {
        /// <summary>
        /// This holds an empty default until setMapOption replaces it with mapoption.colors.
        /// </summary>
        protected mapColorsCType colors = new mapColorsCType();
        /// <summary>
        /// fieldList and fieldNameVector are parallel lists that addElement appends to together.
        /// getField finds a name's index in fieldNameVector and returns the entry at that same
        /// index here.
        /// </summary>
        protected List<ScreenFieldInterface> fieldList = new List<ScreenFieldInterface>();
        protected List<string> fieldNameVector = new List<string>();
        /// <summary>
        /// These two maps link each tab panel to its header and back. createTextTab fills both with
        /// Add, so registering the same panel or tab a second time throws.
        /// </summary>
        private Dictionary<DataFieldManager, TextTab> dataFieldManagerToTextTab = new Dictionary<DataFieldManager, TextTab>();
        private Dictionary<TextTab, DataFieldManager> textTabToDataFieldManager = new Dictionary<TextTab, DataFieldManager>();
        private const int MENUFUDGEFACTOR = 0;
        protected String PK;
        public AppInstance appinst;
        /// <summary>
        /// tabPanels and tabHeaders are indexed by a tab's position in maptabs.tab and have its
        /// length. Tabs whose header is hidden still get an entry.
        /// </summary>
        private DataFieldManager[] tabPanels;
        private TextTab[] tabHeaders;
        private TabHeaderManager tabheadermgr;
        private mapTabs maptabs;
        private BravinixGrid parentGrid;
        /// <summary>
        /// The key is the shortcut string. The value is a TextTab, a field, a detail grid or a
        /// mapMenuItem. The map is filled in that order and then escape and context menus, so a
        /// later entry with the same key replaces an earlier one.
        /// </summary>
        private Dictionary<String, Object> shortcuts;
        /// <summary>
        /// This is the control that last reported focus, through OnFocusChanged or a tab header
        /// gaining focus. The arrow-key handling navigates relative to it.
        /// </summary>
        private Control focussedControl;
        private bool interrupted;
        private DataFieldManager curDatafieldmgr;
        private PanelHorizFieldManager headerManager;
        private PanelHorizFieldManager footerManager;
        private mapOption mapoption;
        private bool usingparentheader = false;
        private bool usingparentfooter = false;
        private MenuList contextMenus;
        private MenuList escapeMenus;
        private ScreenInterface previousScreen;
        /// <summary>
        /// While true, fieldChanged drops change events and processFieldChanged does not set the
        /// dirty flag. This lets binds and resizes change field values without the screen counting
        /// as edited.
        /// </summary>
        private bool inhibitFieldChanges = false;
        /// <summary>
        /// This is the dirty flag that getAnyFieldChanged and the Lua changed property read.
        /// sharedDataBind clears it, and processFieldChanged sets it for visible fields.
        /// </summary>
        private bool fieldchanged = false;
        /// <summary>
        /// This is the row being edited. It is set only by a data bind (update, copy or new) and
        /// stays null for none and find.
        /// </summary>
        private BravinixDataRow parentGridRow = null;
        private mapAction[] onloadActions;
        /// <summary>
        /// saveRecord compares this with the row's last updated time, and zero switches that check
        /// off. Each bind resets it to zero, and it is otherwise set only through the
        /// LastRowChangedTime property.
        /// </summary>
        private long lastRowChangedTime = 0;
        /// <summary>
        /// The static count is shared by every panel screen. m_CountedShown makes each instance add
        /// at most one between being shown and being hidden, so OnLoad and showme never count the
        /// same screen twice.
        /// </summary>
        private static int m_PanelsShown = 0;
        private bool m_CountedShown = false;
        /// <summary>
        /// This cache maps a table name to the row found for it. Each bind recreates it, and the
        /// lookup paths in priv_getDataRowForTable fill it.
        /// </summary>
        private Dictionary<String, BravinixDataRow> tableRowHash;
        /// <summary>
        /// This height is reserved below the tab panels when their height is computed in
        /// setMapOption.
        /// </summary>
        private static int BLUEBARHEIGHT = FontUtilities.resizeHeight_X(26);
        /// <summary>
        /// This is a running offset: setMapOption adds the header height and, with more than one
        /// tab, the tab strip height. Each panel is placed at the result.
        /// </summary>
        private int tabpanel_top = 0;// Defines the start location of the tab panels (top of panel)
        private IBarcodeReader barcodeReader;
        /// <summary>
        /// This holds the id of the detail grid that barcode scans filter. When several detail
        /// grids have a barcode, the last one in fieldList order wins. When it is null or empty, no
        /// reader is created.
        /// </summary>
        private string barcodeGridName = null;
        private MenuItem mainMenuItem;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu;

        /// <summary>
        /// fieldChanged ignores any event whose context equals this value. OnFieldChanged passes 0,
        /// so user edits always get through.
        /// </summary>
        private static int programmatic = 1;

        /// <summary>
        /// The order here matters. InitializeComponent creates mainMenu before the "Menu" item is
        /// added to it. KeyPreview lets this form's KeyDown handler see arrow keys before the
        /// focused child control does.
        /// </summary>
        public BravinixPanelScreen(AppInstance appinst) {
            this.appinst = appinst;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            InitializeComponent();
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(BravinixPanelScreen_KeyDown);

            this.AutoScroll = false;

            mainMenuItem = new MenuItem();
            mainMenuItem.Text = "Menu";
            mainMenuItem.Click += new EventHandler(mainMenuItem_Click);
            this.mainMenu.MenuItems.Add(mainMenuItem);

            this.Text = WhiteLabel.getAppName();
            Owner = MapApp.getApp();

            Resize += new EventHandler(BravinixPanelScreen_Resize);
        }

        public mapOption getMapOption() {
            return mapoption;
        }

        public ScreenFieldList getFieldList() {
            return this;
        }

        /// <summary>
        /// The bound check uses the number of controls in the tab strip, and the strip holds only
        /// visible headers. An index outside that range is ignored silently.
        /// </summary>
        public void enableTab(int index, bool active) {
            if (tabheadermgr.Controls.Count > index && tabheadermgr.getField(index) != null) {// avoid fire lua ex when tab don't show in interface
                tabheadermgr.getField(index).setFocusable(active);
            }
        }

        /// <summary>
        /// This uses the same range check as enableTab, so an out-of-range index does nothing.
        /// </summary>
        public void visibleTab(int index, bool visible) {
            if (tabheadermgr.Controls.Count > index && tabheadermgr.getField(index) != null) {// avoid fire lua ex when tab don't show in interface
                tabheadermgr.getField(index).setVisible(visible);
            }
        }

        /// <summary>
        /// This returns null when the tab has no panel. A null tab makes TryGetValue throw
        /// ArgumentNullException, which the empty catch swallows, so that case also yields null.
        /// </summary>
        private DataFieldManager getDataFieldManagerFromTextTab(TextTab tab) {
            DataFieldManager result = null;
            try {
                if (!this.textTabToDataFieldManager.TryGetValue(tab, out result))
                    result = null;
            }
            catch (Exception e) { }
            return result;
        }

        /// <summary>
        /// The index is a position in tabHeaders, which includes hidden headers. An index at or
        /// past the end is ignored. The panel is switched before the header takes focus, and
        /// tabheader_GotFocus then finds that panel already current.
        /// </summary>
        public void selectTab(int index) {
            if (index < tabHeaders.Length) {
                TextTab tab = tabHeaders[index];
                switchDataFieldManager(getDataFieldManagerFromTextTab(tab));
                tab.Focus();
            }
        }

        /// <summary>
        /// The named field handles the menu item when it exists. Otherwise the parent grid runs it,
        /// and with neither present nothing happens.
        /// </summary>
        public void runMenuItem(string fieldName, string menuItemId, string pk) {
            ScreenFieldInterface field = getField(fieldName);
            if (field != null) {
                field.runMenu(menuItemId, pk);
            }
            else if (parentGrid != null) { // if no field or grid found, run it on the parent grid
                parentGrid.runMenu(menuItemId, pk);
            }
        }

        /// <summary>
        /// Closing is always cancelled, so the form never closes through this path and is only
        /// hidden by hideme. When the option defines escape menus, they are shown at the form's
        /// right edge, at x = Width and y = 0.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            escapeMenus = null;
            if (mapoption.escapemenus != null && mapoption.escapemenus.Length > 0) {
                escapeMenus = new MenuList(mapoption.escapemenus);
            }

            if (escapeMenus != null) {
                this.showMenu(escapeMenus, base.Width, 0);
            }
            e.Cancel = true;
        }

        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
        }

        /// <summary>
        /// This counts the screen as shown once, before the base load logic runs.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            if (!m_CountedShown) {
                m_CountedShown = true;
                m_PanelsShown++;
            }
            base.OnLoad(e);
        }

        private int screenWidth = 0;

        /// <summary>
        /// This reacts only when the working-area width changes, so height-only resizes do nothing.
        /// Field changes are inhibited while widths are reapplied, so width-driven value updates do
        /// not mark the screen dirty.
        /// </summary>
        void BravinixPanelScreen_Resize(object sender, EventArgs e) {
            if (screenWidth != Screen.PrimaryScreen.WorkingArea.Width) {
                screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
                inhibitFieldChanges = true;
                int width = screenWidth;
                // If any tab's content is taller than the tab (lastY beyond Height), the width is
                // reduced once by a scrollbar's width. For example, a 480-pixel-wide area with one
                // tab of Height 600 and lastY 800 gives 480 minus the VScrollBar width for every
                // tab.
                for (int i = 0; i < this.tabPanels.Length; i++) {
                    DataFieldManager tab = tabPanels[i];
                    if (tab.Height < tab.lastY) {
                        width -= new VScrollBar().Width;
                        break;
                    }
                }
                //hack to make sure the the width fits in cases in which the vertical scrollbar is displayed or not
                for (int i = 0; i < fieldList.Count; i++) {
                    ScreenFieldInterface field = fieldList[i];
                    // First pass: non-panel fields whose control sits exactly three parents below
                    // this form, which are fields placed directly in a tab panel. Header and
                    // footer fields are skipped by this test.
                    if (!(field is PanelField) && (field as Control).Parent != null && (field as Control).Parent.Parent.Parent is BravinixPanelScreen) {
                        field.updateContainerWidth(width, Screen.PrimaryScreen.WorkingArea.Height);
                        ((Control)field).Invalidate();
                        ((Control)field).Update();
                    }

                }
                // Second pass: PanelField containers are resized after the fields in the first
                // pass.
                for (int i = 0; i < fieldList.Count; i++) {
                    ScreenFieldInterface field = fieldList[i];
                    if (field is PanelField) {
                        field.updateContainerWidth(width, Screen.PrimaryScreen.WorkingArea.Height);
                        ((Control)field).Invalidate();
                        ((Control)field).Update();
                    }

                }

                this.Width = width;
                if (headerManager != null) {
                    headerManager.Width = this.Width;
                    headerManager.Invalidate();
                    headerManager.layout();
                }
                tabheadermgr.Invalidate();
                // Each header in the strip carries its panel through dataFieldMgr. The panel and
                // its inner FieldsManager both get the new width, so hidden tabs are resized as
                // well.
                for (int i = 0; i < tabheadermgr.Controls.Count; i++) {
                    TextTab tab = (TextTab)tabheadermgr.Controls[i];
                    tab.dataFieldMgr.Width = this.Width;
                    if (tab.dataFieldMgr.FieldsManager != null) {
                        tab.dataFieldMgr.FieldsManager.Width = this.Width;
                        tab.dataFieldMgr.FieldsManager.Invalidate();
                    }
                    tab.dataFieldMgr.Invalidate();
                    tab.Invalidate();
                }
                this.Update();
                inhibitFieldChanges = false;
            }
        }

        /// <summary>
        /// This returns true while any panel screen instance is counted as shown.
        /// </summary>
        public static bool isPanelScreenShown() {
            if (m_PanelsShown == 0) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Failed reads are ignored. If the named grid is missing, getField returns null and the
        /// call throws. If it is not a BravinixGrid, the cast throws. Either way the exception is
        /// logged and the scan is dropped.
        /// </summary>
        public void barcodeDataHandler(BravinixBarcodeData barcodeData) {
            if (barcodeData.Status) {
                try {
                    BravinixGrid grid = (BravinixGrid)getField(barcodeGridName);
                    grid.filterBarcode(barcodeData.Value);
                }
                catch (Exception e) {
                    Logger.error("barcodeDataHandler failed: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Setting this makes the next showme skip showing the form and clear the flag again.
        /// </summary>
        public void interruptShowScreen(bool value) {
            this.interrupted = value;
        }

        /// <summary>
        /// The order matters. The header and footer are built first because their heights move
        /// tabpanel_top and shrink the panel height. The panels and fields come next. ScreenInit
        /// runs only after every field is registered, and shortcuts are collected last. With no
        /// tabs configured, the method returns before any panel or tab strip exists.
        /// </summary>
        public void setMapOption(mapOption mapoption, BravinixGrid parentGrid) {
            Logger.monitor("setScreenFields");
            this.mapoption = mapoption;
            this.maptabs = mapoption.tabs;
            this.colors = mapoption.colors;
            if (maptabs.tab == null) {
                return;
            }
            this.parentGrid = parentGrid;

            this.onloadActions = maptabs.onloadactions;

            this.setMainTitle();
            this.setFooter();
            if (headerManager != null) {
                tabpanel_top += headerManager.Height;
            }

            int left = 0;

            // For example, a font size of 10 gives resizeHeight_X(14) plus twice
            // MapGlobal.textPadding, and that height is used for every header.
            int tabHeight = FontUtilities.resizeHeight_X(maptabs.fontsize_int + 4) + 2 * MapGlobal.textPadding;
            tabheadermgr = new TabHeaderManager(mapColorConvert.mapColorToColor(colors.BorderColor), tabHeight);

            tabPanels = new DataFieldManager[maptabs.tab.Length];
            tabHeaders = new TextTab[maptabs.tab.Length];

            // The tab strip takes vertical space only when there is more than one tab, so a
            // single-tab panel starts directly under the header.
            if (maptabs.tab.Length > 1) {
                tabheadermgr.Top = tabpanel_top;
                tabpanel_top += tabheadermgr.Height;
            }

            Color backcolor = mapColorConvert.mapColorToColor(mapoption.colors.BackColor);
            BackColor = backcolor;

            // This is the working-area height minus the header, the tab strip, the blue bar and
            // the footer. For example, 640 - (40 + 30) - 26 - 40 leaves 504 for every tab panel.
            int panelHeight = Screen.PrimaryScreen.WorkingArea.Height - tabpanel_top - BLUEBARHEIGHT;
            if (footerManager != null) {
                panelHeight -= footerManager.Height;
            }

            // Each tab gets a full-width scrolling panel and an optional subtitle. Its fields are
            // built from the tab's items, and a header is always created, though only visible
            // headers join the strip.
            for (int i = 0; i < maptabs.tab.Length; i++) {
                mapTab maptab = maptabs.tab[i];

                DataFieldManager tabpanel = new DataFieldManager();

                tabpanel.Top = tabpanel_top;
                tabpanel.Height = panelHeight;
                tabpanel.AutoScroll = true;
                tabpanel.Width = Screen.PrimaryScreen.WorkingArea.Width;

                tabpanel.BackColor = backcolor;

                tabPanels[i] = tabpanel;

                Controls.Add(tabpanel);
                if (maptab.tabtitle != null) {
                    // The subtitle is also put in fieldList through addToList, so it takes part in
                    // binds and in getField lookups.
                    ScreenFieldInterface subtitle = BravinixFieldFactory.buildSubtitle(maptab.tabtitle, this, Screen.PrimaryScreen.WorkingArea.Width, colors);
                    tabpanel.setSubTitle(subtitle);
                    subtitle.addToList(this);
                }
                if (maptab.fields != null) {
                    addFieldsToDataFieldManager(tabpanel, maptab.fields.Items, this.parentGrid);
                    tabpanel.setParentColors(maptab.colors);
                }
                TextTab tabheader = createTextTab(maptab, tabpanel, tabHeight, maptabs.fontsize_int, mapoption);
                tabHeaders[i] = tabheader;

                // Hidden headers are not placed in the strip. They still exist in tabHeaders and
                // the two lookup maps, and selectTab can switch to them.
                if (tabheader.isHeaderVisible()) {
                    tabheadermgr.add(tabheader);
                    tabPanels[i].setTextTab(tabheader);
                    tabheader.Left = left;
                    left += tabheader.Width;
                }

                // A lone tab's header still exists and is linked to its panel, but it is disabled
                // and left out of keyboard tabbing.
                if (maptabs.tab.Length == 1) {// single tabs do not have tabs, the header panel must exist but is not visible
                    tabheader.Enabled = false;
                    tabheader.TabStop = false;
                }

            }//tabs
            // This scans every registered field, including header and footer fields, for a detail
            // grid with barcode support. The reader itself is created only when the screen is
            // shown (attachBarcode).
            try {
                for (int i = 0; i < fieldList.Count; i++) {
                    ScreenFieldInterface field = (ScreenFieldInterface)fieldAt(i);
                    if ((field is BravinixDetailGrid) && ((BravinixDetailGrid)field).hasBarcode()) {
                        barcodeGridName = ((BravinixGrid)field).getMapGrid().id;
                    }
                }
            }
            catch (Exception e) {
                MAPClient.Logger.error("Error initializing barcode reader.", e);
            }
            // The strip is added only when more than one tab exists and at least one header is
            // visible.
            if (maptabs.tab.Length > 1 && tabheadermgr.Controls.Count > 0) { // more than one tab only
                Controls.Add(tabheadermgr); // the tab manager adds itself to the top of the panel
            }
            // Every field is built and registered before any ScreenInit runs, so an init can look
            // up other fields by name. The count is taken once, and fields added during init are
            // not initialised here.
            int l = fieldList.Count;
            for (int i = 0; i < l; i++) {
                ScreenFieldInterface field = (ScreenFieldInterface)fieldAt(i);
                field.ScreenInit();
            }
            // The first tab with a visible header becomes current. With a single tab, or with no
            // visible header, the screen falls back to panel 0.
            if (maptabs.tab.Length > 1 && tabheadermgr.Controls.Count > 0) { // more than one tab only
                for (int i = 0; i < maptabs.tab.Length; i++) {
                    if (tabHeaders[i].isHeaderVisible()) {
                        this.switchDataFieldManager(tabPanels[i]);
                        break;
                    }
                }
            }
            else { // single tab
                switchDataFieldManager(tabPanels[0]);
            }

            // Shortcuts are collected from tabs, then fields, then escape menus, then context
            // menus. A repeated key keeps the last owner, so a menu shortcut beats a field with
            // the same key.
            shortcuts = new Dictionary<String, Object>();
            int tabnumber = 0;
            foreach (mapTab maptab in maptabs.tab) {
                string shortcut = maptab.shortcut;
                TextTab tab = tabHeaders[tabnumber];
                if (shortcut != null && shortcut != "") {
                    shortcuts[shortcut] = tab;
                }
                tabnumber++;
            }
            for (int i = 0; i < l; i++) {
                ScreenFieldInterface field = (ScreenFieldInterface)fieldAt(i);
                mapField fieldMapField = field.getMapField();
                if (fieldMapField != null) {
                    string shortcut = fieldMapField.shortcut;
                    if (shortcut != null && shortcut != "") {
                        shortcuts[shortcut] = field;
                    }
                }
                else if (field is BravinixDetailGrid) {

                    BravinixDetailGrid grid = (BravinixDetailGrid)field;
                    mapGrid mapgrid = grid.getMapGrid();
                    string shortcut = mapgrid.shortcut;
                    if (shortcut != null && shortcut != "") {
                        shortcuts[shortcut] = grid;
                    }
                }
            }
            setupShortcuts(mapoption.escapemenus);
            setupShortcuts(mapoption.contextmenus);
        }

        /// <summary>
        /// A null array adds nothing, and items whose shortcut is null or empty are skipped.
        /// </summary>
        private void setupShortcuts(mapMenuItem[] menuitems) {
            if (menuitems != null) {
                foreach (mapMenuItem mapItem in menuitems) {
                    string shortcut = mapItem.shortcut;
                    if (shortcut != null && shortcut != "") {
                        shortcuts[shortcut] = mapItem;
                    }
                }
            }

        }

        /// <summary>
        /// The width is the name length, raised to at least the minimum size. The minimum defaults
        /// to 30 when size is 0, and -1 disables it. For example, "Notes" gives 30 with size 0, 5
        /// with size -1, and 5 with size 3. The tab and its panel are linked in both directions
        /// here.
        /// </summary>
        private TextTab createTextTab(mapTab maptab, DataFieldManager datafieldmgr, int tabHeight, int tabfontsize, mapOption mapOption) {
            string name = maptab.name;
            int tabwidth = name.Length;
            int size = 30;
            if (maptab.size != 0) {
                size = maptab.size;
            }
            if (size != -1 && tabwidth < size) {
                tabwidth = size;
            }
            int height = tabHeight;
            Font font = new Font(ApplicationGlobals.defaultTabHeaderFont.Name, maptabs.fontsize_int, ApplicationGlobals.defaultTabHeaderFont.Style);

            TextTab tab = new TextTab(maptab.name, tabwidth, height, font, maptab.active, mapOption, maptab.menuitems, this, maptab.visibleheader);
            // Focusing a header switches to its panel, and this is how the arrow keys and
            // SelectNextControl change tabs.
            tab.GotFocus += new EventHandler(tabheader_GotFocus);
            tab.setColors((mapColorsCType)maptab.colors.clone());
            tab.dataFieldMgr = datafieldmgr;
            datafieldmgr.setTextTab(tab);
            this.dataFieldManagerToTextTab.Add(datafieldmgr, tab);
            this.textTabToDataFieldManager.Add(tab, datafieldmgr);
            return tab;
        }

        void tabheader_GotFocus(object sender, EventArgs e) {
            DataFieldManager fieldmgr = ((TextTab)sender).dataFieldMgr;
            this.switchDataFieldManager(fieldmgr);
            focussedControl = (Control)sender;
        }

        /// <summary>
        /// Each item is either a mapField or is cast to mapGrid, so any other type throws
        /// InvalidCastException. Plain fields are given the screen width minus a scrollbar, and
        /// grids get the form's height. Each field is hooked to the change and focus handlers and
        /// registered in fieldList.
        /// </summary>
        private void addFieldsToDataFieldManager(DataFieldManager dfieldmgr, Object[] fields, BravinixGrid parentGrid) {
            if (fields != null) {
                for (int i = 0; i < fields.Length; i++) {
                    Object item = fields[i];
                    ScreenFieldInterface field;
                    if (item is mapField) {
                        mapField mapfield = (mapField)item;
                        field = BravinixFieldFactory.buildField(mapfield, this, Screen.PrimaryScreen.WorkingArea.Width - MapGlobal.verticalScrollbarWidth);
                    }
                    else { // must be grid
                        mapGrid mapgrid = (mapGrid)item;
                        field = BravinixDetailGrid.buildField(mapgrid, appinst, parentGrid, this, base.Height);
                    }
                    dfieldmgr.addBravinixField(field, new EventHandler(OnFieldChanged), new EventHandler(OnFocusChanged));
                    field.addToList(this);
                }//each field
            }
        }

        /// <summary>
        /// This is a no-op when the panel is already current. Otherwise the old panel is hidden and
        /// it and its header are deselected. The new panel is shown and selected, and the strip is
        /// shifted so the selected header is in view.
        /// </summary>
        private void switchDataFieldManager(DataFieldManager newdatafieldmgr) {
            if (curDatafieldmgr != null) {
                if (curDatafieldmgr == newdatafieldmgr) {
                    return;
                }
                curDatafieldmgr.getTextTab().setSelected(false);
                curDatafieldmgr.Visible = false;
            }
            newdatafieldmgr.Visible = true;
            if (curDatafieldmgr != null) {
                curDatafieldmgr.setSelected(false); // so the fields are no longer "focunssed"
            }
            curDatafieldmgr = newdatafieldmgr;
            curDatafieldmgr.setSelected(true); // so the first field will accept focus when set visible. This must be done before setting visible
            curDatafieldmgr.getTextTab().setSelected(true);
            tabheadermgr.shiftTabs(curDatafieldmgr.getTextTab());
        }

        /// <summary>
        /// When the header is marked useparent and a main screen exists, that screen's header
        /// manager is shared and later moved here by OnActivated. Otherwise a header of the
        /// configured height, defaulting to 40, is created at the top.
        /// </summary>
        private void setMainTitle() {
            mapHeader mapheader = maptabs.header;
            if (mapheader == null) {
                return;
            }
            if (mapheader.useparent && appinst.getMainScreenBase() != null) {
                headerManager = appinst.getMainScreenBase().getHeaderManager();
                usingparentheader = true;
            }
            else {
                int height = mapheader.height_int;
                if (height == 0) {
                    height = 40;
                }
                headerManager = new PanelHorizFieldManager(height, Screen.PrimaryScreen.Bounds.Width);
                headerManager.setColors(mapheader.Colors);
                this.Controls.Add(headerManager);
                headerManager.Top = 0;
            }
            setupHeaderFooterManager(mapheader, headerManager);
            headerManager.layout();
        }

        /// <summary>
        /// An own footer is placed at Height - header height - footer height when a header is
        /// configured. For example, 268 - 40 - 40 puts it at 188. A shared footer is repositioned
        /// in OnActivated instead.
        /// </summary>
        private void setFooter() {
            mapHeader mapfooter = maptabs.footer;
            if (mapfooter == null) {
                return;
            }
            if (mapfooter.useparent && appinst.getMainScreenBase() != null) {
                footerManager = appinst.getMainScreenBase().getFooterManager();
                usingparentfooter = true;
            }
            else {
                int height = mapfooter.height_int;
                if (height == 0) {
                    height = 40;
                }
                footerManager = new PanelHorizFieldManager(height, Screen.PrimaryScreen.Bounds.Width);
                footerManager.setColors(mapfooter.Colors);
                this.Controls.Add(footerManager);
                if (maptabs.header != null) {
                    footerManager.Top = this.Height - headerManager.Height - height;
                }
                else {
                    footerManager.Top = this.Height - height;
                }
            }
            setupHeaderFooterManager(mapfooter, footerManager);
            footerManager.layout();
        }

        /// <summary>
        /// Only mapField items are built, so grids in a header or footer are skipped. These fields
        /// use the full screen bounds width and are registered in fieldList like tab fields, so
        /// binds and saves include them.
        /// </summary>
        private void setupHeaderFooterManager(mapHeader mapheader, PanelHorizFieldManager hdrmgr) {
            mapFields fields = mapheader.fields;
            if (fields != null && fields.Items != null) {
                for (int i = 0; i < fields.Items.Length; i++) {
                    Object item = fields.Items[i];
                    if (item is mapField) {
                        mapField mapfield = (mapField)item;
                        ScreenFieldInterface field = BravinixFieldFactory.buildField(mapfield, this, Screen.PrimaryScreen.Bounds.Width);
                        hdrmgr.addScreenField(field);
                        field.addToList(this);
                    }
                }//each field

            }
        }

        public ScreenFieldList getScreenFieldList() {
            return this;
        }

        /// <summary>
        /// Every field added by addFieldsToDataFieldManager reports focus here, which keeps the
        /// arrow-key navigation anchored.
        /// </summary>
        public void OnFocusChanged(Object sender, EventArgs e) {
            focussedControl = (Control)sender;
        }

        /// <summary>
        /// Context 0 is not the programmatic value, so the event is processed unless changes are
        /// inhibited.
        /// </summary>
        public void OnFieldChanged(Object sender, EventArgs e) {
            Control field = (Control)sender;
            this.fieldChanged(field, 0);
        }

        /// <summary>
        /// The focused grid gets the key first and stops the handling if it consumes it. On a tab
        /// header, Right and Left move along the tab order and Down jumps to the first focusable
        /// control of the current panel. Elsewhere an edit field may keep the arrow for itself.
        /// Otherwise Up/Left and Down/Right move to the previous or next tab-stop control in
        /// depth-first order.
        /// </summary>
        public void BravinixPanelScreen_KeyDown(Object sender, KeyEventArgs e) {
            // Both grid kinds are dispatched through BravinixGrid.keyDownHandler. A true result
            // means the grid handled the key itself.
            if ((focussedControl is BravinixGrid) || (focussedControl is BravinixDetailGrid)) {
                if (((BravinixGrid)focussedControl).keyDownHandler(sender, e)) {
                    return;
                }
            }
            if ((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down) || (e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right)) {
                if (focussedControl is TextTab) {
                    if (e.KeyCode == Keys.Right) {
                        this.SelectNextControl(focussedControl, true, true, true, true);
                    }
                    else if (e.KeyCode == Keys.Left) {
                        this.SelectNextControl(focussedControl, false, true, true, true);
                    }
                    else if (e.KeyCode == Keys.Down) {
                        // Passing null as the current control makes the search return the first
                        // tab-stop control in the panel's FieldsManager.
                        Control field = nextControlWithFocus(curDatafieldmgr.FieldsManager, null);
                        if (field != null && field.TabStop && field.Enabled) {
                            field.Focus();
                        }
                    }
                    return;

                }
                else {
                    // Numeric, notes and text fields are asked through the focused control's
                    // parent. A true result means the field used the key, for example to move
                    // inside multi-line text.
                    bool passUpDown = false;
                    if (focussedControl != null) {
                        if (focussedControl.Parent is NumericEditField)
                        {
                            passUpDown = ((NumericEditField)focussedControl.Parent).handleKeyDown(sender, e);
                        }
                        else if (focussedControl.Parent is NotesBoxField) {
                            passUpDown = ((NotesBoxField)focussedControl.Parent).handleKeyDown(sender, e);
                        }
                        else if (focussedControl.Parent is TextBoxField) {
                            passUpDown = ((TextBoxField)focussedControl.Parent).handleKeyDown(sender, e);
                        }
                    }
                    if (passUpDown) {
                        return;
                    }
                    if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left) {
                        if (focussedControl != null) {
                            Control prevcontrol = (Control)prevControlWithFocus(this, focussedControl);
                            if (prevcontrol != null) {
                                // When the previous control is a tab header, focus goes instead to
                                // the header of the tab that contains the focused control, so Up
                                // never jumps into another tab's header.
                                if (prevcontrol is TextTab) {
                                    prevcontrol = getParentTab(focussedControl);
                                }
                                prevcontrol.Focus();
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                    else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right) {
                        if (focussedControl != null) {
                            Control nextControl = (Control)nextControlWithFocus(this, focussedControl);
                            if (nextControl != null) {
                                nextControl.Focus();
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each detail grid runs its on-display script. The script runs on every show and again on
        /// the previous screen when this one is hidden.
        /// </summary>
        public void runOnDisplays() {
            for (int i = 0; i < fieldList.Count; i++) {
                ScreenFieldInterface field = getFieldList().fieldAt(i);
                if (field is BravinixDetailGrid) {
                    ((BravinixDetailGrid)field).runOnDisplayScript();
                }
            }
        }

        /// <summary>
        /// A shared header or footer can be owned by another form. On activation it is taken from
        /// its current parent and re-added here. The header goes to the front at the top, and the
        /// footer goes to the back at the bottom edge.
        /// </summary>
        protected override void OnActivated(EventArgs e) {
            if (usingparentheader || (headerManager != null && headerManager.Parent.Controls != this.Controls)) {
                if (headerManager != null) {
                    if (headerManager.Parent != null) {
                        headerManager.Parent.Controls.Remove(headerManager);
                    }
                    this.Controls.Add(headerManager);
                    this.Controls.SetChildIndex(headerManager, 0);
                    this.Controls.Add(headerManager);
                    this.headerManager.layout();
                    this.headerManager.Top = 0;
                }
            }
            if (usingparentfooter || (footerManager != null && footerManager.Parent.Controls != this.Controls)) {
                if (footerManager != null) {
                    if (footerManager.Parent != null) {
                        footerManager.Parent.Controls.Remove(footerManager);
                    }
                    this.Controls.Add(footerManager);
                    this.Controls.SetChildIndex(footerManager, this.Controls.Count - 1);
                    this.Controls.Add(headerManager);
                    this.footerManager.layout();
                    this.footerManager.Top = this.Height - footerManager.Height;
                }
            }

            base.OnActivated(e);
        }

        /// <summary>
        /// Hiding stops and drops the barcode reader and re-runs the previous screen's display
        /// scripts. It brings that screen to the front and makes it active, then drops the row
        /// listener and uncounts this screen. The previous screen must be a BravinixPanelScreen, or
        /// the cast throws.
        /// </summary>
        public void hideme() {
            if (barcodeReader != null) {
                barcodeReader.terminate();
            }
            barcodeReader = null;
            if (previousScreen != null) {
                previousScreen.runOnDisplays();
                BravinixPanelScreen prev = (BravinixPanelScreen)previousScreen;
                prev.BringToFront();
            }
            this.Hide();
            MapApp.getApp().setActiveScreenInterface(previousScreen);
            removeListeners();
            if (m_CountedShown) {
                m_CountedShown = false;
                m_PanelsShown--;
            }
        }

        protected override void OnDeactivate(EventArgs e) {
            base.OnDeactivate(e);
        }

        public DataFieldManager getSelectedPanel() {
            return curDatafieldmgr;
        }

        /// <summary>
        /// This is a depth-first search through nested control collections. It returns the first
        /// control reporting Focused, or null.
        /// </summary>
        private Control findControlWithFocus(Control.ControlCollection controls) {
            foreach (Control field in controls) {
                if (field.Focused) {
                    return field;
                }
                if (field.Controls.Count > 0) {
                    Control tab = findControlWithFocus(field.Controls);
                    if (tab != null) {
                        return tab;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This flag is shared by the recursive next/previous searches. It turns true once the
        /// current control has been passed, and each public wrapper resets it before searching.
        /// </summary>
        private bool found = false;
        /// <summary>
        /// A null current control sets found at once, so the search returns the first tab-stop
        /// control under the given container.
        /// </summary>
        private Control nextControlWithFocus(Control control, Control cur) {
            found = false;
            if (cur == null) {
                found = true;
            }
            return nextControlWithFocus(control.Controls, cur);
        }

        /// <summary>
        /// This walks controls depth-first and returns the first tab-stop control after cur, which
        /// can be a child of cur. Meeting a field whose mapField is not focusable ends the search
        /// of that collection with null, even before cur is reached. The enclosing level then
        /// continues with its remaining siblings.
        /// </summary>
        private Control nextControlWithFocus(Control.ControlCollection controls, Control cur) {
            foreach (Control field in controls) {
                if ((field is ScreenFieldInterface) && ((ScreenFieldInterface)field).getMapField() != null && !((ScreenFieldInterface)field).getMapField().focusable) {
                    return null;
                }
                else if (found && field.TabStop) {
                    return field;
                }
                if (field == cur) {
                    found = true;
                }
                if (field.Controls.Count > 0) {
                    Control tab = nextControlWithFocus(field.Controls, cur);
                    if (tab != null && found) {
                        return tab;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// This holds the last tab-stop control seen before cur whose mapField, if it has one, is
        /// focusable. It is a field, so it keeps its value between searches.
        /// </summary>
        private Control lastPrevcontrol = null;
        private Control prevControlWithFocus(Control control, Control cur) {
            found = false;
            return prevControlWithFocus(control.Controls, cur);
        }

        /// <summary>
        /// This is the same depth-first order as the next-control search. The tab-stop candidate
        /// seen last before reaching cur is returned.
        /// </summary>
        private Control prevControlWithFocus(Control.ControlCollection controls, Control cur) {
            foreach (Control field in controls) {
                if (field == cur) {
                    return lastPrevcontrol;
                }
                if (field.TabStop) {
                    if (!(field is ScreenFieldInterface) || ((ScreenFieldInterface)field).getMapField() == null || ((ScreenFieldInterface)field).getMapField().focusable) {
                        lastPrevcontrol = field;
                    }
                }
                if (field.Controls.Count > 0) {
                    Control tab = prevControlWithFocus(field.Controls, cur);
                    if (tab != null) {
                        return tab;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Every tab panel's FieldsManager tree is searched for the currently focused control. The
        /// header of the first panel that contains it is returned, or null if none does.
        /// </summary>
        private TextTab getParentTab(Control searchControl) {
            // search all the tabs for the control
            foreach (DataFieldManager mgr in this.tabPanels) {
                if (this.findControl(mgr.FieldsManager.Controls, focussedControl) != null) {
                    return mgr.getTextTab();
                }
            }
            return null;
        }

        private Control findControl(Control.ControlCollection controls, Control searchControl) {
            foreach (Control field in controls) {
                if (field == searchControl) {
                    return field;
                }
                if (field.Controls.Count > 0) {
                    Control tab = findControl(field.Controls, searchControl);
                    if (tab != null) {
                        return tab;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// When interrupted, the form is not shown and the flag is cleared. Off the UI thread
        /// (InvokeRequired), showing is skipped as well. Display scripts and barcode attachment run
        /// in every case. The previous screen is remembered only when updatePreviousScreen is true.
        /// </summary>
        public void showme(ScreenInterface prev, bool updatePreviousScreen) {
            if (!interrupted) {
                if (!InvokeRequired) {
                    base.Show();
                    if (!m_CountedShown) {
                        m_CountedShown = true;
                        m_PanelsShown++;
                    }
                    if (updatePreviousScreen) {
                        this.previousScreen = prev;
                    }
                    MapApp.getApp().setActiveScreenInterface(this);
                }
            }
            else {
                this.interruptShowScreen(false);
            }
            runOnDisplays();
            attachBarcode();
        }

        /// <summary>
        /// A reader is created only when a barcode grid was found in setMapOption. The factory may
        /// return null, in which case scans are never delivered.
        /// </summary>
        private void attachBarcode() {
            if (!String.IsNullOrEmpty(barcodeGridName)) {
                barcodeReader = BarcodeReaderFactory.createBarcodeReader();
                if (barcodeReader != null) {
                    barcodeReader.initialize(new BarcodeDataHandler(barcodeDataHandler));
                }
            }
        }

        // implement ScreenInterface

        public Form getForm() {
            return this;
        }

        /// <summary>
        /// The layout is applied to every tab panel, including hidden ones.
        /// </summary>
        public void layout() {
            foreach (DataFieldManager tabpanel in this.tabPanels) {
                tabpanel.layout();
            }
        }

        public PanelHorizFieldManager getHeaderManager() {
            return this.headerManager;
        }

        public PanelHorizFieldManager getFooterManager() {
            return this.footerManager;
        }

        public void runMenu(string menuid) { }


        /// <summary>
        /// When createFindString yields null, the result is a minimal "find" table XML with the
        /// current time stamp and one record with no fields.
        /// </summary>
        public String getFindData() {
            String result = BravinixDataTable.createFindString(this.fieldList_getFindData());
            if (result == null) {
                StringBuilder findxmldata = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><table name=\"find\" timestamp=\"" + Utils.javaTimeNow() + "\"><records>");
                findxmldata.Append("<record><fields></fields></record></records></table>");
                return findxmldata.ToString();
            }
            return result;

        }

        /// <summary>
        /// Focus moves to the first tab before showing. Showing is inhibited so that values set
        /// during display are not taken as edits. The bind is then queued, and it runs after this
        /// method returns.
        /// </summary>
        private void showScreen(mapDataBindType databindtype, bool fromScript, ScreenInterface parent) {
            this.InitFocus();
            this.setInhibitFieldChanges(true);
            this.showme(parent, true);
            setInhibitFieldChanges(false);
            dataBind_OnPanelShow(databindtype, fromScript);
        }

        public void showTargetScreen(String appName, String targetScreenName) {
            this.showTargetScreen_Main(appName, targetScreenName, true);
        }

        /// <summary>
        /// The name "StartScreen" closes the application instead of navigating. A screen in the
        /// same app, or in an app name that is not found, is looked up by form name and bound with
        /// none. Any other app is started at the target screen.
        /// </summary>
        public void showTargetScreen_Main(String appName, String targetScreenName, bool fromScript) {
            if (targetScreenName.Equals("StartScreen")) {
                MapApp.getApp().closeApplication();
                return;
            }
            AppData targetAppData = null;
            if (appName != null) {
                targetAppData = MapApp.project.getAppData(appName);
            }
            if (targetAppData == null || appName == this.getAppInstance().getAppData().getName()) {
                try {
                    ScreenInterface targetScreen = (ScreenInterface)this.getAppInstance().getGlobalFormByName(targetScreenName);
                    if (targetScreen != null) {
                        targetScreen.InitFocus();
                        targetScreen.showme(null, true);
                        targetScreen.dataBind_OnPanelShow(mapDataBindType.none, fromScript);
                    }
                    else {
                        Logger.error("Target Screen:" + targetScreenName.ToString() + " does not exist");
                    }
                }
                catch (Exception e) {
                    Logger.error("Failed to Show Target Screen:" + targetScreenName.ToString(), e);
                }
            }
            else {
                MapApp.getApp().startApp(targetAppData, targetScreenName, null, false, false);
            }
        }

        /// <summary>
        /// A date, datetime or time primary key gets the current time value as its next id. Any
        /// other key type asks the parent table, and a screen with no parent grid returns null.
        /// </summary>
        protected String findNextID() {
            BravinixDataTable tab = this.getParentDataTable();
            if (tab == null) {
                return null;
            }
            mapFieldDefType type = tab.getDescriptor().getColumnType(tab.getPK());
            switch (type) {
                case mapFieldDefType.date:
                case mapFieldDefType.datetime:
                case mapFieldDefType.time:
                    return Utils.javaTimeNow().ToString();
            }
            return tab.findNextID();
        }

        public void InitFocus() {
            Focus();
            selectTab(0);
        }

        /// <summary>
        /// The bind is posted to the main form with InvokeLater rather than run here, so callers
        /// return before fields are filled. The null-coalescing assignment only creates the
        /// delegate once. Failures to queue are logged.
        /// </summary>
        public void dataBind_OnPanelShow(mapDataBindType databindtype, bool fromScript) {
            Action.ActionDelegate del = null;
            MAPClient.Logger.monitor("soe_databind");
            try {
                BaseMainForm.getInstance().InvokeLater(new Action(del ?? (del = delegate {
                    fieldlist_dataBind_OnPanelShow(databindtype, fromScript);
                })));
            }
            catch (Exception e) {
                Logger.error("noe db", e);
            }
        }

        /// <summary>
        /// The menu is rebuilt from the context menus on every click. On the simulator a separator
        /// and a System submenu are appended. The menu opens at the bottom-left of the working
        /// area, on the active screen when this one is hidden.
        /// </summary>
        private void mainMenuItem_Click(object sender, EventArgs e) {
            System.Windows.Forms.ContextMenu menu = new ContextMenu();
            if (mapoption.contextmenus != null && mapoption.contextmenus.Length > 0) {
                contextMenus = new MenuList(mapoption.contextmenus);
                this.getMenu(menu, contextMenus, false);
            }
            if (DeviceInfo.isSimulator()) {
                if (menu.MenuItems.Count > 0) {
                    MenuItem m = new MenuItem();
                    m.Text = "-";
                    menu.MenuItems.Add(m);
                }
                MenuItem sysmenu = new MenuItem();
                sysmenu.Text = "System";
                menu.MenuItems.Add(sysmenu);
                MapApp.getApp().doAltMenu(null, sysmenu);
            }
            if (this.Visible) {
                menu.Show(this, PointToClient(new Point(0, Screen.PrimaryScreen.WorkingArea.Bottom)));
            }
            else {
                BravinixPanelScreen uBackForm = (BravinixPanelScreen)MapApp.getApp().getActiveScreenInterface();
                menu.Show(uBackForm, uBackForm.PointToClient(new Point(0, Screen.PrimaryScreen.WorkingArea.Bottom)));
            }
            // Mono leaves the pointer grabbed after a menu opened from the menu bar: the screen under it would take
            // the next tap (and come back in front of a screen the menu opened). Taking and releasing it ends that.
            Capture = true;
            Capture = false;

            // The menu bar item's children are cleared so that nothing accumulates across clicks.
            this.mainMenuItem.MenuItems.Clear();

        }

        public void showMenu(MenuList menuitems, int x, int y) {
            System.Windows.Forms.ContextMenu menu = new ContextMenu();
            this.getMenu(menu, menuitems, false);
            BravinixMenuItem.doTheMenu(this, x, y, menu);
        }

        /// <summary>
        /// A separator goes before the screen's items only when the menu already holds entries.
        /// </summary>
        public void getContextMenu(Menu menu) {
            if (mapoption.contextmenus != null && mapoption.contextmenus.Length > 0) {
                contextMenus = new MenuList(mapoption.contextmenus);
                this.getMenu(menu, contextMenus, menu.MenuItems.Count > 0);
            }
        }

        private void getMenu(Menu menu, MenuList menuitems, bool addsep) {
            getFieldMenu(menu, menuitems, null, addsep);
        }

        /// <summary>
        /// A screen whose option id contains "wait" shows the wait cursor while it is shown and its
        /// bind is queued.
        /// </summary>
        public void showThisScreen(mapDataBindType databindtype, ScreenInterface parent) {
            if (mapoption != null && mapoption.id != null && mapoption.id.IndexOf("wait") != -1) {
                Cursor.Current = Cursors.WaitCursor;
                this.showScreen(databindtype, false, parent);
                Cursor.Current = Cursors.Default;
            }
            else { // some other
                this.showScreen(databindtype, false, parent);
            }
        }

        /// <summary>
        /// Items are filtered in this order: selection required, show-if-new, the show-if rule
        /// (only when the screen has a parent grid), first/last row position, dynamic visibility,
        /// then the display rules. Kept items use the grid's current row, or else the screen's row.
        /// A single separator is put before the first real item when addsep is true and no
        /// configured separator came first.
        /// </summary>
        public void getFieldMenu(Menu menu, MenuList menuitems, ScreenFieldInterface forThisField, bool addsep) {
            bool needsep = false;
            ActionData forminterface;
            BravinixGrid parentGrid = null;
            // sent the parent grid as the current data row
            if (forThisField is BravinixGrid) {
                parentGrid = (BravinixGrid)forThisField;
                forminterface = new ActionData(parentGrid, parentGrid.getDataRow(), getAppInstance(), this.getFieldList(), this);
            }
            else {
                parentGrid = getParentGrid();
                forminterface = new ActionData(parentGrid, getFieldList().getDataRow(), getAppInstance(), this.getFieldList(), this);

                forminterface.setField(forThisField);
            }
            if (menuitems != null && menuitems.size() > 0) {
                bool anyFieldChanged = getAnyFieldChanged();
                for (int i = 0; i < menuitems.size(); i++) {
                    mapMenuItem mapItem = menuitems.getMapMenuItems()[i];
                    BravinixDataRow forDataRow = null;
                    if (parentGrid != null) {
                        forDataRow = parentGrid.getDataRow();
                    }
                    // Without a grid row, items that need a selection are skipped, and the rest
                    // fall back to the screen's own row, which may also be null.
                    if (forDataRow == null) {
                        if (mapItem.selectionrequired == true) {
                            continue;
                        }
                        forDataRow = getDataRow();
                    }
                    if (forDataRow != null) {
                        // When showifnew is specified, the item shows only when the row's new
                        // state matches it. For example, showifnew=true on an existing row skips
                        // the item, and showifnew=false on a new row skips it too.
                        if (mapItem.showifnewSpecified) {
                            Boolean isnew = forDataRow.isNewRecord();
                            if (!isnew) {
                                if (mapItem.showifnew) {
                                    continue;
                                }
                            }
                            else {
                                if (!mapItem.showifnew) {
                                    continue;
                                }
                            }
                        }
                    }
                    if (this.parentGrid != null && !this.showif(mapItem.showif, anyFieldChanged)) {
                        continue;
                    }
                    BravinixDataTable forDataTable;
                    if (forDataRow != null) {
                        forDataTable = forDataRow.getParentTable();
                        try {
                            // An item marked ifnotfirst is hidden on the table's first row, and
                            // ifnotlast on its last row. Any error in this check is logged and the
                            // item is kept.
                            if (mapItem.showif == mapMenuItemShowTypes.ifnotfirst) {
                                if (forDataTable.getDataRow(0) == forDataRow) {
                                    continue;
                                }
                            }
                            if (mapItem.showif == mapMenuItemShowTypes.ifnotlast) {
                                if (forDataTable.getDataRow(forDataTable.getRows().Length - 1) == forDataRow) {
                                    continue;
                                }
                            }
                        }
                        catch (Exception e) {
                            Logger.log("Error in menu conditon, first or last", e);
                        }
                    }

                    forminterface.setDataRow(forDataRow);

                    string text = mapItem.label;
                    string dynamicLabel = mapItem.dglabelfield;
                    // The label can be replaced by a string read from the grid through
                    // dglabelfield. A null result keeps the configured label.
                    if (dynamicLabel != null && parentGrid != null) {

                        // Dynamic labels and visibility read from parentGrid and are skipped on
                        // a screen without one.
                        string resultString = parentGrid.getDynamicString(dynamicLabel);
                        if (resultString != null) {
                            text = resultString;
                        }
                    }

                    string dynamicVisible = mapItem.dgvisiblefield;
                    if (dynamicVisible != null && parentGrid != null) {
                        bool subResult = parentGrid.getDynamicBool(dynamicVisible, false);
                        if (!subResult)
                            continue;
                    }

                    mapAction[] afterActions = mapItem.menuactions;
                    Bravinix.TalroVik.TalroVik beforeMenuScript = menuitems.getBeforeMenuTalroVik(mapItem);
                    // The rules return bit flags, and the item is added only when the
                    // SHOULD_DISPLAY bit is set. The before-menu script for the item takes part in
                    // that decision.
                    int map2 = BravinixOptionRules.shouldEnableDisplay(mapItem.menurules, beforeMenuScript, forminterface);

                    if ((map2 & BravinixOptionRules.SHOULD_DISPLAY) != 0) {
                        if (mapItem.menutype == mapMenuItemTypes.Separator) {
                            menu.MenuItems.Add(new BravinixMenuItem("-", false));
                            needsep = true;
                        }
                        else {
                            // A configured separator marks needsep, so later items add no extra
                            // separator. Otherwise the first real item consumes addsep and adds
                            // one separator in front of itself.
                            if (!needsep) {
                                if (addsep) {
                                    addsep = false;
                                    menu.MenuItems.Add(new BravinixMenuItem("-", false));
                                }
                            }
                            // The trigger may return null for an item, and then nothing is added.
                            MenuItem menuitem = BravinixTrigger.createMenuItem(mapItem, text, forminterface);
                            if (menuitem != null) {
                                menu.MenuItems.Add(menuitem);
                            }
                        }
                    }
                } // each item

            }
        }

        /// <summary>
        /// Clearing releases the panels, headers, header and footer managers and each grid's
        /// binding. fieldList and fieldNameVector keep their entries.
        /// </summary>
        public void clear() {
            if (tabPanels != null) {
                for (int i = 0; i < tabPanels.Length; i++) {
                    tabPanels[i].clear();
                    tabPanels[i] = null;
                }
            }
            tabPanels = null;
            tabHeaders = null;
            if (tabheadermgr != null) {
                tabheadermgr.clear();
            }
            maptabs = null;
            parentGrid = null;
            shortcuts = null;
            if (headerManager != null) {
                headerManager.clear();
            }
            headerManager = null;
            if (footerManager != null) {
                footerManager.clear();
            }
            footerManager = null;
            foreach (ScreenFieldInterface field in fieldList) {
                if (field is BravinixGrid) { // make sure the bindingsource in the grids is removed
                    ((BravinixGrid)field).clear();
                }
            }
            parentGrid = null;
        }

        /// <summary>
        /// This uses the List indexer, so an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ScreenFieldInterface fieldAt(int i) {
            return fieldList[i];
        }

        public ScreenFieldInterface getBravinixField(String fieldName) {
            return getField(fieldName);
        }

        public BravinixDataRow getParentGridRow() {
            return this.parentGridRow;
        }

        public long LastRowChangedTime {
            get { return this.lastRowChangedTime; }
            set {
                this.lastRowChangedTime = value;
            }
        }

        /// <summary>
        /// ifchanged and ifnotchanged read the current dirty flag, while the combined forms use the
        /// anyfieldchanged argument. The row-position forms call the parent grid, so they need one.
        /// Unknown values show the item.
        /// </summary>
        public bool showif(mapMenuItemShowTypes showiftype, bool anyfieldchanged) {
            // show it if they want or if anyfieldchanged has been changed
            bool fieldChanged = getAnyFieldChanged();
            switch (showiftype) {
                case mapMenuItemShowTypes.ifchanged: return (fieldChanged);
                case mapMenuItemShowTypes.ifnotchanged: return (!fieldChanged);
                case mapMenuItemShowTypes.always: return (true);
                case mapMenuItemShowTypes.ifnotfirst: return parentGrid.hasPrevRow();
                case mapMenuItemShowTypes.ifnotlast: return parentGrid.hasNextRow();
                case mapMenuItemShowTypes.ifchanged_ifnotfirst: return (anyfieldchanged && parentGrid.hasPrevRow());
                case mapMenuItemShowTypes.ifchanged_ifnotlast: return (anyfieldchanged && parentGrid.hasNextRow());
                case mapMenuItemShowTypes.ifnotchanged_ifnotfirst: return (!anyfieldchanged && parentGrid.hasPrevRow());
                case mapMenuItemShowTypes.ifnotchanged_ifnotlast: return (!anyfieldchanged && parentGrid.hasNextRow());
                default: return true;
            }

        }

        /// <summary>
        /// Duplicate names are stored too, but getField only ever finds the first one.
        /// </summary>
        public void addElement(ScreenFieldInterface field, String name) {
            fieldList.Add(field);
            fieldNameVector.Add(name);
        }

        /// <summary>
        /// This is a linear search by name, and a name that was never registered gives null.
        /// </summary>
        public ScreenFieldInterface getField(String nm) {
            if (fieldNameVector.Contains(nm)) {
                return fieldList[fieldNameVector.IndexOf(nm)];
            }
            return null;
        }

        /// <summary>
        /// The first pass joins every validation message with newlines, for example "Cannot save\nA
        /// required\nB too long". Any message blocks the save, so nothing is written. The second
        /// pass writes each bound field's value into its row and collects the distinct root tables
        /// touched. A failing field is logged and skipped, and the remaining fields are still
        /// saved.
        /// </summary>
        private bool saveToRow() {
            int size = fieldList.Count;
            String validateResult = null;
            for (int i = 0; i < size; i++) {
                ScreenFieldInterface field = fieldAt(i);
                if (field != null) {
                    if (!String.IsNullOrEmpty(field.getValidationString())) {
                        if (validateResult == null) {
                            validateResult = field.getValidationString();
                        }
                        else {
                            validateResult = validateResult + "\n" + field.getValidationString();
                        }
                    }
                }
            }
            if (validateResult != null) {
                MessageBox.Show("Cannot save\n" + validateResult);
                return false;
            }
            List<BravinixDataTable> changedTables = new List<BravinixDataTable>();
            for (int i = 0; i < size; i++) {
                try {
                    ScreenFieldInterface field = fieldAt(i);
                    if (field != null) {
                        string tableName = field.getDataTableName();
                        if (tableName != null) {
                            string fieldName = field.getDataField();
                            if (fieldName != null) {
                                bool listenRow = false;
                                // Passing none with forLoad false skips the load-only shortcuts.
                                // The row then comes from the cache, the parent row's ancestors,
                                // the logged-on user row or a row object.
                                BravinixDataRow row = getDataRowForTable(tableName, fieldName, mapDataBindType.none, false, ref listenRow);
                                if (row != null) {
                                    row.setCellData(fieldName, field.getValue(), true);
                                    // A detail row is kept in its master table's file.
                                    BravinixDataTable table = row.getParentTable();
                                    // For example, a value written into an order-line row whose
                                    // table belongs to an order row is queued under the orders
                                    // table, by climbing until a table has no parent row.
                                    while (table.getParentRow() != null) {
                                        table = table.getParentRow().getParentTable();
                                    }
                                    if (!changedTables.Contains(table)) {
                                        changedTables.Add(table);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e) {
                    Logger.error("bravinixscreen.save " + e.ToString());
                }
            }
            // A new row is added to its table under its primary key, listeners are told the whole
            // table changed, and the grid is moved to it. An existing row notifies listeners for
            // that key only.
            if (this.parentGridRow != null) {
                if (this.parentGridRow.isNewRecord()) {
                    parentGridRow.getParentTable().addRowWithPk(parentGridRow, parentGridRow.getPKValue());
                    Listeners.notifyTableChanged(parentGridRow.getParentTable().getTableName(), null);
                    parentGrid.setFocusRow(parentGridRow.getPKValue());
                }
                else {
                    Listeners.notifyTableChanged(parentGridRow.getParentTable().getTableName(), this.parentGridRow.getPKValue());
                }
            }
            if (this.parentGridRow != null && this.parentGridRow.isNewRecord()) {
                this.parentGridRow.getParentTable().addRow(this.parentGridRow);
            }
            // The tables are written to their files in the background once the new row is in, so the
            // saved record outlives a restart before the next sync.
            foreach (BravinixDataTable table in changedTables) {
                SaveFileQueue.addTableToQueue(table, appinst.getAppData());
            }
            return true;
        }

        /// <summary>
        /// Bitmap fields and grids are skipped. A field's data name is expected as "table.field",
        /// and only the part before the first dot is looked up. For example, "orders.customer"
        /// checks table "orders" and stores the value under "orders.customer". A name without a dot
        /// throws on Substring, and the error is logged.
        /// </summary>
        public Dictionary<String, String> fieldList_getFindData() {
            Dictionary<String, String> findDictionary = new Dictionary<string, string>();
            int size = fieldList.Count;
            for (int i = 0; i < size; i++) {
                try {
                    ScreenFieldInterface field = fieldAt(i);
                    if (field != null) {
                        if (field is BravinixBitmapField || field is BravinixGrid) {
                            continue;
                        }
                        string fieldname = field.getDataField();
                        if (fieldname != null) {
                            object fielddata = field.getValue();
                            if (fielddata != null) {
                                int pindex = fieldname.IndexOf('.');
                                string tablename = fieldname.Substring(0, pindex);
                                BravinixDataTable table = appinst.getDataTable(tablename);
                                if (table != null) {
                                    findDictionary[fieldname] = fielddata.ToString();
                                }
                            }
                        }
                    }
                }
                catch (Exception e) {
                    Logger.error("bravinixscreen.save " + e.ToString());
                }
            }
            return findDictionary;
        }

        public void processFieldChanged(ScreenFieldInterface bravinixField) {
            this.processFieldChanged(bravinixField, false, false);
        }

        /// <summary>
        /// Fields with a mapField, except buttons, run their field actions with the field set and
        /// the grid cleared. Grids without a mapField run their grid actions with the grid set.
        /// Dependent choice fields are then refreshed. The dirty flag is set only for a visible
        /// field while changes are not inhibited.
        /// </summary>
        public void processFieldChanged(ScreenFieldInterface bravinixField, bool fromScript, bool onLoad) {
            ActionData forminterface = new ActionData(this.getParentGrid(), this.parentGridRow, appinst, this, this);
            forminterface.setOnload(onLoad);
            try {
                Logger.monitor("fieldchanged " + (bravinixField.getMapField() == null ? "--" : bravinixField.getMapField().id));
                if (bravinixField.getMapField() != null) {
                    if (!(bravinixField is ButtonField)) {
                        mapFieldAction[] actions = bravinixField.getMapField().fieldactions;
                        if (actions != null) {
                            forminterface.setField(bravinixField);
                            forminterface.setGrid(null);
                            // As on a data bind, the mark is cleared and set again by the rules that still hold.
                            bravinixField.setValidationString(null);
                            BravinixTrigger.executeFieldActions(actions, bravinixField, forminterface, fromScript);
                        }
                    }
                }
                else if (bravinixField is BravinixGrid) {
                    BravinixGrid grid = (BravinixGrid)bravinixField;
                    mapGrid mg = grid.getMapGrid();
                    mapFieldAction[] actions = mg.fieldactions;
                    if (actions != null) {
                        if (forminterface != null) {
                            forminterface.setField(null);
                            forminterface.setGrid(grid);
                        }
                        BravinixTrigger.executeFieldActions(actions, bravinixField, forminterface, fromScript);
                    }
                }
                refreshConstrainedFields(bravinixField);
                if (bravinixField.isControlVisible()) {
                    if (!inhibitFieldChanges) {
                        this.fieldchanged = true;
                    }
                }
            }
            catch (Exception e) {
                Logger.error("error in fieldchanged ", e);
            }
        }

        /// <summary>
        /// Only BravinixObjectChoiceField listeners are refreshed, and a field listed as its own
        /// listener is skipped.
        /// </summary>
        private static void refreshConstrainedFields(ScreenFieldInterface bravinixField) {
            List<ScreenFieldInterface> fieldsListeningToMe = bravinixField.getConstrainedListeners();
            if (fieldsListeningToMe != null) {
                for (int i = 0; i < fieldsListeningToMe.Count; i++) {
                    ScreenFieldInterface fieldToRefresh = fieldsListeningToMe[i];
                    if (fieldToRefresh != bravinixField) {
                        if (fieldToRefresh is BravinixObjectChoiceField) {
                            ((BravinixObjectChoiceField)fieldToRefresh).refreshConstrain(bravinixField);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is true only while sharedDataBind and the following layout run, so field code can
        /// tell a bind from a user edit.
        /// </summary>
        private bool m_onPanelShow = false;

        public bool OnPanelShow {
            get { return this.m_onPanelShow; }
        }

        /// <summary>
        /// update takes the grid's current row and refreshes its time stamp. copy builds a new row
        /// from it with the next id and its lookup row. new builds a blank row with the next id.
        /// find and none leave the row null. update and copy give up, logging the cause, when the
        /// grid has no current row.
        /// </summary>
        public void fieldlist_dataBind_OnPanelShow(mapDataBindType databindtype, bool fromScript) {
            MAPClient.Logger.monitor("dataBind_OnPanelShow");
            tableRowHash = new Dictionary<String, BravinixDataRow>();
            BravinixDataTable parentDataTable = (this.parentGrid == null ? null : this.parentGrid.getDataTable());
            this.parentGridRow = null;
            bool creatingNewRecord = false;

            BravinixDataRow tempRow = this.parentGridRow;
            this.parentGridRow = null;
            lastRowChangedTime = 0;
            if (parentDataTable != null || databindtype == mapDataBindType.find) {
                if (databindtype == mapDataBindType.update) {
                    if (parentDataTable == null) {
                        Logger.error("update and no datatable");
                        return;
                    }
                    this.parentGridRow = this.parentGrid.getDataRow();
                    if (this.parentGridRow == null) {
                        Logger.error("update and no parent row");
                        return;
                    }
                    resetScreenChangedTime();
                }
                else if ((databindtype == mapDataBindType.@new) || (databindtype == mapDataBindType.copy) || (databindtype == mapDataBindType.find)) {
                    creatingNewRecord = true;
                    if (parentDataTable != null) {
                        if (databindtype == mapDataBindType.copy) {
                            String newId = parentDataTable.findNextID();
                            BravinixDataRow old = this.parentGrid.getDataRow();
                            if (old == null) {
                                Logger.error("copy and no parent row");
                                return;
                            }
                            this.parentGridRow = parentDataTable.makeNewDataRow(old, newId, getScreenInterface().getParentGrid().getLookupRow(old));
                        }
                        else if (databindtype == mapDataBindType.@new) {
                            String newId = parentDataTable.findNextID();
                            this.parentGridRow = parentDataTable.makeNewDataRow(null, newId, null);
                        }
                    }
                }

            }
            if (tempRow != null && tempRow != parentGridRow) {
                Listeners.removeRowChangeListener(tempRow.getParentTable().getTableName(), tempRow.getPKValue(), this);
            }
            // The screen listens for changes to the new row by table name and primary key, so a
            // deletion by another user is reported through RowFieldChanging.
            if (parentGridRow != null && tempRow != parentGridRow) {
                Listeners.addRowChangeListener(parentGridRow.getParentTable().getTableName(), parentGridRow.getPKValue(), this);
            }
            m_onPanelShow = true;
            sharedDataBind(creatingNewRecord, databindtype, fromScript);
            this.layout();
            m_onPanelShow = false;
        }

        /// <summary>
        /// The listener is removed using the row's table name and current primary key value.
        /// </summary>
        public void removeListeners() {
            if (parentGridRow != null && parentGridRow.getParentTable() != null) {
                Listeners.removeRowChangeListener(parentGridRow.getParentTable().getTableName(), parentGridRow.getPKValue(), this);
            }
        }

        /// <summary>
        /// The fields are bound while changes are inhibited. Each field is cleared of validation
        /// marks and filled from the row for its table, or reset if there is none. Each field's
        /// change actions are then replayed as onload. Inhibition and the dirty flag are cleared
        /// before the onload actions run, so changes those actions cause are not suppressed by the
        /// inhibit check.
        /// </summary>
        private void sharedDataBind(bool creatingNewRecord, mapDataBindType databindtype, bool fromScript) {
            int size = fieldList.Count;

            inhibitFieldChanges = true;
            LastRowChangedTime = 0;

            for (int i = 0; i < size; i++) {
                try {
                    ScreenFieldInterface field = fieldAt(i);
                    field.setValidationString(null);
                    String fieldName = field.getDataField();
                    BravinixDataRow dataRow = null;

                    string tableName = field.getDataTableName();
                    if (tableName != null) {
                        // A choice field is bound by table even without a data field name. Any
                        // other field without a name is reset.
                        if (fieldName != null || field is BravinixObjectChoiceField) {
                            bool listenRow = false;
                            dataRow = getDataRowForTable(tableName, fieldName, databindtype, true, ref listenRow);
                            if (dataRow != null) {
                                // Detail grids receive the row without cell listeners, while other
                                // fields listen to the cell they show.
                                if (field is BravinixDetailGrid) {// don't listen to  cells pointers
                                    field.setValue(dataRow, false);
                                }
                                else {
                                    field.setValue(dataRow, true);
                                }
                            }
                            else {
                                field.resetField();
                            }
                        }
                        else
                            field.resetField();
                    }
                    else {
                        field.resetField();
                    }
                }
                catch (Exception e) {
                    MAPClient.Logger.error("bravinixPanel.databind  field  " + i, e);
                }
            }
            ActionData forminterface = new ActionData(this.getParentGrid(), parentGridRow, appinst, this, this);
            for (int i = 0; i < this.fieldList.Count; i++) {
                ScreenFieldInterface field = this.fieldAt(i);
                processFieldChanged(field, fromScript, true);
            }
            inhibitFieldChanges = false;
            fieldchanged = false;
            BravinixTrigger.executeActions(onloadActions, forminterface);
        }

        public void setInhibitFieldChanges(bool val) {
            this.inhibitFieldChanges = val;
        }

        public void setFieldschanged(bool val) {
            this.fieldchanged = val;
        }

        public bool getAnyFieldChanged() {
            return this.fieldchanged;
        }

        /// <summary>
        /// Events are dropped while changes are inhibited or when they carry the programmatic
        /// context. The control's Tag must hold its ScreenFieldInterface, or the event is ignored.
        /// </summary>
        public void fieldChanged(Control field, int context) {
            // means datafieldchanged is inhibited from programmatically changing a field that is on the screen
            if (inhibitFieldChanges) {
                return;
            }
            if (context == programmatic) {
                return;
            }
            try {
                Object t = field.Tag;
                if (t == null || !(t is ScreenFieldInterface)) {
                    return;
                }
                ScreenFieldInterface bravinixField = (ScreenFieldInterface)t;
                this.processFieldChanged(bravinixField);
            }
            catch (Exception e) {
                Logger.error("exception in fieldChanged", e);
            }
        }

        /// <summary>
        /// When the screen has a grid and a row, and a nonzero LastRowChangedTime differs from the
        /// row's last update time, the user may cancel. Cancelling aborts the save. After a
        /// successful save, the row's time stamp is refreshed.
        /// </summary>
        public bool saveRecord() {
            if (parentGrid != null && parentGridRow != null && lastRowChangedTime != parentGridRow.getLastUpdatedTime() && LastRowChangedTime != 0) {
                DialogResult res = MessageBox.Show("This record has been changed by the server", "", MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                if (res == System.Windows.Forms.DialogResult.Cancel) {
                    return false;
                }
            }
            bool saveResult = saveToRow();
            if (saveResult) {
                resetScreenChangedTime();
                isDataSaved = false;
            }
            return saveResult;
        }

        private bool isDataSaved = false;
        public void setDataSaved(bool saved) {
            isDataSaved = saved;
        }

        public BravinixDataRow getDataRow() {
            return this.parentGridRow;
        }

        public void resetScreenChangedTime() {
            if (getParentGridRow() != null) {
                getParentGridRow().updateTimeStamp();
            }
        }

        /// <summary>
        /// A plain show (none while loading) binds no field to any row, so every field is reset. In
        /// a new record, the parent table's primary-key field binds straight to the new row.
        /// Anything else comes from the per-bind cache or from priv_getDataRowForTable.
        /// </summary>
        private BravinixDataRow getDataRowForTable(String tablename, String fieldname, mapDataBindType databindtype, bool forLoad, ref bool listenRow) {
            if (tablename == null) {
                return null;
            }
            if (databindtype == mapDataBindType.none && forLoad) {
                return null;
            }
            if (databindtype == mapDataBindType.@new && isParentRowPKField(tablename, fieldname)) {
                listenRow = true;
                return this.parentGridRow;
            }

            BravinixDataRow existingrow;
            if (tableRowHash.TryGetValue(tablename, out existingrow)) {
                return existingrow;
            }
            BravinixDataRow rowResult = priv_getDataRowForTable(tablename, fieldname, databindtype, forLoad);
            return rowResult;
        }

        private bool isParentRowPKField(String tablename, String fieldname) {
            if (parentGridRow == null) {
                return false;
            }
            if (parentGridRow.getParentTable().getTableName() != tablename) {
                return false;
            }
            return parentGridRow.getParentTable().getDescriptor().getPK() == fieldname;
        }

        /// <summary>
        /// While loading (not new), a key field of the parent row's own table is filled from that
        /// row's ancestors, and the result is cached. In the other cases, ancestors are used
        /// without caching. Names starting with "{LoggedOn User}" use the logged-on user row, and
        /// tables of type 5 use their first row. Everything else yields null.
        /// </summary>
        private BravinixDataRow priv_getDataRowForTable(String tablename, String fieldname, mapDataBindType databindtype, bool forLoad) {
            BravinixDataRow row = null;

            // on load of the screen, for new or find, don't lookup any parent rows
            if (forLoad && databindtype != mapDataBindType.@new && this.parentGridRow != null && this.parentGridRow.getParentTable().getTableName() == tablename && this.parentGridRow.getParentTable().getDescriptor().getPK() == fieldname) {// a dependant on a lookup on a new screen should never get set from a parent
                if (parentGridRow != null) {
                    row = parentGridRow.getParentRowRecursive(tablename);
                    if (row != null) {
                        tableRowHash[tablename] = row;
                        return row;
                    }
                }

            }
            else if (databindtype != mapDataBindType.none || forLoad == false) {
                if (parentGridRow != null) {
                    row = parentGridRow.getParentRowRecursive(tablename);
                    if (row != null) {
                        return row;
                    }
                }
            }
            BravinixDataTable table = appinst.getDataTable(tablename);
            if (tablename.StartsWith("{LoggedOn User}")) {
                row = MapApp.getApp().getLoggedOnUserDataRow();
                if (row == null) {
                    Logger.error("accessing loggedonuserdata, not logged on");
                }
                else {
                    tableRowHash[tablename] = row;
                    return row;
                }
            }
            if (table != null && table.getDescriptor().getTableType() == 5) { // a row object
                try {
                    row = table.getDataRow(0);
                    if (row == null) {
                        Logger.error("rowobject " + tablename + " + has no rows");
                    }
                    else {
                        tableRowHash[tablename] = row;
                        return row;
                    }
                }
                catch (Exception e) {
                    Logger.error("rowobject error " + tablename, e);
                }
            }
            return null;
        }

        public BravinixGrid getParentGrid() {
            return this.parentGrid;
        }

        public ScreenInterface getScreenInterface() {
            return this;
        }

        public AppInstance getAppInstance() {
            return this.appinst;
        }

        public BravinixDataTable getParentDataTable() {
            if (this.parentGrid != null) {
                return parentGrid.getDataTable();
            }
            return null;
        }

        #region RowChangeListenerInterface Members

        /// <summary>
        /// Only a deletion of the watched row produces a message, and other change types are
        /// ignored.
        /// </summary>
        public void RowFieldChanging(BravinixDataRow row, String fieldChanged, RowChangeListeners.ListenTypes type) {
            if (type == RowChangeListeners.ListenTypes.ROW_DELETED) {
                MessageBox.Show("This row has been deleted by another user. The screen is no longer valid");
            }
        }

        public void RowFieldsChangesComplete(BravinixDataRow row) {
        }

        #endregion

        # region RowChangeListenerInterface Members

        public String getDataField() {
            return null;
        }
        #endregion

        #region LuaBindable Members
        /// <summary>
        /// The static method list is shared by all screens and built by reflection on first use.
        /// These public method names are what Lua may call.
        /// </summary>
        private static List<MethodInfo> luaMethods;

        public List<MethodInfo> getMethods() {
            if (luaMethods == null) {
                luaMethods = new List<MethodInfo>();
                luaMethods.Add(typeof(BravinixPanelScreen).GetMethod("enableTab"));
                luaMethods.Add(typeof(BravinixPanelScreen).GetMethod("visibleTab"));
                luaMethods.Add(typeof(BravinixPanelScreen).GetMethod("selectTab"));
                luaMethods.Add(typeof(BravinixPanelScreen).GetMethod("save"));
                luaMethods.Add(typeof(BravinixPanelScreen).GetMethod("close"));
                luaMethods.Add(typeof(BravinixPanelScreen).GetMethod("show"));
                luaMethods.Add(typeof(BravinixPanelScreen).GetMethod("showTargetScreen"));
                luaMethods.Add(typeof(BravinixPanelScreen).GetMethod("dataBind"));
            }
            return luaMethods;
        }

        /// <summary>
        /// The Lua number goes through convertIntToDataBindType, an unknown value is ignored, and
        /// the bind is queued as coming from a script.
        /// </summary>
        public void dataBind(int databindType) {
            bool success = true;
            mapDataBindType dataBindEnum = convertIntToDataBindType(databindType, out success);
            if (success) {
                this.dataBind_OnPanelShow(dataBindEnum, true);
            }
        }

        public void close() {
            this.hideme();
        }

        /// <summary>
        /// Lua reads "fields", "row", "changed" and "id" by name, and any other name gives null.
        /// </summary>
        public object getLuaIndexedValue(Lua lua, string name) {
            if (name == "fields") {
                return new MapFieldListWrapper(this);
            }
            else if (name == "row") {
                return row;
            }
            else if (name == "changed") {
                return changed;
            }
            else if (name == "id") {
                return id;
            }
            return null;
        }

        public object getLuaIndexedValue(Lua lua, int index) {
            return null;
        }

        /// <summary>
        /// The screen is shown only when the active screen's app instance has the same Target as
        /// this one. The number is cast straight to mapDataBindType rather than going through
        /// convertIntToDataBindType.
        /// </summary>
        public void show(int databindtype) {
            // Check if the target of this function is the current screen target
            if (MapApp.getApp().getActiveScreenInterface().getAppInstance().Target == this.getAppInstance().Target) {
                this.showScreen((mapDataBindType)databindtype, true, MapApp.getApp().getActiveScreenInterface());
            }
        }

        public ScreenFieldList fields {
            get {
                return this.getFieldList();
            }
        }

        public BravinixDataRow row {
            get {
                return this.getFieldList().getParentGridRow();
            }
        }

        /// <summary>
        /// This returns true only when saveRecord succeeds. The parent grid is then notified with
        /// fieldChangeNotify(1). Exceptions are logged and reported as false.
        /// </summary>
        public bool save() {
            bool result = false;
            try {
                if (this.saveRecord()) {
                    if (this.getParentGrid() != null)
                        this.getParentGrid().fieldChangeNotify(1);
                    result = true;
                }
            }
            catch (Exception e) {
                Logger.error("Error in doSaveAction save2 " + e.Message);
            }
            return result;
        }

        public bool changed {
            get {
                return this.getAnyFieldChanged();
            }
            set {
                this.fieldchanged = value;
            }
        }

        public string id {
            get {
                return this.mapoption.id;
            }
        }

        /// <summary>
        /// The values 0 to 4 map to none, new, copy, update and find. Any other value returns none
        /// with success set to false.
        /// </summary>
        public static mapDataBindType convertIntToDataBindType(int databind, out bool success) {
            success = true;
            switch (databind) {
                case 0: return mapDataBindType.none;
                case 1: return mapDataBindType.@new;
                case 2: return mapDataBindType.copy;
                case 3: return mapDataBindType.update;
                case 4: return mapDataBindType.find;
                default:
                    success = false;
                    return mapDataBindType.none;
            }
        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ScreenInterface Members

        /// <summary>
        /// This property always reads false and ignores writes. The screen's edited state is kept
        /// in fieldchanged instead.
        /// </summary>
        public bool DataChanged {
            get {
                return false;
            }
            set {
            }
        }

        #endregion

        /// <summary>
        /// This creates mainMenu and attaches it to the form, so it must run before the constructor
        /// adds the "Menu" item to it.
        /// </summary>
        private void InitializeComponent() {
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "BravinixScreen";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }

        #region ScreenInterface Members

        /// <summary>
        /// This goes through Form.Close, so OnClosing cancels the close and shows the escape menu
        /// instead.
        /// </summary>
        void ScreenInterface.Close() {
            this.Close();
        }

        void ScreenInterface.Hide() {
            this.Hide();
        }

        #endregion
    }
}
