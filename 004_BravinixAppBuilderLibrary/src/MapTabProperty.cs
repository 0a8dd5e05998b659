using System;
using System.Drawing;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using System.Windows.Forms;

using Bravinix.ProjectObjectModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using System.Drawing.Design;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Map Tab Property
    /// </summary>
    [TypeConverter(typeof(MapExpandableObjectConverter<MapTabProperty>))]
    [TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapMenuItemProperty>))]
    [DefaultProperty("Label")]
    public class MapTabProperty : IMapCollectionContainerPropertyInterface
    {
        #region MapTab Properties

        private mapTab _mapTab = null;
        private bool hideReorderTabs = false;

        public MapTabProperty()
        {
        }

        public MapTabProperty(mapTab mapTab)
        {
            if (mapTab != null)
                _mapTab = mapTab;
        }

        #region IMapPropertyInterface Members

        public void setProperty(mapObject obj)
        {
            _mapTab = (mapTab)obj;
        }

        #endregion

#if !Annotations
        /// <summary>
        /// Set Foreground Color for Field
        /// </summary>
        [Description("Set Foreground Color for Field.")]
        [Category("Appearance")]
        [DisplayName("ForeColor")]
        [Editor(typeof(MapColorEditor), typeof(UITypeEditor))]
        [ReadOnly(false)]
        public mapColors ForeColor
        {
            get
            {
                if (_mapTab.colors == null)
                    return _mapTab.parent.ForeColor;

                return _mapTab.colors.ForeColor;
            }
            set
            {
                if (_mapTab.colors == null)
                {
                    _mapTab.colors = new mapColorsCType();
                    _mapTab.colors.setParentReferences(_mapTab);
                }

                if (value == _mapTab.parent.ForeColor && value == MapGlobal.forecolor)
                {
                    _mapTab.colors.forecolorSpecified = false;
                    return;
                }

                _mapTab.colors.forecolor = value;
                _mapTab.colors.forecolorSpecified = true;
            }
        }


        /// <summary>
        /// Set Border Color for Field
        /// </summary>
        [Category("Appearance"), ReadOnly(false), DisplayName("BorderColor"), Editor(typeof(MapColorEditor), typeof(UITypeEditor)), Description("Set Border Color for Field.")]
        public mapColors BorderColor
        {
            get
            {
                if (_mapTab.colors == null)
                    return _mapTab.parent.BorderColor;

                return _mapTab.colors.BorderColor;
            }
            set
            {
                if (_mapTab.colors == null)
                {
                    _mapTab.colors = new mapColorsCType();
                    _mapTab.colors.setParentReferences(_mapTab);
                }

                if (value == _mapTab.parent.BorderColor && value == MapGlobal.bordercolor)
                {
                    _mapTab.colors.bordercolorSpecified = false;
                    return;
                }

                _mapTab.colors.bordercolor = value;
                _mapTab.colors.bordercolorSpecified = true;
            }
        }

        /// <summary>
        /// Set Background Color for Field
        /// </summary>
        [DisplayName("BackColor"), ReadOnly(false), Category("Appearance"), Editor(typeof(MapColorEditor), typeof(UITypeEditor)), Description("Set Background Color for Field.")]
        public mapColors BackColor
        {
            get
            {
                if (_mapTab.colors == null)
                    return _mapTab.parent.BackColor;

                return _mapTab.colors.BackColor;
            }
            set
            {
                if (_mapTab.colors == null)
                {
                    _mapTab.colors = new mapColorsCType();
                    _mapTab.colors.setParentReferences(_mapTab);
                }

                if (value == _mapTab.parent.BackColor && value == MapGlobal.backcolor)
                {
                    _mapTab.colors.backcolorSpecified = false;
                    return;
                }

                _mapTab.colors.backcolor = value;
                _mapTab.colors.backcolorSpecified = true;
            }
        }

        /// <summary>
        /// Set Focus Color for Field
        /// </summary>
        [Editor(typeof(MapColorEditor), typeof(UITypeEditor)), ReadOnly(false), Category("Appearance"), DisplayName("Focus Color"), Description("Set Focus Color for Field.")]
        public mapColors FocusColor
        {
            get
            {
                if (_mapTab.colors == null)
                    return _mapTab.parent.FocusColor;

                return _mapTab.colors.FocusColor;
            }
            set
            {
                if (_mapTab.colors == null)
                {
                    _mapTab.colors = new mapColorsCType();
                    _mapTab.colors.setParentReferences(_mapTab);
                }

                if (value == _mapTab.parent.FocusColor && value == MapGlobal.focuscolor)
                {
                    _mapTab.colors.focuscolorSpecified = false;
                    return;
                }

                _mapTab.colors.focuscolor = value;
                _mapTab.colors.focuscolorSpecified = true;
            }
        }


        /// <summary>
        /// Hide or show Tab Header
        /// </summary>
        [Category("Appearance")]
        [Description("Hide or show Tab Header.")]
        [ReadOnly(false)]
        [DisplayName("Tab Header Visible")]
        public bool VisibleHeader
        {
            get { return _mapTab.visibleheader; }
            set { _mapTab.visibleheader = value; }
        }

        /// <summary>
        /// Bold Text for header
        /// </summary>
        [ReadOnly(false), Description("Bold Text"), Category("Appearance")]
        [DisplayName("Bold")]
        public bool Bold
        {
            get { return _mapTab.bold; }
            set { _mapTab.bold = value; }
        }
#endif

        /// <summary>
        /// Set Tab Label String
        /// </summary>
        [DisplayName("Label")]
        [Category("General")]
        [Description("Set the Label for this Tab")]
        [ReadOnly(false)]
        public string Title
        {
            get { return _mapTab.getResourceString(_mapTab.name); }
            set
            {
                if (value == null || value == "")
                    _mapTab.name = null;
                else
                    _mapTab.name = value;
            }
        }

#if !Annotations
        /// <summary>
        /// Set Tab Label String
        /// </summary>
        [DisplayName("Label")]
        [Category("General")]
        [Description("Set the Label for this Tab")]
        [ReadOnly(false)]
        [Editor(typeof(ResourceStringEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ResourceStringConverter))]
        public string[] Title_localized
        {
            get { return _mapTab.getResourceStrings(_mapTab.name); }
            set { _mapTab.name = _mapTab.setResourceStrings(_mapTab.name, value); }
        }

        /// <summary>
        /// Activate Tab
        /// </summary>
        [Category("Behavior")]
        [ReadOnly(false)]
        [DisplayName("Enable")]
        [Description("Indicate if Tab is Active.")]
        public bool Active
        {
            get { return _mapTab.active; }
            set { _mapTab.active = value; }
        }

        /// <summary>
        /// Set Tab key combination to make this tab the active tab
        /// </summary>
        [DisplayName("Shortcut")]
        [Description("Key combination to make this tab the active tab.")]
        [Category("Behavior"), ReadOnly(false)]
        public string Shortcut
        {
            get
            {
                return _mapTab.shortcut;
            }
            set { _mapTab.shortcut = value; }
        }

        /// <summary>
        /// Set Menu Tab
        /// </summary>
        [Category("Behavior")]
        [Description("Click on the Trackball/Enter key with a Tab in focus to show these Menu Items")]
        [Editor(typeof(MapArrayEditor<MapMenuItemProperty, mapMenuItem, mapTab>), typeof(UITypeEditor))]
        [DisplayName("Tab Header Menu")]
        [TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>))]
        [ReadOnly(false)]
        public MapMenuItemProperty[] MenuItems
        {
            get
            {
                if (_mapTab == null)
                    return null;

                return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(_mapTab.menuitems);
            }
            set
            {
                if (_mapTab == null)
                    return;

                _mapTab.menuitems = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value);
            }
        }

        /// <summary>
        /// Width of tab header
        /// </summary>
        [Category("General")]
        [Description("Set Width for Tab  Header")]
        [ReadOnly(false)]
        [DisplayName("Width")]
        public string Width
        {
            get { return _mapTab.size.ToString(); }
            set
            {
                _mapTab.size = Convert.ToInt32(MapPropertyHelpers.checkIntValue(0, 1000, value, true));
            }
        }

        /// <summary>
        /// Tabs 
        /// </summary>
        [Description("Reorder and Edit, Remove Tabs")]
        [DisplayName("Reorder Tabs")]
        [TypeConverter(typeof(MapCollectionConverter<MapTabProperty>))]
        [ReadOnly(false)]
        [Category("General")]
        [Editor(typeof(MapArrayEditor<MapTabProperty, mapTab, mapOption>), typeof(UITypeEditor))]
        public MapTabProperty[] Tabs
        {
            get
            {
                mapOption map_option = null;
                if (_mapTab.mParent.mParent is mapOption) //- v6.10 the tab header layout weirdness
                    map_option = (mapOption)_mapTab.mParent.mParent;
                else
                    map_option = (mapOption)_mapTab.mParent.mParent.mParent;
                if (map_option.tabs==null||map_option.tabs.tab == null)
                    return null;

                MapTabProperty[] tabs = MapConvert.MapObjectArrayToMapPropertyArray<MapTabProperty, mapTab>(map_option.tabs.tab);

                foreach (MapTabProperty tab in tabs)
                    tab.hideReorderTabs = true;

                return tabs;
            }
            set
            {
                if (value.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("There must be at least one tab to define the screen parameters. The tab header will not be shown");
                    return;
                }

                mapOption map_option = null;
                if (_mapTab.mParent.mParent is mapOption)
                    map_option = (mapOption)_mapTab.mParent.mParent;
                else
                    map_option = (mapOption)_mapTab.mParent.mParent.mParent;
                map_option.tabs.tab = MapConvert.MapPropertyArrayToMapObjectArray<mapTab, MapTabProperty>(value);
            }
        }

        /// <summary>
        /// Override toString()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _mapTab.ToString();
        }


        #region IMapPropertyInterface Members

        public bool isPropertyHidden(PropertyInfo Field)
        {
            if (Field.Name == "Title" && _mapTab.project.localized == true)
                return true;

            if (Field.Name == "Title_localized" && _mapTab.project.localized == false)
                return true;

            if (Field.Name == "Tabs" && hideReorderTabs)
                return true;

            return false;
        }

        public mapObject GetMapParentObject(Type type)
        {
            if (type == typeof(mapTab))
                return _mapTab.mParent;
            else
                return _mapTab;
        }

        public mapObject GetMapObject()
        {
            return _mapTab;
        }


        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        #endregion
 
        public string GetMapObjectDescription()
        {
            return _mapTab.ToString(); 
        }
#endif

        #endregion

    }
}
