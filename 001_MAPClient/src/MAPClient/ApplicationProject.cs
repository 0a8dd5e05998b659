using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// a class with a list of references to data rows (objects)
    /// so we can let them know when a row changes the value
    /// of a field.
    /// </summary>
    public class RowChangeListeners
    {
        //the array of data row objects to notify
        private List<WeakReference> listeners;
        public RowChangeListeners()
        {
            listeners = new List<WeakReference>();
        }

        /// <summary>
        /// add a row as a listener, we need to notify this row when
        /// the field changes for a currently open row.
        /// </summary>
        /// <param name="row"></param>
        public void addRowListener(RowChangeListenerInterface listener)
        {
            // Duplicates are refused by reference identity, so one screen is never notified twice
            // for a single change.
            if (findListener(listener) == null)
            {
                listeners.Add(new WeakReference(listener));
            }
        }

        /// <summary>
        /// search for a listener, in case it has already been added.
        /// </summary>
        /// <param name="listener"></param>
        /// <returns>non-null if found, null if not</returns>
        private object findListener(RowChangeListenerInterface listener)
        {
            // The list is created in the constructor and is never set to null, so this guard only
            // matters for an instance made some other way.
            if (listeners != null)
            {
                for (int i=0;i<listeners.Count;i++)
                {
                    WeakReference weakref = (WeakReference)listeners[i];
                    object obj = weakref.Target;
                    if (obj == listener)
                        return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// remove a listener from the queue.  this should be called
        /// when a screen is closed.
        /// </summary>
        /// <param name="row">BravinixDataRow</param>
        public void removeRowListener(RowChangeListenerInterface listener)
        {
            // Only the first matching entry is removed; addRowListener keeps entries unique, so
            // there is at most one.
            for (int i=0; i<listeners.Count; i++)
            {
                WeakReference weakref = (WeakReference)listeners[i];
                if (weakref.Target == listener)
                {
                    listeners.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// notify all the listeners that a field has been changed.  Also keep track of which listeners
        /// have needed to be notified.
        /// </summary>
        /// <param name="tablename">table name of changed row</param>
        /// <param name="pkvalue">pkvalue of changed row</param>
        /// <param name="fieldChanged">field that has been changed, either form the at_action_field or the at_form_event</param>
        /// <param name="changedRow">the changed row</param>
        public void notifyRowChanging(List<NotifyObject> listenersNotified, String tablename, String pkvalue, String fieldChanged, BravinixDataRow changedRow, ListenTypes type)
        {
            //this must be done in reverse order, as we may be removing some screens while others are in the
            //queue, and we don't want the toggle switch.
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                // Entries are weak references, so a closed screen that was never removed can be
                // collected; its Target then reads null and the entry is pruned here.
                WeakReference weakref = (WeakReference)listeners[i];
                RowChangeListenerInterface listener = (RowChangeListenerInterface)weakref.Target;
                // A collected listener is dropped in place, which is safe only because the loop
                // walks backwards: RemoveAt(i) shifts later entries down, and those have already
                // been visited.
                if (listener == null)
                {
                    listeners.RemoveAt(i);
                    Logger.error("listener was null for  " + pkvalue);
                    continue;
                }
                //don't notify unless we are listening either to all fields, or to this field
                if ((listener.getDataField() == null && type == ListenTypes.ROW_DELETED) || fieldChanged == listener.getDataField())
                {  
                    // Listeners are screen controls, so the call is marshalled onto the UI thread
                    // through the application form when this runs on another thread.
                    if (((Control)MapApp.getApp()).InvokeRequired)
                    {
                        MapApp.getApp().Invoke(new System.Threading.ThreadStart(delegate {
                            notifyListener(listener, listenersNotified, changedRow, fieldChanged, type);
                        }));
                    }
                    else
                    {
                        notifyListener(listener, listenersNotified, changedRow, fieldChanged, type);
                    }
                }
            }
        }

        /// <summary>
        /// do the work of notifying the listener
        /// </summary>
        /// <param name="changedRow"></param>
        /// <param name="listener"></param>
        /// <param name="listenersNotified"></param>
        /// <param name="type"></param>
        private void notifyListener(RowChangeListenerInterface listener, List<NotifyObject> listenersNotified, BravinixDataRow changedRow, 
            String field, ListenTypes type)
        {
            try
            {                    
                //add to the NotifyObject for this transaction, no matter what.
                if (listenersNotified != null)
                {
                    // The listener is recorded before RowFieldChanging runs, so it stays in the
                    // transaction's list even if the callback throws.
                    listenersNotified.Add(new NotifyObject(changedRow, listener));
                }
                // Any exception from a listener is logged and swallowed so the remaining listeners
                // are still notified.
                listener.RowFieldChanging(changedRow, field, type);
            }
            catch (Exception e)
            {
                Logger.error("error in notifyListeners", e);
            }
            return;
        }
        
        /// <summary>
        /// FIELDS_CHANGED reaches field-bound listeners; ROW_DELETED also reaches listeners whose
        /// data field is null.
        /// </summary>
        public enum ListenTypes { FIELDS_CHANGED, ROW_DELETED };
    }

 /// <summary>
 /// Contacts
 /// </summary>
    public class ContactsDataRow : OnboardDataRow
    {
        /// <summary>
        /// These indexes must match the order of names added to supportedFields, because IndexOf on
        /// that list drives the switch statements.
        /// </summary>
        private const int UID = 0;
        private const int FIRSTNAME = 1;
        private const int LASTNAME = 2;
        private const int EMAIL = 3;
        private const int HOME = 4;
        private const int MOBILE = 5;
        private const int WORK = 6;
        private const int FULLNAME = 7;

        /// <summary>
        /// Field names not in this list give an index of -1 and fall through to the base row's
        /// storage.
        /// </summary>
        private static List<String> supportedFields;

        static ContactsDataRow()
        {
            supportedFields = new List<string>();
            supportedFields.Add("UID");
            supportedFields.Add("FirstName");
            supportedFields.Add("LastName");
            supportedFields.Add("Email");
            supportedFields.Add("Home");
            supportedFields.Add("Mobile");
            supportedFields.Add("Work");
            supportedFields.Add("FullName");
        }
        private Microsoft.WindowsMobile.PocketOutlook.Contact contact;
        public ContactsDataRow(BravinixDataTable dataTable, String pkValue)
            : base(dataTable)
        {
        }

        protected override List<string> getSupportedFields()
        {
            return supportedFields;
        }

        /// <summary>
        /// set the value for a field
        /// </summary>
        /// <param name="fieldname"></param>
        /// <param name="val"></param>
        public override void setCellData(String fieldname, Object val, bool notify, List<NotifyObject> listenersNotified)
        {
            try
            {
                Microsoft.WindowsMobile.PocketOutlook.Contact localContact = null;
                // A new record gets a fresh Contact on its first write; an OutlookSession is held
                // open while it is constructed.
                if (isNewRecord() && contact == null)
                {
                    using (new Microsoft.WindowsMobile.PocketOutlook.OutlookSession())
                    {
                        localContact = new Microsoft.WindowsMobile.PocketOutlook.Contact();
                        contact = localContact;
                        isCopy = false;
                    }
                } else
                {
                    localContact = contact;
                }

                // The field name may be qualified as "table.field"; when there is no dot, IndexOf
                // returns -1 and Substring(0) keeps the whole name.
                int dotIndex = fieldname.IndexOf(".");
                String fieldnm = fieldname.Substring(dotIndex + 1);

                if (localContact != null)
                {
                    int fld = supportedFields.IndexOf(fieldnm);
                    switch (fld)
                    {
                        // UID is the Outlook item id and cannot be assigned, so writes to it are
                        // ignored, and no notification is sent.
                        case UID:
                            return;
                        case FIRSTNAME:
                            localContact.FirstName = Convert.ToString(val);
                            //since potentially any of these could be a name that we're concatenating to fullname,
                            //always notify
                            contactFieldChanged(localContact, fieldname, notify, listenersNotified);
                            break;
                        case LASTNAME:
                            localContact.LastName = Convert.ToString(val);
                            contactFieldChanged(localContact, fieldname, notify, listenersNotified);
                            break;
                        case EMAIL:
                            localContact.Email1Address = Convert.ToString(val);
                            contactFieldChanged(localContact, fieldname, notify, listenersNotified);
                            break;
                        case HOME:
                            localContact.HomeTelephoneNumber = Convert.ToString(val);
                            contactFieldChanged(localContact, fieldname, notify, listenersNotified);
                            break;
                        case MOBILE:
                            localContact.MobileTelephoneNumber = Convert.ToString(val);
                            contactFieldChanged(localContact, fieldname, notify, listenersNotified);
                            break;
                        case WORK:
                            localContact.BusinessTelephoneNumber = Convert.ToString(val);
                            contactFieldChanged(localContact, fieldname, notify, listenersNotified);
                            break;
                        // FullName is derived from LastName and FirstName, so nothing is stored;
                        // only listeners are notified.
                        case FULLNAME:
                            contactFieldChanged(localContact, fieldname, notify, listenersNotified);
                            break;
                        default:
                            base.setCellData(fieldname, val, notify, listenersNotified);
                            break;
                    }
                }
                else
                {
                    // With no contact behind the row, the unqualified name is passed to the base
                    // storage through the three-argument overload.
                    setCellData(fieldnm, val, notify);
                }
            }
            catch (Exception e)
            {
                Logger.error("ContactsDataRow -> setCellData: " + fieldname + " " + val, e);
            }
        }

        /// <summary>
        /// save an existing contact, then notify the listeners and update the time stamp.
        /// </summary>
        private void contactFieldChanged(Microsoft.WindowsMobile.PocketOutlook.Contact localContact, String fieldname, bool notify, List<NotifyObject> listenersNotified)
        {
            // New records are not yet in the contact store, so Update is skipped; commitRow adds
            // them instead.
            if (!isNewRecord())
                localContact.Update();
            if (notify)
                Listeners.notifyRowChanging(listenersNotified, getTablename(), getPKValue(), fieldname, this, RowChangeListeners.ListenTypes.FIELDS_CHANGED);
            updateTimeStamp();
        }

        /// <summary>
        /// contact is set via a search of the contacts table, since we can't/shouldn't
        /// create contact objects right now.
        /// </summary>
        /// <param name="contact"></param>
        public void setContact(ref Microsoft.WindowsMobile.PocketOutlook.Contact contact)
        {
            this.contact = contact;
        }

        public void commitRow()
        {
            if (contact != null)
            {
                using (Microsoft.WindowsMobile.PocketOutlook.OutlookSession session = new Microsoft.WindowsMobile.PocketOutlook.OutlookSession())
                {
                    // A contact found by search is already in the store and is left as is; only a
                    // contact not yet stored is added, and its ItemId then becomes the row's
                    // primary key.
                    if (!session.Contacts.Items.Contains(contact))
                    {
                        session.Contacts.Items.Add(contact);
                        setPKValue(contact.ItemId.ToString());
                    }
                }
            }
        }
       
        /// <summary>
        /// get Onboard data
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected override Object getOnboardCellData(String name)
        {
            if (name == null)
                return null;

            // The field is copied into a local so the rest of the method uses one reference.
            Microsoft.WindowsMobile.PocketOutlook.Contact c = contact;
            if (c == null)
                return getSuperCellData(name);

           
            int dotIndex = name.IndexOf(".");
            String fieldname = name.Substring(dotIndex + 1);
            // name was already checked above, so this test can never be true here.
            if (name == null)
                return null;
            
            int fld = supportedFields.IndexOf(fieldname);
            object obj = null;
            switch (fld)
            {
                case UID:
                    return c.ItemId.ToString();
                case FIRSTNAME:                    
                    obj= c.FirstName;break;
                case LASTNAME:                    
                    obj= c.LastName;break;
                case EMAIL:                    
                    obj= c.Email1Address;break;
                case HOME:                    
                    obj= c.HomeTelephoneNumber;break;
                case MOBILE:
                    obj = c.MobileTelephoneNumber;break;
                case WORK:
                    obj = c.BusinessTelephoneNumber;break;
                case FULLNAME:
                    // Example: LastName "Smith" and FirstName "Ann" give "Smith,Ann", with no
                    // space after the comma.
                    obj = c.LastName + "," + c.FirstName;break;
                default:
                    obj= getSuperCellData(name);break;
            }
            return obj;
        }
    }

 
    /// <summary>
    /// used as a bindable object when accessing fields via the Lua scripting language.
    /// <para/>
    /// allows users to set/get some aspects of the fields properties in a simple way that fits well
    /// with Lua.
    /// </summary>
    public class MapFieldWrapper : LuaInterfaceLite.LuaBindable
    {
        private ScreenFieldInterface field;
        private List<System.Reflection.MethodInfo> luaMethods;
        public MapFieldWrapper(ScreenFieldInterface field)
        {
            this.field = field;
        }
        /// <summary>
        /// a property that returns the value in the field, only usable for simple fields, like a text box.
        /// will simply return null for a button, for example.
        /// <para/>
        /// getters and setters usable from the Lua script.
        /// </summary>
        public Object value
        {
            set
            {
                // Wrapped script objects are unwrapped so the field receives the underlying .NET
                // object.
                if (value is LuaInterfaceLite.LuaBindableObject)
                    field.setValue(((LuaInterfaceLite.LuaBindableObject)value).getObject());
                else
                    field.setValue(value);
            }
            get
            {
                try
                {
                    // Date fields are returned as their ToString text; getValue returning null
                    // throws here, and the catch turns that into a null result.
                    if (field is DateEditField)
                        return field.getValue().ToString();

                    Object val = field.getValue();
                    // Byte arrays are returned as they are, since ToString would only give the
                    // type name; every other non-null value becomes a string.
                    if (val != null && !(val is byte[]))
                    {
                        return val.ToString();
                    }
                    else if (val is byte[])
                    {
                        return val;
                    }
                    else // null value
                    {
                        return null;
                    }
                    
                } catch (Exception e) {
                    return null;
                }
            }
        }

        /// <summary>
        /// set/get the visibility on a field.
        /// </summary>
        public bool visible
        {
            set
            {
                //if this is a class that has a concept of showing the label, we can use this to control visibility
                //will be either the MapDateCtrl, MapButtonField or DropDownField
                field.showField(value);
            }
            get
            {
                return field.isControlVisible();
            }
        }


        public bool @readonly
        {
            set { field.setEditable(value); }
            get { return field.isControlReadOnly(); }
        }

        public bool show
        {
            set { field.showField(value); }
        }
        public int forecolor
        {
            set
            {
                // FromArgb(int) reads the int as 0xAARRGGBB, so a script value such as 0xFF0000
                // has alpha 0.
                Color c = Color.FromArgb(value);
                field.setForeColor(mapColorConvert.colorToMapColor(c));
            }
            get
            {
                return field.getForeColor();
            }
        }

        public int backcolor
        {
            set
            {
                Color c = Color.FromArgb(value);
                field.setBackColor(mapColorConvert.colorToMapColor(c));
            }
            get
            {
                return field.getBackColor();
            }
        }
        

        public String validation
        {
            set
            {
                field.setValidationString(value);
            }
            get
            {
                return field.getValidationString();
            }
        }

     
        #region IBindable interface
        /// <summary>
        /// converts simple string names into a property from this class.
        /// </summary>
        /// <param name="lua">the Lua instance being executed</param>
        /// <param name="name">name of the property</param>
        /// <returns></returns>
        public Object getLuaIndexedValue(LuaInterfaceLite.Lua lua, String name)
        {
            if (field == null)
            {
                throw new LuaInterfaceLite.LuaException("Field is null");
            }
            if (name == "value")
            {
                try
                {
                    if (field is DateEditField)
                        return field.getValue().ToString();
                    // Unlike the value property, this cast throws for non-string values, and the
                    // catch then returns null to the script.
                    return (string)field.getValue();
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else if (name == "visible") return visible;
            else if (name == "readonly") return @readonly;
            else if (name == "show") return field.isControlVisible();
            else if (name == "forecolor") return forecolor;
            else if (name == "backcolor") return backcolor;
            else if (name == "validation") return validation;
            return null;
        }

        /// <summary>
        /// get a list of methods that are actually arranged in rank order
        /// by how many parameters the method has so we can match at the
        /// highest rank when using the Lua runtime
        /// </summary>
        /// <returns></returns>
        public List<System.Reflection.MethodInfo> getMethods()
        {
            if (luaMethods == null)
            {
                luaMethods = new List<System.Reflection.MethodInfo>();
                luaMethods.Add(typeof(MapFieldWrapper).GetMethod("runMenu"));
                luaMethods.Add(typeof(MapFieldWrapper).GetMethod("action"));
                luaMethods.Add(typeof(MapFieldWrapper).GetMethod("setFocus"));
            }
            return luaMethods;
        }

        /// <summary>
        /// call action on a field, for Lua.  So,ex.
        /// <para/>
        /// FORMS:F0.runMenu("MENU-0");
        /// </summary>
        /// <param name="menuId"></param>
        public void runMenu(String menuId)
        {
            field.runItem(menuId);
        }

        /// <summary>
        /// used for Lua calls, perform an action on the MapFieldWrapper
        /// for example;
        /// @FORM:GS1_2_FORM.action(1);
        /// will perform a mapActionTypes.action1 on the screen.
        /// </summary>
        /// <param name="i">int value of mapActionTypes</param>
        public void action(int i)
        {
            // Integers that are not mapActionTypes members are logged and ignored instead of being
            // cast.
            if (Enum.IsDefined(typeof(mapActionTypes), i))
            {
                mapActionTypes mapAction = (mapActionTypes)i;
                BravinixTrigger.executeFieldAction(mapAction, null, field, true);
            }
            else
            {
                Logger.error("field action type error: " + i);
            }
        }

        public void setFocus()
        {
            try
            {
                ((Control)(object)field).Focus();
            }
            catch (Exception e)
            {
                Logger.error("set focus failed for: " + ((ScreenFieldInterface)field).ToString(), e);
            }
        }
        #endregion

    }

    public class NotesBoxField : HorizontalBorderLayoutManager, ScreenFieldInterface, RowChangeListenerInterface
    {
        public const int TEXT = 0;
        public const int EMAIL = 1;
        private System.Drawing.Size holdSize;
        private FixedWidthField editField;
        private int lastNumLines;
        private static int defaultMaxLines = 10;
        private bool elasticHeight = false;
        private int wrapChars;
        public class TextBoxChangeEventArg : EventArgs
        {
            public TextBoxChangeEventArg()
            {
            }
        }
        private int maxLines;
        public static NotesBoxField Create(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth)
        {
            return new NotesBoxField(mapfield, bravinixScreen, containerWidth);
        }
        private NotesBoxField(mapField mapfield, ScreenInterface bravinixScreen, int containerWidth)
            :base(mapfield, bravinixScreen, containerWidth)
        {
            int fontSize = (int)(this.Font.Size);
            // This clamped value is never used afterwards; the font below is built from the
            // unclamped Font.Size.
            if (fontSize < 8) fontSize = 8;
            System.Drawing.Font editFont = new System.Drawing.Font(FontFamily.GenericMonospace, this.Font.Size, this.Font.Style);
            System.Drawing.Graphics g = CreateGraphics();
            string testSize = "W";
            // The width of a "W" in the monospace font sets the character cell used to count how
            // many characters wrap onto one line.
            SizeF charSize = g.MeasureString(testSize, editFont);
            bool readOnly = mapfield.@readonly || !mapfield.focusable;
            editField = new FixedWidthField(this, mapfield.value, 80, 0, editFont, readOnly);
            editField.LineHeight = (int)charSize.Height;
            editField.setMultipleLine(true, (short)Lines);
            lastNumLines = Lines;
            this.Controls.Add(editField.Control);
            
                        this.Width = mapfield.getWidth(containerWidth);
            // When the field has a title, the label gets the full field width; otherwise the label
            // is removed and the edit box sits at the top.
            int titlewidth = mapfield.getTitleWidth(Width) > 0 ? Width : 0;  //border
            setLabel(mapfield.title, mapfield.visible, titlewidth, this.Font);
            if (titlewidth == 0)
            {
                this.Controls.Remove(labelField);
            }
            editField.BorderStyle = mapfield.border ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;
            editField.Top = titlewidth==0?MapGlobal.fieldPadding : (labelField.Bottom - 0 + MapGlobal.fieldPadding);
            editField.TextChanged += new System.EventHandler(editField_TextChanged);
            editField.Tag = this;
           
            int widthpad = FontUtilities.resizeWidth_X(13);
            if (editField.BorderStyle== BorderStyle.FixedSingle)
                widthpad = FontUtilities.resizeWidth_X(16);
            // wrapChars is the number of whole characters that fit after padding, with wider
            // padding when a border is drawn. Example: a client width of 213 with padding 13 and a
            // 10-pixel cell gives 20 characters.
            wrapChars = (int)((editField.ClientRectangle.Width-widthpad)/charSize.Width);
            // The height is the configured line count times the line height, plus top and bottom
            // padding; it is not recalculated later when the text grows.
            editField.Height = (editField.LineHeight * (lastNumLines)) + (2 * MapGlobal.textPadding); 
            this.Height = editField.Bottom;
            maxLines = defaultMaxLines;
            // A field configured with more lines than the default raises the cap to its own line
            // count.
            if (Lines > maxLines)
                maxLines = Lines;
            if (editField.Text != "")
            {
                NotesBoxField.TextBoxChangeEventArg tbea = new NotesBoxField.TextBoxChangeEventArg();
                // The handler is called directly so the line count is worked out for text that was
                // present before the handler had anything to react to.
                editField_TextChanged(new object[]{}, tbea);
            }
            editField.Control.ContextMenu = new ContextMenu();
            editField.Control.ContextMenu.Popup += new System.EventHandler(this.contextmenu_Popup);
            editField.Control.Click += new System.EventHandler(Control_Click);            
            this.GotFocus += new System.EventHandler(this.OnGotFocusEvent);
        }

        protected void OnGotFocusEvent(object sender, System.EventArgs e)
        {
            editField.setFocus();
        }

        public int Lines
        {
            get
            {
                if (mapfield.lines == null || mapfield.lines == "")
                    return 1;
                // Convert.ToInt32 throws a FormatException for non-numeric text.
                return Convert.ToInt32(mapfield.lines);
            }
        }

        private void editField_TextChanged(object sender, EventArgs e)
        {
            int linesInText = StringUtility.Wrap(editField.Text, wrapChars);
            // Elastic mode turns on once the wrapped text exceeds the current line count, and it
            // never turns back off; after that lastNumLines follows the text both up and down.
            if (linesInText > lastNumLines && !elasticHeight)
            {
                elasticHeight = true;
            }
            if (elasticHeight)
            {
                if (linesInText != lastNumLines)
                {
                    lastNumLines = linesInText;
                }
            }
        }
        public override void addFieldsToManager(PanelFieldManager mgr, 
            System.EventHandler changelistener, System.EventHandler focusListener)
        {
            // A saved size is restored when the field is added to a manager again.
            if (holdSize != Size.Empty) this.Size = holdSize;
            mgr.Add(this);
            associatedManager = mgr;
            setChangeListener(changelistener);
            editField.GotFocus += focusListener;
        }

        public override void setChangeListener(System.EventHandler listener)
        {
            if (listener != null)
            {
                editField.TextChanged += listener;
            }
        }
        public override void setColors(mapColorsCType fieldcolors, mapColorsCType labelColor)
        {
            base.setColors(labelColor);
            editField.setColors(fieldcolors);
            this.BackColor = mapColorConvert.mapColorToColor(labelColor.BackColor);
        }
        public override Object getValue()
        {
            String returnvalue = editField.getFullText();

            //Convert newlines back so we can write them in the datafile.
            returnvalue = StringUtility.replaceAll(returnvalue, "\n", "&#10;");
            returnvalue = StringUtility.replaceAll(returnvalue, "\r", "&#13;");


            return returnvalue;
        }

        public String getText()
        {
            return editField.getFullText();
        }

        public override void setValue(Object value)
        {
            if (value != null)
            {
                String s1 = value.ToString();
                //Convert newlines for display.
                s1 = StringUtility.replaceAll(s1, "&#10;", "\n");
                s1 = StringUtility.replaceAll(s1, "&#13;", "\r");

                editField.Text = s1;
            }
            else
            {
                editField.Text = "";
            }
        }

        public override void setForeColor(mapColors color)
        {
            editField.setForeColor(color);
        }

        public override void setBackColor(mapColors color)
        {
            editField.setBackColor(color);
        }

        public override void setFocusColor(mapColors color)
        {
            editField.setFocusColor(color);
        }

        public override void resetField()
        {
            if (mapfield.value != null)
            {
                String s1 = mapfield.value;
                //Convert newlines for display.
                s1 = StringUtility.replaceAll(s1, "&#10;", "\n");
                s1 = StringUtility.replaceAll(s1, "&#13;", "\r");


                editField.Text = s1;
            }
            else
            {
                editField.Text = "";
            }
            setColors(mapfield.getColors(), mapfield.getDefaultColors());
        }

        public int Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
                editField.Width = value;
            }
        }

        public override void setEditable(bool editable)
        {
            if (editField.ReadOnly != !editable)
            {
                // Resetting lastNumLines to 0 makes the next text change count the lines again and
                // enter elastic mode.
                lastNumLines = 0;
                editField.ReadOnly = !editable;
            }
        }

        public void onUndisplay()
        {
            if (currentRow != null)
            {
                currentRow.removeListener(this);
            }
        }

        public override void RowFieldChanging(BravinixDataRow row, String fieldChanged, RowChangeListeners.ListenTypes type)
        {            
                setValue(row, false);
        }

        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
            getFieldList().processFieldChanged(this);
        }
        private void Control_Click(object sender, System.EventArgs e)
        {
            ContextMenu menu = new ContextMenu();
            getClickMenu(menu, 0, 0);
        }
        #region ScreenFieldInterface Members

        public bool handleKeyDown(object sender, KeyEventArgs e)
        {
            // Cursor position is estimated from fixed-width wrapping to decide whether the caret
            // is on the edge line, for arrow-key handling.
            bool firstLine = lastNumLines == 1 || (editField.SelectionStart >= ((lastNumLines-1) * (wrapChars-1)));
            bool firstX = editField.SelectionStart < (wrapChars - 1);
            return editField.handleKeyDown(e.KeyCode, firstLine, firstX);
        }
        #endregion
        public void updateContainerWidth(int width, int height)
        {
            containerWidth = width;
            this.Width = getPreferredWidth();
            labelField.Width = mapfield.getTitleWidth(Width);

            // The edit box is set 10 pixels narrower than the field; the constructor path through
            // Width keeps them the same width.
            editField.Width = getPreferredWidth()-10;
            this.Invalidate();

        }

        void ScreenFieldInterface.setValidationString(string a)
        {
            setValidationString( a);
        }
    }

    /// <summary>
    /// this is a label field with special drawing of the background, specifically
    /// to make it look like a tab.
    /// </summary>
    public class TextTab : Control
    {
        private bool selected = false;
        private DataFieldManager dataFieldManager;

        private MenuList menuitems;
        private DataFieldManager m_dataFieldMgr;
        private mapColorsCType colors = new mapColorsCType();

        private BravinixPanelScreen screen;
        private bool visible;
        private bool hasFocus;


        public TextTab(String text, int width, int tabheight, Font font, bool active,
            mapOption mapoption, 
            mapMenuItem [] menuitems,
            BravinixPanelScreen screen,
            bool visible)
        {
            this.menuitems = new MenuList(menuitems);
            this.Width = (int)(width * FontUtilities.ResizeWidthFactor);
            Text = text;
            this.Height = tabheight;
            TabStop = active;
            Enabled = active;
            Font = font;
            this.screen = screen;
            this.visible = visible;
            GotFocus += new EventHandler(TextTab_GotFocus);
            LostFocus += new EventHandler(TextTab_LostFocus);
        }

        void TextTab_LostFocus(object sender, EventArgs e)
        {
            hasFocus = false;
            Invalidate();
        }

        void TextTab_GotFocus(object sender, EventArgs e)
        {
            hasFocus = true;
            Invalidate();
        }
        public DataFieldManager getDataFieldManager()
        {
            return dataFieldManager;
        }



        /// <summary>
        /// tab is active,mark that in the label.  If non-active, repaint the bottom to make
        /// it look like a souped up label.
        /// </summary>
        /// <param name="sel"></param>
        public void setSelected(bool sel)
        {
            
            if (sel)
            {
                Focus();
            }
            selected = sel;
            if (!selected)
            {
                Invalidate();
            }
        }


        public DataFieldManager dataFieldMgr
        {
            get { return m_dataFieldMgr; }
            set { m_dataFieldMgr = value; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// paint with some wacky graphics, stolen a little bit from winmoLabel
        /// got a bit more complicated when I decided to make the tabs rounded, and
        /// still get the nice shadows on those rounded corners.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!visible) return;
            Graphics g = e.Graphics;

            // GDI drawing uses a raw DC, and the Graphics object can neither measure nor draw while
            // it is out: the text is measured here, and the shadow and text drawn after ReleaseHdc.
            SizeF size = e.Graphics.MeasureString(Text, Font);
            IntPtr hdc = g.GetHdc();
            Color backColor = Color.White;

            if (hasFocus)
            {
                backColor = mapColorConvert.mapColorToColor(colors.focuscolor);
            }
            else
            {
                backColor = mapColorConvert.mapColorToColor(colors.backcolor);
            }

            //all this BGR and RGB stuff is good for password minds, it really gets the brain going.
            Color tempbkgr = Color.FromArgb(backColor.B, backColor.G, backColor.R);
            uint rgbBorder = (uint)Win32.RGB(mapColorConvert.mapColorToColor(colors.bordercolor));
            uint rgb = (uint)Win32.RGB(tempbkgr);

            IntPtr hpen = Win32.CreatePen(Win32.PS_SOLID, 1, rgbBorder);
            IntPtr holdPen = Win32.SelectObject(hdc, hpen);

            //The round rect title bar is much larger than the others, don't want it to have rounded
            //corners at the bottom.
            int winw, winh;
            winw = this.Width;
            // Twice the height pushes the bottom rounded corners below the control, so only the
            // top corners show as rounded.
            winh = this.Height * 2;
            int roundAmt = (int)(6 * FontUtilities.ResizeHeightFactor);

            // The first pass draws with the default brush; the second pass repeats the shape with
            // the background brush selected.
            Win32.RoundRect(hdc, 0, 0,
                winw + 0, winh + 0, roundAmt, roundAmt);

            IntPtr hBrushSolid = Win32.CreateSolidBrush(rgb);
            IntPtr holdBrush = Win32.SelectObject(hdc, hBrushSolid);


            Win32.RoundRect(hdc, 0, 0,
                        winw + 0, winh + 0, roundAmt, roundAmt);

            int xloc = 0;
            if (size.Width < Width)
            {
                xloc = Convert.ToInt32(((Width - size.Width) / 2));
            }

            if (selected)
            {
                //draw the blue bar underneath the tab
                if (!colors.isFocused)
                {
                    Color c = mapColorConvert.mapColorToColor(colors.focuscolor);
                    IntPtr hBarBrush = Win32.CreateSolidBrush((uint)Win32.RGB(Color.FromArgb(c.B, c.G, c.R)));
                    IntPtr hReplacedBrush = Win32.SelectObject(hdc, hBarBrush);
                    // The brush that was replaced here is the hBrushSolid created above; it is
                    // deleted now, and holdBrush is restored at the end.
                    Win32.DeleteObject(hReplacedBrush);

                    int textsize = (int)size.Width;
                    Win32.RoundRect(hdc, xloc-4, MapGlobal.textPadding-1,
                        xloc+textsize+4, (Height - MapGlobal.textPadding + 1), 8, 8);
                }
            }
            // The original pen and brush are selected back before deleting the created objects,
            // because GDI objects must not be deleted while they are selected into a DC.
            hpen = Win32.SelectObject(hdc, holdPen);
            Win32.DeleteObject(hpen);
            hBrushSolid = Win32.SelectObject(hdc, holdBrush);
            Win32.DeleteObject(hBrushSolid);

            g.ReleaseHdc(hdc);
            if (!selected)
            {
                Brush shadowBrush = new SolidBrush(mapColorConvert.mapColorToColor(colors.bordercolor));
                g.FillRectangle(shadowBrush, 0, Height - 2,
                    Width + 1, 3);
                shadowBrush.Dispose();
            }

            Brush brush = null;
            if (Enabled)
            {
                brush = new SolidBrush(mapColorConvert.mapColorToColor(colors.forecolor));
            }
            else
            {
                brush = new SolidBrush(Color.DarkGray);
            }

            RectangleF rect = new RectangleF(xloc,
                MapGlobal.textPadding,
                Width - MapGlobal.textPadding+1,
                Height - MapGlobal.textPadding+1);
            e.Graphics.DrawString(Text, Font,
                brush, rect);
            brush.Dispose();

        }

        public void setColors(mapColorsCType color)
        {
            colors = color;
        }

        public void setFocusable(bool value)
        {
            Invalidate();
            Enabled = value;
            TabStop = value;
        }

        public void setVisible(bool value)
        {
            Invalidate();
            Visible = value;
            TabStop = value;
        }
        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // The first click focuses the tab, and a click while it already has focus opens its
            // menu.
            if (Focused)
            {
                screen.showMenu(menuitems, 0, 0);
            } else
            {
                Focus();
            }
        }

        public bool isHeaderVisible()
        {
            return visible;
        }


    }
}
