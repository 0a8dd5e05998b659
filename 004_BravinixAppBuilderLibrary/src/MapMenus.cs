/*
 * Exposes a menu item of the project model to a property grid and a tree view, and supplies a
 * dialog for editing one string per project language. MapMenuItemProperty wraps a single
 * mapMenuItem, set through its constructor or setProperty, and every property reads and writes
 * that object, so grid edits go straight into the model. isPropertyHidden decides, property by
 * property, which ones should be hidden for the item's type, parent and localization setting.
 * MapMenuItemTreeNode shows the same kind of item in a tree, captioned with its resolved label or
 * a dashed line for separators. ResourceStringEditorDialog.edit builds one text box per language
 * and, on OK, returns the edited strings in language order.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;
using Bravinix.ProjectObjectModel;
using Bravinix.Config;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// These attributes route property grid display of this type through the project's own
    /// description provider and expandable converter.
    /// </summary>
    [System.ComponentModel.TypeDescriptionProviderAttribute(typeof(MapPropertyTypeDescriptionProvider<MapMenuItemProperty>))]
    [System.ComponentModel.TypeConverter(typeof(Bravinix.AppBuilder.Library.MapExpandableObjectConverter<MapMenuItemProperty>))]
    [System.ComponentModel.DefaultProperty("")]
    public class MapMenuItemProperty : IMapCollectionContainerPropertyInterface, IMapPropertyInterface
    {

        /// <summary>
        /// The wrapped model item; every property below reads and writes it directly, so it must be
        /// set by the constructor or setProperty before any property is used.
        /// </summary>
        private mapMenuItem _mapMenuItem;

        public MapMenuItemProperty()
            : base()
        {
        }

        /// <summary>
        /// Lets a generic caller attach the model object after parameterless construction; the cast
        /// throws InvalidCastException if obj is not a mapMenuItem.
        /// </summary>
        public void setProperty(mapObject obj)
        {
            _mapMenuItem = (mapMenuItem)obj;
        }

        public mapMenuItem getMenuItem()
        {
            return _mapMenuItem;
        }

        public MapMenuItemProperty(mapMenuItem obj)
        {
            _mapMenuItem = obj;
        }

        /// <summary>
        /// Menu rules and the BeforeShowMenu script are kept exclusive: each setter offers to clear
        /// the other when both would end up set.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(MapCollectionConverter<MapMenuRuleProperty>))]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Editor(typeof(MapArrayEditor<MapMenuRuleProperty, mapMenuRule, mapMenuItem>), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Menu Visibility")]
        [System.ComponentModel.DisplayName("Menu Visibility Conditions")]
        [System.ComponentModel.Description("Modify the rules to show or enable this menu item")]
        public MapMenuRuleProperty[] MenuConditions
        {
            get
            {
                // Reading the property writes an empty array back to the item when it has none, so
                // after the first read menurules is not null. Example: null rules become a
                // zero-length array, which converts to zero rule properties.
                if (_mapMenuItem.menurules == null)
                    _mapMenuItem.menurules = new mapMenuRule[0];
                return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuRuleProperty, mapMenuRule>(_mapMenuItem.menurules);
            }
            set
            {
                // Only non-empty rules on an item whose BeforeShowMenu script object exists and
                // has script text trigger the prompt. Answering No leaves both the rules and
                // the script untouched. Every other case stores the rules directly without asking.
                if (!mapObject.IsEmpty<MapMenuRuleProperty>(value) && _mapMenuItem.beforeshowmenu != null && !mapObject.IsEmpty(_mapMenuItem.beforeshowmenu.script))
                {
                    System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show("Setting these rules will take the place of the  BeforeMenu script, do you want to replace the script with these menu rules ?", Bravinix.Utils.WhiteLabel.productName, System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        _mapMenuItem.menurules = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuRule, MapMenuRuleProperty>(value);
                        // The whole script object is cleared, not just its text, so the
                        // beforeshowmenu getter then reports null.
                        _mapMenuItem.beforeshowmenu = null;
                    }
                }
                else
                {
                    _mapMenuItem.menurules = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuRule, MapMenuRuleProperty>(value);
                }
            }
        }

        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Editor(typeof(Bravinix.AppBuilder.Library.ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Menu Visibility")]
        [System.ComponentModel.TypeConverter(typeof(Bravinix.AppBuilder.Library.ScriptConverter))]
        [System.ComponentModel.DisplayName("BeforeShowMenu Script ")]
        [System.ComponentModel.Description("Script to run before showing this menu - it can hide or disable the menu as required.(overrides default action)")]
        public mapScript beforeshowmenu
        {
            get
            {
                return _mapMenuItem.beforeshowmenu;
            }
            set
            {
                // Starts as Yes so that, with no conflict, the change is applied without a prompt;
                // only the message box can turn it to No.
                System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.Yes;
                if (value != null && !mapObject.IsEmpty(value.script))
                {
                    // The prompt appears only when the incoming script has text and rules
                    // already exist.
                    if (!mapObject.IsEmpty<mapMenuRule>(_mapMenuItem.menurules))
                        dr = System.Windows.Forms.MessageBox.Show("Setting this script will take the place of the  menu rules, do you want to replace the menu rules with the script?", Bravinix.Utils.WhiteLabel.productName, System.Windows.Forms.MessageBoxButtons.YesNo);
                }
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    // A null or blank script is stored as null rather than as an empty script
                    // object and leaves the rules alone; a script with text replaces the rules,
                    // so this setter never leaves rules and a script stored together.
                    if (value == null || mapObject.IsEmpty(value.script))
                        _mapMenuItem.beforeshowmenu = null;
                    else
                    {
                        _mapMenuItem.menurules = null;
                        _mapMenuItem.beforeshowmenu = value;
                    }

                }
            }
        }

        [System.ComponentModel.Category("Scripts and Actions")]
        [System.ComponentModel.Editor(typeof(Bravinix.AppBuilder.Library.MapActionArrayEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.DisplayName("Menu Actions")]
        [System.ComponentModel.Description("Actions to perform when this menu is clicked")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.TypeConverter(typeof(Bravinix.AppBuilder.Library.MapCollectionConverter<ProjectObjectModel.mapAction>))]
        public ProjectObjectModel.mapAction[] MenuActions
        {
            get
            {
                return _mapMenuItem.menuactions;
            }
            set
            {
                _mapMenuItem.menuactions = value;
            }
        }

        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Description("The type for this menu")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.DisplayName("Type")]
        public nonDeprecatedMenuTypes menutype
        {
            get
            {
                // The cast does not check the stored value; a stored type other than Action or
                // Sep1 comes back as an enum value with no name in nonDeprecatedMenuTypes.
                return (nonDeprecatedMenuTypes)_mapMenuItem.menutype;
            }
            set
            {
                _mapMenuItem.menutype = (mapMenuItemTypes)value;
            }
        }

        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Category("Menu Visibility")]
        [System.ComponentModel.TypeConverter(typeof(Bravinix.AppBuilder.Library.MapShowIfConverter))]
        [System.ComponentModel.DisplayName("Show If: ")]
        [System.ComponentModel.Description("Controls whether this menu item will be visible, based on whether any fields on the screen have been changed, and/or the position of the current row in the grid")]
        public string showif
        {
            get
            {
                // The grid edits a string; MapShowIfConverter translates between that string and
                // the item's stored showif value in both directions.
                return MapShowIfConverter.ToString(_mapMenuItem.showif);
            }
            set
            {
                _mapMenuItem.showif = MapShowIfConverter.ToEnum(value);
            }

        }

        public enum showifnewtypes
        {
            Any,
            NewOnly,
            NotNewOnly
        }

        [System.ComponentModel.Category("Menu Visibility")]
        [System.ComponentModel.DisplayName("Show If Record Status")]
        [System.ComponentModel.Description("Controls whether this menu item will be visible, based on the status of the selected grid row (new record created on the device, or updated from the server)")]
        [System.ComponentModel.ReadOnly(false)]
        public showifnewtypes showifnew
        {
            get
            {
                // Two stored fields encode three states: not specified means Any, specified with
                // false means NotNewOnly, specified with true means NewOnly.
                if (!_mapMenuItem.showifnewSpecified)
                    return showifnewtypes.Any;
                else if (_mapMenuItem.showifnew == false)
                    return showifnewtypes.NotNewOnly;
                else
                    return showifnewtypes.NewOnly;
            }
            set
            {
                switch (value)
                {
                    case showifnewtypes.Any:
                        // Any also resets showifnew to false, so an unspecified state is stored
                        // the same way whatever the previous value was.
                        _mapMenuItem.showifnewSpecified = false;
                        _mapMenuItem.showifnew = false;
                        break;
                    case showifnewtypes.NewOnly:
                        _mapMenuItem.showifnewSpecified = true;
                        _mapMenuItem.showifnew = true;
                        break;
                    case showifnewtypes.NotNewOnly:
                        _mapMenuItem.showifnewSpecified = true;
                        _mapMenuItem.showifnew = false;
                        break;
                }
            }

        }

        [System.ComponentModel.Category("Menu Visibility")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Show only if Selection")]
        [System.ComponentModel.Description("Specified whether this item should only be shown only if there is a selected row in the grid")]
        public bool SelectionRequired
        {
            get
            {
                return _mapMenuItem.selectionrequired;
            }
            set
            {
                _mapMenuItem.selectionrequired = value;
            }
        }

        [System.ComponentModel.DisplayName("Confirm")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Category("Scripts and Actions")]
        [System.ComponentModel.Description("If set, shows a ok/cancel confirm dialog. 'OK' will allow the action to proceed")]
        public string confirm
        {
            get
            {
                return _mapMenuItem.confirm;
            }
            set
            {
                // An empty string is stored as null, so clearing the text in the grid removes the
                // confirm prompt rather than keeping a blank one; null itself passes through
                // unchanged.
                if (value != null && value == "")
                    _mapMenuItem.confirm = null;
                else
                    _mapMenuItem.confirm = value;

            }

        }

        [System.ComponentModel.Description("If set, shows a ok/cancel confirm dialog. 'OK' will allow the action to proceed")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.Category("Scripts and Actions")]
        [System.ComponentModel.DisplayName("Confirm")]
        [System.ComponentModel.Editor(typeof(Bravinix.AppBuilder.Library.ResourceStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(Bravinix.AppBuilder.Library.ResourceStringConverter))]
        public string[] confirm_localized
        {
            get
            {
                // The stored confirm is treated as a resource reference: getResourceStrings
                // expands it to one string per language, and setResourceStrings turns edited
                // strings back into the stored value that replaces confirm.
                return _mapMenuItem.getResourceStrings(_mapMenuItem.confirm);
            }
            set
            {
                _mapMenuItem.confirm = _mapMenuItem.setResourceStrings(_mapMenuItem.confirm, value);
            }
        }

        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Shortcut")]
        [System.ComponentModel.Description("Key stroke to activate this menu item. Please note only one char will be supported.")]
        [System.ComponentModel.Category("General")]
        public string Shortcut
        {
            get
            {
                return _mapMenuItem.shortcut;
            }
            set
            {
                // Entries longer than one character are refused with a warning and the old
                // shortcut stays; an empty string or a single character is stored.
                if (value.Length > 1)
                {
                    System.Windows.Forms.MessageBox.Show("Warning: Only one char should be entered for shortcut.");
                    return;
                }
                _mapMenuItem.shortcut = value;
            }
        }

        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.Description("Set Label for this menu item")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("Label")]
        [System.ComponentModel.Category("General")]
        public string label
        {
            get
            {
                // The getter resolves the stored label through getResourceString, while the setter
                // stores the entered text as is.
                return _mapMenuItem.getResourceString(_mapMenuItem.label);
            }
            set
            {
                _mapMenuItem.label = value;
            }
        }

        [System.ComponentModel.Category("General")]
        [System.ComponentModel.DisplayName("Label")]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [System.ComponentModel.Description("Set Label for this menu item")]
        [System.ComponentModel.Editor(typeof(Bravinix.AppBuilder.Library.ResourceStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(Bravinix.AppBuilder.Library.ResourceStringConverter))]
        [System.ComponentModel.ReadOnly(false)]
        public string[] label_localized
        {
            get
            {
                return _mapMenuItem.getResourceStrings(_mapMenuItem.label);
            }
            set
            {
                // As with confirm_localized, the edited per-language strings are folded back into
                // a single stored label value.
                _mapMenuItem.label = _mapMenuItem.setResourceStrings(_mapMenuItem.label, value);
            }
        }


        [System.ComponentModel.Category("General")]
        [System.ComponentModel.ReadOnly(false)]
        [System.ComponentModel.DisplayName("IsDefault")]
        [System.ComponentModel.Description("Sets this menu item as default. If this menu item is the only one shown, and it is set to default, the menu will not show, but this item will be executed directly")]
        public bool isdefault
        {
            get
            {
                return _mapMenuItem.isdefault;
            }
            set
            {
                _mapMenuItem.isdefault = value;
            }
        }

        [System.ComponentModel.TypeConverter(typeof(Bravinix.AppBuilder.Library.MapDynamicGuiTableFieldConverter))]
        [System.ComponentModel.Category("Dynamic GUI")]
        [System.ComponentModel.DisplayName("Label Text Data Field")]
        [System.ComponentModel.Description("The field of the parent form's Dynamic GUI Data Table used to populate the label for this menu when the current record on this form is loaded or is changed")]
        [System.ComponentModel.ReadOnly(false)]
        public string LabelDataField
        {
            get
            {
                return _mapMenuItem.dglabelfield;
            }
            set
            {
                _mapMenuItem.dglabelfield = value;
                //This is to reset the display string to old label, in case a field is changed on the 
                // server
                _mapMenuItem.label = null;
            }
        }

        [System.ComponentModel.DisplayName("Visibility Data Field")]
        [System.ComponentModel.Category("Dynamic GUI")]
        [System.ComponentModel.TypeConverter(typeof(Bravinix.AppBuilder.Library.MapDynamicGuiTableFieldConverter))]
        [System.ComponentModel.Description("The field of the parent form's Dynamic GUI Data Table used to hide or show this menu item when the current record on this form is loaded or is changed")]
        [System.ComponentModel.ReadOnly(false)]
        public string VisibleDataField
        {
            get
            {
                return _mapMenuItem.dgvisiblefield;
            }
            set
            {
                _mapMenuItem.dgvisiblefield = value;
            }
        }

        public enum nonDeprecatedMenuTypes
        {
            Action = mapMenuItemTypes.Action,
            /// <summary>
            /// Only these two members are offered in the grid; their numeric values equal the
            /// matching mapMenuItemTypes members, so the casts in menutype map them one to one.
            /// </summary>
            Separator = mapMenuItemTypes.Sep1,
        }


        public override string ToString()
        {
            // Falls back to the menu type name when the resolved label is empty, so separators and
            // unlabelled items still get a caption. Example: a separator with no label shows as
            // "Sep1".
            string label = _mapMenuItem.getResourceString(_mapMenuItem.label);
            if (mapObject.IsEmpty(label))
                return _mapMenuItem.menutype.ToString();
            else
                return label;
        }


        /// <summary>
        /// Returns true for a property that should be hidden; checks run in the order written and
        /// the first one that matches decides.
        /// </summary>
        public bool isPropertyHidden(System.Reflection.PropertyInfo Field)
        {
            // In a localized project the plain label and confirm are hidden in favour of their
            // _localized array forms, and in a non-localized project the reverse, so only one of
            // each pair shows.
            if (Field.Name == "label" && _mapMenuItem.project.localized == true)
            {
                return true;
            }

            if (Field.Name == "label_localized" && _mapMenuItem.project.localized == false)
            {
                return true;
            }

            if (Field.Name == "confirm" && _mapMenuItem.project.localized)
            {
                return true;
            }

            if (Field.Name == "confirm_localized" && _mapMenuItem.project.localized == false)
            {
                return true;
            }

            if (_mapMenuItem == null)
                return false;
            // if the text is empty, hide all except few basic fields
            string label = _mapMenuItem.getResourceString(_mapMenuItem.label);
            // For an Action item, until both the resolved label and the action list are non-empty,
            // only label, label_localized, MenuActions and menutype stay visible, so a new item
            // shows its basic fields first.
            if (_mapMenuItem.menutype == mapMenuItemTypes.Action)
            {
                if (mapObject.IsEmpty(label) || mapObject.IsEmpty<mapAction>(_mapMenuItem.menuactions))
                {
                    if (Field.Name != "label" && Field.Name != "label_localized" && Field.Name != "MenuActions" && Field.Name != "menutype")
                        return true;
                }
            }
            // Hide the grid only properties if the parent is not a grid.

            if (!(this.GetMapParentObject(typeof(mapGrid)) is mapGrid))
            {
                // showifnew and SelectionRequired concern the selected grid row, so they are
                // hidden unless the item's parent object is a mapGrid.
                if (Field.Name == "showifnew" || Field.Name == "SelectionRequired")
                    return true;
            }

            // Hide if there is no label table
            if (Field.Name == "VisibleDataField" || Field.Name == "LabelDataField")
            {
                // Both data fields are shown only when the item belongs to a grid that has a
                // non-empty label table.
                mapGrid grid = _mapMenuItem.getGrid();
                if (grid == null)
                    return true;
                if (mapObject.IsEmpty(grid.labeltable))
                    return true;
            }

            // Separators additionally hide confirm, label, Shortcut, MenuActions and isdefault.
            if (_mapMenuItem.menutype == mapMenuItemTypes.Sep1)
            {
                if (Field.Name == "confirm" ||
                    Field.Name == "label" ||
                    Field.Name == "Shortcut" ||
                    Field.Name == "MenuActions" ||
                    Field.Name == "isdefault")
                    return true;
            }

              
            return false;

        }

        /// <summary>
        /// Returns the wrapped item's mParent; isPropertyHidden uses it to test whether the item
        /// sits directly under a grid.
        /// </summary>
        public mapObject GetMapParentObject(System.Type type)
        {
            return this.GetMapObject().mParent;
        }

        public mapObject GetMapObject()
        {
            return _mapMenuItem;
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        public string GetMapObjectDescription()
        {
            return _mapMenuItem.ToString();
        }


    }



    /// <summary>
    /// Tree view node for one menu item; its caption mirrors the item's label and is recomputed by
    /// RefreshTreeNode after edits.
    /// </summary>
    public class MapMenuItemTreeNode : UltraTreeNode, IMapTreeNodeInterface
    {
        private mapMenuItem _mapMenu;
        public MapMenuItemTreeNode(mapMenuItem mapMenu)
            : base()
        {
            _mapMenu = mapMenu;
            // Separators are shown as a dashed line instead of their label.
            if (mapMenu.menutype == mapMenuItemTypes.Sep1)
                this.Text = "----------";
            else
                this.Text = _mapMenu.getResourceString(_mapMenu.label);
            LeftImages.Add(Pictures.menuitem);
        }

        public mapObject GetMapObject()
        {
            return _mapMenu;
        }

        public string GetMapObjectType()
        {
            return "Menus";
        }

        public UltraTreeNode GetTreeNode()
        {
            return this;
        }

        /// <summary>
        /// Refreshes child nodes first, each of which must implement IMapTreeNodeInterface or the
        /// foreach cast throws, then recomputes this node's caption by the same rule as the
        /// constructor.
        /// </summary>
        public void RefreshTreeNode()
        {
            if (_mapMenu != null)
            {
                foreach (IMapTreeNodeInterface me in this.Nodes.All)
                {
                    me.RefreshTreeNode();
                }
            }
            if (_mapMenu.menutype == mapMenuItemTypes.Sep1)
                this.Text = "----------";
            else
                this.Text = _mapMenu.getResourceString(_mapMenu.label);
        }

        /// <summary>
        /// Returns null: this node offers nothing to add beneath it.
        /// </summary>
        public IMapTreeNodeInterface AddNew()
        {
            return null;
        }

        /// <summary>
        /// Deletion is handed to the parent node, which must be a MapMenuItemsTreeNode; the cast
        /// throws otherwise.
        /// </summary>
        public void Delete()
        {
            ((MapMenuItemsTreeNode)this.Parent).deleteItem(_mapMenu);
        }
    }

    /// <summary>
    /// Modal dialog with one labelled text box per project language; init must run before the
    /// dialog is shown or Value is read, because both depend on the project and the controls init
    /// creates.
    /// </summary>
    public class ResourceStringEditorDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraFlowLayoutManager ultraFlowLayoutManager1;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOk;
        /// <summary>
        /// Edit controls in language order; index i holds the text for the i-th language id, which
        /// Value relies on.
        /// </summary>
        List<PropertyEditControl> pecs = new List<PropertyEditControl>();
        mapProject project;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up only the fixed parts: a vertical flow layout manager and two buttons anchored
        /// bottom-right so they stay in the corner when the form is resized; the Cancel button
        /// starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResourceStringEditorDialog));
            this.ultraFlowLayoutManager1 = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraFlowLayoutManager1
            // 
            this.ultraFlowLayoutManager1.Alignment = Infragistics.Win.Layout.FlowLayoutAlignment.Left;
            this.ultraFlowLayoutManager1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.ultraFlowLayoutManager1.WrapItems = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.LightGray;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnCancel.Appearance = appearance1;
            this.btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnCancel.Location = new System.Drawing.Point(569, 201);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(66, 23);
            this.btnCancel.TabIndex = 59;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.Color.LightGray;
            appearance2.BorderColor = System.Drawing.Color.DarkGray;
            appearance2.BorderColor2 = System.Drawing.Color.DarkGray;
            this.btnOk.Appearance = appearance2;
            this.btnOk.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.btnOk.Location = new System.Drawing.Point(641, 201);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(66, 23);
            this.btnOk.TabIndex = 58;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ResourceStringEditorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(717, 236);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ResourceStringEditorDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Resource String";
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).EndInit();
            this.ResumeLayout(false);

        }

        public ResourceStringEditorDialog()
        {
            InitializeComponent();
        }

        public string[] Value
        {
            get
            {
                // One entry per language id, read from the edit control at the same index.
                // Example: with three languages, values[0], values[1] and values[2] come from the
                // first three controls in the order init added them.
                string[] values = new string[project.getLanguageIds().Length];
                for (int i = 0; i < project.getLanguageIds().Length; i++)
                {
                    values[i] = pecs[i].txtValue.Text;
                }
                return values;
            }
        }
        public void init(string[] value, mapProject project)
        {
            // Each control is placed 10 pixels below the bottom of the previous one, starting from
            // 30. Example: the first control goes to top 40; if it is 25 high, lastTop becomes 65
            // and the next goes to 75.
            int lastTop = 30;
            this.project = project;
            // With no existing strings, each box starts with its language id; otherwise value is
            // read at every language index, so it needs at least one entry per language.
            if (value == null)
                value = project.getLanguageIds();
            for (int i = 0; i < project.getLanguageIds().Length; i++)
            {
                PropertyEditControl pec = new PropertyEditControl();
                string lang = project.getLanguageDescs()[i];
                // The first language is marked as default; any other language whose id equals the
                // project's selected language is marked as selected, so the first entry never gets
                // the selected mark. Descriptions and ids are read by the same index as the
                // language id list.
                if (i == 0)
                    lang += " (default)";
                else if (project.selectedLanguage == project.languages[i].id)
                    lang += " (selected)";
                pec.lblName.Text = lang;
                pec.txtValue.Text = value[i];
                pecs.Add(pec);
                this.Controls.Add(pec);
                pec.Top = lastTop + 10;
                pec.Left = 30;
                // Width leaves 40 pixels beside the 30-pixel left margin, and the right anchor
                // keeps the box stretching with the form.
                pec.Width = this.Width - 40;
                pec.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                lastTop = pec.Top + pec.Height;
            }
        }
        /// <summary>
        /// Opens the dialog modally and returns the edited strings only on OK; any other result,
        /// such as closing the window, returns the input array unchanged, which may be null.
        /// </summary>
        public static string[] edit(string[] value, mapProject project)
        {
            ResourceStringEditorDialog rsed = new ResourceStringEditorDialog();
            rsed.init(value, project);
            if (rsed.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return rsed.Value;
            }
            else
            {
                return value;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it and becomes the ShowDialog result that
        /// edit checks.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }

}
