/*
 * Displays a model's tab set (`mapTabs`, whose `tab` array holds `mapTab` entries) as an
 * Infragistics tab strip and keeps the two in step. Each `UltraTab` carries a `MapTabControl` in
 * its `Tag` and on its page, and each model tab points back to that control through `mapControl`.
 * Model changes such as adding, deleting or clearing header and footer are made on the model
 * first, then `Init` reconciles the strip by creating, refreshing or removing tabs. Selection
 * events tell the shared `MapEditPanel` which tab has focus and hand it a `MapTabProperty` for
 * editing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;
using Bravinix.Utils;
using System.Data.OleDb;
using System.Xml.Serialization;

namespace Bravinix.AppBuilder.Library
{
    public partial class MapTabsControl : MapControl
    {
        /// <summary>
        /// The model being shown. `makeTabAppearance` and `setTabAppearances` read its colors and
        /// font size, so it must be assigned before either runs.
        /// </summary>
        Bravinix.ProjectObjectModel.mapTabs _mapTabs;
        MapEditPanel mapEditPanel;
        /// <summary>
        /// The tab control chosen by the most recent click or focused selection change. It stays
        /// null until one happens.
        /// </summary>
        MapTabControl mapSelectedTabCtl;
        public MapTabsControl ()
        {
            InitializeComponent ();
            // Sets the context menu's delete text from whatever tab is active right after designer
            // setup.
            updateDeleteTabText ();
        }
        public MapTabsControl ( Bravinix.ProjectObjectModel.mapTabs mapTabs, MapEditPanel mainAppControl, int width, int height )
            : this ()
        {
            this.Width = width;
            this.Height = height;

            // With either argument null, the control keeps only its designer contents and
            // `_mapTabs` stays null, so a later `Init` returns at once.
            if ( mapTabs != null && mainAppControl != null )
            {
                this.mapTabs.Tabs.Clear ();
                this.mapTabs.Width = width;
                this.mapTabs.Height = height;

                this.mapTabs.BeginInit ();
                this.SuspendLayout ();
                // `_mapTabs` and `mapEditPanel` must be set before `makeTabAppearance` and
                // `createNewTab` run below, because both read them.
                _mapTabs = mapTabs;
                _mapTabs.mapControl = this;

                mapEditPanel = mainAppControl;

                this.mapTabs.Appearance = makeTabAppearance ();
                this.mapTabs.TabHeaderAreaAppearance = makeTabAppearance ();
                this.mapTabs.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.Automatic;
                this.mapTabs.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.OfficeXP;
                this.mapTabs.ViewStyle = ViewStyle.VisualStudio;

                if ( _mapTabs.tab != null )
                {
                    this.mapTabs.SuspendLayout ();
                    _mapTabs.mapControl = this;

                    // Get each tab and create a tab control for it.
                    UltraTab[] ultraTabs = new UltraTab[_mapTabs.tab.Length];
                    // Fills the preallocated array in model order so all tabs are added in one
                    // `AddRange` call, keeping the model's tab order.
                    int x = 0;
                    foreach ( Bravinix.ProjectObjectModel.mapTab t in _mapTabs.tab )
                    {
                        // Focus is not moved during construction. The page gets 20 pixels less
                        // height than the control, for example 214 becomes 194.
                        MapTabControl newTabCtl = createNewTab ( t, false, width, height - 20 );
                        ultraTabs[x] = newTabCtl.ultraTab;
                        x++;
                    }
                    this.mapTabs.Tabs.AddRange ( ultraTabs );
                    this.mapTabs.ResumeLayout ( false );
                }

                // These handlers are attached whether or not the model has a tab array at
                // construction time.
                this.mapTabs.SelectedTabChanged += new SelectedTabChangedEventHandler ( mapTabs_SelectedTabChanged );
                this.mapTabs.Click += new System.EventHandler ( this.mapTabs_Click );
                this.mapTabs.KeyUp += new System.Windows.Forms.KeyEventHandler ( this.mapTabs_KeyUp );
                this.mapTabs.EndInit ();
                this.ResumeLayout ();
            }
        }
        private void mapTabs_Click ( object sender, EventArgs e )
        {
            try
            {
                UltraTabControl tabControl = sender as UltraTabControl;
                // The tab's `Tag` always holds its `MapTabControl`, set by `createNewTab`, which
                // is why the cast below works.
                if ( ultraTabControl.SelectedTab != null && mapEditPanel.PropertyObject != ultraTabControl.SelectedTab )
                {
                    // This is an IMapPropertyInterface.
                    mapSelectedTabCtl = (MapTabControl)( tabControl.SelectedTab.Tag );
                    mapEditPanel.mapControlFocus = mapSelectedTabCtl;
                    // Hands the panel a property wrapper for the tab's model object so that tab's
                    // settings become editable.
                    mapEditPanel.setPropertyObject ( new MapTabProperty ( mapSelectedTabCtl.mapTabObject ), null );
                }
                updateDeleteTabText ();
            }
            catch ( Exception theException )
            {
                // Any exception is routed to `ErrorHandler` instead of escaping the UI event.
                ErrorHandler.handleError ( theException );
            }
        }

        public override void layout ( int width, int height )
        {
            // Resizes the strip, then each tab's contents with the same 20-pixel height reduction
            // the constructor uses, and refreshes tab text, width and fonts from the model.
            this.mapTabs.Height = height;
            this.mapTabs.Width = width;
            foreach ( UltraTab tab in ultraTabControl.Tabs )
            {
                // Find the corresponding tab control and layout its objects
                MapTabControl mapTabControl = (MapTabControl)tab.Tag;
                setTabAppearances ( tab, ( (MapTabControl)tab.Tag ).mapTabObject );
                mapTabControl.layout ( width, height - 20 );
            }
        }
        
        public override void setSelected ( bool sel )
        {
        }
        
        /// <summary>
        /// Returns the tab control last selected by the user, or null if none has been.
        /// </summary>
        public MapTabControl TabControlFocus
        {
            get
            {
                return mapSelectedTabCtl;
            }
        }
        private MapTabControl createNewTab ( Bravinix.ProjectObjectModel.mapTab mapTab, bool setFocus, int width, int height )
        {
            // As a side effect this resizes the whole control to the passed size. From the
            // constructor the height is already reduced by 20.
            this.Size = new Size ( width, height );
            UltraTabPageControl tabPageControl = new UltraTabPageControl ();

            MapTabControl mapTabControl = new MapTabControl ( mapTab, mapEditPanel, width, height );
            // A zero size becomes 70 before `setTabAppearances` copies it into `FixedWidth`, so
            // new tabs get a 70-pixel tab width.
            if ( mapTab.size == 0 )
            {
                mapTab.size = 70;
            }
            mapTabControl.Width = width;
            mapTabControl.Height = height;

            tabPageControl.Width = width;
            tabPageControl.Height = height;

            tabPageControl.Controls.Add ( mapTabControl );
            tabPageControl.Name = mapTab.getResourceString ( mapTab.name );
            tabPageControl.Resize += new EventHandler ( mapTabPageControl_Resize );
            // The page is added to the strip's controls here, but the tab itself is added by the
            // caller through `AddRange` or `Tabs.Add`.
            this.mapTabs.Controls.Add ( tabPageControl );

            UltraTab tab = new UltraTab ();
            tab.TabPage = tabPageControl;
            tab.TabPage.AllowDrop = true;
            tab.Tag = mapTabControl;
            setTabAppearances ( tab, mapTab );

            if ( setFocus )
            {
                // Only `Init` passes true, so tabs created after construction take editor focus.
                mapEditPanel.mapControlFocus = mapTabControl;
            }
            mapTabControl.ultraTab = tab;
            mapTabControl.ultraTab.Tag = mapTabControl;
            // This back-reference is how `Init` tells an already-built tab from a new one.
            mapTab.mapControl = mapTabControl;
            return mapTabControl;
        }

        private void mapTabPageControl_Resize ( object sender, EventArgs e )
        {
        }

        private void PassThrough_Click ( object sender, EventArgs e )
        {
            try
            {
                // Raises this control's own `Click` event with the same arguments.
                this.OnClick ( e );
            }
            catch ( Exception theException )
            {
                ErrorHandler.handleError ( theException );
            }
        }
        
        public override mapObject GetMapObject ()
        {
            return _mapTabs;
        }
        
        /// <summary>
        /// Copies name, width, boldness and font size from the model tab onto both the normal and
        /// active appearances. The size is the tab set's `fontsize` minus 2, for example 10 becomes
        /// 8 points.
        /// </summary>
        private void setTabAppearances ( UltraTab tab, Bravinix.ProjectObjectModel.mapTab mapTab )
        {
            tab.Text = mapTab.getResourceString ( mapTab.name );
            tab.ActiveAppearance = makeTabAppearance ();
            tab.Appearance = makeTabAppearance ();

            tab.FixedWidth = mapTab.size;
            if ( mapTab.bold == true )
            {
                tab.Appearance.FontData.Bold = DefaultableBoolean.True;
                tab.ActiveAppearance.FontData.Bold = DefaultableBoolean.True;
            }
            else
            {
                tab.Appearance.FontData.Bold = DefaultableBoolean.False;
                tab.ActiveAppearance.FontData.Bold = DefaultableBoolean.False;
            }
            tab.Appearance.FontData.SizeInPoints = Convert.ToSingle ( _mapTabs.fontsize ) - 2.0f;
            tab.ActiveAppearance.FontData.SizeInPoints = Convert.ToSingle ( _mapTabs.fontsize ) - 2.0f;
        }

        /// <summary>
        /// Builds a fresh appearance each call so the strip, header area and each tab never share
        /// one instance. Back and border colors come from the tab set model.
        /// </summary>
        private Infragistics.Win.Appearance makeTabAppearance ()
        {
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance ();
            appearance.BackColor = mapColorConvert.mapColorToColor ( _mapTabs.BackColor );
            appearance.BorderColor = mapColorConvert.mapColorToColor ( _mapTabs.BorderColor );
            appearance.BorderColor2 = mapColorConvert.mapColorToColor ( _mapTabs.BorderColor );
            appearance.FontData.BoldAsString = "True";
            appearance.BackGradientStyle = GradientStyle.Horizontal;
            return appearance;
        }
        /// <summary>
        /// Reconciles the strip with `_mapTabs.tab`. Model tabs with a control get refreshed and
        /// re-initialised, model tabs without one get built, added and selected, and strip tabs
        /// whose model is no longer in the array get removed.
        /// </summary>
        public override void Init ()
        {
            if ( _mapTabs == null )
            {
                return;
            }

            this.SuspendLayout ();
            mapTabs.BeginInit ();
            mapTabs.SuspendLayout ();
            mapTabs.Appearance = makeTabAppearance ();
            mapTabs.TabHeaderAreaAppearance = makeTabAppearance ();
            if ( _mapTabs.tab != null )
            {
                // Check if any new ones to add
                foreach ( mapTab t in _mapTabs.tab )
                {
                    // The `mapControl` back-reference set by `createNewTab` marks a tab that is
                    // already on the strip.
                    if ( t.mapControl != null )
                    {
                        // Tab already has a control, set the fixedWitdh
                        MapTabControl mapTab = (MapTabControl)t.mapControl;
                        UltraTab uTab = mapTab.ultraTab;
                        if ( uTab != null )
                        {
                            setTabAppearances ( uTab, t );
                            MapControl childControl = (MapControl)uTab.TabPage.Controls[0];
                            // Falls back to 22 when the size string is empty, otherwise uses the
                            // stored size as the fixed tab width.
                            uTab.FixedWidth = mapObject.IsEmpty ( t.size.ToString () ) ? 22 : Convert.ToInt32 ( t.size );
                        }
                        ( (MapControl)t.mapControl ).Init ();
                    }
                    else
                    {
                        // New tabs fill the whole current control size, unlike the constructor's
                        // 20-pixel reduction, and receive editor focus.
                        MapTabControl tCtl = createNewTab ( t, true, this.Width, this.Height );
                        mapTabs.Tabs.Add ( tCtl.ultraTab );
                        mapTabs.SelectedTab = tCtl.ultraTab;
                        tCtl.Init ();
                    }
                }

                // Check if deleted
                for ( int i = mapTabs.Tabs.Count - 1; i >= 0; i-- )
                {
                    UltraTab tTab = mapTabs.Tabs[i];
                    if ( tTab.TabPage.Controls.Count != 0 )
                    {
                        MapTabControl tCtl = (MapTabControl)tTab.TabPage.Controls[0];
                        // A strip tab whose model object is no longer in the array was deleted
                        // from the model.
                        int found = Array.IndexOf ( _mapTabs.tab, (mapTab)tCtl.GetMapObject () );
                        if ( found < 0 )
                        {
                            // On deleted list
                            mapTabs.Tabs.Remove ( tTab );
                            // Clears the back-reference so the removed model object is not treated
                            // as still displayed.
                            tCtl.GetMapObject ().mapControl = null;
                        }
                    }
                }
            }

            // If tab = null make sure all tabs are removed
            if ( _mapTabs.tab == null )
            {
                // With no tab array at all, every strip tab is removed. Pages with no controls are
                // otherwise skipped by the loop above.
                mapTabs.Tabs.Clear ();
            }

            mapTabs.EndInit ();
            mapTabs.ResumeLayout ( false );
            this.ResumeLayout ();


            // The active tab may have changed, so the delete menu text is refreshed.
            updateDeleteTabText ();
        }

        /// <summary>
        /// Pushes new colors down the tree: each displayed tab gets its appearance and width
        /// refreshed and its contents told to recolor, then this control and its strip take the
        /// parent's colors. Tabs without a control are skipped.
        /// </summary>
        public override void ParentColorsChanged ( mapGuiObject guiMapObject )
        {
            // An empty tab set with a null array is treated as having no tabs.
            foreach ( mapTab t in _mapTabs.tab ?? new mapTab[0] )
            {
                if ( t.mapControl != null )
                {
                    MapTabControl mapTab = (MapTabControl)t.mapControl;
                    UltraTab uTab = mapTab.ultraTab;
                    setTabAppearances ( uTab, t );
                    MapControl childControl = (MapControl)uTab.TabPage.Controls[0];
                    // Unlike `Init`, the fallback width here is 100.
                    uTab.FixedWidth = mapObject.IsEmpty ( t.size.ToString () ) ? 100 : Convert.ToInt32 ( t.size );
                    mapTab.ParentColorsChanged ( _mapTabs );
                }
            }
            this.BackColor = mapColorConvert.mapColorToColor ( guiMapObject.BackColor );
            this.ForeColor = mapColorConvert.mapColorToColor ( guiMapObject.ForeColor );
            mapTabs.Appearance = makeTabAppearance ();
            mapTabs.TabHeaderAreaAppearance = makeTabAppearance ();
        }

        public void mapTabs_SelectedTabChanged ( object sender, SelectedTabChangedEventArgs e )
        {
            try
            {
                // Hides the panel's outline on every selection change, before deciding whether
                // focus moves.
                mapEditPanel.hideOutline ();
                UltraTabControl tabControl = sender as UltraTabControl;
                // Only a change made while the strip holds focus moves the editor's property
                // object. Selections made in code while focus is elsewhere, such as in `Init`,
                // leave it alone.
                if ( tabControl.ContainsFocus )
                {
                    // This is an IMapPropertyInterface
                    mapSelectedTabCtl = (MapTabControl)( tabControl.SelectedTab.Tag );
                    mapEditPanel.mapControlFocus = mapSelectedTabCtl;
                    mapEditPanel.setPropertyObject ( new MapTabProperty ( mapSelectedTabCtl.mapTabObject ), null );
                }
                updateDeleteTabText ();
            }
            catch ( Exception theException )
            {
                ErrorHandler.handleError ( theException );
            }
        }
        public override mapObject GetMapObjectParent ()
        {
            return _mapTabs.parent;
        }

        private void MapTabsControl_Resize ( object sender, EventArgs e )
        {
            
        }

        private void mapTabs_KeyUp ( object sender, KeyEventArgs e )
        {
            // The Delete key goes through the same confirmation path as the menu item. The handler
            // never reads its `EventArgs`, so null is passed.
            if ( e.KeyCode == Keys.Delete )
            {
                deleteTabToolStripMenuItem_Click ( sender, null );
            }
        }

        private void deleteTabToolStripMenuItem_Click ( object sender, EventArgs e )
        {
            try
            {
                // With no tabs there is no active tab to name in the confirmation, so the method
                // stops here.
                if ( mapTabs.Tabs.Count < 1 )
                {
                    MessageBox.Show ( "No tabs to delete." );
                    return;
                }
                DialogResult result = MessageBox.Show ( "Are you sure you want to delete " + mapTabs.ActiveTab.Text + "?", "Delete Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question );
                if ( result == DialogResult.Yes )
                {
                    MapTabControl mapTabCtl = (MapTabControl)mapTabs.ActiveTab.Tag;

                    // If this tab has grids, we need to delete them.
                    foreach ( Control c in mapTabCtl.Controls )
                    {
                        if ( c is MapTabFieldsControl )
                        {
                            mapObject fieldsObject = ( (MapTabFieldsControl)c ).GetMapObject ();
                            if ( ( (mapFields)fieldsObject ).Items != null )
                            {

                                foreach ( mapObject fieldCtl in ( ( mapFields )fieldsObject ).Items )
                                {
                                    if ( fieldCtl is mapGrid )
                                    {
                                        ( (MapTabFieldsControl)c ).DeleteGrid ( (MapGridControl)fieldCtl.mapControl, fieldCtl );
                                    }
                                }
                            }
                        }
                    }
                    mapTabCtl.GetMapObject ().DeleteMe ();

                    // The count still includes the tab being deleted, so 2 means one tab will
                    // remain. In that case the whole panel reloads instead of this control
                    // refreshing itself.
                    if ( mapTabs.Tabs.Count == 2 )
                    {
                        // If only 2 tabs, reload the control without the keyfields or keybuttons
                        mapEditPanel.reloadControls ();
                    }
                    else
                    {
                        Init ();
                    }
                }
            }
            catch ( Exception theException )
            {
                ErrorHandler.handleError ( theException );
            }
        }
        private void updateDeleteTabText ()
        {
            if ( mapTabs.ActiveTab != null )
            {
                // For example, an active tab titled Orders gives "Delete Orders tab".
                deleteTabToolStripMenuItem.Text = "Delete " + mapTabs.ActiveTab.Text + " tab";
            }
            else
            {
                deleteTabToolStripMenuItem.Text = "Delete tab?";
            }
        }
        private void addTabToolStripMenuItem_Click ( object sender, EventArgs e )
        {
            try
            {
                // Add a new tab
                mapTab t = new mapTab ();
                // The new tab gets the tab set's project and parent references before it is
                // appended.
                t.project = _mapTabs.project;
                t.setParentReferences ( this.GetMapObject (), t.project );
                _mapTabs.tab = mapArrays.InsertAtEnd ( _mapTabs.tab, t );
                // The name comes from the new array length, for example three existing tabs give
                // "tab4". `Init` then builds the control and selects it.
                t.name = "tab" + _mapTabs.tab.Length.ToString ();
                // Normal refresh.
                Init ();
                this.Focus ();
            }
            catch ( Exception theException )
            {
                ErrorHandler.handleError ( theException );
            }

        }

        /// <summary>
        /// The setter only swaps the model reference. The strip changes on the next `Init`, and
        /// back-references are not set.
        /// </summary>
        public mapTabs mapTabsObject
        {
            get
            {
                return _mapTabs;
            }

            set
            {
                _mapTabs = value;
            }
        }

        /// <summary>
        /// Does the same work as the Add Tab menu item, for callers outside this control.
        /// </summary>
        public void addSingleTab ()
        {
            try
            {
                // Add a new tab
                mapTab t = new mapTab ();
                t.project = _mapTabs.project;
                t.setParentReferences ( this.GetMapObject (), t.project );
                _mapTabs.tab = mapArrays.InsertAtEnd ( _mapTabs.tab, t );
                t.name = "tab" + _mapTabs.tab.Length.ToString ();
                // Normal refresh.
                Init ();
                this.Focus ();
            }
            catch ( Exception theException )
            {
                ErrorHandler.handleError ( theException );
            }
        }

        /// <summary>
        /// Exposes the designer's tab strip. The handlers attached in the constructor stay on
        /// whichever instance held this field at that time.
        /// </summary>
        public UltraTabControl ultraTabControl
        {
            get
            {
                return mapTabs;
            }

            set
            {
                mapTabs = value;
            }
        }

        public void DeleteHeader ()
        {
            try
            {
                // Clears the model's header, then lets `Init` refresh the display.
                _mapTabs.header = null;
                Init ();
            }
            catch ( Exception theException )
            {
                ErrorHandler.handleError ( theException );
            }
        }

        public void DeleteFooter ()
        {
            try
            {
                // Clears the model's footer, then refreshes through `Init` in the same way as
                // `DeleteHeader`.
                _mapTabs.footer = null;
                Init ();
            }
            catch ( Exception theException )
            {
                ErrorHandler.handleError ( theException );
            }
        }
    }
}
