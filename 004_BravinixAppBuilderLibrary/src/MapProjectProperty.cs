/*
 * Adapts a mapProject for a property grid. Each public property reads or writes one project field
 * and carries the category, display name, converter or editor the grid uses. Some setters
 * normalise or validate input before storing it: empty strings become null or 0, numbers are
 * range-checked, and the connect string is encrypted. isPropertyHidden decides visibility from the
 * project's localized and validatedevice fields. Properties marked RefreshProperties.All make the
 * grid re-query everything after a change, so visibility can follow them.
 */
namespace Bravinix.AppBuilder.Library
{
    using System;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Bravinix.ProjectObjectModel;
    using AESEncryption;
    using Bravinix.Utils;

    #region MapProjectProperty
    /// <summary>
    /// The grid gets its property descriptors from this generic provider, instantiated for this
    /// class, rather than from plain reflection.
    /// </summary>
    [TypeDescriptionProvider(typeof(MapPropertyTypeDescriptionProvider<MapProjectProperty>))]
    public class MapProjectProperty : IMapPropertyInterface
    {
        /// <summary>
        /// Every property goes through this field. If the constructor received null, it stays null
        /// and each getter throws.
        /// </summary>
        private mapProject mapProject;

        [Browsable(false)]
        public mapProject MapProject
        {
            get { return this.mapProject; }
        }

        public MapProjectProperty(mapProject mapProject)
        {
            if (mapProject != null)
            {
                this.mapProject = mapProject;
            }
        }

        /// <summary>
        /// Replaces the backing project. The cast throws if obj is not a mapProject.
        /// </summary>
        public void setProperty(mapObject obj)
        {
            mapProject = (mapProject)obj;
        }


        [Category("General")]
        [ReadOnly(false)]
        [DisplayName("Project Name")]
        public string Name
        {
            get { return mapProject.name; }
            set { mapProject.name = value; }
        }

        [Category("General")]
        [DisplayName("Icon")]
        [TypeConverter(typeof(ImageTypeConverter))]
        [Editor(typeof(PngPickerEditor), typeof(UITypeEditor)),
            Description("Set Desktop Icon")]
        [ReadOnly(false)]
        public string Icon
        {
            get { return (mapProject.icon); }
            set { mapProject.icon = value; }
        }

        [Category("General")]
        [ReadOnly(false)]
        [DisplayName("Icon Alert")]
        [TypeConverter(typeof(ImageTypeConverter))]
        [Editor(typeof(PngPickerEditor), typeof(UITypeEditor)),
            Description("Set Desktop Icon, New data arrived")]
        public string IconAlert
        {
            get { return (mapProject.iconalert); }
            set { mapProject.iconalert = value; }
        }

        [Category("General")]
        [ReadOnly(false)]
        [DisplayName("Icon Notification")]
        [TypeConverter(typeof(ImageTypeConverter))]
        [Editor(typeof(PngPickerEditor), typeof(UITypeEditor)),
         Description("Set Notification Icon")]
        public string NotificationIcon
        {
            get { return (mapProject.iconnotification); }
            set { mapProject.iconnotification = value; }
        }

        [Category("Data")]
        [ReadOnly(false)]
        [DisplayName("Use Blackberry BES")]
        [Description("If set, Blackberry devices will default to use the BES for data connectivity, if available")]
        public Nullable<bool> UseBES
        {
            // False is shown as an empty value and true as true. The setter turns both null and
            // false into false.
            get { return mapProject.useBES ? (Nullable<bool>)mapProject.useBES : null; }
            set { mapProject.useBES = ((Nullable<bool>)value).GetValueOrDefault(); }
        }

        
        [ReadOnly(false)]
        [Category("General")]
        [DisplayName("Display Theme")]
        [Description("Display Theme: Classic uses standard rectangular borders, Bubbles uses rounded rectangles")]
        public mapThemes theme
        {
            get { return (mapProject.theme); }
            set { mapProject.theme = value; }
        }
        
        [DisplayName("Initial Application")]
        [ReadOnly(false)]
        [Category("General")]
        [TypeConverter(typeof(MapInitialApplicationChooser)),
         Description(
            "Initial Application: Set the application to start when project loads. Defaults to the first application if not specified. Please Note: this property might be overridden by logonApp.")]
        public string initialApp
        {
            get { return (mapProject.initialApp); }
            set { mapProject.initialApp = value; }
        }

        /// <summary>
        /// Changing the server type makes the grid reload all properties.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        [Category("Data")]
        [DisplayName("Database Type")]
        [Description("Database Server type")]
        public mapServerType dbjdbcdriver
        {
            get { return (mapProject.dbservertype); }
            set
            {
                mapProject.dbservertype = value;
            }
        }

