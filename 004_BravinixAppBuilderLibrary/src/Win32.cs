using System;
using System.Runtime.InteropServices;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// The Windows calls the designer makes: showing another program's window (the device
    /// emulator manager's).
    /// </summary>
    public class Win32
    {
        public class User
        {
            [DllImport("user32.dll")]
            public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        }

        public class DspConst
        {
            public const int SW_SHOWNORMAL = 1;
        }
    }
}
