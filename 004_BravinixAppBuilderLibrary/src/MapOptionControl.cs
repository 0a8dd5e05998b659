/*
 * Editor view of a mapOption, stacking an optional header panel, a central screen-or-tabs control
 * and an optional footer panel from top to bottom. The constructor builds the header and footer
 * from the model's tabs and creates the central control through createControl. Only after that
 * does it add the header and footer, so the central control is the first child. Header and footer
 * can be added or deleted later, which updates both the model and the child controls. Color
 * changes flow from the model through Init and ParentColorsChanged down to the children. Every
 * child's Click is routed to the owning MapEditPanel.
 */
using System;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;


namespace Bravinix.AppBuilder.Library
{
    public partial class MapOptionControl : MapControl
    {
        private mapOption _mapOption;
        private MapEditPanel mapEditPanel;
        /// <summary>
        /// Set only at the end of the full constructor; until then layout does nothing, so layout
        /// requests made while children are being built are ignored.
        /// </summary>
        private Boolean loaded = false;
        private MapPanelFieldsControl _mapHeaderControl;
        private MapPanelFieldsControl _mapFooterControl;
        private MapControl _mapScreenOrTabsControl;
        /// <summary>
        /// Re-entry guard that is true while layout is sizing the children, so a nested layout call
        /// on this control returns at once.
        /// </summary>
        private Boolean inlayout = false;
        private System.Drawing.Point lastMouseDownPoint = System.Drawing.Point.Empty;
        private System.Drawing.Color actualColor = System.Drawing.Color.LightGray;
        /// <summary>
        /// Public switch that turns layout into a no-op while it is true; nothing in this class
        /// sets it.
        /// </summary>
        public Boolean updatingControls = false;

        public MapOptionControl()
        {
            this.InitializeComponent();
        }

        public MapOptionControl(mapObject mapObj, MapEditPanel mainAppControl, int width, int height)
            : this()
        {
            this.SuspendLayout();

            // The cast throws if the object is not a mapOption.
            _mapOption = (mapOption)mapObj;
            mapEditPanel = mainAppControl;
           
            this.BackColor = mapColorConvert.mapColorToColor(_mapOption.BackColor);
            
            if (_mapOption.tabs != null && _mapOption.tabs.header != null && _mapOption.tabs.header.fields != null)
            {
               this._mapHeaderControl = new MapPanelFieldsControl(_mapOption.tabs.header, _mapOption.tabs.header.fields, mainAppControl, width, true);
               this._mapHeaderControl.Click += new EventHandler(mainAppControl._UserControl_Click);
            }
            if (_mapOption.tabs != null && _mapOption.tabs.footer != null && _mapOption.tabs.footer.fields != null)
            {
                this._mapFooterControl = new MapPanelFieldsControl(_mapOption.tabs.footer, _mapOption.tabs.footer.fields, mainAppControl, width, false);
                this._mapFooterControl.Click += new EventHandler(mainAppControl._UserControl_Click);
            }


            // Back-reference from the model to this view, set before the child controls are
            // created.
            _mapOption.mapControl = this;

            createControl(mainAppControl, width, height);

            // Header and footer are added after createControl has added the central control.
            if (this._mapHeaderControl != null) this.Controls.Add(this._mapHeaderControl);
            if (this._mapFooterControl != null) this.Controls.Add(this._mapFooterControl);

            this.ResumeLayout();


            loaded = true;
        }

        /// <summary>
        /// Replaces the model's header with an empty one-column header and links it to the option
        /// and its project. It then adds a header panel 50 pixels high and as wide as the central
        /// control, and returns that panel. It relies on tabs being non-null, which createControl
        /// ensures.
        /// </summary>
        public MapControl addHeader()
        {
            this.SuspendLayout();

            this._mapOption.tabs.header = new mapHeader();

            this._mapOption.tabs.header.fields = new mapFields();
            this._mapOption.tabs.header.fields.layout = mapGridLayout.GRID_1_COL;
            this._mapOption.tabs.header.setParentReferences(this._mapOption, this._mapOption.project);

            this._mapHeaderControl = new MapPanelFieldsControl(_mapOption.tabs.header, _mapOption.tabs.header.fields, mapEditPanel, _mapScreenOrTabsControl.Width, true);
            this._mapHeaderControl.Click +=new EventHandler(mapEditPanel._UserControl_Click);
            this._mapHeaderControl.Height = 50;
            this.Controls.Add(this._mapHeaderControl);
            this.ResumeLayout();
            return this._mapHeaderControl;
            
        }

