/*
 * Static helpers that read device properties, partly through native Windows CE calls in
 * coredll.dll. getDeviceId asks GetDeviceUniqueID for a 20-byte identifier tied to a fixed
 * application string. It then turns each pair of bytes into a 16-bit value, encodes that value
 * with ConvertToAnyRadix, and joins the results into five dash-separated groups in upper case;
 * getPIN returns that same string. The other members return fixed strings, the OEM text from
 * SystemParametersInfo, or the idle time divided by 1000.
 */
using System;
using System.Text;

using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.Security;

using System.Runtime.InteropServices;



namespace MAPClient
{
    public class DeviceInfo
    {
        internal const string CLIENT_BUILDER_RUL ="";
        internal const int SPI_GETOEMINFO = 0x102;

        [DllImport("coredll.dll")]
        private static extern int GetDeviceUniqueID([In, Out] byte[] appdata,
                                             int cbApplictionData,
                                             int dwDeviceIDVersion,
                                             [In, Out] byte[] deviceIDOuput,
                                             out uint pcbDeviceIDOutput);

        [DllImport("coredll.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        private static extern int SystemParametersInfoString(int uiAction, int uiParam,
			System.Text.StringBuilder pvParam, int fWinIni);

        [DllImport("coredll.dll")]
        private static extern uint GetIdleTime();

        /// <summary>
        /// GetDeviceIDBytes(String AppString)
        /// Noting down the bytes in a 
        /// bye sequence.
        /// </summary>
        /// <param name="AppString"></param>
        /// <returns>Returns the Device ID in Bytes</returns>

        private static byte[] GetDeviceIDBytes(string AppString)
        {
            // Each character is cast to a byte, which keeps only its low 8 bits.
            byte[] applicationData = new byte[AppString.Length];

            for (int i = 0; i < AppString.Length; i++)
            {
                applicationData[i] = (byte)AppString[i];
                
            }
            int applicationDataSize = applicationData.Length;


            // The 20-byte output buffer sets how many bytes getDeviceId encodes; dwDeviceIDVersion
            // is passed as 1.
            byte[] DeviceIDOutput = new byte[20];

            uint SizeOfBufferToReceiveDeviceID = 20;

            GetDeviceUniqueID(applicationData, applicationDataSize,
                    1, DeviceIDOutput, out SizeOfBufferToReceiveDeviceID);

            return DeviceIDOutput;
 
        }


        /// <summary>
        /// GetDeviceId()
        /// Return an Unique Device ID of the device.
        /// </summary>
        /// <returns>Returns the Device id in form of String</returns>
        public static string getDeviceId()
        {
            string DevID = "";

            byte[] DeviceIDBytes = GetDeviceIDBytes("BravinixMAP"); // Invoking the Device Bytes from method using unamanged codes.

            // Steps two bytes at a time, so the 20 bytes give 10 values. The first byte is the low
            // part: bytes 0x34 then 0x12 give 52 + 18 * 256 = 4660.
            for (int i = 0; i < DeviceIDBytes.GetLength(0); i += 2)
            {
                int highvalue = (DeviceIDBytes[i] < 0) ? DeviceIDBytes[i] + 256 : DeviceIDBytes[i];
                int lowvalue = (DeviceIDBytes[i + 1] < 0) ? DeviceIDBytes[i + 1] + 256 : DeviceIDBytes[i + 1];


                if (i == DeviceIDBytes.GetLength(0))
                {
                    DevID += highvalue.ToString("x");
                    continue;
                }

                //Hardcoding the - after every fourth value of InisDeviceID.
                if ((i != 0) && (i % 4) == 0)
                {
                    
                    DevID += "-";
                }


                DevID += IFormatProviderDemo.ConvertToAnyRadix((highvalue + lowvalue * 256), "Ra36");
                
            }
            return DevID.ToUpper();
    
        }


        /// <summary>
        /// PIN of Device
        /// </summary>
        /// <returns></returns>
        public static string getPIN()
        {
            return getDeviceId();
        }


        /// <summary>
        /// The name of the device.
        /// </summary>
        /// <returns></returns>
        public static string getDeviceName()
        {
            return "WM";
        }


        public static string getPlatformVersion()
        {
            return "1.0";
        }


        public static bool isSimulator()
        {
            return Utils.IsEmulator();
        }

        public static string getClientBuilderUrl()
        {
            return CLIENT_BUILDER_RUL;
        }


    public static string GetOemInfo()
	{
		System.Text.StringBuilder oemInfo = new System.Text.StringBuilder(256);

		// The buffer's capacity of 256 is passed as the size. A nonzero result means success, and
		// the text it filled in is returned; otherwise the fixed placeholder is returned.
		if ( SystemParametersInfoString(SPI_GETOEMINFO, oemInfo.Capacity, oemInfo, 0) != 0 )
		{
			return oemInfo.ToString();
		}

		return "<Unknown platform>";
	}


        public static long getIdleTime()
        {
            try
            {
                // Integer division by 1000 drops the remainder, e.g. 61500 becomes 61. If the
                // native call throws, the error is logged and 0 is returned.
                return GetIdleTime() / 1000;
            }
            catch (Exception)
            {
                Logger.error("Error getting idle time");
            }
            return 0;
        }


    }
}
