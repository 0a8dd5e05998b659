using System;
using Bravinix.Config;
using Bravinix.Utils;

namespace Bravinix.AppBuilder.Library
{
	/// <summary>
	/// This is a singleton object containing application settings saved in the settings file
	/// </summary>
	public class AppSettings : LocalSettings
	{
		/** @field lastProjectOpen The path to the last opened project */
		public string lastProjectOpen="";

		/** @field processID The processID if the single instance checker between the awizard and designer; it writes its pid to this string so that another copy of the programcan find it */
		public int processID = 0;
 
		/** @field luaVertPos The most recent position of the top of the lua console */ 
		public int luaVertPos = 0;

		/** @field luaHorizPos The most recent horizontal position of the lua console relative to the app settings dialog*/ 
		public int luaHorizPos = 0;

		/** @field publishPos The most recent vertical position of the publish box */
		public int publishPos = 0;			

		/** @field deviceSkinId The most recent device skin that was specified by the user */ 
		public int deviceSkinId = 0;

		/** @field bbosver The most recent BB Simulator OS that was targeted */
		public string bbosver="OS4_3";
		
		/** @field Recent0-7 MRU list of most recently opened projects */ 
		public string Recent0="";
		/// <summary>
		/// These slots form one MRU list together with Recent0, and must be kept in order.
		/// </summary>
		public string Recent1="";
		public string Recent2="";
		public string Recent3="";
		public string Recent4="";
		public string Recent5="";
		public string Recent6="";
		public string Recent7="";

		/** @field simulatorPath */ 
		public string simulatorPath="";

		/** @field imagePath */ 
		public string imagePath="";

		/** @field evalRebuild */ 
		public bool evalRebuild;

		/** @field VMWarePlayerPath */
		public string VMWarePlayerPath = "";

		/** @field PlaybookSimulatorIPAddress */
		public string PlaybookSimulatorIPAddress = "";

		/** @field PlaybookSimulatorPassword */
		public string PlaybookSimulatorPassword = "";
		
		/** @field iOSCertificateFilePath */
		public string IOSCertificateFilePath = "";

		/** @field iOSProvisioningFilePath */
		public string IOSProvisioningFilePath = "";

		/** @field iOSSigningPassword */
		public string IOSSigningPassword = "";

		/** @field AdobeAIRSDKPath */
		public string AdobeAIRSDKPath = "";
		
		
		/* constants for target platform */
		public const int Platform_BB = 1;
		/// <summary>
		/// These values are stored in the platform field, which defaults to Platform_BB.
		/// </summary>
		public const int Platform_Android = 2;
		public const int Platform_WM = 3;
		public const int Platform_Playbook = 4;
		public const int Platform_IOS = 5;
		
		/** The most recent Lua console dimensions */
		public bool showLineNumbers=true;
		public int  luaHeight = 968;
		public int  luaWidth = 500;
		public string droidSimulatorPath="";
		/// <summary>
		/// This default is used until the user picks another path through the MdsPath property.
		/// </summary>
		public string mds_path = @"C:\Program Files\Research In Motion\BlackBerry JDE 4.3.0\MDS";
		public bool showDeviceImage = true;
        public string wdDevice = "";
        public int platform = Platform_BB;
        /// <summary>
        /// Holds the date this object was constructed, as yyyy-MM-dd, until a stored value replaces
        /// it.
        /// </summary>
        public string lastUDCTime = DateTime.Now.ToString("yyyy-MM-dd");
        public bool usageDataCollectorEnable = false;
        /// <summary>
        /// Where frmUsage.UpdateUsage posts the usage data; this machine unless set otherwise.
        /// </summary>
        public string usageDataCollectorUrl = "http://127.0.0.1/usage";
        /// <summary>
        /// This field also backs getLicenseExpired and setLicenseExpired, so the two names read and
        /// write the same value.
        /// </summary>
        public bool platformSettings=false;
        public bool firstTimeUDC = true;
		public string installedVer="";
		
		/**
		 * Constructs our settings storage; supplies the storage directory and settings file name
		 */
		public AppSettings( ) : base(
		    (Type)null,
		    Environment.GetFolderPath ( Environment.SpecialFolder.ApplicationData ) + "\\" + WhiteLabel.companyName,
            "studio.config"
            )
		{
		}
		
		/// <summary>
		/// This shared instance is created when the class is first used, and reads settings from
		/// the ApplicationData folder named after WhiteLabel.companyName.
		/// </summary>
		public static AppSettings appSettings = new AppSettings();

		/**
		 * Generates the standard path for project files, in the user's [My] Documents folder; project files
		 * are located in a subfolder within this folder named after our product.
		 
		 * @return the default path for projects
		 */
		public static string getDefaultProjectPath()
		{
            // Ends with a backslash so that callers can append names directly, as
            // getDefaultExamplesPath does.
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + WhiteLabel.productName + " Projects\\";
		}

		public static string getDefaultExamplesPath()
		{
			return getDefaultProjectPath()+"Examples\\";
		}
		
		public bool getLicenseExpired()
		{
			return platformSettings;
		}

		public void setLicenseExpired(bool value)
		{
			platformSettings=value;
		}
	}
}
