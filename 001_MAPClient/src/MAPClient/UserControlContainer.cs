/*
 * Provides the abstract base for user controls that show one mapped screen field or grid, built
 * from a ProjectObjectModel descriptor. The constructor takes the descriptor's visibility,
 * read-only flag, id and menu item lists, while subclasses supply value access, colours and the
 * row-change callbacks. setValue(row, ...) loads the cell named by getDataField and makes the
 * control that row's listener, dropping any earlier row. Menus are filled by walking up to the
 * enclosing BravinixPanelScreen, which adds the field's own items and then screen-wide ones.
 * showField needs setAssociatedManager to have been called first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    public abstract class UserControlContainer : UserControl, ScreenFieldInterface, RowChangeListenerInterface
    {
        /// <summary>
        /// Key under which addToList registers the control; taken from the descriptor id.
        /// </summary>
        private String id;
        private MenuList clickMenu;   // menu that runs when it is clicked
        private MenuList contextMenu; // menu that runs when it is right clicked
        protected PanelFieldManager associatedManager; //manager that handles field management
        /// <summary>
        /// Null until the first addToConstrainedListeners call, so getConstrainedListeners can
        /// return null; the same field may be added more than once.
        /// </summary>
        private List<ScreenFieldInterface> constrainedListeners;
        protected bool m_visible = true;
        protected int containerWidth; //screne width used for resizing
        protected mapField mapfield; //mapped element
        protected Bravinix.ProjectObjectModel.mapColorsCType colors = new mapColorsCType(); //fore/back colors for the ProjectObjectModel
        protected FixedWidthLabelField labelField; //the label for the fieldcontrol -- this is used for the width
        protected bool readOnly = false;

        private string validationString = null;

        public abstract void setChangeListener(EventHandler ev);
        public abstract void setEditable(bool editable);
        public abstract void resetField();
        public abstract void setColors(mapColorsCType fieldColor, mapColorsCType labelColor);
        public abstract void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener);

        public abstract object getValue();
        public abstract void setValue(object value);

        /// <summary>
        /// Row this control listens to; it changes only in addRowListener, so it stays paired with
        /// the listener registration.
        /// </summary>
        protected BravinixDataRow currentRow;

        protected UserControlContainer(ScreenInterface bravinixScreen, int containerwidth, mapField mapfield)
        {
            this.mapfield = mapfield;
            // A MenuList is built only for a non-empty item array, so either menu field may stay
            // null.
            if (mapfield.contextmenus != null && mapfield.contextmenus.Length > 0)
                contextMenu = new MenuList(mapfield.contextmenus);
            if (mapfield.menuitems != null && mapfield.menuitems.Length > 0)
                clickMenu = new MenuList(mapfield.menuitems);
            containerWidth = containerwidth;
            m_visible = mapfield.visible;
            readOnly = mapfield.@readonly;
            id = mapfield.id;
            // The Popup handler fills this menu afresh each time it opens.
            ContextMenu = new ContextMenu();
            ContextMenu.Popup += contextmenu_Popup;
        }

        protected UserControlContainer(ScreenInterface bravinixScreen, int containerwidth, mapGrid mapgrid)
        {
            // This form leaves mapfield null, attaches no ContextMenu, and fixes visible to true
            // and readOnly to false.
            if (mapgrid.contextmenus != null && mapgrid.contextmenus.Length > 0)
                contextMenu = new MenuList(mapgrid.contextmenus);
            if (mapgrid.menuitems != null && mapgrid.menuitems.Length > 0)
                clickMenu = new MenuList(mapgrid.menuitems);
            containerWidth = containerwidth;
            m_visible = true;
            readOnly = false;
            id = mapgrid.id;
        }

        public virtual mapField getMapField()
        {
            return mapfield;
        }

        /// <summary>
        /// call this if the set value doesnt' happen in the constructor
        /// </summary>
        /// <param name="row"></param>
        /// <param name="resetRequired">This will remove the record as a listener, and only do so if required</param>
        public void setValue(BravinixDataRow row, bool resetRequired)
        {
            if (resetRequired)
                resetField(); //resets the field but not the linked field -- the linked field is not valid until the row and field are set

            // A null row skips loading a value but still reaches addRowListener, which detaches
            // the control from its previous row.
            if (row != null)
            {
                object dbData = row.getCellData(getDataField());
                setValue(dbData);
            }

            addRowListener(row);
        }

        public BravinixDataRow getCurrentRow()
        {
            return currentRow;
        }

        public void addToConstrainedListeners(ScreenFieldInterface field)
        {
            if (constrainedListeners == null)
                constrainedListeners = new List<ScreenFieldInterface>();

            constrainedListeners.Add(field);
         }

        public void addRowListener(BravinixDataRow row)
        {
            // When the row is unchanged nothing happens, so repeated calls with the same row do
            // not register again; otherwise the control leaves the old row before joining the new
            // one.
            if (!(currentRow == row))
            {
                if (currentRow != null)
                    currentRow.removeListener(this);
                if (row != null)
                    row.addListener(this);
                currentRow = row;
            }
        }

        public List<ScreenFieldInterface> getConstrainedListeners()
        {
            return constrainedListeners;
        }

        public void setColors(mapColorsCType color)
        {
            // The label, when present, gets the same colours; the setForeColor family below
            // changes only this stored object and does not touch the label.
            colors = color; 
            if (labelField != null)
                labelField.setColors(color);
        }

        /// <summary>
        /// proper object is not set here
        /// </summary>
        /// <param name="color"></param>
        public void setForeColor(mapColors color)
        {
            colors.forecolor = color;
        }

        /// <summary>
        /// proper object is not set here
        /// </summary>
        /// <param name="color"></param>
        public void setBackColor(mapColors color)
        {
            colors.backcolor = color;
        }

        /// <summary>
        /// proper object is not set here
        /// </summary>
        /// <param name="color"></param>
        public void setFocusColor(mapColors color)
        {
            colors.focuscolor = color;
        }

        public int getForeColor()
        {
            // Converts the stored colour through mapColorConvert and returns the result's ToArgb
            // value.
            return mapColorConvert.mapColorToColor(colors.forecolor).ToArgb();
        }

        public int getBackColor()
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
            // Any failure, including no enclosing screen or no label control, is logged with the
            // field id instead of thrown; a null lookup result leaves the label text as it was.
            try
            {
                if (mapfield.dglabelfield != null)
                {
                    String val = getParent().getParentGrid().getDynamicString(mapfield.dglabelfield); //if availble, set the label from the grid
                    if (val != null)
                    {
                        labelField.setText(val);
                    }
                }
            }
            catch (Exception)
            {
                Logger.error("error setting label from table data field id " + mapfield.id);
            }
        }

        #region ScreenFieldInterface Members

        public bool isVisible()
        {
            return m_visible;
        }

        public virtual void showField(bool show)
        {
            // The manager is told before m_visible changes; it stays null until
            // setAssociatedManager runs.
            associatedManager.showField(this, show);
            m_visible = show;
        }

        public void makeMenu(Menu menu, int instance)
        {
            // The instance argument is not used; the click menu, which may be null, is passed to
            // the screen as is.
            getParent().getFieldMenu(menu, clickMenu, this, false);
        }

        public void contextmenu_Popup(Object sender, EventArgs e)
        {
            getContextMenu((ContextMenu)sender, 0, 0);
        }

        protected bool getContextMenu(Menu menu, int x, int y)
        {
            // Clearing first keeps repeated popups from piling up items; field items go in before
            // screen-wide ones, and the result says whether any item was added. x and y are not
            // used.
            menu.MenuItems.Clear(); //just in case
            getParent().getFieldMenu(menu, contextMenu, this, false);
            getParent().getContextMenu(menu);

            if (menu.MenuItems.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks up the control tree. Returns null when the field is not inside a
        /// BravinixPanelScreen, and the menu callers then fail on the null.
        /// </summary>
        protected BravinixPanelScreen getParent()
        {
            Control parent = Parent;
            while (parent != null && !(parent is BravinixPanelScreen))
            {
                parent = parent.Parent;
            }

            return (BravinixPanelScreen)parent;
        }

        protected bool getClickMenu(Menu menu, int x, int y)
        {
            if (clickMenu != null)
            {
                // The passed menu is ignored: a new ContextMenu gets the click items and is shown
                // at x, y through BravinixMenuItem.doTheMenu.
                ContextMenu mymenu = new ContextMenu();
            getParent().getFieldMenu(mymenu, clickMenu, this, false);
            BravinixMenuItem.doTheMenu(getParent(), x, y, mymenu);
            return true;
            }
            return false;
        }

        public bool getBravinixFieldContextMenu(Menu menu)
        {
            // Unlike getContextMenu, this adds only the field's own items and no screen-wide ones.
            if (contextMenu != null)
            {
                getParent().getFieldMenu(menu, contextMenu, this, false);
                return true;
            }
            return false;
        }

        public virtual void runItem(String itemid)
        {
        }

        public virtual void runMenu(String menuid, String pk)
        {
        }

        /// <summary>
        /// this one always came back as true
        /// </summary>
        /// <returns></returns>
        public bool isControlVisible()
        {
            // This and isControlReadOnly return true regardless of m_visible and readOnly;
            // isVisible reports the tracked visibility.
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
            fieldList.addElement(this, id);
        }

        #endregion

        #region RowChangeListenerInterface Members

        public abstract void RowFieldChanging(BravinixDataRow row, String fieldChanged, RowChangeListeners.ListenTypes _type);

        public abstract void RowFieldsChangesComplete(BravinixDataRow row);

        #endregion

        #region ScreenControlInterface Members

        public virtual void ScreenInit()
        {
        }

        #endregion

        #region ScreenControlInterface Members


        public int getControlWidth()
        {
            return Size.Width;
        }

        public int getControlHeight()
        {
            return Size.Height;
        }

        #endregion

        #region ScreenFieldInterface Members


        public string getValidationString()
        {
            // Null unless setValidationString has been called.
            return validationString; 
        }

        public void setValidationString(String val)
        {
            validationString = val;
        }

        #endregion

        #region ScreenControlInterface Members

        public void updateContainerWidth(int width, int height)
        {
            // Only the width is stored; height is ignored and no layout is redone here.
            containerWidth = width;
            
        }

        #endregion
    }
}
