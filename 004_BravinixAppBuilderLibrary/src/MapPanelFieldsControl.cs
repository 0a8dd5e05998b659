/*
 * Hosts a row of field controls for one mapFields list, standing either for a header or footer
 * (mapHeader) or for a horizontal panel field (mapField), and keeps that list and the child
 * controls in step. Each change to the list goes through RemoveAllControlsAndReAdd, which rebuilds
 * the children from mapfields.Items, wires their mouse and drag events, and asks the shared
 * MapEditPanel to lay the screen out again. Drops on the panel itself run mapFields_DragDrop and
 * drops on a child run mapField_DragDrop. Both handle toolbox items and moves of existing controls
 * from the outline, and set SuspendLayoutFlag on the edit panel while they edit the list. layout
 * places the children by their left, center or right position and sizes the panel and its parent
 * from the field heights.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTree;

using Bravinix.ProjectObjectModel;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Each instance owns the child controls built from its mapfields list and registers itself as
    /// the mapControl of the header or field it shows.
    /// </summary>
    public class MapPanelFieldsControl : MapControl
    {

        private Point lastMouseDownPoint = Point.Empty;

        /// <summary>
        /// Edit surface shared with the rest of the screen. It must be set before any rebuild,
        /// since RemoveAllControlsAndReAdd, addControl and the drop handlers all call into it.
        /// </summary>
        public MapEditPanel mapEditPanel;

        /// <summary>
        /// Holds either the mapHeader or the mapField this panel stands for, depending on which
        /// constructor ran. layout, Init, GetMapObject and the delete handlers branch on its
        /// runtime type.
        /// </summary>
        mapObject mapfieldorheader;
        /// <summary>
        /// The list whose items become this panel's children. The drop, add and delete paths
        /// replace its Items array and then rebuild.
        /// </summary>
        mapFields mapfields;
        /// <summary>
        /// Chooses the header or footer wording and the DeleteHeader or DeleteFooter call. Only the
        /// header constructor sets it, so it stays false for field panels.
        /// </summary>
        bool isHeaderNotFooter;
        private ToolStripMenuItem DeleteField;
        private ContextMenuStrip MapField_ContextMenu;
        /// <summary>
        /// Set only by the header constructor; it stays null for field panels.
        /// </summary>
        mapHeader header;

        /// <summary>
        /// Runs InitializeComponent first, which creates the components container that the header
        /// constructor's context menu is attached to; both other constructors chain here for that
        /// reason.
        /// </summary>
        public MapPanelFieldsControl()
        {
            InitializeComponent();
            SizeChanged += new EventHandler(MapPanelFieldsControl_SizeChanged);
        }

        void MapPanelFieldsControl_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the panel for a header or footer: defaults its height, rebuilds the children and
        /// applies colours. When the header is inherited it adds a placeholder label, and it adds
        /// the Delete Field context menu and Delete key handling, which the field constructor does
        /// not.
        /// </summary>
        public MapPanelFieldsControl(mapHeader header, mapFields mapfields, MapEditPanel mainAppControl, int width, bool isHeaderNotFooter)
            : this()
        {
            this.header = header;
            this.isHeaderNotFooter = isHeaderNotFooter;

            header.mapControl = this;
            // A missing, empty or zero height becomes 35 and is written back to the header, so
            // later code finds a value.
            if (header.height == null || header.height == "" || header.height == "0")
            {
                header.height = "35";
            }
            mapfieldorheader = header;
            this.mapfields = mapfields;
            // mapEditPanel must be assigned before the rebuild below, which wires child events to
            // it and calls its layout.
            this.mapEditPanel = mainAppControl;
            this.Width = width;
            // With a null Items array no children are built and no layout call happens here.
            if (mapfields.Items != null)
            {
                SuspendLayout();
                RemoveAllControlsAndReAdd(-1, width);
                ResumeLayout();
            }

            // grid20 layouts get a single-line border; Init repeats this check.
            if (mapfields.layout == mapGridLayout.grid20)
            {
                this.BorderStyle = BorderStyle.FixedSingle;
            }

            BackColor = mapColorConvert.mapColorToColor(header.BackColor);

            // For an inherited header the label is added after the rebuilt children, so both are
            // present until a useparentField change clears the controls.
            if (header.useparent)
            {
                Label label = new Label();
                if (isHeaderNotFooter)
                {
                    label.Text = "Parent Header";
                }
                else
                {
                    label.Text = "Parent Footer";
                }
                Controls.Add(label);
            }
            else
            {
                // Own children are drawn in light gray. Right after the rebuild every child is a
                // MapControl, since the rebuild only adds MapControl children.
                foreach (Control control in Controls)
                {
                    MapControl mapControl = control as MapControl;
                    mapControl.BackColor = System.Drawing.Color.LightGray;
                }
            }

            // The sutalrovikion is never removed, so the header keeps this control reachable for as
            // long as the header lives.
            header.propertyChanged += new mapObject.PropertyChangedHandler(header_propertyChanged);

            // The menu and its item are built by hand here and attached to the components
            // container, so Dispose releases them with it.
            this.DeleteField = new System.Windows.Forms.ToolStripMenuItem();

            //
            // MapGridControl_ContextMenu
            //
            MapField_ContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            MapField_ContextMenu.Name = "MapField_ContextMenu";
            MapField_ContextMenu.Size = new System.Drawing.Size(61, 4);
            MapField_ContextMenu.SuspendLayout();
            MapField_ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteField});
            // These Name and Size assignments replace the ones set a few lines above.
            this.MapField_ContextMenu.Name = "MapGridControl_ContextMenu";
            this.MapField_ContextMenu.Size = new System.Drawing.Size(142, 26);

            // 
            // deleteGridToolStripMenuItem
            // 
            this.DeleteField.Image = Pictures.remove;
            this.DeleteField.Name = "DeleteField";
            this.DeleteField.Size = new System.Drawing.Size(141, 22);
            this.DeleteField.Text = "Delete Field";
            // Clicking the item runs the confirmation handler DeleteField_Click(object,
            // EventArgs), the same path the Delete key takes.
            this.DeleteField.Click += new System.EventHandler(this.DeleteField_Click);

            this.MapField_ContextMenu.ResumeLayout(false);

            this.ContextMenuStrip = this.MapField_ContextMenu;

            // Delete presses while this panel has focus go to FieldControl_KeyDown.
            KeyDown += new System.Windows.Forms.KeyEventHandler(FieldControl_KeyDown);
        }

        /// <summary>
        /// Builds the panel for a horizontal panel field: defaults the field height to 35, rebuilds
        /// the children from mapfields and applies the field's border and colour. No context menu
        /// or key handler is added here.
        /// </summary>
        public MapPanelFieldsControl(mapField mapfield, mapFields mapfields, MapEditPanel mainAppControl, int width)
            : this()
        {
            mapfield.mapControl = this;
            if (mapfield.height == null || mapfield.height == "" || mapfield.height == "0")
            {
                mapfield.height = "35";
            }
            mapfieldorheader = mapfield;
            this.mapfields = mapfields;
            this.mapEditPanel = mainAppControl;
            // Starts at 20 pixels; layout later sets the real height from the field heights.
            this.Height = 20;
            this.Width = width;
            if (mapfields.Items != null)
            {
                SuspendLayout();
                RemoveAllControlsAndReAdd(-1, width);
                ResumeLayout();
            }

            // adjustFieldUI reads mapfieldorheader, so it must run after that field is set above.
            adjustFieldUI();
        }

        /// <summary>
        /// Only "useparentField" clears the children. When useparent becomes false, the field
        /// controls are rebuilt from the list. Every property
        /// change triggers a full panel layout.
        /// </summary>
        void header_propertyChanged(mapObject owner, string propertyName)
        {
            if (propertyName == "useparentField")
            {
                this.Controls.Clear();
                // Only the header constructor subscribes this handler, so mapfieldorheader holds a
                // mapHeader when this cast runs.
                if (((mapHeader)mapfieldorheader).useparent)
                {
                    Label label = new Label();
                    if (isHeaderNotFooter)
                    {
                        label.Text = "Parent Header";
                    }
                    else
                    {
                        label.Text = "Parent Footer";
                    }
                    label.AutoSize = true;
                    Controls.Add(label);
                }
                else
                {
                    RemoveAllControlsAndReAdd(-1, this.Width);
                }
            }
            // Any exception thrown by the layout is swallowed, so it does not interrupt the
            // property change.
            try
            {
                mapEditPanel.layout();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Write-only setters that forward straight to the panel's own colours.
        /// </summary>
        public Color mapDataControlBackColor
        {
            set
            {
                BackColor = value;
            }
        }
        public Color mapDataControlForeColor
        {
            set
            {
                ForeColor = value;
            }
        }

        /// <summary>
        /// Sets the panel to the requested width and works out a base height from the header or
        /// field. It then sizes and places each FieldControl child by its position, and finally
        /// sets this panel's height and its parent's height.
        /// </summary>
        public override void layout(int reqwidth, int reqheight)
        {
            int headerHeight = reqheight;
            this.Width = reqwidth;

            if (mapfieldorheader is mapHeader)
            {
                mapHeader _header = (mapHeader)mapfieldorheader;
                // For a header, TryParse leaves 0 when the text is not a number, and the check
                // below turns that into 35 and writes it back. An empty height keeps reqheight.
                if (!mapObject.IsEmpty(_header.height))
                {
                    int.TryParse(_header.height, out headerHeight);
                }
                if (headerHeight == 0)
                {
                    headerHeight = 35;
                    ((mapHeader)mapfieldorheader).height = "35";
                }
            }
            else
            {
                // For a field, a non-empty height is parsed with int.Parse, which throws on
                // non-numeric text. A null or empty height becomes 35 and is written back.
                mapField _field = (mapField)mapfieldorheader;
                if (_field.height != null && _field.height != "")
                {
                    headerHeight = int.Parse(_field.height);
                }
                else
                {
                    headerHeight = 35;
                    ((mapField)mapfieldorheader).height = "35";
                }
            }

            int nextleft = 0;
            int right = Width;
            int centerTotalWidth = 0;
            int maxHeight = 0;
            List<MapControl> centerControls = new List<MapControl>();
            List<MapControl> rightControls = new List<MapControl>();
            foreach (Control control in this.Controls)
            {
                // Only FieldControl children are placed; any other child, such as the
                // inherited-header label, keeps its position.
                if (control is MapControl && control is FieldControl)
                {
                    FieldControl _fieldControl = (FieldControl)control;
                    mapField field = (mapField)_fieldControl.GetMapObject();

                    // A field with no height keeps its current control height, and maxHeight only
                    // counts fields that have an explicit height.
                    int fieldHeight = reqheight;
                    if (field.height != null && field.height != "")
                    {
                        fieldHeight = int.Parse(field.height);
                        if (fieldHeight > maxHeight)
                        {
                            maxHeight = fieldHeight;
                        }
                        _fieldControl.Height = fieldHeight;
                    }

                    // Each child is laid out with the current headerHeight, which then grows to
                    // the tallest child seen so far, so later children receive the larger value.
                    _fieldControl.layout(reqwidth, headerHeight);

                    if (headerHeight < _fieldControl.Height)
                    {
                        headerHeight = _fieldControl.Height;
                    }

                    // Left fields are packed from x = 0 in list order. Right and center fields are
                    // only collected here, because their places depend on the widths of their
                    // whole group.
                    if (field.position == mapPosition.left)
                    {
                        _fieldControl.Left = nextleft;
                        nextleft = _fieldControl.Right;
                    }
                    else if (field.position == mapPosition.right)
                    {
                        rightControls.Add(_fieldControl);
                    }
                    else
                    {
                        centerControls.Add(_fieldControl);
                        centerTotalWidth += _fieldControl.Width;
                    }
                }
            }

            // Center fields form one block centered in the panel. With Width 300 and center widths
            // 80 and 60, the block is 140 wide and starts at (300 - 140) / 2 = 80, giving lefts 80
            // and 160. A block wider than the panel gives a negative start.
            int center = (Width - centerTotalWidth) / 2;
            foreach (FieldControl _fieldControl in centerControls)
            {
                _fieldControl.Left = center;
                center += _fieldControl.Width;
            }

            // Right fields are placed from the last one backwards, each flush against the left
            // edge of the one after it and clamped at 0. With Width 300 and right widths 100 then
            // 50, the second goes to 250 and the first to 150.
            for (int i = rightControls.Count; i > 0; i--)
            {
                FieldControl _fieldControl = (FieldControl)rightControls[i - 1];
                _fieldControl.Left = right - _fieldControl.Width;
                if (_fieldControl.Left < 0)
                {
                    _fieldControl.Left = 0;
                }
                right = _fieldControl.Left;
            }

            // The panel takes the larger of headerHeight and maxHeight, and uses maxHeight alone
            // when headerHeight is 0.
            if (headerHeight == 0)
            {
                Height = maxHeight;
            }
            else if (maxHeight > headerHeight)
            {
                Height = maxHeight;
            }
            else
            {
                Height = headerHeight;
            }
            // The parent gets headerHeight rather than the final Height; Parent has to be set when
            // layout runs.
            Parent.Height = headerHeight;
        }


        /// <summary>
        /// Applies the given object's back and fore colours to this panel and passes the same
        /// object down to each MapControl child, skipping any other control.
        /// </summary>
        public override void ParentColorsChanged(mapGuiObject guiMapObject)
        {

            BackColor = mapColorConvert.mapColorToColor(guiMapObject.BackColor);

            ForeColor = mapColorConvert.mapColorToColor(guiMapObject.ForeColor);

            foreach (Control control in Controls)
            {
                MapControl mapControl = control as MapControl;
                if (mapControl != null)
                {
                    mapControl.ParentColorsChanged(guiMapObject);
                }
            }
        }

        /// <summary>
        /// Selection is not shown on this panel, so the override does nothing.
        /// </summary>
        public override void setSelected(bool sel)
        {
        }

        /// <summary>
        /// Sets the border only for grid20 layouts and takes the back colour from the header or
        /// field. A field's border flag is applied by adjustFieldUI instead.
        /// </summary>
        public override void Init()
        {
            if (mapfields.layout == mapGridLayout.grid20)
            {
                this.BorderStyle = BorderStyle.FixedSingle;
            }

            if (mapfieldorheader is mapHeader)
            {
                this.BackColor = mapColorConvert.mapColorToColor((((mapHeader)mapfieldorheader).BackColor));
            }
            else if (mapfieldorheader is mapField)
            {
                this.BackColor = mapColorConvert.mapColorToColor((((mapField)mapfieldorheader).BackColor));
            }
        }

        /// <summary>
        /// Any property edit just reruns Init, refreshing the border and back colour.
        /// </summary>
        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            Init();
        }

        /// <summary>
        /// Acts on field panels only: the field's border flag picks FixedSingle or None, and its
        /// BackColor becomes the panel colour. Header panels are left unchanged.
        /// </summary>
        private void adjustFieldUI()
        {
            if (mapfieldorheader is mapField)
            {
                mapField _mapfield = (mapField)mapfieldorheader;

                if (!_mapfield.border)
                {
                    BorderStyle = BorderStyle.None;
                }
                else
                {
                    BorderStyle = BorderStyle.FixedSingle;
                }

                BackColor = mapColorConvert.mapColorToColor((_mapfield.BackColor));
            }
        }

        /// <summary>
        /// Returns the header or field this panel stands for.
        /// </summary>
        public override mapObject GetMapObject()
        {
            return mapfieldorheader;
        }

        /// <summary>
        /// Returns the mapFields list whose items are this panel's children.
        /// </summary>
        public override mapObject GetMapObjectParent()
        {
            return mapfields;
        }

        /// <summary>
        /// Drags entering the panel itself are accepted with every effect, whether or not they
        /// carry a toolbox item. A failure while reading the data is reported through ErrorHandler.
        /// </summary>
        private void mapFields_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                UltraExplorerBarItem uItem = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;

                if (uItem != null)
                    e.Effect = DragDropEffects.All;
                else
                {
                    e.Effect = DragDropEffects.All;
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Children accept any drag, so a drop on a child reaches mapField_DragDrop.
        /// </summary>
        private void _mapField_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Shared DragOver for the panel and its children: outline moves show Move and toolbox
        /// items show All.
        /// </summary>
        private void mapFields_DragOver(object sender, DragEventArgs e)
        {
            UltraExplorerBarItem uItem = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;
            if (uItem == null)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.All;
            }

            // Use the custom drop cursor,
            if (dropLeftCursor == null)
            {
                try
                {
                    dropLeftCursor = new Cursor(Application.StartupPath + @"/cursors/DropLeftCursor.cur");
                }
                catch (Exception)
                {
                    dropLeftCursor = Cursors.Hand;
                }
            }
            Cursor.Current = dropLeftCursor;
        }

        /// <summary>
        /// Handles drops onto a child control (sender). An outline move reorders mapfields.Items
        /// around the target, while a toolbox item is inserted before the target field or appended
        /// when the target is a mapFields list. SuspendLayoutFlag is set while this runs and
        /// cleared in finally, and the closing layout runs only when no return was hit.
        /// </summary>
        private void mapField_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                mapEditPanel.SuspendLayoutFlag = true;

                // A null toolbox item means the data may instead carry an outline move.
                UltraExplorerBarItem selectedItem = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;
                if (selectedItem == null)
                {
                    OutlineControl.DragDropContainer selectedContainer = e.Data.GetData(typeof(OutlineControl.DragDropContainer)) as OutlineControl.DragDropContainer;
                    if (selectedContainer != null)
                    {
                        MapControl _mapControlToMove = selectedContainer.fc;
                        MapControl _mapControlMoveTo = (FieldControl)sender;
                        // Dropping a control onto itself changes nothing.
                        if (_mapControlToMove == _mapControlMoveTo)
                        {
                            e.Effect = DragDropEffects.None;
                        }
                        else
                        {
                            // A control with a different parent is accepted only when its parent
                            // is three levels above the target's object. The target then becomes
                            // the target's parent control, and a parent that is not a MapControl
                            // ends the drop.
                            if (_mapControlToMove.GetMapObject().mParent != _mapControlMoveTo.GetMapObject().mParent)
                            {
                                if (_mapControlToMove.GetMapObject().mParent != _mapControlMoveTo.GetMapObject().mParent.mParent.mParent)
                                {
                                    MessageBox.Show("Cannot move a control into another control");
                                    return;
                                }

                                // fix new layout by moving up one level
                                Control ___mapControlMoveTo = _mapControlMoveTo.Parent;
                                if (___mapControlMoveTo is MapControl)
                                {
                                    _mapControlMoveTo = (MapControl)___mapControlMoveTo;
                                }
                                else
                                {
                                    return;
                                }

                            }
                            // Reorders by removing the mover and inserting it at the target's
                            // index found beforehand. With [A, B, C], moving C onto A gives [C, A,
                            // B], while moving A onto C finds index 2, then [B, C], then [B, C,
                            // A]. When the target is not in the list nothing changes.
                            List<object> _temp2 = new List<object>(mapfields.Items);
                            int _insertIndex = _temp2.IndexOf(_mapControlMoveTo.GetMapObject());
                            if (_insertIndex != -1)
                            {
                                _temp2.Remove(_mapControlToMove.GetMapObject());
                                _temp2.Insert(_insertIndex, _mapControlToMove.GetMapObject());
                                mapfields.Items = _temp2.ToArray();
                                RemoveAllControlsAndReAdd(-1, this.Width);
                                mapEditPanel.SuspendLayoutFlag = false;
                                mapEditPanel.layout();
                            }
                            return;
                        }
                    }
                }
                MapControl _senderMapControl = sender as MapControl;
                if (_senderMapControl == null)
                {
                    return;
                }
                // Toolbox tab and subtitle items dropped on a child are ignored.
                if (selectedItem.Key == "tab")
                {
                    return;
                }
                else if (selectedItem.Key == "subtitle")
                {
                    return;
                }
                else if (selectedItem.Key == "Footer" && Parent is MapOptionControl)
                {
                    MapOptionControl option = (MapOptionControl)Parent;
                    MapControl footer = option.addFooter();
                    mapEditPanel.Control_Click(footer, null);
                    mapEditPanel.updateToolbox();
                    return;
                }
                else
                {
                    // Create the new control to move
                    mapObject[] newFields = MapTabFieldsControl.getNewDragDropMapField(mapEditPanel, selectedItem, this.mapfields, true);
                    if (newFields == null)
                    {
                        return;
                    }

                    int newControlIndex = -1;
                    foreach (mapObject _mapObject in newFields)
                    {
                        if (_senderMapControl != null)
                        {
                            // Onto a field, each new object is inserted before that field, and
                            // newControlIndex is set by ref so the rebuild can select it. Onto a
                            // grid the drop ends without changes, and onto a mapFields list the
                            // object is appended to that list.
                            if (_senderMapControl.GetMapObject() is mapField)
                            {
                                mapField _mapField = (mapField)_senderMapControl.GetMapObject();
                                this.mapfields.Items = mapArrays.InsertBeforeItemObject((object[])this.mapfields.Items, _mapField, _mapObject, ref newControlIndex);
                            }
                            else if (_senderMapControl.GetMapObject() is mapGrid)
                            {
                                return;
                            }
                            else if (_senderMapControl.GetMapObject() is mapFields)
                            {
                                mapFields _mapfields = (mapFields)(_senderMapControl.GetMapObject());
                                _mapfields.Items = mapArrays.InsertAtEndObject(_mapfields.Items, _mapObject);
                            }
                        }
                        else // no sender
                        {
                            this.mapfields.Items = mapArrays.InsertAtEndObject((object[])this.mapfields.Items, _mapObject);
                        }
                    }
                    // Rebuilds and selects the control at newControlIndex, or no control when it
                    // stayed -1.
                    RemoveAllControlsAndReAdd(newControlIndex, this.Width);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
            finally
            {
                mapEditPanel.SuspendLayoutFlag = false;
            }
            mapEditPanel.layout();
        }

        /// <summary>
        /// Handles drops onto the panel itself, and inherited headers and footers refuse any
        /// change. An outline move takes the control out of its old container, appends its object
        /// to mapfields, fills in missing widths and rebuilds. Toolbox items either add a header,
        /// footer or subtitle through an ancestor control or append new fields. The finally block
        /// clears updatingControls and SuspendLayoutFlag even on an early return, but only a path
        /// that reaches the end runs the final layout.
        /// </summary>
        public void mapFields_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                try
                {
                    mapEditPanel.SuspendLayoutFlag = true;
                    // Holds the panel width; it is passed as the width argument of
                    // RemoveAllControlsAndReAdd.
                    int nextControlIndex = this.Width;
                    if ((mapfieldorheader is mapHeader) && ((mapHeader)mapfieldorheader).useparent)
                    {
                        if (isHeaderNotFooter)
                        {
                            MessageBox.Show("Cannot modify a header inherited from a parent screen");
                        }
                        else
                        {
                            MessageBox.Show("Cannot modify a footer inherited from a parent screen");
                        }
                        return;
                    }

                    // Add to fields from menu
                    UltraExplorerBarItem selectedItem = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;

                    // Move existings fields
                    if (selectedItem == null)
                    {
                        OutlineControl.DragDropContainer selectedContainer = e.Data.GetData(typeof(OutlineControl.DragDropContainer)) as OutlineControl.DragDropContainer;
                        if (selectedContainer != null)
                        {
                            MapControl _mapControlToMove = selectedContainer.fc;
                            // A drop of the panel onto itself, and any control of this same panel
                            // type, are refused here, so this path does not nest these panels.
                            if (_mapControlToMove == sender) // stop from drop on self
                            {
                                return;
                            }
                            else if (_mapControlToMove is MapPanelFieldsControl) // field parent
                            {
                                return;
                            }
                            else
                            {
                                List<object> temp = new List<object>();
                                // temp is a copy taken before the source container removes the
                                // control, and the list assigned below is built from this copy.
                                if (mapfields.Items != null)
                                {
                                    temp = new List<object>(mapfields.Items);
                                }
                                // Moves from a MapTabFieldsControl reject grids and separators.
                                // Anything else is removed there with dropfield before it is
                                // appended here.
                                if (_mapControlToMove.Parent is MapTabFieldsControl)
                                {
                                    if (_mapControlToMove is MapGridControl)
                                    {
                                        MessageBox.Show("Cannot drag a grid into Horizantal Panel");
                                        return;
                                    }

                                    if (_mapControlToMove is MapFieldSeparatorControl)
                                    {
                                        MessageBox.Show("Cannot drag a separator into Horizantal Panel");
                                        return;
                                    }

                                    MapTabFieldsControl _parent = (MapTabFieldsControl)_mapControlToMove.Parent;
                                    _parent.dropfield(_mapControlToMove, _mapControlToMove.GetMapObject());
                                }
                                else if (_mapControlToMove.Parent is MapPanelFieldsControl)
                                {
                                    MapPanelFieldsControl __parent = (MapPanelFieldsControl)_mapControlToMove.Parent;

                                    // Within the same panel the object is removed from the copy,
                                    // so appending moves it to the end. dropField also rewrites
                                    // mapfields.Items, but the copy assigned afterwards replaces
                                    // that.
                                    if (__parent == this)
                                    {
                                        temp.Remove(_mapControlToMove.GetMapObject());
                                    }
                                    if (__parent != null)
                                    {
                                        __parent.dropField(_mapControlToMove, _mapControlToMove.GetMapObject());
                                    }
                                }

                                // drop in new location
                                temp.Add(_mapControlToMove.GetMapObject());
                                // The moved object is re-parented to this list before the array is
                                // replaced.
                                _mapControlToMove.GetMapObject().setParentReferences(mapfields);
                                mapfields.Items = temp.ToArray();
                                mapfields.Items = mapfields.Items;

                                // Items with no width or width "0" get one: separators get "50",
                                // others an equal share of 100 divided by the count plus one,
                                // using integer division, so three items give 100 / 4 = "25%".
                                // Items that already have a width keep it.
                                int currLenth = ((object[])mapfields.Items).Length + 1;

                                foreach (mapObject _mapobject in (object[])mapfields.Items)
                                {
                                    if (mapObject.IsEmpty(((mapField)_mapobject).width) || ((mapField)_mapobject).width == "0")
                                    {
                                        if (_mapobject.getField().type == mapFieldType.mapSeparatorField)
                                        {
                                            ((mapField)_mapobject).width = "50";
                                        }
                                        else
                                        {
                                            ((mapField)_mapobject).width = (100 / currLenth).ToString() + "%";
                                        }
                                    }
                                }

                                RemoveAllControlsAndReAdd(-1, nextControlIndex);
                                mapEditPanel.SuspendLayoutFlag = false;
                                mapEditPanel.layout();
                                return;
                            }
                        }
                    }

                    //
                    // DROP FROM LEFT LIST
                    //
                    if (selectedItem.Key == "tab")
                    {
                        // Tabs, separators and horizontal panels from the toolbox are refused with
                        // a message; the toolbox and layout still refresh afterwards.
                        MessageBox.Show("Can not drog a tab into horizontal panel!");
                    }
                    else if (selectedItem.Key == "separator")
                    {
                        MessageBox.Show("Can not drog a separator into horizontal panel!");
                    }
                    else if (selectedItem.Key == "HorizPanel")
                    {
                        MessageBox.Show("Can not drog a horizantal panel into horizontal panel!");
                    }
                    else if (selectedItem.Key == "subtitle")
                    {
                        // Subtitles are accepted only for a grid12 list, and the parent screen or
                        // tab adds the subtitle. On a screen this panel's controls are cleared
                        // first; on a tab the panel is rebuilt and laid out.
                        if (mapfields.layout == mapGridLayout.grid12)
                        {
                            MapControl _parent = (MapControl)Parent;
                            if (_parent is MapScreenControl)
                            {
                                this.Controls.Clear();
                                ((MapScreenControl)_parent).addSubtitle();
                            }
                            else if (_parent is MapTabControl)
                            {
                                ((MapTabControl)_parent).addSubtitle();
                                RemoveAllControlsAndReAdd(-1, nextControlIndex);
                                mapEditPanel.SuspendLayoutFlag = false;
                                mapEditPanel.layout();
                            }
                        }
                        else
                        {
                            MessageBox.Show("Can not drog a subtitle into horizontal panel!");
                        }
                    }
                    else if (selectedItem.Key == "Header")
                    {
                        // Header and Footer items go to the control four parents up. Only a
                        // MapOptionControl there adds and selects the new header or footer;
                        // otherwise nothing happens.
                        Control mapScreenControl = Parent.Parent.Parent.Parent;
                        if (mapScreenControl is MapOptionControl)
                        {
                            MapControl _MapHeaderControl = ((MapOptionControl) mapScreenControl).addHeader();
                            mapEditPanel.Control_Click(_MapHeaderControl, null);
                        }
                    }
                    else if (selectedItem.Key == "Footer")
                    {
                        Control mapScreenControl = Parent.Parent.Parent.Parent;
                        if (mapScreenControl is MapOptionControl)
                        {
                            MapControl _MapFooterControl = ((MapOptionControl) mapScreenControl).addFooter();
                            mapEditPanel.Control_Click(_MapFooterControl, null);
                        }
                    }
                    else
                    {
                        // Any other item creates new objects, which are appended one at a time.
                        mapObject[] mapFieldsNewFields = MapTabFieldsControl.getNewDragDropMapField(mapEditPanel, selectedItem, this.mapfields, true);
                        if (mapFieldsNewFields == null)
                        {
                            return;
                        }
                        foreach (mapObject _mapObject in mapFieldsNewFields)
                        {
                            mapfields.Items = mapArrays.InsertAtEndObject((object[])mapfields.Items, _mapObject);
                            // When the list reaches exactly two items and the first has no width,
                            // both get "50%". A third or later item gets no width here.
                            if (((object[])mapfields.Items).Length == 2)
                            {
                                if (mapObject.IsEmpty(((mapField)((object[])mapfields.Items)[0]).width) || ((mapField)((object[])mapfields.Items)[0]).width == "0")
                                {
                                    ((mapField)((object[])mapfields.Items)[0]).width = "50%";
                                    ((mapField)((object[])mapfields.Items)[1]).width = "50%";
                                }
                            }
                        }
                        // The last item is the newest, so the rebuild selects it.
                        int newControlIndex = ((object[])mapfields.Items).Length - 1;

                        RemoveAllControlsAndReAdd(newControlIndex, nextControlIndex);
                    }
                    mapEditPanel.updateToolbox();
                }
                finally
                {
                    mapEditPanel.updatingControls = false;
                    mapEditPanel.SuspendLayoutFlag = false;
                }
                mapEditPanel.layout();
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Appends a field the way a toolbox drop does: the 50% split applies when the list reaches
        /// two items, then a rebuild selects the new last control.
        /// </summary>
        public override void addNewField(mapField newMapField)
        {
            mapfields.Items = mapArrays.InsertAtEndObject((object[])mapfields.Items, newMapField);
            if (((object[])mapfields.Items).Length == 2)
            {
                if (mapObject.IsEmpty(((mapField)((object[])mapfields.Items)[0]).width) || ((mapField)((object[])mapfields.Items)[0]).width == "0")
                {
                    ((mapField)((object[])mapfields.Items)[0]).width = "50%";
                    ((mapField)((object[])mapfields.Items)[1]).width = "50%";
                }
            }
            int newControlIndex = ((object[])mapfields.Items).Length - 1;
            RemoveAllControlsAndReAdd(newControlIndex, this.Width);
        }

        /// <summary>
        /// Rebuilds each child from mapfields.Items in order. Grids get a MapGridControl, anything
        /// else goes through MapFieldControlFactory at the panel width, and each item's mapControl
        /// points at its new control. The control at newControlIndex (-1 for none) is focused and
        /// passed to the edit panel's mouse-down handler. The edit panel's layout runs even when
        /// Items is null, which leaves the existing children in place.
        /// </summary>
        private void RemoveAllControlsAndReAdd(int newControlIndex, int width)
        {
            if (mapfields.Items != null)
            {
                Controls.Clear();
                UserControl[] _uArray = new UserControl[((object[])mapfields.Items).Length];
                MapControl _mapControl = null;
                for (int i = 0; i < ((object[])mapfields.Items).Length; i++)
                {
                    MapControl _fieldControl;
                    if (((object[])mapfields.Items)[i] is mapGrid)
                    {
                        _fieldControl = new MapGridControl((mapGrid)(((object[])mapfields.Items)[i]), mapEditPanel);
                        ((mapGrid)(((object[])mapfields.Items)[i])).mapControl = _fieldControl;
                    }
                    else
                    {
                        _fieldControl = MapFieldControlFactory.CreateFieldControl((mapField)(((object[])mapfields.Items)[i]), mapEditPanel, this.Width);
                        ((mapField)(((object[])mapfields.Items)[i])).mapControl = _fieldControl;
                    }
                    if (i == newControlIndex)
                    {
                        _mapControl = _fieldControl;
                    }
                    // addControl wires the events and returns the control so the loop below can
                    // add it.
                    _uArray[i] = addControl(_fieldControl, i);
                }
                // All children are created first and then added. addingControls is true only
                // during this loop, and each child's Init runs once it is in Controls.
                addingControls = true;
                for (int i = 0; i < _uArray.Length; i++)
                {
                    Controls.Add(_uArray[i]);
                    ((MapControl)_uArray[i]).Init();
                }
                addingControls = false;

                if (_mapControl != null)
                {
                    _mapControl.Focus();
                    EventArgs _eventArgs = new EventArgs();
                    mapEditPanel._UserControl_MouseDown(_mapControl, _eventArgs);
                }
            }

            mapEditPanel.layout();
        }

        /// <summary>
        /// Wires the drag and mouse handlers of a new child and links the item at index i to it.
        /// </summary>
        private UserControl addControl(MapControl _mapControl, int i)
        {
            // A drop on a child runs mapField_DragDrop with the child as sender, while drops
            // elsewhere on the panel run mapFields_DragDrop.
            _mapControl.MouseDown += new System.Windows.Forms.MouseEventHandler(mapEditPanel._UserControl_MouseDown);
            _mapControl.DragDrop += new DragEventHandler(mapField_DragDrop);
            _mapControl.DragOver += new System.Windows.Forms.DragEventHandler(mapFields_DragOver);
            _mapControl.DragEnter += new System.Windows.Forms.DragEventHandler(_mapField_DragEnter);

            ((mapObject)(((object[])mapfields.Items)[i])).mapControl = _mapControl;
            return _mapControl;
        }

        /// <summary>
        /// Confirms, then deletes this panel's own object according to the type of its mParent.
        /// Under mapTabs or mapOption the enclosing option or tabs control deletes the header or
        /// footer chosen by isHeaderNotFooter. Under mapFields the work goes to the object's
        /// mapControl as a MapFieldPanelControl, and any other parent type does nothing.
        /// </summary>
        private void DeleteField_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult deleteField = MessageBox.Show("Are you sure you want to delete this field?", "Delete Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (deleteField == DialogResult.Yes)
                {
                    mapObject mParent = mapfieldorheader.mParent;
                    if (mParent is mapTabs)
                    {
                        if (Parent is MapOptionControl)
                        {
                            if (isHeaderNotFooter)
                            {
                                ((MapOptionControl)Parent).DeleteHeader();
                            }
                            else
                            {
                                ((MapOptionControl)Parent).DeleteFooter();
                            }
                            mapEditPanel.layout();
                            mapEditPanel.updateToolbox();
                        }
                        else if (Parent is MapTabsControl)
                        {

                            if (isHeaderNotFooter)
                            {
                                ((MapTabsControl)Parent).DeleteHeader();
                            }
                            else
                            {
                                ((MapTabsControl)Parent).DeleteFooter();
                            }
                            mapEditPanel.layout();
                            mapEditPanel.updateToolbox();
                        }
                    }
                    else if (mParent is mapOption)
                    {
                        // Under mapOption the parent is cast to MapOptionControl whenever it is
                        // not null.
                        if (Parent != null)
                        {
                            if (isHeaderNotFooter)
                            {
                                ((MapOptionControl)Parent).DeleteHeader();
                            }
                            else
                            {
                                ((MapOptionControl)Parent).DeleteFooter();
                            }
                        }
                        mapEditPanel.layout();
                        mapEditPanel.updateToolbox();
                    }
                    else if (mParent is mapFields)
                    {
                        ((MapFieldPanelControl)(mapfieldorheader.mapControl)).DeleteField_Click(mapfieldorheader.mapControl, e);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Deletes a given child. A field outside a header is first checked against the constraints
        /// of its tabs, and any constraint that uses its id blocks the delete; two such constraints
        /// give a message listing both names on separate lines. After a Yes, dropField removes the
        /// child.
        /// </summary>
        public void DeleteField_Click(MapControl fieldControl, mapObject mapObject)
        {
            try
            {
                if (mapObject is mapField)
                {
                    mapField _mapfield = (mapField)mapObject;
                    // Fields of a header skip the constraint check.
                    if (_mapfield.mParent.mParent is mapHeader)
                    {
                        mapHeader _mapHeader = (mapHeader)_mapfield.mParent.mParent;
                    }
                    else
                    {
                        mapTabs _tabs = _mapfield.getTabs();
                        List<string> constraintNames = new List<string>();
                        string s = "";
                        _tabs.findFieldIdInUse(_mapfield.getId(), constraintNames);
                        if (constraintNames.Count != 0)
                        {
                            s = "This field is used in the following constraints:\n";
                            foreach (string name in constraintNames)
                            {
                                s += name + "\n";
                            }
                            s += "\nPlease remove the constraints first.";
                            MessageBox.Show(s);
                            return;
                        }
                    }
                }
                DialogResult deleteField = MessageBox.Show("Are you sure you want to delete this field?", "Delete Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (deleteField == DialogResult.Yes)
                {
                    dropField(fieldControl, mapObject);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        private void MapFields_Click(object sender, EventArgs e)
        {
            mapEditPanel._UserControl_Click(this, e);
        }

        /// <summary>
        /// Forwards with this panel as sender, so a mouse down on the panel itself selects the
        /// panel rather than a child.
        /// </summary>
        private void MapFields_MouseDown(object sender, MouseEventArgs e)
        {
            mapEditPanel._UserControl_MouseDown(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        /// <summary>
        /// Removes the control, then removes the object from mapfields.Items. When the array holds
        /// one item, Items becomes null instead: [A, B] minus A gives [B], while [A] gives null.
        /// The panel then becomes the focused control and the property grid shows this panel's own
        /// object, before the edit panel is told of the deletion and lays out again.
        /// </summary>
        public void dropField(MapControl fieldControl, mapObject mapobj)
        {
            Controls.Remove(fieldControl);

            object[] temp = mapfields.Items;
            object[] newtemp = temp;
            object[] newtemp2 = null;

            if (temp != null)
            {
                if (temp.Length > 1) // on delete if/when the last field
                {
                    newtemp = temp;
                    newtemp2 = mapArrays.RemoveItemObject(newtemp, mapobj);
                }
                temp = newtemp2;
                mapfields.Items = temp;
            }

            mapEditPanel.mapControlFocus = this;
            mapEditPanel.setPropertyObject(MapPropertyFactory.CreateProperty(GetMapObject()), null);
            mapEditPanel.fieldDeleted(mapobj);
            mapEditPanel.layout();
        }

        /// <summary>
        /// Because sender is typed object, this calls the (object, EventArgs) overload, so the key
        /// asks for confirmation just as the menu item does.
        /// </summary>
        public void FieldControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    DeleteField_Click(sender, null);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.handleError(ex);
            }
        }

        public MapEditPanel getMapEditPanel()
        {
            return mapEditPanel;
        }

        #region Component Designer generated methods

        /// <summary>
        /// This method is required to support the Forms Designer.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // MapFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "MapFieldsControl";
            this.Size = new System.Drawing.Size(303, 175);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapFields_MouseDown);
            this.ResumeLayout(false);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.mapFields_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.mapFields_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.mapFields_DragEnter);
            this.AllowDrop = true;
        }
        #endregion

        /// <summary>
        /// Disposing the components container also disposes the context menu created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shared by every instance and filled once by mapFields_DragOver.
        /// </summary>
        static Cursor dropLeftCursor;
        /// <summary>
        /// True only while RemoveAllControlsAndReAdd adds the rebuilt children.
        /// </summary>
        bool addingControls;
    }
}
