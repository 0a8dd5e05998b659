/*
 * Keeps application settings as key/value pairs in an XML file laid out like a .NET appSettings
 * section. The first read loads the keyed elements under /configuration/appSettings into a static
 * dictionary. All later reads and writes use that cached copy, and each write rewrites the whole
 * file from it. Changing the path does not reload the cache, so reads keep the old values while
 * saves go to the new path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace MAPClient
{
    public class ConfigReaderWriter
    {
        /// <summary>
        /// Null until a read succeeds. After that it holds whatever was loaded, and later edits
        /// to the file by anything else are not seen.
        /// </summary>
        private static Dictionary<string, string> configDictionary = null; //holds dictionary of web app stuff
        /// <summary>
        /// Default used until SetConfigPath runs: App.Config in the directory part of the
        /// assembly's CodeBase. Creating an instance replaces it, so callers that only use the
        /// static members keep this path.
        /// </summary>
        private static string _configurationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase.ToString())
                + "\\App.Config";
        /// <summary>
        /// Written by getConfigFileXML when no dictionary could be loaded; serverUrl holds only the
        /// scheme and the other three values are blank.
        /// </summary>
        private static string emptyfile = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>"
                                        + "<configuration>"
                                        + "<appSettings>"
                                        + "<add key=\"serverUrl\" value=\"http://\" />"
                                        + "<add key=\"user\" value=\"\" />"
                                        + "<add key=\"password\" value=\"\" />"
                                        + "<add key=\"pin\" value=\"\" /> "
                                        + "</appSettings>"
                                        + "</configuration>";


        public ConfigReaderWriter()
        {
            SetConfigPath();
        }

        /// <summary>
        /// Set reader writer configuration path
        /// </summary>
        public static void SetConfigPath()
        {
            _configurationPath = Assembly.GetExecutingAssembly().GetName().CodeBase + ".config";
            if (_configurationPath.Substring(0, 5) == "file:")
            {
                _configurationPath = _configurationPath.Substring(5);
                while (_configurationPath[0] == '/')
                {
                    _configurationPath = _configurationPath.Substring(1);
                }
            }
        }

        public static void SetConfigPath(string configPath)
        {
            _configurationPath = configPath;
        }

        public static string ConfigurationPath
        {
            set { _configurationPath = value; }
            get { return _configurationPath; }
        }

        /// <summary>
        /// change a given setting to the value given
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        public static void replaceConfigSettings(string key, bool val)
        {
            // Booleans are stored as lowercase true or false, the only text GetConfigSettingBool
            // reads as true.
            replaceConfigSettings(key, (val ? "true" : "false"));
        }

        public static void replaceConfigSettings(string key, long val)
        {
            replaceConfigSettings(key, val.ToString());
        }


        /// <summary>
        /// Loads the cache if needed, then sets or adds the key and rewrites the file; if the load
        /// failed, the call does nothing and the file is left as it is.
        /// </summary>
        public static void replaceConfigSettings(string key, string val)
        {
            GetConfigSettings();
            if (configDictionary == null)
                return;

            configDictionary[key] = val;
            saveConfigSettings();
        }

        public static bool GetConfigSettingBool(string key)
        {
            string res = GetConfigSetting(key);
            // The comparison is exact and case-sensitive, so True, 1 or a missing key all give
            // false.
            if (res.Equals("true"))
                return true;
            return false;
        }

        public static int GetConfigSettingInt(string key, int defaultValue)
        {
            string s = GetConfigSetting(key);
            int i = defaultValue; 
            // An empty string from a missing key, or any text int.Parse rejects, leaves
            // defaultValue; for example "12" gives 12 and "12a" gives the default.
            try
            {
                i = int.Parse(s);
            }
            catch (Exception)
            {
            }
            return i;
        }


        public static string GetConfigSetting(string key)
        {
            GetConfigSettings();
            if (configDictionary == null)
            {
                return "";
            }
            String res = null;
            // A missing key makes the indexer throw, and the catch turns that into an empty
            // string, so callers cannot tell a missing key from an empty value.
            try
            {
                res = configDictionary[key];
            }
            catch (Exception)
            {
            }
            if (res == null)
            {
                res = "";
            }
            return res;
        }

        /// <summary>
        /// get the app settings from the file
        /// </summary>
        public static void GetConfigSettings()
        {
            if (configDictionary == null)
                configDictionary = getAppSettingsFromFile();
        }

        /// <summary>
        /// loads app settings from the file
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> getAppSettingsFromFile()
        {
            XmlDocument oReader = new XmlDocument();
            string file = _configurationPath;
            // A missing file gives an empty dictionary that is cached, so the file is not read
            // even if it appears later, and the first replaceConfigSettings call creates it
            // holding only that key.
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>(); //empty dictionary
            }

            XmlNodeList myNodes;
            Dictionary<string, string> dic;
            string key = "";
            string val = "";

            try
            {
                oReader.Load(file);
                // Every element child of appSettings is examined: one without a key attribute or
                // with an empty key is skipped, a missing value attribute gives an empty value,
                // and a repeated key keeps the last value.
                myNodes = oReader.SelectNodes("/configuration/appSettings/*");
                dic = new Dictionary<string, string>();
                foreach (XmlNode n in myNodes)
                {
                    key = "";
                    val = "";
                    if (n != null)
                    {
                        if (n.Attributes["key"] != null)
                        {
                            key = n.Attributes["key"].Value;
                            if (n.Attributes["value"] != null)
                                val = n.Attributes["value"].Value;
                        }
                    }
                    if (key != "") //don't take empty keys
                        dic[key] = val;

                }
                oReader = null;
                return dic;
            }
            catch (System.Exception)
            {
                // Null is returned here so nothing is cached, and the next call reads the file
                // again.
                MessageBox.Show("Unable to load changes");
                oReader = null;
            }
            return null;
        }

        /// <summary>
        /// save these config settings
        /// </summary>
        /// <returns></returns>
        public static bool saveConfigSettings()
        {

            try
            {
                // File.CreateText replaces the whole file; errors are swallowed and the method
                // returns false whether or not the write worked.
                StreamWriter fs = File.CreateText(_configurationPath);
                fs.Write(getConfigFileXML());
                fs.Close();
            }
            catch (System.Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// returns the config file as an xml string
        /// </summary>
        /// <returns></returns>
        private static String getConfigFileXML()
        {
            GetConfigSettings();
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\" ?><configuration><appSettings>");
            if (configDictionary == null)
                return emptyfile;

            Dictionary<string, string>.KeyCollection keys = configDictionary.Keys;

            // Keys are written in the dictionary's enumeration order, with key and value escaped
            // so quotes or angle brackets keep each attribute well formed.
            foreach (string s in keys)
            {
                sb.Append("<add key=\"").Append(escapeXml(s)).Append("\" value=\"").Append(escapeXml(configDictionary[s])).Append("\"/>");
            }
            sb.Append("</appSettings></configuration>");
            return sb.ToString();
        }

        private static string escapeXml(string s)
        {
            if (s == null)
                return "";
            // The ampersand is replaced first, so entities added by the later replacements are not
            // escaped twice. For example, "a<b" becomes "a&lt;b".
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }
    }
}
