using System.Windows.Forms;
using System;
using System.Collections.Generic;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
	/// <summary>
	/// Base for data-bound screen fields. It binds to one BravinixDataRow at a time as a row
	/// listener and builds its context menu from the field definition each time it opens.
	/// </summary>
	public abstract class ControlContainer : System.Windows.Forms.Control, ScreenFieldInterface, RowChangeListenerInterface
	{
		private MenuList clickMenu;
		private MenuList contextMenu;
		protected PanelFieldManager associatedManager;
		private List<ScreenFieldInterface> constrainedListeners;
		protected int containerWidth;
		protected mapField mapfield;
		public FixedWidthLabelField labelField;
		public System.WeakReference wrScreenInterface;
		protected bool readOnly;
		protected BravinixDataRow currentRow;
		private string validationString;
		private bool runningOnFocusHandlerAction;
		
		public abstract void setChangeListener(System.EventHandler ev); 
		public abstract void setEditable(bool editable);
		public abstract void resetField();
		public abstract void setColors(mapColorsCType fieldColor, mapColorsCType labelColor);

		public abstract void addFieldsToManager(PanelFieldManager mgr, System.EventHandler changelistener, System.EventHandler focusListener);

		public abstract object getValue();
		public abstract void setValue(object value);
		
		// Need to be declared below for the interface, but would be needed for
		// fields, to support Row Field Changed
		public abstract void RowFieldChanging(BravinixDataRow row, string fieldChanged, RowChangeListeners.ListenTypes _type);
		public abstract void RowFieldsChangesComplete(BravinixDataRow row);




		protected bool visible = true;
		protected mapColorsCType colors = new mapColorsCType();
		
		protected ControlContainer(ScreenInterface fieldList, int containerwidth, mapField mapfield)
		{
			this.mapfield = mapfield;
			// Menus are built only for non-empty definitions; a null menu makes the getters below
			// return false.
			if (mapfield.contextmenus != null && mapfield.contextmenus.Length > 0)
			{
				contextMenu = new MenuList(mapfield.contextmenus);
			}
			if (mapfield.menuitems != null && mapfield.menuitems.Length >0)
			{	
				clickMenu = new MenuList(mapfield.menuitems);
			}
			this.containerWidth = containerwidth;
			visible = mapfield.visible;
			readOnly = mapfield.@readonly;
			this.ContextMenu = new ContextMenu();
			ContextMenu.Popup += new EventHandler(contextmenu_Popup);
			// The screen is held weakly so the field does not keep it alive; getScreenInterface()
			// can return null once the screen has been collected.
			wrScreenInterface = new System.WeakReference(fieldList);
			
		}
		
		/**
		 * return the screen object
		 */
		public ScreenInterface getScreenInterface()
		{
			return (ScreenInterface)wrScreenInterface.Target;
		}
		
		/**
		 * get list of default actions for this field.
		 */
		public ScreenFieldList getFieldList()
		{
			return getScreenInterface().getFieldList();
		}

		/**
		 * return the normal map field object
		 */
		public mapField getMapField()
		{
			return mapfield;
		}

		/**
		 * handles popup menu for menu item clicked
		 */
		protected void contextmenu_Popup(object sender, EventArgs e)
		{
			ContextMenu sendermenu = (ContextMenu) sender;
			// The menu is rebuilt on every popup, so it is cleared first to stop items piling up.
			sendermenu.MenuItems.Clear();

			getBravinixFieldContextMenu(sendermenu);
			((BravinixPanelScreen)getScreenInterface()).getContextMenu(sendermenu);
				
		}
		
		public virtual int getPreferredWidth()
		{
			return getMapField().getWidth(containerWidth);
		}
		
		public BravinixDataRow getCurrentRow()
		{
			return currentRow;
		}

		public virtual void addToConstrainedListeners(ScreenFieldInterface field)
		{
			if (constrainedListeners == null)
			{
				constrainedListeners = new List<ScreenFieldInterface>();
			}
			constrainedListeners.Add(field);
		}

		/** virtual, because dataFields over ride
		 **/
		public virtual void addRowListener(BravinixDataRow row)
		{
			// Rebinding to the same row does nothing, so the listener is never registered twice.
			// Passing null detaches from the current row.
			if (currentRow != row) // don't add duplicates
			{
				if (currentRow != null)
				{
					currentRow.removeListener(this);
				}
				if (row != null)
				{
					row.addListener(this);
				}
				currentRow = row;
			}
		}
		
		public List<ScreenFieldInterface> getConstrainedListeners()
		{
			return constrainedListeners;
		}
		
		/**
		 This function is the primary function called by the bravinix screen.  It will set the
		 value of the widget to the value parsed from the row object.  Passing null as a row object
		 should reset the field.  It also passes if the table is connected or direct.  Direct fields
		 should add a row listener so that it will update the table. Connected fields listen only to
		 the parent so that it will call the function to refresh stuff below.
		 */
		public virtual void setValue(BravinixDataRow row, bool resetRequired)
		{
			//set the value from the row
			if (resetRequired)
			{
				resetField();
			}
			
			if (row != null)
			{
				// The cell is looked up by the field's datasource column.
				object val = row.getCellData(getDataField());
				this.setValue(val);
			}
			
			// Listener registration happens even for null, which detaches the field from any
			// previous row.
			addRowListener(row);
		}
		
		
		public virtual void setColors(mapColorsCType color)
		{
			colors = color;
			if (labelField != null)
			{
				labelField.setColors(color);
			}
		}
		
		public virtual void setForeColor(mapColors color)
		{
			colors.forecolor = color;
		}
		
		public virtual void setBackColor(mapColors color)
		{
			colors.backcolor = color;
		}
		
		public virtual void setFocusColor(mapColors color)
		{
			colors.focuscolor = color;
		}
		
		public virtual int getForeColor()
		{
			return mapColorConvert.mapColorToColor(colors.forecolor).ToArgb();
		}
		
		public virtual int getBackColor()
		{
			return mapColorConvert.mapColorToColor(colors.backcolor).ToArgb();
		}

		public virtual String getDataField()
		{
			return mapfield.datasource;
		}
		
		public virtual String getDataTableName()
		{
			return mapfield.datatable;
		}
		
		protected void setLabelFromTable()
		{
			try 
			{
				if (mapfield.dglabelfield != null)
				{
					// Errors are logged and ignored, so a bad label lookup leaves the existing
					// label text in place.
					String label = this.getScreenInterface().getParentGrid().getDynamicString(mapfield.dglabelfield);
					if (label != null)
						labelField.setText(label);
				}
			} 
			catch (Exception)
			{
				Logger.error("error setting label from table data field id " + mapfield.id);
			}
			
		}
		
		public virtual void showField(bool show)
		{
			associatedManager.showField(this, show);
			getMapField().visible = show;
		}
		
		/** 
		 * add the fields menu items to the popup menu.  Returns true of some items
		 * where added, will okay this as we may stil want to add the standard items.
		 */
		protected bool getClickMenu(Menu menu, int x, int y)
		{
			if (clickMenu != null)
			{
				((BravinixPanelScreen)getScreenInterface()).getFieldMenu(menu, clickMenu, this, false);
				return true;
			}
			return false;
		}
		
		/**
		 * called from contextmenu_popup, adds all the fields defined context menu items to the menu.
		 */
		public bool getBravinixFieldContextMenu(Menu menu)
		{
			if (contextMenu != null)
			{
				((BravinixPanelScreen)getScreenInterface()).getFieldMenu(menu, contextMenu, this, false);
				return true;
			}
			return false;
		}

		public BravinixPanelScreen getParent()
		{
			Control parent = base.Parent;
			// Walks up until a BravinixPanelScreen is found; there is no null check, so the field
			// must sit inside one.
			while (!(parent is BravinixPanelScreen))
			{
				parent = parent.Parent;
			}
			return (BravinixPanelScreen) parent;
		}

		public virtual void runItem(String menuid)
		{
		}
		
		public virtual void runMenu(String menuid, String pk)
		{
		}
		public bool isControlVisible()
		{
			return true;
		}

		public bool isControlReadOnly()
		{
			return true;
		}

		public void setAssociatedManager(PanelFieldManager mgr)
		{
			associatedManager = mgr;
		}

		public void addToList(ScreenFieldList fieldList)
		{
			fieldList.addElement(this, mapfield.id);
		}
		
		public virtual void ScreenInit()
		{
			return ;
		}

		public int getControlWidth()
		{
			return this.Size.Width;
		}

		public int getControlHeight()
		{
			return this.Size.Height;
		}
		
		public string getValidationString()
		{
			return validationString;
		}

		/**
		 * this is called from the script to indicate that the box should be 
		 * red, or in some other "failed" state.
		 */
		public void setValidationString(string val)
		{
			validationString = val;
			Invalidate();
		}

		public void gotFocusActionsHandler(object sender, EventArgs e)
		{
			// Guard against re-entry: focus actions may move focus back to this field, which would
			// run them again.
			if (!runningOnFocusHandlerAction)
			{
				runningOnFocusHandlerAction = true;
				try
				{
					mapFieldAction[] actions = getMapField().focusactions;
					if (actions != null)
					{
						ScreenFieldList screenFields = getFieldList();
						ActionData action = new ActionData(screenFields.getParentGrid(), screenFields.getDataRow(),
							screenFields.getAppInstance(), screenFields, getScreenInterface());
						action.setField(this);

						BravinixTrigger.executeFieldActions(actions, screenFields.getParentGrid(), action, false);
					}
				}
				finally
				{
					// The guard is cleared after the actions finish, so the next real focus runs them
					// again.
					runningOnFocusHandlerAction = false;
				}
			}
		}
		
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			gotFocusActionsHandler(this, e);
		}
		
		/**
		 * this is to override the width to get fit screen changed. 
		 */
		public void updateContainerWidth(int width, int height)
		{
			// height is not used; only the width is stored.
			containerWidth = width;
		}
		
	}
}
