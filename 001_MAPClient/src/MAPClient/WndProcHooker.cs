/*
 * Keeps one NativeWindow subclass per control in a static dictionary, each holding one callback
 * per message number, and sends each listed message to its callback before the control's own
 * window procedure. The subclass follows the control's handle as it is created and destroyed, and
 * the control's entry is dropped when it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MAPClient
{
    /// <summary>
    /// Lets a callback see chosen window messages of a control before the control does. A
    /// callback that sets handled takes the message; otherwise it goes on to the control.
    /// </summary>
    public class WndProcHooker
    {
        public const uint WM_KEYDOWN = 0x0100;

        public delegate int WndProcCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled);

        private static Dictionary<Control, HookedWindow> hooked = new Dictionary<Control, HookedWindow>();

        public static void HookWndProc(Control ctl, WndProcCallback callback, uint msg)
        {
            HookedWindow window;
            if (!hooked.TryGetValue(ctl, out window))
            {
                window = new HookedWindow(ctl);
                hooked[ctl] = window;
            }
            // Indexed assignment, so a later hook for the same message replaces the earlier
            // callback, while hooks for different messages share one window.
            window.callbacks[msg] = callback;
        }

        private class HookedWindow : NativeWindow
        {
            public Dictionary<uint, WndProcCallback> callbacks = new Dictionary<uint, WndProcCallback>();

            public HookedWindow(Control ctl)
            {
                // With no handle yet, subclassing waits for HandleCreated, which also subclasses
                // any handle the control gets later.
                if (ctl.IsHandleCreated)
                {
                    AssignHandle(ctl.Handle);
                }
                ctl.HandleCreated += delegate { AssignHandle(ctl.Handle); };
                ctl.HandleDestroyed += delegate { ReleaseHandle(); };
                ctl.Disposed += delegate { hooked.Remove(ctl); };
            }

            protected override void WndProc(ref Message m)
            {
                WndProcCallback callback;
                if (callbacks.TryGetValue((uint)m.Msg, out callback))
                {
                    bool handled = false;
                    // The callback's return value becomes the message result only when it sets
                    // handled.
                    int result = callback(m.HWnd, (uint)m.Msg, (uint)m.WParam.ToInt64(), (int)m.LParam.ToInt64(), ref handled);
                    if (handled)
                    {
                        m.Result = (IntPtr)result;
                        return;
                    }
                }
                // Messages with no callback, and those the callback leaves unhandled, reach the
                // control's own procedure.
                base.WndProc(ref m);
            }
        }
    }
}
