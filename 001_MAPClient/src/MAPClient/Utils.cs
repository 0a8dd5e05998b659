/*
 * Static helpers for a Windows CE / Windows Mobile client. Times convert between DateTime and
 * Java-style millisecond timestamps counted from 1970 UTC. Streams and files are read whole into
 * byte arrays, and strings are checked as digit-only numbers before parsing. Window, shortcut and
 * platform queries go through coredll P/Invoke and SystemSettings, and GPS activity values convert
 * to and from stored integers.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OpenNETCF.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;


namespace MAPClient
{
    public class Utils
    {

        private const string MicrosoftEmulatorOemValue = "Microsoft DeviceEmulator";
        /// <summary>
        /// This is the Java epoch that all millisecond conversions below count from. A DateTime
        /// tick is 100 ns, so one millisecond equals 10000 ticks.
        /// </summary>
        private static DateTime javaStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private static long javaStartTicks = javaStart.Ticks;
        public sealed class UtilsDLLImports
        {
            [DllImport("coredll.dll", EntryPoint = "ShowWindow")]
            public static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

            public const int SW_MINIMIZED = 6;
            public const int SW_HIDE = 0;
            public const int SW_SHOWNORMAL = 1;
            public const int SW_SHOW = 5;
        }
        public static void MinimizeWindow(IntPtr hWnd)
        {
            UtilsDLLImports.ShowWindow(hWnd, UtilsDLLImports.SW_MINIMIZED);
        }

        public static void ShowNormalWindow(IntPtr hWnd)
        {
            Utils.UtilsDLLImports.ShowWindow(hWnd,
                Utils.UtilsDLLImports.SW_SHOWNORMAL);
        }

        /// <summary>
        /// Decodes a base64 image into a Bitmap. A bad base64 string or bytes that are not an image
        /// are logged, and null is returned.
        /// </summary>
        public static Bitmap getIcon(string str) {
            try {
                byte[] b = Convert.FromBase64String(str);
                MemoryStream msImg = new MemoryStream(b);
                Bitmap iconimage = new Bitmap(msImg);
                return iconimage;
            } catch (Exception ex)
            {
                Logger.log("exception in create Icon " + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Depth-first: files are deleted first, then each subfolder recursively, and only then
        /// this folder. Directory.Delete without recursion needs the folder to be empty by that
        /// point. A path that does not exist does nothing.
        /// </summary>
        public static void DeleteDirectoryAndFiles(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);

            if (di.Exists)
            {
                //Remove all the files
                foreach (FileInfo fileInfo in di.GetFiles())
                    fileInfo.Delete();

                //Remove all the subfolders
                foreach (DirectoryInfo subFolder in di.GetDirectories())
                    Utils.DeleteDirectoryAndFiles(subFolder.FullName);

                //Remove this folder
                Directory.Delete(path);
            }
        }
        /// <summary>
        /// On any read error the message is written to the console and "" is returned, so a failure
        /// looks the same as an empty file.
        /// </summary>
        public static string ReadAllText(string path)
        {
            try
            {
                // Read the whole file.
                string str = "";
                using (StreamReader sr = new StreamReader(path))
                {
                    str = sr.ReadToEnd();

                }
                return str;
            }
            catch (Exception e)
            {

                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }
            return "";
        }
        /// <summary>
        /// SystemParametersInfoW fills the StringBuilder up to its capacity of 50 characters and
        /// returns 0 on failure.
        /// </summary>
        internal class PInvoke
        {
            // SystemParametersInfo action constants
            public enum SystemParametersInfoActions : uint
            {
                SPI_GETPLATFORMTYPE = 0x0101,
                SPI_GETOEMINFO = 0x0102,
            }

            [System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "SystemParametersInfoW",
              CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            private static extern int SystemParametersInfo4Strings(uint uiAction,
              uint uiParam, System.Text.StringBuilder pvParam, uint fWinIni);

            //   Wrapper function to get the platform type string.
            public static string GetPlatformType()
            {
                // Throws if the platform type cannot be read.
                System.Text.StringBuilder platformStr = new System.Text.StringBuilder(50);
                if (SystemParametersInfo4Strings((uint)SystemParametersInfoActions.SPI_GETPLATFORMTYPE,
                    (uint)platformStr.Capacity, platformStr, 0) == 0)
                {
                    throw new System.Exception("Error getting platform type.");
                }
                return platformStr.ToString();
            }

            //   Wrapper function to get platform and OEM strings.
            public static string GetOemAndPlatformInfo()
            {
                // Tries the OEM string first and falls back to the platform type. It throws only
                // if both calls fail.
                System.Text.StringBuilder platformStr = new System.Text.StringBuilder(50);
                System.Text.StringBuilder oemStr = new System.Text.StringBuilder(50);

                // Get OEM string.
                if (SystemParametersInfo4Strings((uint)SystemParametersInfoActions.SPI_GETOEMINFO,
                   (uint)oemStr.Capacity, oemStr, 0) == 0)
                {
                    // Getting OEM string failed. Now try getting platform type.
                    if (SystemParametersInfo4Strings((uint)SystemParametersInfoActions.SPI_GETPLATFORMTYPE,
                        (uint)platformStr.Capacity, platformStr, 0) == 0)
                    {
                        // Getting platform failed too. Throw exception.
                        throw new System.Exception("Error getting OEM info.");
                    }
                    else
                    {
                        return platformStr.ToString();
                    }
                }
                else
                {
                    return oemStr.ToString();
                }

            }
        }
        /// <summary>
        /// Exceptions from GetOemAndPlatformInfo pass through to the caller. A platform-type
        /// fallback string is compared in the same way.
        /// </summary>
        public static bool IsEmulator()
        {
            return PInvoke.GetOemAndPlatformInfo() == MicrosoftEmulatorOemValue;
        }
            

        /// <summary>
        /// The returned text is "Versions:" followed by an OS line and a .NET runtime line, each
        /// starting with CRLF.
        /// </summary>
        public static string  getApplicationVersions() 
        {
            string versions = "Versions:";
            var currentDomain = System.AppDomain.CurrentDomain;
    string filestr = //gives file path
		    System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
            FileVersionInfo fv = FileVersionInfo.GetVersionInfo(filestr);
            
            versions += "\r\n OS   " + System.Environment.OSVersion.Version.ToString();
            versions += "\r\n .Net   " + System.Environment.Version.ToString();
            return versions;
        }
        /// <summary>
        /// Returns true only when SHCreateShortcut returns 0; CreateStartMenuShortcut uses the same
        /// test.
        /// </summary>
        private bool CreateDesktopShortcut()
        {
            if (Utils.SHCreateShortcut(new StringBuilder("\\Windows\\Desktop\\BravinixMap.lnk"), new StringBuilder("\\Windows\\BravinixMap.exe")) != 0)
                return false;

            return true;
        }
        private bool CreateStartMenuShortcut()
        {
            if (Utils.SHCreateShortcut(new StringBuilder("\\Windows\\Programs\\BravinixMap.lnk"), new StringBuilder("\\Windows\\BravinixMap.exe")) != 0)
                return false;

            return true;
        }
        /// <summary>
        /// Case-insensitive but not trimmed, so " true" gives false. A null string throws
        /// NullReferenceException.
        /// </summary>
        public static Boolean isTrue(string boolstr) 
        {
            if (!boolstr.ToLower().Equals("true"))
                return false;
            else
                return true;
        }
       /// <summary>
       /// Multiplies milliseconds by 10000 to get ticks. For example, 1000 gives one second after
       /// 1970-01-01. The result keeps javaStart's Utc kind.
       /// </summary>
       public static DateTime javaDataTicksToDateTime(long ticks)
    {
        TimeSpan span = new TimeSpan(ticks * 10000);
        DateTime time = javaStart + span;
        return time;
    }


    /// <summary>
    /// dt.Ticks is used as it is, with no kind conversion, so the result counts milliseconds from
    /// 1970 UTC only when dt is UTC. Integer division drops sub-millisecond ticks, truncating
    /// toward zero.
    /// </summary>
    public static long DateTimeTojavaTicks(System.DateTime dt) 
    {
        long retval = (dt.Ticks - javaStartTicks) / 10000;
        return retval;
    }

    public static long DateTimeTicksTojavaTicks(long ticks)
    {
        long retval = (ticks - javaStartTicks) / 10000;
        return retval;
    }
    /// <summary>
    /// Supplies UtcNow, so the result needs no time-zone correction.
    /// </summary>
    public static long javaTimeNow()
    {
        long retval = DateTimeTojavaTicks(DateTime.UtcNow);
        return retval;
    }
    /// <summary>
    /// Accepts only a string of digits, so a sign, spaces, a decimal point or an empty string all
    /// give false with outValue 0. Digit strings larger than long.MaxValue pass the check, and
    /// long.Parse then throws OverflowException.
    /// </summary>
    public static Boolean TryParse(String inValue, out long outValue)
    {
        Boolean retval = true;
        outValue = 0;

        if (inValue == null || inValue.Trim() == "")
        {
            retval = false;
        }
        else
        {
            for (int i = 0; i < inValue.Length; i++)
            {
                if (!char.IsDigit(inValue[i]))
                {
                    retval = false;
                    break;
                }
            }
            if (retval)
            {
                outValue = long.Parse(inValue);
            }
        }
        return retval;
    }
        /// <summary>
        /// Digits with at most one '.', which may come first but not last. ".5" and "3.25" pass,
        /// while "5.", "1.2.3", "-1" and "" fail with outValue 0.
        /// </summary>
        public static Boolean TryParse(String inValue, out float outValue) {
            Boolean retval = true;
            Boolean foundDecimal = false;
            outValue = 0;
            //  Find out if our string is null, empty, or whitespace  
            if (inValue == null || inValue.Trim() == "")
            {

                retval = false;
            }
            else
            {
                //  Loop through each character   
                for (int i = 0; i < inValue.Length; i++)
                {
                    if (!char.IsDigit(inValue[i]))
                    {
                        // A second '.' skips this branch and ends the check as a failure.
                        if (!foundDecimal && inValue[i] == '.')
                        {
                            foundDecimal = true;
                            if (i == inValue.Length - 1)
                            {
                                retval = false;
                                break;
                            }
                            else {
                                //Found a decimal and this is not the
                                //last char, move on to next char
                                continue;
                            }
                        }
                        retval = false;
                        break;
                    }
                }
                if (retval)
                {
                    //  we've made it and our string is convertable to a number.  
                    outValue = float.Parse(inValue);
                }
            }
           
            return retval;
        }
		  public static void ShowControls(Control.ControlCollection controls,string prefix) {
            foreach (Control control in controls) {
                ShowControlsC(control.Controls,prefix + " ");
            }
        }
        /// <summary>
        /// Casts each byte straight to a char, so values 0–255 map to U+0000–U+00FF with no
        /// multi-byte decoding.
        /// </summary>
        public static StringBuilder bytesToString(byte[] byteString) {
            StringBuilder result = new StringBuilder();
            for (int i=0;i<byteString.Length;i++) {
                result.Append((char)byteString[i]);
            }
            return result;
        }
        public static void ShowControlsC(Control.ControlCollection controls, string prefix)
        {
            foreach (Control control in controls)
            {
                ShowControlsC(control.Controls, prefix + " ");
            }
        }

        /// <summary>
        /// Copies 32 KB chunks until Read returns 0, and then returns exactly the bytes read.
        /// </summary>
        public static byte[] ReadFully(Stream stream)
        {
            byte[] buffer = new byte[32768];
            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    int read = stream.Read(buffer, 0, buffer.Length);
                    if (read <= 0)
                        return ms.ToArray();
                    ms.Write(buffer, 0, read);
                }
            }
        }
        /// <summary>
        /// FileMode.Open throws if the file is missing. The file length is used as the first buffer
        /// size, and the stream is closed even when reading throws.
        /// </summary>
        public static byte[] ReadFullyFile(string filename)
        {
            FileStream fs = null;

            try{
                //Open up the file as a stream
                fs = new FileStream(filename, System.IO.FileMode.Open);

                //Read all the data that's in the file
                return Utils.ReadFully(fs, fs.Length);
            }

            finally {
                if (fs != null){
                    fs.Close();
                }
            }
        }
        /// <summary>
        /// Starts from initialLength, or 32768 when it is below 1, and doubles the buffer each time
        /// it fills and more data follows. For example, with length 4 and a 5-byte stream, the
        /// buffer fills, ReadByte gets the 5th byte, the buffer grows to 8 and the result is shrunk
        /// to 5 bytes.
        /// </summary>
        public static byte[] ReadFully(Stream stream, long initialLength)
        {
            // If we've been passed an unhelpful initial length, just
            // use 32K.
            if (initialLength < 1)
            {
                initialLength = 32768;
            }

            byte[] buffer = new byte[initialLength];
            int read = 0;

            int chunk;
            while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                read += chunk;

                // If we've reached the end of our buffer, check to see if there's
                // any more information
                if (read == buffer.Length)
                {
                    // A one-byte probe tells end of stream from a full buffer. If the stream ends
                    // exactly at the buffer size, the buffer is returned without copying.
                    int nextByte = stream.ReadByte();

                    // End of stream? If so, we're done
                    if (nextByte == -1)
                    {
                        return buffer;
                    }

                    // Nope. Resize the buffer, put in the byte we've just
                    // read, and continue
                    byte[] newBuffer = new byte[buffer.Length * 2];
                    Array.Copy(buffer, newBuffer, buffer.Length);
                    newBuffer[read] = (byte)nextByte;
                    buffer = newBuffer;
                    read++;
                }
            }
            // Buffer is now too big. Shrink it.
            byte[] ret = new byte[read];
            // An empty stream gives a zero-length array.
            Array.Copy(buffer, ret, read);
            return ret;
        }
        /// <summary>
        /// Must stay the inverse of ConvertIntToGPSActivity; unknown values map to 0 (off).
        /// </summary>
        public static int ConvertGPSActivityToInt(Bravinix.ProjectObjectModel.mapGPSActivity activity)
        {
            switch (activity)
            {
                case Bravinix.ProjectObjectModel.mapGPSActivity.external:
                    return 1;
                case Bravinix.ProjectObjectModel.mapGPSActivity.on:
                    return 2;
                case Bravinix.ProjectObjectModel.mapGPSActivity.off:
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Maps 1 to external and 2 to on; 0 and every other value map to off.
        /// </summary>
        public static Bravinix.ProjectObjectModel.mapGPSActivity ConvertIntToGPSActivity(int activity)
        {
            switch (activity)
            {
                case 1:
                    return Bravinix.ProjectObjectModel.mapGPSActivity.external;
                case 2:
                    return Bravinix.ProjectObjectModel.mapGPSActivity.on;
                case 0:
                default:
                    return Bravinix.ProjectObjectModel.mapGPSActivity.off;
            }
        }
        
        /// <summary>
        /// Declared for the shortcut helpers: the first argument is the .lnk path and the second is
        /// its target.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "SHCreateShortcut")]
        static extern int SHCreateShortcut(StringBuilder szShortcut, StringBuilder szTarget);




        /// <summary>
        /// These platform checks compare SystemSettings.Platform with Smartphone, PocketPC and
        /// WinCEGeneric.
        /// </summary>
        public static bool IsWindowsMobileStandard
        {
            get { return SystemSettings.Platform == WinCEPlatform.Smartphone; }
        }

        public static bool IsWindowsMobileProfessional
        {
            get { return SystemSettings.Platform == WinCEPlatform.PocketPC; }
        }
        public static bool IsWindowsCE()
        {
            return SystemSettings.Platform == WinCEPlatform.WinCEGeneric;
        }
    }
}
