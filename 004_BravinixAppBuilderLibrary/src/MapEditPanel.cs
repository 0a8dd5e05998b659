/*
 * Runs the screen designer for a mobile form and the property editor for other project objects.
 * The constructor lays out the panes, reads the device skin setting and fills the toolbox. Init
 * puts one MapOptionControl on the skin panel, selects it or a grid, checks the form for problems
 * and lays it out. Clicks on the surface go through select, which moves the outline and loads the
 * property grid. A grid edit runs back through the focused control, the navigator node, the
 * caller's callback, the error list and layout, in that order. All of these share option,
 * optionControl, mapControlFocus, propertyObject and treeNode, and the device index chooses the
 * screen size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinExplorerBar;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// The editor on the right of the navigator. For a form it shows the screen designer: the
    /// toolbox on the left, the form's controls on the device skin in the middle, and the property
    /// grid over the error list on the right. For the project, an application or a menu item only
    /// the property grid and the error list are used.
    /// Controls on the surface report clicks through Control_Click, _UserControl_Click and
    /// _UserControl_MouseDown; the clicked control becomes mapControlFocus and its object goes to
    /// the property grid. Edits made in the grid go back to that control and to the navigator.
    /// </summary>
    public class MapEditPanel : UserControl
    {
        public mapApplication app;
        /// <summary>
        /// While set, layout does nothing; the caller runs layout once when done.
        /// </summary>
        public bool SuspendLayoutFlag = false;
        /// <summary>
        /// While set, layout returns at once, just as it does for SuspendLayoutFlag.
        /// </summary>
        public bool updatingControls = false;
        /// <summary>
        /// A locked form can be selected but its controls not dragged.
        /// </summary>
        public bool isLocked = false;
        /// <summary>
        /// The selected control. select clears the selection mark of the previous one, and
        /// removeOptionControl sets this to null when the form is taken off the surface.
        /// </summary>
        public MapControl mapControlFocus;
        /// <summary>
        /// The navigator node of the form being shown. setPropertyObject refreshes it after edits
        /// when no other node was given.
        /// </summary>
        public MapOptionTreeNode MapOptionTreeNode;
        public OutlineControl outlinecontrol;

        private ProjectNavigator navigator;
        /// <summary>
        /// The caller's handler. It runs after each grid edit, once the focused control and the
        /// node have been updated.
        /// </summary>
        private PropertyValueChangedEventHandler propertyValueChanged;
        /// <summary>
        /// The wrapper now in the property grid. Its model object is checked again after each edit.
        /// </summary>
        private IMapPropertyInterface propertyObject;
        /// <summary>
        /// The navigator node that is refreshed after a grid edit.
        /// </summary>
        private IMapTreeNodeInterface treeNode;
        /// <summary>
        /// The form on the surface, or null after MapOptionFocus is set to null. updateToolbox and
        /// reloadControls read it.
        /// </summary>
        private mapOption option;
        private MapOptionControl optionControl;
        /// <summary>
        /// Cast to int, this indexes screenSizes, so the enum order and the table order must stay
        /// in step.
        /// </summary>
        private AppSettingsProperties.deviceTypes device;

        private SplitContainer splitToolbox;
        private SplitContainer splitProperties;
        private SplitContainer splitErrors;
        private UltraExplorerBar toolbox;
        private Panel pnlDesign;
        private Panel pnlSkin;
        private PropertyGrid pg_Properties;
        private ListView lvErrors;

        /// <summary>
        /// The screen size of each device, in the order of AppSettingsProperties.deviceTypes.
        /// </summary>
        private static Size[] screenSizes = new Size[] {
            new Size(320, 480), new Size(320, 480), new Size(320, 480),
            new Size(240, 260), new Size(320, 240), new Size(480, 360), new Size(480, 320),
            new Size(360, 400), new Size(360, 480), new Size(360, 480), new Size(480, 360), new Size(480, 360),
            new Size(360, 480),
            new Size(240, 320), new Size(240, 320), new Size(240, 320),
            new Size(600, 1024), new Size(1024, 600),
            new Size(320, 480), new Size(768, 1024), new Size(1024, 768) };

        public MapEditPanel(ProjectNavigator navigator, mapApplication app, PropertyValueChangedEventHandler propertyValueChanged)
        {
            // This must run first because OutlineControl needs pnlDesign and buildToolbox needs
            // toolbox.
            InitializeComponent();
            this.navigator = navigator;
            this.app = app;
            this.propertyValueChanged = propertyValueChanged;
            outlinecontrol = new OutlineControl(this, pnlDesign);
            // The range check keeps a bad setting from indexing past screenSizes. For example, an
            // id of 25 against 21 sizes leaves device at its enum default.
            int skin = AppSettings.appSettings.deviceSkinId;
            if (skin >= 0 && skin < screenSizes.Length)
                device = (AppSettingsProperties.deviceTypes)skin;
            buildToolbox();
        }

        #region Component Designer generated code

        /// <summary>
        /// The toolbox pane keeps its width on resize (FixedPanel Panel1), and so does the
        /// right-hand pane (FixedPanel Panel2). The right pane is split top and bottom into the
        /// property grid and the error list. pnlSkin sits inside the auto-scrolling pnlDesign, so a
        /// skin larger than the view can be scrolled.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitToolbox = new System.Windows.Forms.SplitContainer();
            this.toolbox = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.splitProperties = new System.Windows.Forms.SplitContainer();
            this.pnlDesign = new System.Windows.Forms.Panel();
            this.pnlSkin = new System.Windows.Forms.Panel();
            this.splitErrors = new System.Windows.Forms.SplitContainer();
            this.pg_Properties = new System.Windows.Forms.PropertyGrid();
            this.lvErrors = new System.Windows.Forms.ListView();
            this.splitToolbox.Panel1.SuspendLayout();
            this.splitToolbox.Panel2.SuspendLayout();
            this.splitToolbox.SuspendLayout();
            this.splitProperties.Panel1.SuspendLayout();
            this.splitProperties.Panel2.SuspendLayout();
            this.splitProperties.SuspendLayout();
            this.pnlDesign.SuspendLayout();
            this.splitErrors.Panel1.SuspendLayout();
            this.splitErrors.Panel2.SuspendLayout();
            this.splitErrors.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitToolbox
            // 
            this.splitToolbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitToolbox.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitToolbox.Location = new System.Drawing.Point(0, 0);
            this.splitToolbox.Name = "splitToolbox";
            this.splitToolbox.Panel1.Controls.Add(this.toolbox);
            this.splitToolbox.Panel2.Controls.Add(this.splitProperties);
            this.splitToolbox.Size = new System.Drawing.Size(820, 534);
            this.splitToolbox.SplitterDistance = 140;
            this.splitToolbox.TabIndex = 0;
            // 
            // toolbox
            // 
            this.toolbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolbox.Location = new System.Drawing.Point(0, 0);
            this.toolbox.Name = "toolbox";
            this.toolbox.TabIndex = 0;
            // 
            // splitProperties
            // 
            this.splitProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitProperties.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitProperties.Location = new System.Drawing.Point(0, 0);
            this.splitProperties.Name = "splitProperties";
            this.splitProperties.Panel1.Controls.Add(this.pnlDesign);
            this.splitProperties.Panel2.Controls.Add(this.splitErrors);
            this.splitProperties.Size = new System.Drawing.Size(676, 534);
            this.splitProperties.SplitterDistance = 386;
            this.splitProperties.TabIndex = 0;
            // 
            // pnlDesign
            // 
            this.pnlDesign.AutoScroll = true;
            this.pnlDesign.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pnlDesign.Controls.Add(this.pnlSkin);
            this.pnlDesign.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDesign.Location = new System.Drawing.Point(0, 0);
            this.pnlDesign.Name = "pnlDesign";
            this.pnlDesign.TabIndex = 0;
            this.pnlDesign.Click += new System.EventHandler(this.pnlDesign_Click);
            // 
            // pnlSkin
            // 
            this.pnlSkin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlSkin.Location = new System.Drawing.Point(10, 10);
            this.pnlSkin.Name = "pnlSkin";
            this.pnlSkin.TabIndex = 0;
            // 
            // splitErrors
            // 
            this.splitErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitErrors.Location = new System.Drawing.Point(0, 0);
            this.splitErrors.Name = "splitErrors";
            this.splitErrors.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitErrors.Panel1.Controls.Add(this.pg_Properties);
            this.splitErrors.Panel2.Controls.Add(this.lvErrors);
            this.splitErrors.Size = new System.Drawing.Size(286, 534);
            this.splitErrors.SplitterDistance = 400;
            this.splitErrors.TabIndex = 0;
            // 
            // pg_Properties
            // 
            this.pg_Properties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pg_Properties.Location = new System.Drawing.Point(0, 0);
            this.pg_Properties.Name = "pg_Properties";
            this.pg_Properties.TabIndex = 0;
            this.pg_Properties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pg_Properties_PropertyValueChanged);
            // 
            // lvErrors
            // 
            this.lvErrors.Columns.Add("Problem", 600);
            this.lvErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvErrors.FullRowSelect = true;
            this.lvErrors.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvErrors.Location = new System.Drawing.Point(0, 0);
            this.lvErrors.Name = "lvErrors";
            this.lvErrors.ShowItemToolTips = true;
            this.lvErrors.TabIndex = 0;
            this.lvErrors.View = System.Windows.Forms.View.Details;
            // 
            // MapEditPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitToolbox);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "MapEditPanel";
            this.Size = new System.Drawing.Size(820, 534);
            this.splitToolbox.Panel1.ResumeLayout(false);
            this.splitToolbox.Panel2.ResumeLayout(false);
            this.splitToolbox.ResumeLayout(false);
            this.splitProperties.Panel1.ResumeLayout(false);
            this.splitProperties.Panel2.ResumeLayout(false);
            this.splitProperties.ResumeLayout(false);
            this.pnlDesign.ResumeLayout(false);
            this.splitErrors.Panel1.ResumeLayout(false);
            this.splitErrors.Panel2.ResumeLayout(false);
            this.splitErrors.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Toolbox

        /// <summary>
        /// The toolbox items. A dropped item's Key decides what is added
        /// (MapTabFieldsControl.getNewDragDropMapField); ToolTipText is the new field's title.
        /// </summary>
        private void buildToolbox()
        {
            // updateToolbox looks up the group keys "Layout" and "Table" and the item keys
            // "Header" and "Footer", so renaming any of them breaks those lookups.
            UltraExplorerBarGroup fields = toolbox.Groups.Add("Fields", "Fields");
            addItem(fields, "Wizard", "Field Wizard");
            addItem(fields, "label", "Label");
            addItem(fields, "textbox", "Text Box");
            addItem(fields, "number", "Number");
            addItem(fields, "date", "Date");
            addItem(fields, "time", "Time");
            addItem(fields, "password", "Password");
            addItem(fields, "notefield", "Note");
            addItem(fields, "Html", "Html");
            addItem(fields, "list", "List");
            addItem(fields, "checkbox", "Check Box");
            addItem(fields, "button", "Button");
            addItem(fields, "image", "Image");
            addItem(fields, "signature", "Signature");
            addItem(fields, "barcode", "Barcode");
            addItem(fields, "gpslocation", "GPS Location");
            addItem(fields, "map", "Map");
            addItem(fields, "audio", "Audio");
            addItem(fields, "video", "Video");
            addItem(fields, "separator", "Separator");
            UltraExplorerBarGroup layoutGroup = toolbox.Groups.Add("Layout", "Layout");
            addItem(layoutGroup, "Header", "Header");
            addItem(layoutGroup, "Footer", "Footer");
            addItem(layoutGroup, "subtitle", "Subtitle");
            addItem(layoutGroup, "tab", "Tab");
            addItem(layoutGroup, "HorizPanel", "Horizontal Panel");
            addItem(layoutGroup, "grid", "Grid");
            addItem(layoutGroup, "chart", "Chart");
            // This group starts empty. updateToolbox fills it with the fields of the form's table.
            toolbox.Groups.Add("Table", "Table Fields");
        }

        /// <summary>
        /// The item is returned so a caller can set more on it, as updateToolbox does with Tag.
        /// </summary>
        private UltraExplorerBarItem addItem(UltraExplorerBarGroup group, string key, string text)
        {
            UltraExplorerBarItem item = group.Items.Add(key, text);
            item.ToolTipText = text;
            return item;
        }

        /// <summary>
        /// Shows Header and Footer only while the form has none, and lists the fields of the form's
        /// table, each carrying its table field as Tag.
        /// </summary>
        public void updateToolbox()
        {
            // When there is no form or it has no tabs, hasTabs is false, and both Header and
            // Footer are offered.
            bool hasTabs = option != null && option.tabs != null;
            toolbox.Groups["Layout"].Items["Header"].Visible = !hasTabs || option.tabs.header == null;
            toolbox.Groups["Layout"].Items["Footer"].Visible = !hasTabs || option.tabs.footer == null;
            UltraExplorerBarGroup table = toolbox.Groups["Table"];
            // The group is cleared on every call so the fields of an earlier form do not pile up.
            table.Items.Clear();
            mapTable tbl = null;
            // A missing form, application or metadata leaves tbl null, so the group falls back to
            // its default title and stays empty.
            if (option != null && option.getApplication() != null && option.getApplication().metadata != null)
                tbl = option.getApplication().metadata.findTable(option.getTableName());
            if (tbl != null)
            {
                table.Text = tbl.name;
                // Each key is table name, a dot, then field name; a table orders with a field id
                // gives the key orders.id.
                if (tbl.fields != null)
                    foreach (mapTableField field in tbl.fields)
                        addItem(table, tbl.name + "." + field.name, field.name).Tag = field;
            }
            else
                table.Text = "Table Fields";
            // Showing the group lays the toolbox out again.
            table.Expanded = true;
        }

        #endregion

        #region Design surface

        /// <summary>
        /// Shows a form on the surface. With a grid, the grid is selected, else the form.
        /// </summary>
        public void Init(mapOption option, MapOptionTreeNode optionNode, mapGrid grid)
        {
            this.option = option;
            MapOptionTreeNode = optionNode;
            // The old form control is removed and disposed, and the selection is cleared, before
            // the new control is built. This way the select below never tries to deselect a
            // disposed control.
            removeOptionControl();
            // The new form control is built at the current device's screen size.
            Size screen = screenSizes[(int)device];
            optionControl = new MapOptionControl(option, this, screen.Width, screen.Height);
            // A mouse down on the form itself selects the form.
            optionControl.MouseDown += new MouseEventHandler(_UserControl_MouseDown);
            pnlSkin.Controls.Add(optionControl);
            optionControl.Init();
            // This runs after option is set, because the toolbox reads the new form's tabs and
            // table.
            updateToolbox();
            // Given a grid that has a live MapControl, the grid is selected through the normal
            // click path. Otherwise the form is selected, with its node passed so that node is
            // refreshed after edits.
            if (grid != null && grid.mapControl is MapControl)
                Control_Click(grid.mapControl, null);
            else
            {
                mapControlFocus = optionControl;
                setPropertyObject(new MapOptionProperty(option), optionNode);
            }
            // The list is emptied and the whole form is checked without reset, so it shows only
            // this form's problems.
            clearErrorList();
            updateErrorList(option, false);
            // Layout comes last so the control is placed once it is fully built. It does nothing
            // while SuspendLayoutFlag is set.
            layout();
        }

        /// <summary>
        /// The form control on the surface. Setting null empties the surface.
        /// </summary>
        public MapOptionControl MapOptionFocus
        {
            get { return optionControl; }
            // Setting null empties the surface and forgets the form. Any other value only replaces
            // the reference: the control is not added to pnlSkin, and the previous one is neither
            // removed nor disposed.
            set
            {
                if (value == null)
                {
                    removeOptionControl();
                    option = null;
                }
                else
                    optionControl = value;
            }
        }

        private void removeOptionControl()
        {
            // The outline is hidden and unlinked first so it never refers to a control that is
            // about to be disposed.
            hideOutline();
            outlinecontrol.FocusControl = null;
            mapControlFocus = null;
            if (optionControl != null)
            {
                pnlSkin.Controls.Remove(optionControl);
                optionControl.Dispose();
                optionControl = null;
            }
            // The skin picture goes too; layout sets it again for the next form.
            pnlSkin.BackgroundImage = null;
        }

        /// <summary>
        /// Builds the form's controls again from the model, e.g. after a tab was added.
        /// </summary>
        public void reloadControls()
        {
            // Init is called with no grid, so after the rebuild the form itself is selected.
            // Nothing happens when no form is shown.
            if (option != null)
                Init(option, MapOptionTreeNode, null);
        }

        public void SetDeviceSkin(AppSettingsProperties.deviceTypes device)
        {
            // The new device takes effect at once. layout reads it to pick the screen size and the
            // skin.
            this.device = device;
            layout();
        }

        /// <summary>
        /// The skin picture of each device; the build ships them as blank placeholders.
        /// </summary>
        private Bitmap getSkin(AppSettingsProperties.deviceTypes device)
        {
            // Any device without a case of its own gets the default picture.
            switch (device)
            {
                case AppSettingsProperties.deviceTypes.HTC_Aria: return Pictures.HTC_Aria;
                case AppSettingsProperties.deviceTypes.Motorola_Quench: return Pictures.Motorola_Quench;
                case AppSettingsProperties.deviceTypes.Samsung_Galaxy: return Pictures.Samsung_Galaxy;
                case AppSettingsProperties.deviceTypes.e8100: return Pictures._8100;
                case AppSettingsProperties.deviceTypes.e8700: return Pictures._8700r_01;
                case AppSettingsProperties.deviceTypes.e8900: return Pictures._8900;
                case AppSettingsProperties.deviceTypes.e9000: return Pictures._9000;
                case AppSettingsProperties.deviceTypes.e9105: return Pictures._9105;
                case AppSettingsProperties.deviceTypes.e9530: return Pictures._9530;
                case AppSettingsProperties.deviceTypes.e29550: return Pictures._29550;
                case AppSettingsProperties.deviceTypes.e9630: return Pictures._9630;
                case AppSettingsProperties.deviceTypes.e9700: return Pictures._9700;
                case AppSettingsProperties.deviceTypes.e9800: return Pictures._9800;
                case AppSettingsProperties.deviceTypes.Generic_6_5: return Pictures.genericWM6;
                case AppSettingsProperties.deviceTypes.Intermec_CN3: return Pictures.Intermec_CN3_07b;
                case AppSettingsProperties.deviceTypes.Intermec_CN50: return Pictures.Intermec_CN50_Tour;
                case AppSettingsProperties.deviceTypes.Playbook_Portrait: return Pictures.blackberry_playbook_portrait;
                case AppSettingsProperties.deviceTypes.Playbook_Landscape: return Pictures.blackberry_playbook;
                case AppSettingsProperties.deviceTypes.iPhone: return Pictures.iPhone;
                case AppSettingsProperties.deviceTypes.iPAD_Portrait: return Pictures.iPADportrait;
                default: return Pictures.iPAD;
            }
        }

        /// <summary>
        /// Sizes the form to the device screen and places it on the screen of the skin (centred in
        /// the picture), or alone when skins are switched off.
        /// </summary>
        public void layout()
        {
            // Layout is skipped while either flag is set, or when there is no form to place.
            if (SuspendLayoutFlag || updatingControls || optionControl == null)
                return;
            Size screen = screenSizes[(int)device];
            // When pictures are switched off, skin stays null and the else branch sizes the panel
            // to the bare screen.
            Bitmap skin = AppSettings.appSettings.showDeviceImage ? getSkin(device) : null;
            pnlSkin.BackgroundImage = skin;
            if (skin != null)
            {
                pnlSkin.Size = skin.Size;
                // The screen is centred in the picture. For example, a 400x700 skin and a 320x480
                // screen give (40, 110); a skin smaller than the screen gives a negative offset.
                optionControl.Location = new Point((skin.Width - screen.Width) / 2, (skin.Height - screen.Height) / 2);
            }
            else
            {
                pnlSkin.Size = screen;
                optionControl.Location = new Point(0, 0);
            }
            // The form then arranges its children to the chosen screen size.
            optionControl.layout(screen.Width, screen.Height);
        }

        public void hideOutline()
        {
            outlinecontrol.Visible = false;
        }

        /// <summary>
        /// A control removed a field or grid: the selection moved to its container, the toolbox,
        /// the form's node (which lists the grids) and the error list follow.
        /// </summary>
        public void fieldDeleted(mapObject container)
        {
            // The outline is hidden because the control it framed may be gone.
            hideOutline();
            updateToolbox();
            if (MapOptionTreeNode != null)
                MapOptionTreeNode.RefreshTreeNode();
            clearErrorList();
            if (option != null)
                updateErrorList(option, false);
        }

        #endregion

        #region Selection and properties

        /// <summary>
        /// Each of the three handlers passes the sender to select. A sender that is not a
        /// MapControl becomes null, and select ignores it.
        /// </summary>
        public void Control_Click(object sender, EventArgs e)
        {
            select(sender as MapControl);
        }

        public void _UserControl_Click(object sender, EventArgs e)
        {
            select(sender as MapControl);
        }

        public void _UserControl_MouseDown(object sender, EventArgs e)
        {
            select(sender as MapControl);
        }

        private void pnlDesign_Click(object sender, EventArgs e)
        {
            // A click on the empty area around the skin selects the form. With no form shown,
            // optionControl is null and nothing happens.
            select(optionControl);
        }

        /// <summary>
        /// Makes the control the selected one: it is outlined (containers are not) and its object
        /// is shown in the property grid.
        /// </summary>
        private void select(MapControl control)
        {
            if (control == null)
                return;
            try
            {
                // The previous control loses its selection mark unless the same control was
                // clicked again.
                if (mapControlFocus != null && mapControlFocus != control)
                    mapControlFocus.setSelected(false);
                mapControlFocus = control;
                control.setSelected(true);
                // The form, screen, tab field and tab containers are not outlined, so the outline
                // is unlinked and hidden for them.
                if (control is MapOptionControl || control is MapScreenControl || control is MapTabFieldsControl || control is MapTabsControl)
                {
                    outlinecontrol.FocusControl = null;
                    hideOutline();
                }
                else
                    outlinecontrol.FocusControl = control;
                // The factory wraps the control's model object for the grid. The node is null, so
                // edits refresh the form's node.
                setPropertyObject(MapPropertyFactory.CreateProperty(control.GetMapObject()), null);
            }
            catch (Exception ex)
            {
                // Failures are reported through ErrorHandler instead of escaping from the click
                // handler.
                ErrorHandler.handleError(ex);
            }
        }

        public void setPropertyObject(IMapPropertyInterface property, IMapTreeNodeInterface node)
        {
            // Shows the object without checking it, which leaves the error list as it is.
            setPropertyObject(property, false, node);
        }

        /// <summary>
        /// Shows the object in the property grid. node is the navigator node to refresh after an
        /// edit; without one the form's node is refreshed. With checkErrors the object is checked
        /// and the error list shows what was found.
        /// </summary>
        public void setPropertyObject(IMapPropertyInterface property, bool checkErrors, IMapTreeNodeInterface node)
        {
            propertyObject = property;
            // With no node given, the form's node is used, and it may itself be null.
            treeNode = node != null ? node : MapOptionTreeNode;
            pg_Properties.SelectedObject = property;
            // The list is replaced only when a check is asked for and there is an object. reset is
            // passed as true here, unlike the false used after edits.
            if (checkErrors && property != null)
            {
                clearErrorList();
                updateErrorList(property.GetMapObject(), true);
            }
        }

        public IMapPropertyInterface getPropertyObject()
        {
            return propertyObject;
        }

        public IMapPropertyInterface PropertyObject
        {
            get { return propertyObject; }
        }

        /// <summary>
        /// An edit in the grid goes to the selected control, the navigator node and the
        /// navigator's handler; then the object is checked again and the form laid out.
        /// </summary>
        private void pg_Properties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                // The focused control applies the edit before the node and the caller react, so
                // both of them see the updated control.
                if (mapControlFocus != null)
                    mapControlFocus.PropertyValueChanged(e);
                if (treeNode != null)
                    treeNode.RefreshTreeNode();
                if (propertyValueChanged != null)
                    propertyValueChanged(s, e);
                // The edited object is checked again, so the list shows only its current problems.
                if (propertyObject != null)
                {
                    clearErrorList();
                    updateErrorList(propertyObject.GetMapObject(), false);
                }
                // Layout runs last so size or position edits show at once.
                layout();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        public void clearErrorList()
        {
            lvErrors.Items.Clear();
        }

        /// <summary>
        /// Adds what checking the object finds; each entry's tool tip explains its code.
        /// </summary>
        public void updateErrorList(mapObject obj, bool reset)
        {
            // A null object adds nothing and leaves the list as it is.
            if (obj == null)
                return;
            List<CheckError> errors = new List<CheckError>();
            // Check fills the list and gets the caller's reset flag, which is true when
            // setPropertyObject checks and false after Init and edits.
            obj.Check(errors, reset);
            foreach (CheckError error in errors)
            {
                ListViewItem item = new ListViewItem(error.ToString());
                item.ToolTipText = error.help();
                // Errors are shown in red; every other kind is shown in dark goldenrod.
                item.ForeColor = error.type == CheckError.Types.Error ? Color.Red : Color.DarkGoldenrod;
                lvErrors.Items.Add(item);
            }
        }

        #endregion
    }
}
