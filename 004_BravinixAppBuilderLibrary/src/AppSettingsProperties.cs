/*
 * Exposes the fields of one AppSettings object to a property grid. Each property reads and writes
 * a field of the wrapped settings object. The attributes on each property give the grid its label,
 * category and help text, and for paths a file-picker editor. Nothing is copied, so an edit lands
 * in the settings object as soon as a setter runs. Most path setters ignore null, the IP address
 * setter checks the dotted shape, and BBOSVer converts between the stored text and the OSVer enum.
 */
using System;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Bravinix.Utils;
using System.IO;

namespace Bravinix.AppBuilder.Library
{
    public class AppSettingsProperties
    {
        /// <summary>
        /// The wrapped settings object; it is hidden from the grid and is the target of every
        /// getter and setter below.
        /// </summary>
        [Browsable(false)]
        AppSettings appSettings;

        /// <summary>
        /// deviceTypeNames holds one display name per member here, in the same order, so casting a
        /// member to int gives the index of its name: Generic_6_5 is 13 and indexes "WM Generic
        /// 6.5".
        /// </summary>
        public enum deviceTypes
        {
            HTC_Aria, Motorola_Quench,Samsung_Galaxy, e8100, e8700, e8900, e9000, e9105, e9530, e29550, e9630, e9700, e9800, Generic_6_5,
            Intermec_CN3, Intermec_CN50, Playbook_Portrait, Playbook_Landscape, iPhone, iPAD_Portrait, iPAD_Landscape
        };

        /// <summary>
        /// Both lists have 21 entries. A new device must get its name at the matching position, or
        /// every later name shifts onto the wrong device.
        /// </summary>
        public static string[] deviceTypeNames = new string[] { "Android HTC Aria", "Android Motorola Quench", "Android Samsung Galaxy",
 
            "Blackberry Pearl 8100/8300",
             "Blackberry Electron 8700","Blackberry Curve 8900","Blackberry Bold 9000",

             "Blackberry Pearl 9105","Blackberry Storm 9530","Blackberry Storm2 9550","Blackberry Tour 9630","Blackberry Bold 9700",

             "Blackberry Torch 9800",
            "WM Generic 6.5","WM Intermec CN3","WM Intermec CN50 Tour",
            "BlackBerry Playbook Portrait","BlackBerry Playbook Landscape",
            "Applie iPhone","Apple iPAD Portrait","Apple iPAD Landscape"};

        /// <summary>
        /// settings must not be null, because every getter and setter dereferences it and no check
        /// is made here.
        /// </summary>
        public AppSettingsProperties(AppSettings settings)
        {
            appSettings = settings;
        }

        #region Apple iOS

        [ReadOnly(false), DisplayName("Path to Flash Builder Air Development Tool"), Category("Apple iOS"),
         Editor(typeof(FilePickerTypeEditorAdobeAIRSDK), typeof(System.Drawing.Design.UITypeEditor)),
         Description("Path to VMWare Player which contains PlayBook simlator")]
        public string AdobeAIRSDKPath
        {
            get
            {
                return appSettings.AdobeAIRSDKPath;
            }
            set
            {
                // A null value is ignored, so the stored path keeps its old value; an empty string
                // is stored and clears the path. The other path setters follow the same rule.
                if (value != null)
                {
                    appSettings.AdobeAIRSDKPath = value;
                }
            }
        }
        [ReadOnly(false), DisplayName("Path to Apple Certificate file"), Category("Apple iOS"),
         Editor(typeof(FilePickerTypeEditorIOSCer), typeof(System.Drawing.Design.UITypeEditor)),
         Description("Path to Apple certificate file downloaded from Apple developer portal")]
        public string IOSCertificateFilePath
        {
            get
            {
                return appSettings.IOSCertificateFilePath;
            }
            set
            {
                if (value != null)
                {
                    appSettings.IOSCertificateFilePath = value;
                }
            }
        }
        [ReadOnly(false), DisplayName("Path to Apple provisioning file"), Category("Apple iOS"),
         Editor(typeof(FilePickerTypeEditorIOSProvisiong), typeof(System.Drawing.Design.UITypeEditor)),
         Description("Path to Apple provisioning file downloaded from Apple developer portal.")]
        public string IOSProvisioningFilePath
        {
            get
            {
                return appSettings.IOSProvisioningFilePath;
            }
            set
            {
                if (value != null)
                {
                    appSettings.IOSProvisioningFilePath = value;
                }
            }
        }

        [ReadOnly(false), DisplayName("iOS Signing Password"), Category("Apple iOS"),
         Description("Password for signing Apple IPA file to be downloaded onto devices.")]
        public string IOSSigningPassword
        {
            get
            {
                return appSettings.IOSSigningPassword;
            }
            set
            {
                // Unlike the path properties, this setter stores whatever it is given, null
                // included.
                appSettings.IOSSigningPassword = value;
            }
        }

