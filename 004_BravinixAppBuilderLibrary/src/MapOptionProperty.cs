/*
 * Wraps one mapOption screen definition so a property grid can edit it, with each property reading
 * or writing the wrapped option, its colors block or its tabs block. Several getters change the
 * model when read, filling in a colors block, global default colors, a default id or an initial
 * escape menu. isPropertyHidden decides which properties the grid shows. Two flags narrow that
 * view to only the context menu or only the escape menu. The interface members hand the wrapped
 * option to converters and editors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Reflection;
using Bravinix.ProjectObjectModel;
using Infragistics.Win.UltraWinTree;

namespace Bravinix.AppBuilder.Library
{
	[DefaultProperty("Name")]
	[TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapOptionProperty>))]
	[TypeConverter(typeof(MapExpandableObjectConverter<MapOptionProperty>))]
	public class MapOptionProperty : IMapCollectionContainerPropertyInterface, IMapPropertyInterface
	{
		/// <summary>
		/// Every property dereferences this field, so setProperty or one of the constructors that
		/// take an option must run before any property is read.
		/// </summary>
		private mapOption _mapOption;
        /// <summary>
        /// When set, isPropertyHidden shows only ContextMenuItems; forEscapeMenu does the same for
        /// EscapeMenuItems.
        /// </summary>
        private bool forCntextMenu;
        private bool forEscapeMenu;

		public MapOptionProperty()
		{

        }

        /// <summary>
        /// The cast means any object other than a mapOption throws InvalidCastException here.
        /// </summary>
        public void setProperty(mapObject obj)
        {
            _mapOption = (mapOption)obj;
            
        }



        public mapOption getProperty()
        {
            return _mapOption;
        }
        
        

        public MapOptionProperty(mapOption mapOption)
        {
            _mapOption = mapOption;
        }

        /// <summary>
        /// Used for the menu-only views. With both flags true the context-menu view wins, because
        /// isPropertyHidden tests forCntextMenu first.
        /// </summary>
        public MapOptionProperty(mapOption mapOption, bool forCntextMenu, bool forEscapeMenu)
        {
            this._mapOption = mapOption;           
            this.forCntextMenu = forCntextMenu;
            this.forEscapeMenu = forEscapeMenu;
        }

        
        [DisplayName("ForeColor"), Description("Set Foreground Color for Field."), Category("Appearance"), ReadOnly(false), Editor(typeof(MapColorEditorNoTransparency), typeof(UITypeEditor))]
        public mapColors ForeColor
        {
            // Reading creates a colors block with default colors when none exists. It also copies
            // in MapGlobal.forecolor when no fore color was specified, so merely showing the grid
            // can change the model.
            get
            {
                if(_mapOption.colors == null)
                {
                    _mapOption.colors = new mapColorsCType();
                    _mapOption.colors.setDefaultColor();
                }

                if (!_mapOption.colors.forecolorSpecified)
                {
                    ((mapGuiObject)_mapOption).ForeColor = MapGlobal.forecolor;
                }

                return ((mapGuiObject)_mapOption.colors).ForeColor;
            }
            // Here a missing colors block is created without setDefaultColor, unlike in the
            // getter. The current fore color is passed along with the new value.
            set
            {
                if (_mapOption.colors == null)
                {
                    _mapOption.colors = new mapColorsCType();
                  
                }
               
                _mapOption.colors.setForeColorFromProperty(value, ((mapGuiObject)_mapOption).ForeColor);
            }
        }

        [DisplayName("BorderColor"), Description("Set Border Color for Field."), Category("Appearance"), ReadOnly(false), Editor(typeof(MapColorEditorNoTransparency), typeof(UITypeEditor))]
        public mapColors BorderColor
        {
            // Same lazy defaulting as ForeColor, using MapGlobal.bordercolor when no border color
            // was specified.
            get
            {
                if(_mapOption.colors == null)
                {
                    _mapOption.colors = new mapColorsCType();
                    _mapOption.colors.setDefaultColor();
                }

                if (!_mapOption.colors.bordercolorSpecified)
                {
                    ((mapGuiObject)_mapOption.colors).BorderColor = MapGlobal.bordercolor;
                }

                return ((mapGuiObject)_mapOption.colors).BorderColor;
            }
            // Unlike the fore and back color setters, only the new value is passed.
            set
            {
                if (_mapOption.colors == null)
                {
                    _mapOption.colors = new mapColorsCType();
                  
                }
                
                _mapOption.colors.setBorderColorFromProperty(value);
            }
        }

        [DisplayName("BackColor"), Description("Set Background Color for Field."), Category("Appearance"), ReadOnly(false), Editor(typeof(MapColorEditorNoTransparency), typeof(UITypeEditor))]
        public mapColors BackColor
        {
            // Same lazy defaulting as ForeColor, with MapGlobal.backcolor as the fallback.
            get
            {
                if(_mapOption.colors == null)
                {
                    _mapOption.colors = new mapColorsCType();
                    _mapOption.colors.setDefaultColor();
                }

                if (!_mapOption.colors.backcolorSpecified)
                {
                    ((mapGuiObject)_mapOption.colors).BackColor = MapGlobal.backcolor;
                }

                return ((mapGuiObject)_mapOption.colors).BackColor;
            }
            // As with ForeColor, the current back color is passed along with the new value.
            set
            {
                if (_mapOption.colors == null)
                {
                    _mapOption.colors = new mapColorsCType();
                }
               
                _mapOption.colors.setBackColorFromProperty(value, ((mapGuiObject)_mapOption).BackColor);
            }
        }

        [DisplayName("Focus Color"), Description("Set Focus Color for Field."), Category("Appearance"), ReadOnly(false), Editor(typeof(MapColorEditorNoTransparency), typeof(UITypeEditor))]
        public mapColors FocusColor
        {
            // Same lazy defaulting as ForeColor, with MapGlobal.focuscolor as the fallback.
            get
            {
                if(_mapOption.colors == null)
                {
                    _mapOption.colors = new mapColorsCType();
                    _mapOption.colors.setDefaultColor();
                }

                if (!_mapOption.colors.focuscolorSpecified)
                {
                    ((mapGuiObject)_mapOption.colors).FocusColor = MapGlobal.focuscolor;
                }

                return ((mapGuiObject)_mapOption.colors).FocusColor;
            }
            // Only the new value is passed, as with BorderColor.
            set
            {
                if (_mapOption.colors == null)
                {
                    _mapOption.colors = new mapColorsCType();
                  
                }

                _mapOption.colors.setFocusColorFromProperty(value);
            }
        }

        #region MapDef Properties

		[DisplayName("Tabs"), Description("Add, Edit and Remove Tabs"), Category("General"), ReadOnly(false), Editor(typeof(MapArrayEditor<MapTabProperty, mapTab, mapOption>), typeof(UITypeEditor)), TypeConverter(typeof(MapCollectionConverter<MapTabProperty>))]
		public MapTabProperty[] Tabs
		{
			// Returns null when the option has no tabs block or no tab array; otherwise each
			// mapTab is wrapped in a MapTabProperty.
			get
			{
                if(_mapOption.tabs == null || _mapOption.tabs.tab == null)
                {
                    return null;
                }

                return MapConvert.MapObjectArrayToMapPropertyArray<MapTabProperty, mapTab>(_mapOption.tabs.tab);
			}
			set
			{
                // An empty array is refused with a message and the current tabs are kept, since a
                // screen needs at least one tab for its parameters.
                if (value.Length == 0)
                {
                    MessageBox.Show("There must be at least one tab to define the screen parameters. The tab header will not be shown");
                    return;
                }
				// Without a tabs block, writes are ignored, matching the getter's null result.
				if (_mapOption.tabs == null)
					return;
				_mapOption.tabs.tab = MapConvert.MapPropertyArrayToMapObjectArray<mapTab, MapTabProperty>(value);
			}
		}

        [DisplayName("Option Id"), Description("Option id, a unique identifier for each option, used to identify each option in option selection lists"), Category("General"), ReadOnly(false)]
		public string id
		{
			get
			{
                // An empty id is replaced by the option's default id and stored, so the first read
                // assigns the id permanently.
                if (mapObject.IsEmpty(_mapOption.id))
				{
                    _mapOption.id = _mapOption.getDefaultOptionId();

				}
				return _mapOption.id;
			}
			set
			{
                // The application checks the candidate id against its other options, given this
                // option as well. On a duplicate the user gets a message and the old id stays.
                if (!_mapOption.getApplication().checkOptionIdUnique(value, _mapOption))
                {
                    MessageBox.Show("Id's must be unique for each option screen");
                    return;
                }
                _mapOption.id = value;

			}
		}

		[DisplayName("Escape Button Menu"), Description("Set Escape Menu Items for this Screen."), Category("Menu"), ReadOnly(false), Editor(typeof(MapArrayEditor<MapMenuItemProperty, mapMenuItem, mapTabs>), typeof(UITypeEditor)), TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>))]
		public MapMenuItemProperty[] EscapeMenuItems
		{
			get
			{
                // Unlike ContextMenuItems, reading creates an initial escape menu on the option
                // when it has none.
                if(_mapOption.escapemenus == null)
                {
                    _mapOption.escapemenus = mapMenuItem.init(_mapOption);
                }

				return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(_mapOption.escapemenus);
			}
			set
			{
                _mapOption.escapemenus = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value);

			}
		}

        [DisplayName("Context Menu"), Description("Set Context Menu Items for this Screen."), Category("Menu"), ReadOnly(false), Editor(typeof(MapArrayEditor<MapMenuItemProperty, mapMenuItem, mapOption>), typeof(UITypeEditor)), TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>))]
        public MapMenuItemProperty[] ContextMenuItems
        {
            get
            {
                // Missing context menus are shown as an empty list without changing the model.
                if (_mapOption.contextmenus == null)
                {
                    return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(new mapMenuItem[0]);
                }

                return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(_mapOption.contextmenus);
            }
            set
            {
                // An empty array sets the context menus to null, which the getter shows as an
                // empty list. A null value is handed to the converter.
                if (value != null && value.Length == 0)
                {
                    _mapOption.contextmenus = null;
                }
                else
                {
                    _mapOption.contextmenus = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value);
                }


            }
        }

        [DisplayName("OnLoad Actions"), Description("Set the OnLoad Actions for this Screen. These actions are executed before the fields are loaded from the datarecord. Changes to fields in this event will NOT cause the fields to be marked as changed, and will NOT trigger the 'Save' menu to show"), Category("Screen Actions and Scripts"), ReadOnly(false), Editor(typeof(MapActionArrayEditor), typeof(UITypeEditor)), TypeConverter(typeof(MapCollectionConverter<mapAction>))]
        public mapAction[] OnLoadActions
        {
            get
            {
                // Onload actions live on the tabs block, so without one this property reads null
                // and ignores writes.
                if (_mapOption.tabs == null)
                    return null;

                return _mapOption.tabs.onloadactions;
            }
            set
            {
                if (_mapOption.tabs == null)
                    return;

                _mapOption.tabs.onloadactions = value;
            }
        }

		[DisplayName("Tab Font Size"), Description("Sets the label font size for tabs. Tabs display when there is more than one."), Category("General"), ReadOnly(false)]
        public string tabfontsize
		{
			get
			{
                // Returns null when there is no tab array, even if a font size is stored on the
                // tabs block.
                if (_mapOption.tabs == null || _mapOption.tabs.tab == null)
                {
                    return null;
                }

                return _mapOption.tabs.fontsize;
			}
			set
			{
                _mapOption.tabs.fontsize = value;
			}
		}
        #endregion MapDef Properties

        #region MapDef Functions

        /// <summary>
        /// Returns true to hide a property. The menu flags are tested first, and each hides
        /// everything except its one menu property. Otherwise Header and Footer are hidden when
        /// their blocks are missing, and DynamicGuiSelectRowValue when the option's parent is the
        /// application. tabfontsize is hidden when there are fewer than two tabs, so one tab hides
        /// it and two show it.
        /// </summary>
        public bool isPropertyHidden(PropertyInfo Field)
        {
            if (forCntextMenu)
            {
                return (Field.Name != "ContextMenuItems");
            }
            if (forEscapeMenu)
            {
                return (Field.Name != "EscapeMenuItems");
            }
            if (Field.Name == "Header")
            {
                if (_mapOption.tabs == null || _mapOption.tabs.header == null)
                    return true;
            }
            if (Field.Name == "Footer")
            {
                if (_mapOption.tabs == null || _mapOption.tabs.footer == null)
                    return true;
            }
            if (
                    (_mapOption.mParent is mapApplication) &&
                    (Field.Name == "DynamicGuiSelectRowValue")
               )
            {
                return true;
            }

            if (Field.Name == "tabfontsize")
            {
                if (_mapOption.tabs == null || _mapOption.tabs.tab == null || _mapOption.tabs.tab.Length < 2)
                {
                    return true;
                }
            }



            return false;
        }

        /// <summary>
        /// Returns the tabs block for the mapTabs and mapTab types and the option itself for any
        /// other type.
        /// </summary>
        public mapObject GetMapParentObject(Type type)
        {
            if (type == typeof(mapTabs) ||
                type == typeof(mapTab)
                )
            {
                return _mapOption.tabs;
            }
            else
            {
                return _mapOption;
            }
        }


        #endregion MapDef Fuctions
        #region IMapPropertyInterface Members
        public mapObject GetMapObject()
        {
            return _mapOption;
        }
        #endregion

        #region IMapCollectionContainerPropertyInterface Members

        /// <summary>
        /// Returns this wrapper, which serves as both the collection container and the property
        /// interface.
        /// </summary>
        public IMapPropertyInterface GetMapProperty()
        {
            return this;
        }

        #endregion

        #region IMapCollectionContainerPropertyInterface Members


        /// <summary>
        /// The description is the wrapped option's ToString result.
        /// </summary>
        public string GetMapObjectDescription()
        {
            return _mapOption.ToString();
        }

        #endregion
    }
}
