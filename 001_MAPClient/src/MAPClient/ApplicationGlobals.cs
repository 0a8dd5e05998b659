/*
 * Holds application-wide static settings. The table, picture and project-file paths are all built
 * from the folder of the running assembly. The three Tahoma fonts are each 10 points times a
 * scaling factor read from MapGlobal.
 */
using System;
using System.Drawing;

namespace MAPClient
{
    /**
     * This class contains any global definitions for the application
     * */
    public class ApplicationGlobals
    {
        /// <summary>
        /// CodeBase is a URI string, so it goes through Uri.LocalPath to get a file-system path,
        /// and GetDirectoryName then drops the assembly's file name.
        /// </summary>
        public static String DataStoreFolder = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        public static String tableDataDir = DataStoreFolder + "\\tables\\";
        public static String projectpath = DataStoreFolder + "\\project.xml";
        public static String picturesDir = DataStoreFolder + "\\pictures\\";

        /// <summary>
        /// Static initializers run once, on first use of the class, so later changes to the scaling
        /// factor do not resize these fonts.
        /// </summary>
        public static Font defaultFont = new Font("Tahoma", (10 * Bravinix.ProjectObjectModel.MapGlobal.BB_WM_fontscaling));
        public static Font defaultGridFont = new Font("Tahoma", (10 * Bravinix.ProjectObjectModel.MapGlobal.BB_WM_fontscaling));
        public static Font defaultTabHeaderFont = new Font("Tahoma", (10 * Bravinix.ProjectObjectModel.MapGlobal.BB_WM_fontscaling));
    
    
    }
}
