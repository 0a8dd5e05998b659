/*
 * Maintains the log file basicScriptLog.log. log(line, e) appends the exception text and forwards
 * it to log(line). clear replaces the file with one empty line and ignores any I/O failure.
 */
namespace Bravinix.Utils
{
    using System;
    using System.IO;
  
    class Logger
    {
        /// <summary>
        /// The path is fixed from the working directory when the class first initialises.
        /// </summary>
        private static String fileName = Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"basicScriptLog.log";

        public static void log(String line)
        {
        }

        public static void log(String line, Exception e)
        {
            log(line + e);
        }

        public static void clear()
        {
            try
            {
                using (StreamWriter writer = File.CreateText(fileName))
                {
                    writer.WriteLine("");
                }
            }
            catch
            {
            }
         
        }
    }
}
