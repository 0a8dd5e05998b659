using PInvoke = MAPClient.Utils.PInvoke;

namespace Platform
{
    /// <summary>
    /// Class for determining if the the application is running on a smartphone
    /// or PocketPC.
    /// </summary>
    class PlatformDetection
    {
        /// <summary>
        /// Both checks compare the exact string, so on any other platform type both return false.
        /// </summary>
        public static bool IsSmartphone()
        {
            return PInvoke.GetPlatformType() == "SmartPhone";
        }
        
        public static bool IsPocketPC()
        {
            return PInvoke.GetPlatformType() == "PocketPC";
        }
    }
}
