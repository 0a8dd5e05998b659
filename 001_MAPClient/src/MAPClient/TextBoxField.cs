/*
 * Builds a labelled single-value input field from a mapField description, with a FixedWidthField
 * editor and a BorderField to its right, and adapts its behaviour to the mapFieldType it is given.
 * Password text is masked, phone and email taps offer dial or compose menu items, and GPS fields
 * keep their coordinates in gpsLocation while the editor shows status text. After construction,
 * addFieldsToManager adds the field to its panel manager and wires focus and change listeners. Row
 * callbacks push row values in with field-change reporting suppressed, then report once when the
 * row's changes complete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Bravinix.ProjectObjectModel;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Diagnostics;

namespace MAPClient
{
    public class TextBoxField : HorizontalBorderLayoutManager, ScreenFieldInterface, RowChangeListenerInterface, BarCodeClientInterface
    {
        /// <summary>
        /// getText, getValue, setValue and resetField branch on this value, while editField_Click
        /// tests mapfield.type instead; for BarCodeField this is always textbox.
        /// </summary>
        private mapFieldType fieldType;
        private FixedWidthField editField;

        /// <summary>when using embedded fields the layout managers can't be added
        /// to the containing manager until after it has been constructed
        /// So we save the size here, call add() later, and change the size back
        /// </summary>
        private Size holdSize;

        EventHook eventHook;

        /// <summary>
        /// Empty means no location; gpsHasLocation also treats a lone comma or a zero coordinate as
        /// none.
        /// </summary>
        string gpsLocation; //String of two doubles latitude,longitude

        private bool foronlinesearch;

        private static EventHandler el;

        private static string googleApiKey = "YOUR_GOOGLE_MAPS_API_KEY";
        /// <summary>
        /// These are status texts shown in the editor for GPS fields; the coordinates themselves
        /// stay in gpsLocation.
        /// </summary>
        private static string noGpsMenu = "No Location. Click for retry";
        private static string gpsMenu = "Click for GPS Menu";
        private static string foundGpsMenu = "Location returned. Click for GPS Menu";
        private static string locationFound = "Location found. Click to view.";

        /// <summary>
        /// Flag values that MakeCall writes into PhoneMakeCallInfo.dwFlags.
        /// </summary>
        private static long PMCF_DEFAULT = 1L;
        private static long PMCF_PROMPTBEFORECALLING = 2L;

        /// <summary>
        /// Every member is pointer-sized; MakeCall sets cbSize, dwFlags and pszDestAddress and
        /// leaves the other pointers zero.
        /// </summary>
        private struct PhoneMakeCallInfo
        {
            public IntPtr cbSize;
            public IntPtr dwFlags;
            public IntPtr pszDestAddress;
            public IntPtr pszAppName;
            public IntPtr pszCalledParty;
            public IntPtr pszComment;
        }

        public static TextBoxField Create(mapField mapfield, mapFieldType type, ScreenInterface bravinixScreen, int containerWidth) {
            return new TextBoxField(mapfield, type, bravinixScreen, containerWidth);
        }

        public TextBoxField(mapField mapfield, mapFieldType type, ScreenInterface bravinixScreen, int containerWidth) : base(mapfield, bravinixScreen, containerWidth)
        {
            fieldType = type;
            
            // Input mode handed to FixedWidthField: 1 for phone, 2 for email, 0 for every other
            // type.
            short ipMode = 0;

            if (type == mapFieldType.phone)
            {
                ipMode = 1;
            }
            else if (type == mapFieldType.email)
            {
                ipMode = 2;
            }
            else if (type == mapFieldType.gpslocation) {
                ipMode = 0;
            }
            
            // The editor is read-only if the field is marked readonly or cannot take focus.
            bool readOnly = mapfield.@readonly || !mapfield.focusable;
            int width = mapfield.getWidth(containerWidth);
            int titleWidth = mapfield.getTitleWidth(width);
            this.editField = new FixedWidthField(this, mapfield.value, Convert.ToInt32(mapfield.maxchars),
                ipMode, this.Font, readOnly);
            this.editField.BorderStyle = mapfield.border ? BorderStyle.FixedSingle : BorderStyle.None;
            // Password fields are forced to a single line when the inner control is a TextBox, and
            // every character is masked with '*'.
            if (type == mapFieldType.password)
            {
                if (this.editField.Control != null && this.editField.Control is TextBox)
                {
                    ((TextBox)this.editField.Control).Multiline = false;
                }
                this.editField.setPasswordChar('*');
            }
            setLabel(mapfield.title, mapfield.visible, titleWidth, this.Font);
            this.Controls.Add(this.editField.Control);

            this.labelField.Top = FontUtilities.resizeHeight_X(2); // text box is shifted down visually by 2 pixels.  ours has a line under it
            // Height here resolves to the new property declared below, so the value passes through
            // calculateHeight. A borderless editable field gets 6 scaled pixels of extra room and
            // others get 1; on a 480x640 screen, resizeHeight_X(6) is round(9.6) = 10.
            if (!mapfield.border && !readOnly)
            {
                this.Height = editField.Height + FontUtilities.resizeHeight_X(6);
            }
            else
            {
                this.Height = editField.Height + FontUtilities.resizeHeight_X(1);
            }
            this.labelField.TextAlign = ContentAlignment.TopRight;

            this.editField.HorizontalTextAlign = mapfield.align == mapAlign.center ?
                HorizontalAlignment.Center : mapfield.align == mapAlign.right ? HorizontalAlignment.Right :
                HorizontalAlignment.Left;

            // The editor starts at titleWidth and is 10 narrower than what remains: width 240 with
            // titleWidth 80 gives Left 80 and Width 150.
            this.editField.Left = titleWidth;
            this.editField.Width = width - titleWidth - 10; // 5mm for the line

            // The border control sits at the editor control's right edge, inside the 10 pixels
            // kept free above, and matches the editor's height.
            border = new BorderField(editField.Control.Height);
            this.Controls.Add(border);
            border.Location = new Point(editField.Control.Right, 0);
            // The Tag points back to this field, so code that holds only the editor can reach its
            // owner.
            editField.Tag = this;

            this.Width = width;

            // Taps on the inner control arrive through EventHook as MouseDown and are handled by
            // editField_Click.
            eventHook = new EventHook(this.editField.Control);
            eventHook.MouseDown += new MouseEventHandler(editField_Click); 

            // A GPS field starts with mapfield.value as its coordinates; the editor shows that
            // same raw value until setValue or resetField replaces the text.
            if (type == mapFieldType.gpslocation) {
                gpsLocation = mapfield.value;
            }

            // The field and its editor share one context menu, which contextmenu_Popup handles
            // each time it pops up.
            ContextMenu cm = new ContextMenu();
            this.ContextMenu = cm;
            this.editField.ContextMenu = cm;
            cm.Popup += new EventHandler(contextmenu_Popup);
            // Focus landing on the field is handed to the editor through setFocus.
            this.GotFocus += new System.EventHandler(this.OnGotFocusEvent);
        }        

        protected void OnGotFocusEvent(object sender, EventArgs e)
        {
            this.editField.setFocus();
        }

        /// <summary>
        /// Order: restore any held size, add the field to the manager, then hook the focus and
        /// change listeners to the editor.
        /// </summary>
        public override void addFieldsToManager(PanelFieldManager mgr, EventHandler changelistener, EventHandler focusListener)
        {
            if (holdSize != Size.Empty)
            {
                this.Size = holdSize;
            }
            mgr.Add(this);
            associatedManager = mgr;
            editField.GotFocus += focusListener;
            setChangeListener(changelistener);
        }

        public override void setChangeListener(EventHandler listener)
        {
            // A null listener is ignored. Each call adds another sutalrovikion, so repeated calls
            // fire the listener more than once.
            if(listener != null)
                this.editField.TextChanged += listener;
        }

        public override void setColors(mapColorsCType fieldcolors, mapColorsCType labelColor)
        {
            base.setColors(labelColor);
            editField.setColors(fieldcolors);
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
        

        /// <summary>
        /// For GPS fields, the stored coordinate string is returned, not the status text on screen.
        /// </summary>
        public String getText()
        {
            if (fieldType == mapFieldType.gpslocation) {
                return gpsLocation;
            }
            return editField.getFullText();
        }

        /// <summary>
        /// Uses the same split as getText, except that non-GPS fields return editField.Text instead
        /// of getFullText.
        /// </summary>
        public override object getValue()
        {
            if (fieldType == mapFieldType.gpslocation) {
                return gpsLocation;
            }

            return editField.Text;
        }

        /// <summary>
        /// The inhibit flag is set around setValue so that writing the row's value into the editor
        /// is not reported as a user change; RowFieldsChangesComplete then reports the field once.
        /// </summary>
        public override void RowFieldChanging(BravinixDataRow row, String fields, RowChangeListeners.ListenTypes type)
        {
            this.getFieldList().setInhibitFieldChanges(true);
            setValue(row, false);
            this.getFieldList().setInhibitFieldChanges(false);
        }

        public override void RowFieldsChangesComplete(BravinixDataRow row)
        {
            this.getFieldList().processFieldChanged(this);
        }

        /// <summary>
        /// Null, empty, "0.000000,0.000000" and "0.0,0.0" clear the location and show gpsoutput;
        /// any other string, such as "51.5,-0.1", is stored and shown as locationFound.
        /// </summary>
        public void setGpsValue(String gpsStr, string gpsoutput)
        {
            if (gpsStr == null || gpsStr == "" || gpsStr == "0.000000,0.000000" || gpsStr=="0.0,0.0") {
                gpsLocation = "";
                this.editField.Text = gpsoutput;
            } else {
                gpsLocation = gpsStr;
                this.editField.Text = locationFound;
            }
        }

        /// <summary>
        /// GPS fields store the value's string, or empty for null, and show gpsMenu whether or not
        /// a location was given. Other types show the value's string, and a null value reloads the
        /// field's defaults through resetField.
        /// </summary>
        public override void setValue(object value)
        {
            if (fieldType == mapFieldType.gpslocation) {
                if (value == null) {
                    gpsLocation = "";
                } else {
                    gpsLocation = value.ToString();
                }

                editField.Text = gpsMenu;

                return;
            }

            if (value != null)
            {
                editField.setText(value.ToString());
            }
            else
            {
                resetField();
            }
        }

        /// <summary>
        /// A read-only GPS field judges mapfield.value, while an editable one judges gpsLocation,
        /// and a value of HERE in any letter case starts a new fix. Non-GPS fields reload
        /// mapfield.value, or empty if it is null, and reset their colours. Every path ends by
        /// calling addRowListener(null).
        /// </summary>
        public override void resetField()
        {
            string txt = "";
            if (fieldType == mapFieldType.gpslocation)
            {
                if (mapfield.@readonly)
                {
                    if (gpsHasLocation(mapfield.value))
                    {
                        txt = gpsMenu;
                    }
                    else
                    {
                        txt = noGpsMenu;
                    }
                    editField.Text = txt;
                }else
                {
                    if (gpsHasLocation())
                    {
                        txt = gpsMenu;
                    }else if (mapfield.value != null && mapfield.value.ToUpper() == "HERE")
                    {
                        gpsAcquireLocation();
                        // Reads back the Searching... text set by gpsAcquireLocation, so the
                        // assignment below keeps it.
                        txt = editField.Text;
                    }
                    else
                    {
                        txt = "";
                    }
                    editField.Text = txt;
                }            
            } else {
                if (getMapField().value != null)
                {
                    txt = mapfield.value;
                }
                else
                {
                    txt = "";
                }

                editField.setText(txt);
                setColors(getMapField().getColors(), getMapField().getDefaultColors());
            }

            addRowListener(null);
        }

        public void onUndisplay() {
            if (currentRow != null) {
                currentRow.removeListener(this);
            }
        }

        /// <summary>
        /// Declared with new rather than override, so only code that sees the object as a
        /// TextBoxField routes height changes through calculateHeight.
        /// </summary>
        public new int Height
        {
            get {
                return base.Height;
            }
            set {
                base.Height = calculateHeight(editField.Control, value);
            }
        }

        public override void setEditable(bool editable)
        {
            editField.ReadOnly = !editable;
        }

        private bool gpsHasLocation() {
            return gpsHasLocation(this.gpsLocation);
        }

        /// <summary>
        /// Null, empty and a lone comma count as no location; otherwise both parsed integer parts
        /// must be nonzero.
        /// </summary>
        private bool gpsHasLocation(string location) {
            if(location != null && location != "" && location != ",") {
                int[] loc = GpsThread.parseLocationStringInt(location);
                if(loc[0]!=0 && loc[1]!=0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Coordinates are formatted with InvariantCulture so the decimal mark is a dot and cannot
        /// clash with the comma that separates them. Parsing happens before the try, so only
        /// formatting and launch errors are logged. The static map request opens in IExplore.exe.
        /// </summary>
        public void gpsDisplayLocation()
        {
            string location = null;

            double[] loc = GpsThread.parseLocationStringDouble(gpsLocation);
            try
            {
                location = loc[0].ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + loc[1].ToString(System.Globalization.CultureInfo.InvariantCulture);

                String url = "http://maps.google.com/maps/api/staticmap?center=" + location + "&size=200x200&mobile=true&maptype=roadmap&sensor=true&zoom=14&markers=color:blue|"
                    + location + "&key=" + googleApiKey;

                System.Diagnostics.Process.Start("IExplore.exe", url);
            } catch (Exception ev) {
                Logger.error("displayGPS " + ev.Message);
            } 
            
        }

        /// <summary>
        /// Shows Searching... and starts the shared GpsThread; the field becomes its UpdateField
        /// only if the thread reports running, and otherwise the text stays at Searching....
        /// </summary>
        public void gpsAcquireLocation() {
                    this.editField.Text = "Searching...";

                    GpsThread gps = GpsThread.getInstance();
                    gps.startGPS();
                    if (gps.isRunning()) {
                        gps.UpdateField = this;
                    }
        }

        public void openInBrowser() {
            System.Diagnostics.Process.Start("IExplore.exe", getText());        }

        /// <summary>
        /// Show Location appears only when a location is held; the acquire item appears only for
        /// editable fields and reads Re-Acquire when a location exists.
        /// </summary>
        private void getGpsContextMenu(Menu menu) {
                string gpsAcquireTxt = "Acquire Location";
                if (gpsHasLocation()) {
                    gpsAcquireTxt = "Re-Acquire Location";

                    BravinixMenuItem temp1 = new BravinixMenuItem("Show Location", false);
                    temp1.Click += delegate(object sender, EventArgs ev) {
                        gpsDisplayLocation();
                    };
                    menu.MenuItems.Add(temp1);
                }

                if (!mapfield.@readonly) {
                    BravinixMenuItem tmp = new BravinixMenuItem(gpsAcquireTxt, false);
                    tmp.Click += delegate(object sender, EventArgs ev) {
                        gpsAcquireLocation();
                    };
                    menu.MenuItems.Add(tmp);
                }
        }

        public void menuDialPhone(){
        }

        /// <summary>
        /// The number is read once, when the menu is built, and choosing the item dials it with a
        /// confirmation prompt. Only null is skipped, so an empty string still gets the item.
        /// </summary>
        private void getPhoneClickMenu(Menu menu) {
            String number = getText();
                if (number != null) {
                    BravinixMenuItem menuCall = new BravinixMenuItem("Dial this number", false);
                    menuCall.Click += delegate(object sender, EventArgs ev) {
                        MakeCall(number, true);
                    };
                    menu.MenuItems.Add(menuCall);
                }
        }

        /// <summary>
        /// The address is captured when the menu is built. Composing uses the first email account;
        /// with no accounts, or on any exception, a message box is shown instead.
        /// </summary>
        private void getEmailClickMenu(Menu menu) {
            string emailStr = getText();
                if (emailStr != null) {
                    BravinixMenuItem menuEmailTo = new BravinixMenuItem("Compose Email", false);
                    menuEmailTo.Click += delegate(object sender, EventArgs ev) {
                        try {
                            OutlookSession os = new OutlookSession();
                            if (os.EmailAccounts.Count == 0) {
                                MessageBox.Show("No email accounts found");
                                return;
                            }
                            EmailMessage em = new EmailMessage();
                            em.To.Add(new Recipient(emailStr));
                            MessagingApplication.DisplayComposeForm(os.EmailAccounts[0],em);
                            return;
                        }
                        catch (Exception ex) {
                            MessageBox.Show("error opening message window "+ex.ToString());
                            return;
                        }
                    };
                    menu.MenuItems.Add(menuEmailTo);
                }
        }

        public void setBarcode(string barcode)
        {
            editField.setText(barcode);
        }

        /// <summary>
        /// The first tap only focuses the editor. On later taps, nothing more happens if
        /// getClickMenu fills the menu and doTheMenu handles it. Otherwise GPS fields acquire or
        /// show a location when the menu is empty, phone and email fields add their item, and any
        /// non-empty menu is shown at the tap point.
        /// </summary>
        void editField_Click(object sender, MouseEventArgs e) {
            if (!editField.Control.Focused) {
                editField.Control.Focus();
                return;
            }

            ContextMenu menu = new ContextMenu();
            if (getClickMenu(menu, 0, 0) && BravinixMenuItem.doTheMenu(this, 0, 0, menu)) {
                return;
            }

            if (foronlinesearch) {
                doOnlineSearchClick();
                return;
            } else {
                if (mapfield.type == mapFieldType.gpslocation) {
                        if (menu == null || menu.MenuItems.Count == 0) {
                            if(!gpsHasLocation())  {
                                gpsAcquireLocation();
                            } else {
                                gpsDisplayLocation();
                            }
                        }
                } else if (mapfield.type == mapFieldType.phone) {
                    getPhoneClickMenu(menu);
                } else if (mapfield.type == mapFieldType.email) {
                    getEmailClickMenu(menu);
                }

                if (menu != null && menu.MenuItems.Count > 0) {
                    menu.Show(this, new System.Drawing.Point(e.X, e.Y));
                    return;
                }
            }
        }

        /// <summary>
        /// Key handling is delegated entirely to the editor.
        /// </summary>
        public bool handleKeyDown(object sender, KeyEventArgs e)
        {
            return editField.handleKeyDown(e.KeyCode, true, true);
        }


        [DllImport("phone.dll")]
        private static extern IntPtr PhoneMakeCall(ref PhoneMakeCallInfo ppmci);

        /// <summary>
        /// The appended NUL terminates the string for the native call, and fixed pins the char
        /// array so the pointer stays valid while PhoneMakeCall runs. Its return value is not
        /// checked.
        /// </summary>
        static unsafe public void MakeCall(string PhoneNumber, bool PromptBeforeCall)
        {            
            PhoneNumber = PhoneNumber + '\0';
            char[] sPhoneNumberUnicode = PhoneNumber.ToCharArray();
            fixed (char* pPhoneNumberUnicode = sPhoneNumberUnicode) {
                PhoneMakeCallInfo oPhoneCall = new PhoneMakeCallInfo();
                oPhoneCall.cbSize = (IntPtr)Marshal.SizeOf(oPhoneCall);
                oPhoneCall.pszDestAddress = (IntPtr)(void*)pPhoneNumberUnicode;
                if (PromptBeforeCall) {
                    oPhoneCall.dwFlags = (IntPtr)PMCF_PROMPTBEFORECALLING;
                } else {
                    oPhoneCall.dwFlags = (IntPtr)PMCF_DEFAULT;
                }
                PhoneMakeCall(ref oPhoneCall);
            }
        }

        private bool doOnlineSearchClick()
        {
            return true;
            
        }

        /// <summary>
        /// Recomputes the field width, label width and editor placement, keeping the same 10-pixel
        /// gap as the constructor.
        /// </summary>
        public void updateContainerWidth(int width, int height) {
            containerWidth = width;
            this.Width = getPreferredWidth();
            labelField.Width = mapfield.getTitleWidth(this.Width);
            editField.Left   = labelField.Width;
            editField.Width  = this.getPreferredWidth() - this.labelField.Width-10;
            this.Invalidate();
        }

        #region ScreenFieldInterface Members

        /// <summary>
        /// Explicit interface member that forwards to the class's own setValidationString.
        /// </summary>
        void ScreenFieldInterface.setValidationString(string a) {
            this.setValidationString(a);
        }
        #endregion
    }

    /// <summary>
    /// A plain textbox field with a private constructor, so instances come only from the Create
    /// that hides TextBoxField.Create.
    /// </summary>
    public class BarCodeField : TextBoxField
    {
        public new static BarCodeField Create(mapField n, ScreenInterface bravinixScreen, int containerWidth) { return new BarCodeField(n, bravinixScreen, containerWidth);}

        private BarCodeField(mapField n, ScreenInterface bravinixScreen, int containerWidth)
            : base(n, mapFieldType.textbox, bravinixScreen, containerWidth)
        {
        }
    }
}
