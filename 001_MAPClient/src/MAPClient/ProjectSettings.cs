using System;

namespace MAPClient
{
    /// <summary>
    /// This is a static class for holding the project settings required to load the project.
    /// It only holds the url and device pin ,but may also be used for user-login with password and username.
    /// The setting values are read from a xml-file in the program files directory.
    /// </summary>
    static class ProjectSettings
    {
        /// <summary>
        /// URL of project server
        /// </summary>
        public static string serverUrl
        {
            // Every setting here is read from and written to the config file through
            // ConfigReaderWriter. The getters cast the stored value to String.
            get
            {
                return (String)ConfigReaderWriter.GetConfigSetting("serverUrl");
            }
            set
            {
                ConfigReaderWriter.replaceConfigSettings("serverUrl", value);
            }
        }

        /// <summary>
        /// Device pin number
        /// </summary>
        public static string Pin
        {
            get
            {
                // Stored under the key "PIN", and under "user" and "password" for the settings
                // below. Keys must match what ConfigReaderWriter holds.
                return (String)ConfigReaderWriter.GetConfigSetting("PIN");
            }
            set
            {
                ConfigReaderWriter.replaceConfigSettings("PIN", value);
            }
        }
        
        /// <summary>
        /// Gets/sets the http user setting
        /// </summary>
        public static string User
        {
            get
            {
                return (String)ConfigReaderWriter.GetConfigSetting("user");
            }
            set
            {
                ConfigReaderWriter.replaceConfigSettings("user", value);
            }
        }
        /// <summary>
        /// Gets/sets the http password setting
        /// </summary>
        public static string Password
        {
            get
            {
                return (String)ConfigReaderWriter.GetConfigSetting("password");
            }
            set
            {
                ConfigReaderWriter.replaceConfigSettings("password", value);
            }
        }

        public static Boolean saveSettings()
        {
            // Returns whatever saveConfigSettings reports about persisting the settings.
            return ConfigReaderWriter.saveConfigSettings();
        }
    }
}
