using System;
using System.Windows.Forms;

namespace MAPClient
{
    public class Program
    {

        /// <summary>
        /// Windows Forms requires a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string appType = null;
            string appPass = null;

            
            // check for args
            if (args != null && args.Length > 1) { 
                // log in with this one
                appType = args[1];
                // args[0] is the password and args[1] the type; with fewer than two arguments both
                // stay null.
                appPass = args[0];
            }

            //turn on debug mode
            if (Array.IndexOf(args, "debug") != -1) { 
                Logger.setDebugMode(true);
            }

            //set the configuration path
            ConfigReaderWriter.SetConfigPath();

            Application.Run(new MapApp(appType, appPass, args));
        
        }

    }
}
