using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Shows a form over the whole screen, with the taskbar, input panel button and start icon
/// hidden, and gives them back.
/// </summary>
public class FullScreen
{
    [DllImport("aygshell.dll")]
    private static extern bool SHFullScreen(IntPtr hwnd, int dwState);

    public static void StartFullScreen(Form form)
    {
        form.WindowState = FormWindowState.Maximized;
        SHFullScreen(form.Handle, (int)(FullScreenFlags.HideTaskbar | FullScreenFlags.HideSipButton | FullScreenFlags.HideStartIcon));
    }

    public static void StopFullScreen(Form form)
    {
        SHFullScreen(form.Handle, (int)(FullScreenFlags.ShowTaskbar | FullScreenFlags.ShowSipButton | FullScreenFlags.ShowStartIcon));
        form.WindowState = FormWindowState.Normal;
    }
}
