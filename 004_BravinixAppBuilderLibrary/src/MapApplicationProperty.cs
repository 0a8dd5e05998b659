/*
 * Adapts one mapApplication to a property grid. Every property forwards to a field of the wrapped
 * application, and its attributes pick the grid category, editor and value converter. Setters
 * normalise what they store: empty scripts and a zero or empty timer interval become null, and an
 * empty name is refused. Menu item and push action lists are converted between mapObject arrays
 * and property wrapper arrays through MapConvert on each get and set, while call actions pass
 * through as raw arrays. The IMapPropertyInterface members hand back the wrapped application and
 * report RequireLogin as hidden when the project never validates devices.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Reflection;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
	[TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapApplicationProperty>))]
	public class MapApplicationProperty : IMapPropertyInterface
	{
		private mapApplication _mapApplication;

		/// <summary>
		/// A null argument leaves the field null until setProperty supplies an application; until
		/// then every property accessor throws.
		/// </summary>
		public MapApplicationProperty(mapApplication mapApplication)
		{
			if (mapApplication != null) _mapApplication = mapApplication;
		}
		
		public void setProperty(mapObject obj)
		{
			// obj must be a mapApplication; any other mapObject makes the cast throw
			// InvalidCastException.
			_mapApplication = (mapApplication)obj;
		}

		[Category("General"),
		 ReadOnly(false),
		 DisplayName("Name"),
		 Description("Set Application Name, used to identify the application in the html start screen")
		]
		public string Name
		{
			get 
			{ 
				return _mapApplication.name; 
			}
			set 
			{ 
				// Null and empty text both throw, so the name can never be cleared; whitespace
				// such as " " is still stored.
				if (value != null && value!="")
				{
					_mapApplication.name=value;
				}
				else throw new System.ArgumentOutOfRangeException("Application NAME",value,"must be a value");
			}
		}

		[Category("General"),
		 ReadOnly(false),
		 DisplayName("Show System Menu Default"),
		 Description("Sets the default for system menu visibility on fields. If true, system menus "+
			"are visible, else they are hidden. This can be overridden on specific fields with the "+
			"System Menu Override field property.")
		]
		public bool SystemMenuDefault
		{
			get { return _mapApplication.showsystemmenudefault; }
			set { _mapApplication.showsystemmenudefault = value; }
		}

		[Category("General"),
		 ReadOnly(false),
		 DisplayName("Initial Screen"),
		 Description("Set the screen to show when an application starts, using a form id, defaults to the first form in the list if not specified"),
		 TypeConverter(typeof(MapInitialScreenChooser))
		]
		public string InitialScreen
		{
			get { return _mapApplication.initialscreen ; }
			set { _mapApplication.initialscreen = value; }
		}

		[Category("Scripts"),
		 ReadOnly(false),
		 Editor(typeof(ScriptEditor), typeof(UITypeEditor)),
		 DisplayName("Global Script"),
		 TypeConverter(typeof(ScriptConverter)),
		Description("Declare global variables and functions")
		]
		public mapScript global
		{
			get { return _mapApplication.global; }
			set
			{
				// A missing script and one whose text mapObject.IsEmpty reports as empty are both
				// stored as null. The application therefore holds either no script or a non-empty
				// one.
				if (value == null || mapObject.IsEmpty(value.script))
					_mapApplication.global = null;
				else
					_mapApplication.global = value;
			}
		}

		[Category("Scripts"),
		 ReadOnly(false),
		 Editor(typeof(ScriptEditor), typeof(UITypeEditor)),
		 DisplayName("Timer Script"),
		 TypeConverter(typeof(ScriptConverter)),
		Description("Declare a script to run at a timed interval")
		]
		public mapScript timer
		{
			get { return _mapApplication.timer; }
			set
			{
				// Follows the same rule as the global script.
				if (value == null || mapObject.IsEmpty(value.script))
					_mapApplication.timer = null;
				else
					_mapApplication.timer = value;
			}
		}

		[Category("Scripts"),
		 ReadOnly(false),
		 DisplayName("Timed Script Interval"),
		Description("Runs the Timed Script at the specified interval (minutes)")
		]
		public string TimerScriptInterval
		{
			get
			{
				// Both "" and "0" show as blank, since either one means no timer; any other stored
				// text, null included, is returned unchanged.
				if (_mapApplication.timerscriptinterval == "" || _mapApplication.timerscriptinterval == "0")
					return "";
				else
					return _mapApplication.timerscriptinterval;
			}
			set
			{
				// Blank or "0" turns the timer off by storing null. Other text must parse as an
				// int: "abc" throws FormatException, "-5" throws ArgumentOutOfRangeException, and
				// "15" is stored as the text "15". A null value converts to 0, passes the check
				// and is stored as null.
				if (value == "" || value == "0")
					_mapApplication.timerscriptinterval = null;
				else
				{
					int iv=0;

					iv = Convert.ToInt32(value);
					if (iv<0)
						throw new System.ArgumentOutOfRangeException("Interval",value,"must be > 0");

					_mapApplication.timerscriptinterval = value;
				}
			}
		}

		[Category("GPS"),
		 ReadOnly(false),
		 DisplayName("GPS Data Table"),
		 TypeConverter(typeof(MapGpsTableChooser)),
		 Description("Used to store current GPS coordinates automatically at the GPS Read Interval (Project property)")
		]
		public string GPSTable
		{
			get { return _mapApplication.gpstable; }
			set { _mapApplication.gpstable = value; }
		}

		[Category("General"),
		ReadOnly(false),
		 DisplayName("LoginMode"),
		 Description("Defines the login behavior of this app. Set to logonApp is this application is used to logon a user, otherwise use none or reqlogon if a login is required. See also device validation in Project Settings")
		]
		public mapAppLoginTypes RequireLogin
		{
			get { return _mapApplication.logintype; }
			set { _mapApplication.logintype = value; }
		}

		[Category("External Menu Items"),
		 TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>)),
		 Editor(typeof(MapArrayEditor<MapMenuItemProperty,mapMenuItem,mapTabs>), typeof(UITypeEditor)),
		ReadOnly(false),
		 DisplayName("Contacts Menu Items"),
		 Description("Menu items to add to onboard contacts application")
		]
		public MapMenuItemProperty[] ContactsMenuItems
		{
			// The grid edits MapMenuItemProperty wrappers while the application keeps mapMenuItem
			// objects. The getter wraps the stored array, and the setter converts the edited array
			// back and replaces the stored one.
			get { return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(_mapApplication.contactmenuitems); }
			set { _mapApplication.contactmenuitems = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value); }
		}

		[Category("External Menu Items"),
		 TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>)),
		 Editor(typeof(MapArrayEditor<MapMenuItemProperty,mapMenuItem,mapTabs>), typeof(UITypeEditor)), 
		 ReadOnly(false),
		 DisplayName("Maps Menu Items"),
		 Description("Menu items to add to onboard maps application (Blackberry only")
		]
		public MapMenuItemProperty[] MapsMenuItems
		{
			get { return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(_mapApplication.mapsmenuitems); }
			set { _mapApplication.mapsmenuitems = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value); }
		}

		[Category("External Menu Items"),
		 TypeConverter(typeof(MapCollectionConverter<MapMenuItemProperty>)),
		 Editor(typeof(MapArrayEditor<MapMenuItemProperty,mapMenuItem,mapTabs>), typeof(UITypeEditor)), 
		 ReadOnly(false),
		 DisplayName("Calendar Menu Items"),
		 Description("Menu items to add to onboard calendar application")
		]
		public MapMenuItemProperty[] CalendarMenuItems
		{
			get { return MapConvert.MapObjectArrayToMapPropertyArray<MapMenuItemProperty, mapMenuItem>(_mapApplication.calendarmenuitems); }
			set { _mapApplication.calendarmenuitems = MapConvert.MapPropertyArrayToMapObjectArray<mapMenuItem, MapMenuItemProperty>(value); }
		}

		[Category("External Event Actions"),
		 TypeConverter(typeof(MapCollectionConverter<mapAction>)),
		 Editor(typeof(MapActionArrayEditor), typeof(UITypeEditor)), 
		 ReadOnly(false),
		 DisplayName("Incoming Call Actions"),
 		 Description("Actions that will occur when a call is received.")
		]
		public mapAction[] IncomingCallActions
		{
			// No conversion happens here: the getter returns the stored mapAction array itself and
			// the setter stores the array it is given.
			get { return _mapApplication.incomingcallevent; }
			set { _mapApplication.incomingcallevent = value; }
		}

		[Category("External Event Actions"),
		 TypeConverter(typeof(MapCollectionConverter<mapAction>)),
		 Editor(typeof(MapActionArrayEditor), typeof(UITypeEditor)), 
		 ReadOnly(false),
		 DisplayName("Call Answered Actions"),
		 Description("Actions that will occur when a call is answered.")
		]
		public mapAction[] AnsweredCallActions
		{
			get { return _mapApplication.answeredcallevent; }
			set { _mapApplication.answeredcallevent = value; }
		}	

		[Category("External Event Actions"),
		 TypeConverter(typeof(MapCollectionConverter<MapActionListProperty>)),
		 Editor(typeof(MapArrayEditor<MapActionListProperty,mapActionList,mapApplication>), typeof(UITypeEditor)), 
		 ReadOnly(false),
		 DisplayName("Push Actions"),
		 Description("Actions that will occur when a push or inter-app message is received.")
		]
		public MapActionListProperty[] PushActions
		{
			// Push action lists use the same wrap-and-convert round trip as the menu items, with
			// MapActionListProperty wrappers around mapActionList objects.
			get { return MapConvert.MapObjectArrayToMapPropertyArray<MapActionListProperty, mapActionList>(_mapApplication.pushactionlists); }
			set { _mapApplication.pushactionlists = MapConvert.MapPropertyArrayToMapObjectArray<mapActionList, MapActionListProperty>(value); }
		}

		public bool isPropertyHidden(PropertyInfo Field)
		{
			// Only RequireLogin can be hidden, and only when the owning project's validatedevice
			// is NEVER; every other property is always shown. The application must have a project,
			// or this throws.
			return (Field.Name == "RequireLogin" && _mapApplication.project.validatedevice == mapDeviceValidationTypes.NEVER);
		}

		public mapObject GetMapParentObject(Type type)
		{
			// The type argument is ignored, so the application itself is returned as the parent
			// for every requested type.
			return GetMapObject();
		}
		
		public mapObject GetMapObject()
		{
			return _mapApplication;
		}

		public IMapPropertyInterface GetMapProperty()
		{
			return this;
		}

		public string GetMapObjectDescription()
		{
			return _mapApplication.ToString();
		}
	}
}
