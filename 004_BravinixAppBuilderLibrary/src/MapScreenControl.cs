/*
 * Shows a map tab object as a control that stacks an optional subtitle control above a fields
 * control. The constructor gives the tab a reference to this control, applies its back color and
 * builds the child controls through loadSubTitle. addSubtitle and DeleteSubtitle change the tab's
 * title and the child controls together. Color changes, whether they come from the parent or from
 * editing a Color-typed property, are passed down to both child controls. layout keeps the fields
 * control directly beneath the subtitle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapScreenControl : MapControl
    {
        /// <summary>
        /// Many members use this without a null check, so they assume it has been set.
        /// </summary>
        private mapTab _mapScreen;
        MapSubTitleControl _mapSubTitleControl;
        MapEditPanel _mapEditPanel;
        /// <summary>
        /// Null when the tab has no fields; each use below checks it first, and FieldsControl may
        /// return null.
        /// </summary>
        MapTabFieldsControl mapTabFieldsCtl;

        public MapScreenControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of steps matters: the edit panel and the size are set before loadSubTitle.
        /// loadSubTitle wires the subtitle's Click to that panel and sizes the fields control from
        /// Width and Height. With a null tab the control stays empty.
        /// </summary>
        public MapScreenControl(mapTab mapScreen, MapEditPanel mapEditPanel, int width, int height)
            : this()
        {
            this._mapEditPanel = mapEditPanel;
            this.Width = width;
            this.Height = height;
            if (mapScreen != null)
            {
                this.SuspendLayout();

                this._mapScreen = mapScreen;
                _mapScreen.mapControl = this;
                this.BackColor = mapColorConvert.mapColorToColor(_mapScreen.BackColor);
                this.loadSubTitle();

                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Setting this only swaps the reference; it does not rebuild the child controls or reapply
        /// colors.
        /// </summary>
        public mapTab mapScreenObject
        {
            get
            {
                return this._mapScreen;
            }
            set
            {
                this._mapScreen = value;
            }
        }

        /// <summary>
        /// This control's own colors come from the object passed in, but the child controls are
        /// refreshed from this control's tab.
        /// </summary>
        public override void ParentColorsChanged(mapGuiObject guiMapObject)
        {
            this.BackColor = mapColorConvert.mapColorToColor(guiMapObject.BackColor);
            this.ForeColor = mapColorConvert.mapColorToColor(guiMapObject.ForeColor);

            if (_mapSubTitleControl != null)
                this._mapSubTitleControl.ParentColorsChanged(_mapScreen);
            if (mapTabFieldsCtl != null)
                mapTabFieldsCtl.ParentColorsChanged(_mapScreen);
        }

        public override void Init()
        {
        }

        /// <summary>
        /// Example: with a 30-pixel subtitle and a height of 214, the fields control gets Top 30
        /// and Height 184 and is then laid out at that height. Without a subtitle it fills the
        /// whole height.
        /// </summary>
        public override void layout(int width, int height)
        {
            if (mapTabFieldsCtl != null)
            {
                if (_mapSubTitleControl != null)
                {
                    this.mapTabFieldsCtl.Top = this._mapSubTitleControl.Height;
                    this.mapTabFieldsCtl.Height = height - this._mapSubTitleControl.Height;
                    this.mapTabFieldsCtl.Width = width;
                    this._mapSubTitleControl.layout(width, height);
                }
                else
                {
                    this.mapTabFieldsCtl.Top = 0;
                    this.mapTabFieldsCtl.Height = height;
                    this.mapTabFieldsCtl.Width = width;
                }
                mapTabFieldsCtl.layout(width, mapTabFieldsCtl.Height);
            }
        }

        /// <summary>
        /// Only a change to a Color-typed property causes a refresh, which rereads both colors from
        /// the tab.
        /// </summary>
        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            if (e.ChangedItem.PropertyDescriptor.PropertyType == typeof(Color))
            {
                this.BackColor = mapColorConvert.mapColorToColor(_mapScreen.BackColor);
                this.ForeColor = mapColorConvert.mapColorToColor(_mapScreen.ForeColor);
                if (_mapSubTitleControl != null)
                    this._mapSubTitleControl.ParentColorsChanged(_mapScreen);
                if (mapTabFieldsCtl != null)
                    this.mapTabFieldsCtl.ParentColorsChanged(_mapScreen);
            }
        }

        public override void setSelected(bool sel)
        {
        }

        public MapTabFieldsControl FieldsControl
        {
            get { return mapTabFieldsCtl; }
        }

        public void addSubtitle()
        {
            this._mapScreen.tabtitle = mapField.createDefaultTitle(this._mapScreen);
            loadSubTitle();
        }

        private void loadSubTitle()
        {
            // Clearing first stops a rebuild from stacking duplicate child controls; the fields
            // control is recreated each time.
            Controls.Clear();

            if (_mapScreen.tabtitle != null)
            {
                this._mapSubTitleControl = new MapSubTitleControl(_mapScreen.tabtitle);
                _mapScreen.tabtitle.mapControl = _mapSubTitleControl;
                Controls.Add(this._mapSubTitleControl);
                _mapSubTitleControl.Init();
                _mapSubTitleControl.Top = 0;
                // Clicks on the subtitle go to the edit panel, which must be non-null here.
                _mapSubTitleControl.Click += new EventHandler(_mapEditPanel._UserControl_Click);
                if (_mapScreen.fields != null)
                {
                    mapTabFieldsCtl = new MapTabFieldsControl(_mapScreen.fields, _mapEditPanel, Width,
                                                              Height - _mapSubTitleControl.Height);
                    mapTabFieldsCtl.Top = _mapSubTitleControl.Height;
                    Controls.Add(mapTabFieldsCtl);
                }
            }
            else
                if (_mapScreen.fields != null)
                {
                    mapTabFieldsCtl = new MapTabFieldsControl(_mapScreen.fields, _mapEditPanel, Width, Height);
                    mapTabFieldsCtl.Top = 0;
                    Controls.Add(mapTabFieldsCtl);
                }
        }

        public void DeleteSubtitle()
        {
            DialogResult res = MessageBox.Show("Are you sure you want to delete the subtitle?", "Delete Confirmation",
                                               MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.Yes)
            {
                if (_mapSubTitleControl != null)
                    Controls.Remove(_mapSubTitleControl);
                _mapScreen.tabtitle = null;
                if (mapTabFieldsCtl != null)
                {
                    mapTabFieldsCtl.Top = 0;
                    if (_mapSubTitleControl != null)
                        mapTabFieldsCtl.Height += _mapSubTitleControl.Height;
                }
                _mapSubTitleControl = null;
            }
        }

        public override mapObject GetMapObject()
        {
            return _mapScreen;
        }

        public override mapObject GetMapObjectParent()
        {
            return _mapScreen.parent;
        }
    }
}
