using System;
using System.IO;

namespace MAPClient
{
    /// <summary>
    /// Blobs of the onboard database's rows are kept as files, one folder per row under the
    /// pictures folder: pictures\app\table\pk\column.
    /// </summary>
    public class DeviceSpecificUtils
    {
        private static String getBlobRowDir(String appName, String tableName, String pk)
        {
            return ApplicationGlobals.picturesDir + appName + "\\" + tableName + "\\" + pk + "\\";
        }

        /// <summary>
        /// Returns the file name, which the row stores instead of the blob.
        /// </summary>
        public static String writeBlobToFile(byte[] data, String appName, String tableName, String pk, String colName)
        {
            String dir = getBlobRowDir(appName, tableName, pk);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            String filename = dir + colName;
            File.WriteAllBytes(filename, data);
            return filename;
        }

        public static byte[] readBlobFromFile(String filename)
        {
            if (!File.Exists(filename))
            {
                return null;
            }
            return Utils.ReadFullyFile(filename);
        }

        public static void deleteBlobRowDir(String appName, String tableName, String pk)
        {
            String dir = getBlobRowDir(appName, tableName, pk);
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