        [Category("Data")]
        [DisplayName("Host Database Settings")]
        [Description("Server settings for direct project publishing to Host.")]
        [Editor(typeof(DBReleaseSettingsEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(NullableStringConverter))]
        [ReadOnly(false)]
        public string ReleaseDeployInfo
        {
            // Fixed placeholder text. Editing happens inside DBReleaseSettingsEditor, and assigned
            // values are discarded.
            get { return ("Deploy Information"); }
            set { }
        }

        [ReadOnly(false)]
        [Category("Data")]
        [DisplayName("Use Blackberry Push")]
        [Description("If set, the Blackberry will register for BES/BIS data push events")]
        public bool Push
        {
            get { return (mapProject.push); }
            set { mapProject.push = value; }
        }

        [Description("If set, the Android client will register for C2DM messages")]
        [Category("Data")]
        [DisplayName("Use Android Push")]
        [ReadOnly(false)]
        public bool AndroidPush
        {
            get { return (mapProject.androidPush); }
            set { mapProject.androidPush = value; }
        }

        [ReadOnly(false)]
        [DisplayName("Android Push Sender")]
        [Description("The email address registered with the Android C2DM service")]
        [Category("Data")]
        public string AndroidPushSender
        {
            get { return (mapProject.androidPushSender); }
            set { mapProject.androidPushSender = value; }
        }

        [ReadOnly(false)]
        [Category("Data")]
        [TypeConverterAttribute(typeof(NullableStringConverter)),
         Editor(typeof(ConnectStringTypeEditor), typeof(UITypeEditor)),
         Description(
             "Connect String used by Designer to retrieve database metadata. \nUsed for Designer Database settings only.")]
        [DisplayName("Designer Database Settings")]
        public string ConnectString
        {
            // The stored string is encrypted, and the grid shows the decrypted form.
            get { return (mapProject.seldbinfo.decryptedConnectString()); }
            set
            {
                {
                    // The new value is stored before the main form's reload handler runs. That
                    // handler is called with null sender and arguments and needs
                    // frm_Main.theMainForm to be set.
                    mapProject.seldbinfo.ConnectStringEnc = EncryptDecrypt.encrypt2(value);
                    frm_Main.theMainForm.toolStripBtnReloadMetadata_Click(null, null);
                }
            }
        }

        [Category("General")]
        [Description("Sets the project version, used for user prompting of new versions")]
        [ReadOnly(false)]
        [DisplayName("Project Version")]
        public string Version
        {
            get { return (mapProject.version); }
            set
            {
                // An empty string is stored as null, so clearing the field and never setting it
                // look the same to the project.
                if (value == "")
                {
                    mapProject.version = null;
                }
                else
                {
                    mapProject.version = value;
                }
            }
        }

        [ReadOnly(false)]
        [Description("Automatically inform user of new versions")]
        [Category("General")]
        [DisplayName("Upgrade Notification")]
        public bool UpgradeNotification
        {
            get { return (mapProject.upgradeNotification); }
            set { mapProject.upgradeNotification = value; }
        }

        [ReadOnly(false)]
        [Category("General")]
        [Description("Sets the number of network connection retries which are attempted upon a failure. Each retry may take up to 2 minutes to complete.")]
        [DisplayName("Connection Retries")]
        public int ConnectionRetries
        {
            // The stored string is parsed on every read, so a null or non-numeric stored value
            // throws here.
            get { return (Int32.Parse(mapProject.connectionretries)); }
            set
            {
                string num = value.ToString();
                // The number passes through MapPropertyHelpers.checkIntValue with bounds 0 and 3
                // before it is stored as text.
                mapProject.connectionretries = MapPropertyHelpers.checkIntValue(0, 3, num, false);
            }
        }


        [Category("GPS")]
        [DisplayName("GPS Mode")]
        [Description("Controls when the GPS is active. If off, GPS can be turned on using script or by user request. Enabling full-time gps reduces battery life. See also GPSTable in the application properties")]
        [ReadOnly(false)]
        public readableGPSActivity GpsMode
        {
            // Both directions cast through the underlying enum numbers. This only works while
            // readableGPSActivity lists its members in the same order as mapGPSActivity.
            get { return (readableGPSActivity)(mapProject.gpsmode); }
            set { mapProject.gpsmode = (mapGPSActivity)value; }
        }

        [Category("GPS")]
        [DisplayName("GPS Read interval (seconds)")]
        [ReadOnly(false)]
        [Description("Sets how often the gps takes a reading when enabled, in seconds, using the GPSTable property.")]
        public string GPSReadInterval
        {
            // Zero means unset and shows as empty. For example, "30" stores 30, "" or null stores
            // 0, "-5" throws, and non-numeric text throws from Convert.ToInt32.
            get { return (mapProject.gpsreadinterval == 0) ? null : mapProject.gpsreadinterval.ToString(); }
            set
            {
                if (value == null || value == "")
                {
                    mapProject.gpsreadinterval = 0;
                    return;
                }
                int timeval = Convert.ToInt32(value);
                if (timeval < 0)
                {
                    throw new ArgumentOutOfRangeException("Interval", value, "must be a positive number");
                }
                this.mapProject.gpsreadinterval = timeval;
            }
        }

        #region security
        [Description("Sets the idle time in minutes before requiring new login")]
        [DisplayName("Idle Time Login")]
        [ReadOnly(false)]
        [Category("Security")]
        public string idletimelogin
        {
            get { return (mapProject.idletimelogin); }
            // The text is passed through checkIntValue with bounds 0 and Int32.MaxValue before
            // storing.
            set { mapProject.idletimelogin = MapPropertyHelpers.checkIntValue(0, Int32.MaxValue, value, true); }
        }

        /// <summary>
        /// Cast to and from mapDeviceValidationTypes by number, so PIN and CustomApp must keep the
        /// same positions as that enum.
        /// </summary>
        public enum deviceValidation
        {
            PIN,
            CustomApp
        }

        /// <summary>
        /// A full refresh is needed because LogonApp and idletimelogin change visibility with this
        /// value.
        /// </summary>
        [ReadOnly(false),
         Description("Controls the type of device validation, either using a list of devices on the server, or a custom logon app that provides a logon service"),
         Category("Security"),DisplayName("Device Validation")]
        [RefreshProperties(RefreshProperties.All)]
        public deviceValidation DeviceValidation
        {
            get { return (deviceValidation)(mapProject.validatedevice); }
            set
            {
                mapProject.validatedevice = (mapDeviceValidationTypes)value;
            }
        }

        #endregion

        [Category("General")]
        [TypeConverter(typeof(MapArrayConverter<mapLanguageResource>))]
        [Description("Sets which languages for which translations will be provided for this project")]
        [ReadOnly(false)]
        [Editor(typeof(LanguageListEditor), typeof(UITypeEditor)),
        RefreshProperties(RefreshProperties.All)]
        [DisplayName("Languages")]
        public mapLanguageResource[] Languages
        {
            get
            {
                // Returning null here makes the grid show a project with only the default language
                // the same as one with no list. The setter ignores assignments.
                if (mapProject.languages == null || mapProject.languages.Length == 1) // always contains the english
                    return (null);
                
                return (mapProject.languages);
            }
            set { }
        }
        
        [Category("General")]
        [ReadOnly(false)]
        [DisplayName("Selected Language")]
        [Description("")]
        [TypeConverterAttribute(typeof(MapLanguageConverter))]
        public string SelectedLanguage
        {
            get { return (mapProject.getLanguageDescriptiveName(mapProject.selectedLanguage)); }
            // The grid works with descriptive names, while the project stores the language id. The
            // setter maps back by looking the name up.
            set { mapProject.selectedLanguage = mapProject.FindLangByDesc(value).id; }
        }

        /// <summary>
        /// Rules are tested in order, and the first match wins. SelectedLanguage is hidden unless
        /// the project is localized. LogonApp is shown only with CustomApp validation.
        /// idletimelogin is hidden under PIN validation. Every other property stays visible.
        /// </summary>
        public bool isPropertyHidden(PropertyInfo Field)
        {
            if (Field.Name == "SelectedLanguage" && mapProject.localized == false)
            {
                return true; // selected language only shown in localized mode
            }
            else if (Field.Name == "LogonApp")
            {
                return (mapProject.validatedevice == mapDeviceValidationTypes.CustomApp) ? false : true;
            }
            else if (mapProject.validatedevice == mapDeviceValidationTypes.PIN && Field.Name == "idletimelogin")
            {
                return true;
            }
            else
            {
                return (false); // all along not hidden
            }
        }

        public mapObject GetMapParentObject(Type type)
        {
            // The type argument is not used; the project's own parent is always returned.
            return (GetMapObject().mParent);
        }

        public mapObject GetMapObject()
        {
            return (mapProject);
        }

        public IMapPropertyInterface GetMapProperty()
        {
            return (this);
        }

        public string GetMapObjectDescription()
        {
            return (this.mapProject.name);
        }

        /// <summary>
        /// Kept in the same member order as mapGPSActivity, because GpsMode casts between them by
        /// number.
        /// </summary>
        public enum readableGPSActivity
        {
            OnDemand,
            OnlyIfExternalPower,
            AlwaysOn
        }
    }
    #endregion
}
