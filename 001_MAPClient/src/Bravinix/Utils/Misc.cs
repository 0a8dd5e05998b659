using System;
using System.Collections.Generic;

namespace Bravinix.Utils
{
    public class Misc 
    {
        public static bool IsEmpty(string x) {
            return x == null || x == "";
        }
        public static bool IsEmpty(string[] x)
        {
            return x == null || x.Length==0;
        }

        /// <summary>
        /// Reads "name=value" lines; blank lines and lines starting with # are skipped.
        /// </summary>
        public static Dictionary<string, string> parseProperties(string text)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string l = line.Trim();
                int eq = l.IndexOf('=');
                if (l.StartsWith("#") || eq < 0)
                    continue;
                dict[l.Substring(0, eq).Trim()] = l.Substring(eq + 1).Trim();
            }
            return dict;
        }

        /// <summary>
        /// The member of TTo with the same name as value (case-blind).
        /// </summary>
        public static TTo EnumToEnum<TTo, TFrom>(TFrom value)
        {
            return (TTo)Enum.Parse(typeof(TTo), value.ToString(), true);
        }

        /// <summary>
        /// Opens a document, folder or URL with the program the desktop registers for it. Mono looks up
        /// the desktop's opener for these but never runs it, so on Linux they are handed to xdg-open;
        /// a path that names nothing fails as on Windows.
        /// </summary>
        public static void RunShellExecuteOpen(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix && (path.Contains("://") || System.IO.File.Exists(path) || System.IO.Directory.Exists(path)))
                System.Diagnostics.Process.Start("xdg-open", "\"" + path + "\"");
            else
                System.Diagnostics.Process.Start(path);
        }

        /// <summary>
        /// Opens the folder that holds path (or path itself if it is a folder).
        /// </summary>
        public static void RunShellExecuteOpenDir(string path)
        {
            RunShellExecuteOpen(System.IO.Directory.Exists(path) ? path : System.IO.Path.GetDirectoryName(path));
        }
      
    }
}
