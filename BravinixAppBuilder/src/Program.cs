using System;
using System.Windows.Forms;

using Bravinix.AppBuilder.Library;
using Bravinix.Utils;

namespace Bravinix.AppBuilder
{
    public class Program
    {
        /// <summary>
        /// args[0], when given, is a project file that frm_Main opens once it has loaded.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // no bug report e-mails, errors are shown in the error dialog and logged
            ErrorHandler.setParams("", true);
            // so are those a window's handler lets through (Mono would end the windows on them)
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { ErrorHandler.handleError(e.Exception); };

            frm_Main main = new frm_Main(args);
            try
            {
                Application.Run(main);
            }
            catch (ObjectDisposedException)
            {
                // Mono goes on showing the main form after its Load has ended the program (not
                // activated): the designer has exited
                if (!main.IsDisposed)
                    throw;
            }
        }
    }
}
