namespace MAPClient.BarcodeInterface
{
    using System;
    using System.Text;
    using System.Windows.Forms;

    /**
     * A generic factory class for finding the correct barcode reader
     */
    public class BarcodeReaderFactory
    {
        // Device platforms
        internal const int SPI_GETOEMINFO = 258;

        /// <summary>
        /// Declared against coredll.dll, so this only resolves on Windows CE or Windows Mobile; the
        /// string overload lets the OEM name be written into the StringBuilder.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("coredll.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        extern static int SystemParametersInfoString(int uiAction, int uiParam, StringBuilder pvParam, int fWinIni);


        /**
         * This factory method create a valid BarcodeReader instance.
         * 
         * We have create a small interface for our our barcode library so we 
         * able to switch an implementation depending on the platform we use our device on.
         */
        public static IBarcodeReader createBarcodeReader()
        {
            String platform = GetOemInfo(); // Find the platform we are running on

            // Matching is exact and case-sensitive, so the OEM string must equal one of these
            // literals in full; any other model falls through to null.
            if (platform == "MOTOROLA MC75")
            {
                // Load the barcode implementation dynamically
                String assemblyName = "MotorolaBarcodeReader";

                System.Reflection.Assembly a = System.Reflection.Assembly.Load(assemblyName);
                // The type name is built from the assembly name, so both must stay in step; a
                // missing type makes CreateInstance return null rather than throw.
                IBarcodeReader barcodeReader = (IBarcodeReader)a.CreateInstance("MAPClient." + assemblyName);

                return barcodeReader;
            }
            else if (platform == "Intermec CN3")
            {
                // Load the barcode implementation dynamically
                String assemblyName = "IntermecLibrary";

                System.Reflection.Assembly a = System.Reflection.Assembly.Load(assemblyName);
                IBarcodeReader barcodeReader = (IBarcodeReader)a.CreateInstance("MAPClient.CN3BarcodeScanner");

                return barcodeReader;
            }
            else if (platform == "Motorola ES400")
            {
                // Load the barcode implementation dynamically
                String assemblyName = "ES400Specific";

                System.Reflection.Assembly a = System.Reflection.Assembly.Load(assemblyName);
                IBarcodeReader barcodeReader = (IBarcodeReader)a.CreateInstance("MAPClient.ES400BarcodeReader");

                return barcodeReader;
            }

            // Unrecognized platforms get null, so callers must check before calling initialize.
            return null;
        }


        // Find out what kind of platform we are on
        public static String GetOemInfo()
        {
            StringBuilder buffer = new StringBuilder(256);
            // The capacity passed tells the API how many characters it may write; a zero return
            // means the call failed and the buffer is not used.
            if (SystemParametersInfoString(SPI_GETOEMINFO, buffer.Capacity, buffer, 0) != 0)
            {
                return buffer.ToString(); // OEM information reported by the device
            }

            // This placeholder never matches a platform above, so createBarcodeReader returns null
            // when the OEM query fails.
            return "<Unknown platform>";
        }
    }
}
