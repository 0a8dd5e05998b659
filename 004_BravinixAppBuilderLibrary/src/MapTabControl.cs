/*
 * A WinForms editing surface for one mapTab from the project object model, hosted in a
 * MapEditPanel, that stacks an optional subtitle control above a MapTabFieldsControl. The
 * four-argument constructor binds the tab, takes its back color from the parent, registers itself
 * as the tab's mapControl, subscribes to its propertyChanged event and builds the children through
 * loadSubTitle. Init and the ultraTab setter copy the tab's text, colors, width, bold and enabled
 * settings onto an Infragistics tab, so ultraTab must be assigned before Init runs. Model changes,
 * explorer-bar drops and layout requests are passed on to the child controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinExplorerBar;

namespace Bravinix.AppBuilder.Library
{
	public class MapTabControl : MapControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The model this control edits; only the four-argument constructor sets it, and nearly
		/// every member reads it.
		/// </summary>
		Bravinix.ProjectObjectModel.mapTab _mapTab;
		Infragistics.Win.UltraWinTabControl.UltraTab m_ultraTab;
        MapEditPanel _mapEditPanel;
        /// <summary>
        /// Non-null only while a subtitle control is shown; loadSubTitle sets it and DeleteSubtitle
        /// clears it.
        /// </summary>
        private MapSubTitleControl _mapSubTitleControl;
        /// <summary>
        /// The fields editor under the subtitle, or at the top when there is none; it is replaced
        /// whenever the tab's fields collection is rebuilt.
        /// </summary>
        private MapTabFieldsControl mapTabFieldsCtl;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // MapTabControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Name = "MapTabControl";
            this.Size = new System.Drawing.Size(299, 191);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.MapTabControl_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MapTabControl_DragDrop);
            this.Resize += new System.EventHandler(this.MapTabControl_Resize);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MapTabControl_DragEnter);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// The setter reads _mapTab, so it needs the four-argument constructor to have run; it
        /// applies the back color to the normal appearance, the focus color to the active
        /// appearance, and the tab's active flag to Enabled.
        /// </summary>
        public UltraTab ultraTab
        {
            get
            {
                return m_ultraTab;
            }
            set
            {
                m_ultraTab = value;

                m_ultraTab.Appearance.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.BackColor);
                m_ultraTab.ActiveAppearance.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.FocusColor);
                ultraTab.Enabled = _mapTab.active;
            }
        }


		public MapTabControl()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Size is set before loadSubTitle because the child controls are sized from this control's
		/// Width and Height.
		/// </summary>
		public MapTabControl(Bravinix.ProjectObjectModel.mapTab mapTab, MapEditPanel mapEditPanel, int width, int height)
			: this()
		{
            _mapEditPanel = mapEditPanel;
            this.SuspendLayout();
            this.Size = new Size(width, height);
            _mapTab = mapTab;
             // A missing colors object is created so its BackColor can be assigned on the next
             // lines.
             if (_mapTab.colors == null)
            {
                _mapTab.colors = new Bravinix.ProjectObjectModel.mapColorsCType();
            }
            _mapTab.colors.setParentReferences(mapTab);
            // The tab's stored back color is replaced by the parent's each time the control is
            // built.
            _mapTab.colors.BackColor = _mapTab.parent.BackColor;
            this.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.colors.BackColor);

            // Lets the model reach its editor, the same way loadSubTitle links the subtitle to its
            // control.
            _mapTab.mapControl = this;
            _mapTab.propertyChanged += new Bravinix.ProjectObjectModel.mapObject.PropertyChangedHandler(_mapTab_propertyChanged);
            loadSubTitle();

            this.ResumeLayout();
		}

        /// <summary>
        /// Refreshes the Infragistics tab from the model, then lets each child refresh itself;
        /// ultraTab.Text is set before the null check, so ultraTab must already be assigned.
        /// </summary>
        public override void Init()
        {
            ultraTab.Text = _mapTab.getResourceString(_mapTab.name);
            this.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.BackColor);

            if (ultraTab != null)
            {
                ultraTab.Appearance.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.BackColor);
                ultraTab.ActiveAppearance.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.FocusColor);

                ultraTab.Text = _mapTab.getResourceString(_mapTab.name);
                ultraTab.FixedWidth = _mapTab.size;

                // Bold applies only to the active appearance, so only the selected tab header
                // shows it.
                if (_mapTab.bold)
                    ultraTab.ActiveAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                else
                    ultraTab.ActiveAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
            }
            
            // The loop casts every child to MapControl, so only MapControl children can be added
            // without an InvalidCastException here.
            foreach (MapControl mapControl in Controls)
            {
                mapControl.Init();
            }
        }

		public override void setSelected(bool sel)
		{
		}

        /// <summary>
        /// Any edit in the property grid reapplies the full Init rather than the single changed
        /// value.
        /// </summary>
        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            Init();
        }

        /// <summary>
        /// Only changes to this tab are handled, keyed by the model's field names; any other
        /// property name is ignored.
        /// </summary>
        void _mapTab_propertyChanged(Bravinix.ProjectObjectModel.mapObject owner, string propertyName)
        {
            if (owner == _mapTab)
            {
                if (propertyName == "nameField")
                {
                    ultraTab.Text = ((Bravinix.ProjectObjectModel.mapTab)owner).getResourceString(((Bravinix.ProjectObjectModel.mapTab)owner).name);
                }
                else if (propertyName == "colorsField")
                {
                    this.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.colors.BackColor);
                    if (ultraTab != null)
                    {

                        ultraTab.Appearance.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.colors.BackColor);
                        ultraTab.ActiveAppearance.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.colors.FocusColor);
                    }

                    // Children get the tab so they can recolor themselves to match the new colors.
                    foreach (MapControl mapControl in Controls)
                    {
                        mapControl.ParentColorsChanged(_mapTab);
                    }
                
                }
                else if (propertyName == "activeField")
                {
                    ultraTab.Enabled = _mapTab.active;
                }
            }
        }

        /// <summary>
        /// Recolors this control and the whole tab strip from the tab's back color, then passes the
        /// change down to the children.
        /// </summary>
        public override void ParentColorsChanged(Bravinix.ProjectObjectModel.mapGuiObject guiMapObject)
        {
            this.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.BackColor);
            ultraTab.TabControl.Appearance.BackColor = Bravinix.ProjectObjectModel.mapColorConvert.mapColorToColor(_mapTab.BackColor);

            foreach (MapControl mapControl in Controls)
            {
                mapControl.ParentColorsChanged(_mapTab);
            }
        }

        /// <summary>
        /// Gives the tab a default title, then rebuilds every child so the new subtitle sits above
        /// the fields.
        /// </summary>
        public void addSubtitle()
        {
            _mapTab.tabtitle = Bravinix.ProjectObjectModel.mapField.createDefaultTitle(_mapTab);
            loadSubTitle();
        }

        /// <summary>
        /// Clears all children and rebuilds them. With a title, the subtitle sits at Top 0 and, if
        /// fields exist, the fields editor fills the rest: height 191 with a 20-pixel subtitle
        /// gives the fields Top 20 and Height 171. Without a title, a fields collection is created
        /// if missing and fills the whole control.
        /// </summary>
        private void loadSubTitle()
        {
            Controls.Clear();
            if (_mapTab.tabtitle != null)
            {
                _mapSubTitleControl = new MapSubTitleControl(_mapTab.tabtitle);
                _mapTab.tabtitle.mapControl = _mapSubTitleControl;
                Controls.Add(_mapSubTitleControl);
                // Init runs before the subtitle's Height is read for placing the fields editor
                // below it.
                _mapSubTitleControl.Init();
                _mapSubTitleControl.Top = 0;
                // Clicks on the subtitle are routed to the edit panel's shared click handler.
                _mapSubTitleControl.Click += new EventHandler(_mapEditPanel._UserControl_Click);
            

                if (_mapTab.fields != null)
                {

                    mapTabFieldsCtl = new MapTabFieldsControl(_mapTab.fields, _mapEditPanel, this.Width, this.Height - _mapSubTitleControl.Height);
                    mapTabFieldsCtl.Top = _mapSubTitleControl.Height;

                    Controls.Add(mapTabFieldsCtl);

                }

            }
            else
            {
                if (_mapTab.fields == null)
                {
                    _mapTab.fields = new Bravinix.ProjectObjectModel.mapFields();
                    _mapTab.fields.setParentReferences(_mapTab);
                }
                mapTabFieldsCtl = new MapTabFieldsControl(_mapTab.fields, _mapEditPanel, this.Width, this.Height);
                mapTabFieldsCtl.Top = 0;

                Controls.Add(mapTabFieldsCtl);

            }
        }

        /// <summary>
        /// After a Yes answer, removes the subtitle from both view and model and moves the fields
        /// editor up to fill its space.
        /// </summary>
        public void DeleteSubtitle()
        {
			DialogResult result = MessageBox.Show("Are you sure you want to delete the subtitle?","Delete Confirmation",MessageBoxButtons.YesNo, MessageBoxIcon.Question);

			if (result == DialogResult.Yes)
			{ 
                if (_mapSubTitleControl != null)
                    Controls.Remove(_mapSubTitleControl);

                _mapTab.tabtitle = null;
                // mapTabFieldsCtl exists here only when a subtitle was absent or the tab had
                // fields.
                if (mapTabFieldsCtl != null)
                    mapTabFieldsCtl.Top = 0;
                // The fields editor grows by the subtitle's height, e.g. 171 + 20 = 191, which
                // must be read before _mapSubTitleControl is cleared below.
                if (_mapSubTitleControl != null && mapTabFieldsCtl != null)
                    mapTabFieldsCtl.Height = mapTabFieldsCtl.Height + _mapSubTitleControl.Height;
                _mapSubTitleControl = null;
            }

        }

        public override Bravinix.ProjectObjectModel.mapObject GetMapObject()
        {
            return _mapTab;
        }

        public override Bravinix.ProjectObjectModel.mapObject GetMapObjectParent()
        {
            return _mapTab.parent;
        }

        /// <summary>
        /// An empty tab takes an explorer-bar item and builds its first field; otherwise the drop
        /// is forwarded to the fields editor. Any exception goes to the shared error handler
        /// instead of escaping the drag event.
        /// </summary>
        private void MapTabControl_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (_mapTab.fields == null ||
                    _mapTab.fields.Items == null ||
                    _mapTab.fields.Items.Length == 0)
                {
                    UltraExplorerBarItem barItem = e.Data.GetData(typeof(UltraExplorerBarItem)) as UltraExplorerBarItem;
                    if (barItem != null)
                        AddControlNode(barItem);
                }
                else
                {
                    foreach (Control ctrl in Controls)
                    {
                        if (ctrl is MapTabFieldsControl)
                        {
                            ((MapTabFieldsControl)ctrl).mapFields_DragDrop(sender, e);
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                Bravinix.Utils.ErrorHandler.handleError(ex);
            }
        }

        /// <summary>
        /// Replaces the tab's fields with a new collection holding the first object built from the
        /// dragged item; if nothing is built, the method returns and the tab keeps the new empty
        /// collection.
        /// </summary>
        public void AddControlNode(UltraExplorerBarItem barItem)
        {
            _mapTab.fields = new Bravinix.ProjectObjectModel.mapFields();
            _mapTab.fields.setParentReferences(_mapTab);
            
            Bravinix.ProjectObjectModel.mapObject[] newObjs = MapTabFieldsControl.getNewDragDropMapField(_mapEditPanel, barItem, _mapTab.fields, false);
            if (newObjs == null)
                return;
            else
            {
                // Only the first returned object is stored.
                Bravinix.ProjectObjectModel.mapObject newMapObject = newObjs[0];
                _mapTab.fields.Items = new object[] { newMapObject };

                // The new fields control replaces the earlier one and sits under any subtitle.
                if (mapTabFieldsCtl != null)
                    Controls.Remove(mapTabFieldsCtl);
                mapTabFieldsCtl = new MapTabFieldsControl(_mapTab.fields, _mapEditPanel, this.Width, this.Height);
                if (_mapSubTitleControl != null)
                    mapTabFieldsCtl.Top = _mapSubTitleControl.Height;
                Controls.Add(mapTabFieldsCtl);
            }
        } 

        /// <summary>
        /// Any existing fields are discarded; the tab ends up holding only newItem, shown in a new
        /// fields editor under any subtitle.
        /// </summary>
        public override void addNewField(Bravinix.ProjectObjectModel.mapField newItem)
        {
            _mapTab.fields = new Bravinix.ProjectObjectModel.mapFields();
            _mapTab.fields.setParentReferences(_mapTab);

            _mapTab.fields.Items = new object[] { newItem };

            if (mapTabFieldsCtl != null)
                Controls.Remove(mapTabFieldsCtl);
            mapTabFieldsCtl = new MapTabFieldsControl(_mapTab.fields, _mapEditPanel, this.Width, this.Height);
            if (_mapSubTitleControl != null)
                mapTabFieldsCtl.Top = _mapSubTitleControl.Height;
            Controls.Add(mapTabFieldsCtl);
        }

        /// <summary>
        /// Accepting every effect on enter and over is what lets DragDrop fire for any dragged
        /// data.
        /// </summary>
        private void MapTabControl_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        private void MapTabControl_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Resizes this control and stacks the children: layout(300, 200) with a 20-pixel subtitle
        /// gives the fields Top 20 and Height 180, while the subtitle is laid out with the full
        /// size. When there is no fields editor, only this control's size changes.
        /// </summary>
        public override void layout(int width, int height)
        {
            this.Height = height;
            this.Width = width;
            if (mapTabFieldsCtl != null)
            {
                if ((_mapSubTitleControl != null))
                {
                    mapTabFieldsCtl.Top = _mapSubTitleControl.Height;
                    mapTabFieldsCtl.Height = height - _mapSubTitleControl.Height;
                    mapTabFieldsCtl.Width = width;
                    _mapSubTitleControl.layout(width, height);
                }
                else
                {
                    mapTabFieldsCtl.Top = 0;
                    mapTabFieldsCtl.Height = height;
                    mapTabFieldsCtl.Width = width;
                }
                mapTabFieldsCtl.layout(width, mapTabFieldsCtl.Height);
            }

        }

        /// <summary>
        /// Read-only access to the edited tab, the same object GetMapObject returns.
        /// </summary>
        public Bravinix.ProjectObjectModel.mapTab mapTabObject
        {
            get
            {
                return _mapTab;
            }
        }

        private void MapTabControl_Resize(object sender, EventArgs e)
        {
            
        }
	}
}