        /// <summary>
        /// Same steps as addHeader, applied to the footer; the footer model also uses the mapHeader
        /// type.
        /// </summary>
        public MapControl addFooter()
        {

            this.SuspendLayout();

            this._mapOption.tabs.footer = new mapHeader();

            this._mapOption.tabs.footer.fields = new mapFields();
            this._mapOption.tabs.footer.fields.layout = mapGridLayout.GRID_1_COL;
            this._mapOption.tabs.footer.setParentReferences(this._mapOption, this._mapOption.project);

            this._mapFooterControl = new MapPanelFieldsControl(_mapOption.tabs.footer, _mapOption.tabs.footer.fields, mapEditPanel, _mapScreenOrTabsControl.Width, false);
            this._mapFooterControl.Click += new EventHandler(mapEditPanel._UserControl_Click);
            this._mapFooterControl.Height = 50;
            this.Controls.Add(this._mapFooterControl);
            this.ResumeLayout();
                
            return this._mapFooterControl;
        }
        public override void ParentColorsChanged(mapGuiObject parent)
        {
            this.BackColor = mapColorConvert.mapColorToColor(_mapOption.BackColor); 
        }
        /// <summary>
        /// Header and footer are laid out with height 0, and the Height each one ends up with is
        /// used. Example: with h = 400, a 50-pixel header and a 30-pixel footer, the header sits at
        /// top 0 and the footer at top 370. The central control is laid out for 320 pixels and
        /// placed at top 50 with height 400 - 50 - 30 = 320 and width w.
        /// </summary>
        public override void layout(int w, int h)
        {
            if (loaded && !updatingControls && !inlayout)
            {
                inlayout = true;

                int headerHeight = 0;
                int footerHeight = 0;
                if (this._mapHeaderControl != null)
                { 
                    _mapHeaderControl.layout(w, 0);
                    headerHeight = _mapHeaderControl.Height;
                    _mapHeaderControl.Top = 0;
                }
                if (this._mapFooterControl != null)
                {
                    _mapFooterControl.layout(w, 0);
                    footerHeight = _mapFooterControl.Height;
                    _mapFooterControl.Top = h - footerHeight;
                }

                this._mapScreenOrTabsControl.layout(w, h - headerHeight - footerHeight);
                this._mapScreenOrTabsControl.Top = headerHeight;
                this._mapScreenOrTabsControl.Height = h - this._mapScreenOrTabsControl.Top - footerHeight;
                this._mapScreenOrTabsControl.Width = w;
                inlayout = false;

                this.Width = w;
                this.Height = h;
            }
        }

        /// <summary>
        /// One tab is shown as a plain screen control; none, or two or more, are shown as a tab
        /// control. A missing tab set is created empty with parent references.
        /// </summary>
        private void createControl(MapEditPanel mainAppControl,int width, int height)
        {
            if (_mapOption.tabs == null)
            {
                _mapOption.tabs = new mapTabs();

                _mapOption.tabs.setParentReferences(_mapOption);
               
            }

            if (_mapOption.tabs != null)
            {
                // A null or zero-length tab array leads to the tabs control.
                if (_mapOption.tabs.tab != null && _mapOption.tabs.tab.Length == 1)
                {
                    this._mapScreenOrTabsControl = new MapScreenControl(_mapOption.tabs.tab[0], mainAppControl, width, height);
                    // The tab set and its single tab both point to the same screen control.
                    _mapOption.tabs.mapControl = this._mapScreenOrTabsControl;
                    _mapOption.tabs.tab[0].mapControl = this._mapScreenOrTabsControl;
                }
                else
                {
                    this._mapScreenOrTabsControl = new MapTabsControl(_mapOption.tabs, mainAppControl, width, height);
                    _mapOption.tabs.mapControl = this._mapScreenOrTabsControl;
                }
                // Routed to the edit panel, like the header and footer clicks.
                this._mapScreenOrTabsControl.Click += new EventHandler(mainAppControl._UserControl_Click);
                this.Controls.Add(this._mapScreenOrTabsControl);
            }
        }

        /// <summary>
        /// Selection has no visible effect on this control.
        /// </summary>
        public override void setSelected(Boolean sel)
        {        
        }

        /// <summary>
        /// Recolors this control from the option. It then asks the central control (reached through
        /// the tab set's mapControl) and the header and footer panels to refresh their colors.
        /// Assumes tabs is non-null, which the constructor ensures.
        /// </summary>
        public override void Init()
        {

            mapGuiObject desc = _mapOption.tabs;

                this.BackColor = mapColorConvert.mapColorToColor(_mapOption.BackColor); ;

                if (desc.mapControl != null)
                {
                    ((MapControl)(desc.mapControl)).ParentColorsChanged(desc);
                }

            if (_mapHeaderControl != null)
            {
                _mapHeaderControl.ParentColorsChanged(_mapOption);
            }
            if (_mapFooterControl != null)
            {
                _mapFooterControl.ParentColorsChanged(_mapOption);
            }
        }

        public override void PropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            // Only a change to a mapColors-typed property triggers a recolor; other property edits
            // are ignored here.
            if (e.ChangedItem.PropertyDescriptor.PropertyType == typeof(mapColors))
            {
                this.Init();
            }
        }

        public override mapObject GetMapObject()
        {
            return _mapOption;
        }

        public override mapObject GetMapObjectParent()
        {
            return _mapOption.mParent;
        }

        /// <summary>
        /// Returns the child at index 1 when there are at least two children, otherwise null; the
        /// cast throws if that child is not a MapControl.
        /// </summary>
        public MapControl ChildControl
        {
            get
            {
                if (this.Controls.Count > 1)
                {
                    return (MapControl)this.Controls[1];
                }
                return null;
            }
        }
        /// <summary>
        /// Clears the model's header, removes its panel, then lays out the whole edit panel again.
        /// Any exception goes to the shared error handler instead of propagating.
        /// </summary>
        public void DeleteHeader()
        {
            try
            {
                _mapOption.tabs.header = null;
                this.Controls.Remove(this._mapHeaderControl);
                this._mapHeaderControl = null;
                this.mapEditPanel.layout();
            }
            catch (Exception ex)
            {
                Utils.ErrorHandler.handleError(ex);
            }
        }
        /// <summary>
        /// Mirror of DeleteHeader for the footer.
        /// </summary>
        public void DeleteFooter()
        {
            try
            {
                _mapOption.tabs.footer = null;
                this.Controls.Remove(this._mapFooterControl);
                this._mapFooterControl = null;
                this.mapEditPanel.layout();
            }
            catch (Exception ex)
            {
                Utils.ErrorHandler.handleError(ex);
            }
        }
    }
}