        #endregion
        #region Blackberry Playbook

        [ReadOnly(false), DisplayName("Path to VMWare Player"), Category("Blackberry Playbook"),
         Editor(typeof(FilePickerTypeEditorVMWare), typeof(System.Drawing.Design.UITypeEditor)),
         Description("Path to VMWare Player which contains PlayBook simlator")]
        public string VMWarePlayerPath
        {
            get
            {
                return appSettings.VMWarePlayerPath;
            }
            set
            {
                if (value != null)
                {
                    appSettings.VMWarePlayerPath = value;
                }
            }
        }

        [ReadOnly(false), DisplayName("Playbook IP Address"), Category("Blackberry Playbook"),
        Description("Playbook IP Address. Should be the same subnet of designer PC's IP.")]
        public string PlaybookSimulatorIPAddress
        {
            get
            {
                return appSettings.PlaybookSimulatorIPAddress;
            }
            set
            {
                if (!value.Equals(""))
                {
                    string[] validateIP = value.Split('.');
                    if (validateIP == null || validateIP.Length < 4)
                    {
                        throw new ArgumentException("Invlaid format");
                    }
                }
                appSettings.PlaybookSimulatorIPAddress = value;
            }

        }

        [ReadOnly(false), DisplayName("Playbook Password"), Category("Blackberry Playbook"),
        Description("Password for enable Playbook Development mode.")]
        public string PlaybookSimulatorPassword
        {
            get
            {
                return appSettings.PlaybookSimulatorPassword;
            }
            set
            {
                appSettings.PlaybookSimulatorPassword = value;
            }

        }

        #endregion
        #region Blackberry Simulator

        [ReadOnly(false), DisplayName("Path to Simulator"), Category("Blackberry Simulator"),
         Editor(typeof(FilePickerTypeEditorBBSim), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Path to the BlackBerry simulator batch file (.bat), eg 8800.bat, 9500.bat ")]
        public string SimulatorPath
        {
            get
            {
                return appSettings.simulatorPath;
            }
            set
            {
                if (value != null)
                {
                    appSettings.simulatorPath = value;
                }
            }
        }

        [ReadOnly(false), DisplayName("MDS Path"), Category("Blackberry Simulator"),
        Editor(typeof(FilePickerTypeEditor), typeof(System.Drawing.Design.UITypeEditor)),
        Description("Path to the BlackBerry MDS program. MDS provides simulated internet services to the BlackBerry simulators.")]
        public string MdsPath
        {
            get
            {
                return appSettings.mds_path;
            }
            set
            {
                if (value != null)
                {
                    // Building a FileInfo makes an empty or malformed path throw before mds_path
                    // is changed; the object is not used after that.
                    FileInfo fi = new System.IO.FileInfo(value);
                    appSettings.mds_path = value;
                }
            }
        }

        /// <summary>
        /// The member names match the text kept in AppSettings.bbosver, whose default "OS4_3"
        /// parses to the first member.
        /// </summary>
        public enum OSVer { OS4_3, OS4_5, OS4_6, OS4_7, OS5_0, OS6_0, OS7_0 };

        

        #region public Properties BB OS Version 

        [ReadOnly(false), DisplayName("BB OS Version"), Category("Blackberry Simulator"),
        Description("The OS Version of this simulator, used to select the correct runtime to install")]
        public OSVer BBOSVer
        {
            get
            {
                try
                {
                    // Enum.Parse is case-sensitive here, so "os5_0" fails, and a numeric string
                    // also parses, so "4" gives OS5_0. Any failure, including an empty or null
                    // stored value, falls back to OS4_3 and never reaches the grid as an
                    // exception.
                    return (OSVer)Enum.Parse(typeof(OSVer), appSettings.bbosver);
                }
                catch (Exception)
                {
                    return OSVer.OS4_3;
                }
            }
            set
            {
                // This stores the member name, the same text the getter parses, so the getter
                // reads back the member that was set.
                appSettings.bbosver = value.ToString();
            }
        }
        #endregion BB OS Version

        #endregion

        #region Android

        [ReadOnly(false), DisplayName("Android SDK Tools Path"), Category("Android Simulator"),
         Editor(typeof(FilePickerTypeEditorAndroid), typeof(System.Drawing.Design.UITypeEditor)),
        Description("The path to the Android SDK tools folder")]
        public string DroidSimulatorPath
        {
            get
            {
                return appSettings.droidSimulatorPath;
            }
            set
            {
                // The same null rule as the other paths applies: null keeps the old folder and
                // empty text clears it.
                if (value != null)
                {
                    appSettings.droidSimulatorPath = value;
                }
            }
        }

        #endregion Android
    }

}
