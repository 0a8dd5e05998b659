// Stand-in for Microsoft.WindowsCE.Forms.SystemSettings and WinCEPlatform: the platform is the
// device's platform type string (SystemParametersInfo SPI_GETPLATFORMTYPE, from coredll).
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.WindowsCE.Forms
{
    public enum WinCEPlatform
    {
        WinCEGeneric = 0,
        PocketPC = 1,
        Smartphone = 2
    }

    public class SystemSettings
    {
        private const uint SPI_GETPLATFORMTYPE = 0x101;

        [DllImport("coredll.dll", EntryPoint = "SystemParametersInfoW", CharSet = CharSet.Unicode)]
        private static extern int SystemParametersInfo(uint uiAction, uint uiParam, StringBuilder pvParam, uint fWinIni);

        public static WinCEPlatform Platform
        {
            get
            {
                StringBuilder type = new StringBuilder(50);
                if (SystemParametersInfo(SPI_GETPLATFORMTYPE, (uint)type.Capacity, type, 0) == 0) {
                    return WinCEPlatform.WinCEGeneric;
                }
                switch (type.ToString()) {
                    case "PocketPC":
                        return WinCEPlatform.PocketPC;
                    case "SmartPhone":
                        return WinCEPlatform.Smartphone;
                    default:
                        return WinCEPlatform.WinCEGeneric;
                }
            }
        }
    }
}
