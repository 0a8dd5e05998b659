/*
 * Gives audible and vibration alerts, choosing a path by Utils.IsWindowsMobileProfessional. When
 * that is false, a short tone plays through OpenNETCF and vibration uses the aygshell Vibrate and
 * VibrateStop calls. When it is true, system volume is raised before the system beep plays, and
 * vibration is LED index 1 switched on and later off by a timer. The state for that path lives in
 * the static vib and vibTimr fields, shared by alertVibrate, the timer tick and stopVibrate.
 */
using System;
using System.Runtime.InteropServices;  // for DllImport
using OpenNETCF.WindowsCE.Notification;
using System.Threading;

namespace MAPClient
{
    public class BravinixAlert
    {
        //aygshell functions
        [DllImport("aygshell.dll")]
        static extern int Vibrate(int cvn, IntPtr rgvn, bool fRepeat, uint dwTimeout);

        [DllImport("aygshell.dll")]
        public static extern int VibrateStop();
        private const uint INFINITE = 0xFFFFFFFF;

        static Led vib = new Led();
        static System.Windows.Forms.Timer vibTimr = null;

        public static void alertSound() {
            Logger.monitor("alertSound");
                if (!Utils.IsWindowsMobileProfessional) {
                    OpenNETCF.Media.Tone t = new OpenNETCF.Media.Tone();
                    t.Duration = 10;
                    t.MIDINote = 67;
                    OpenNETCF.Media.SoundPlayer.PlayTone(t);
                }
                else {
                    OpenNETCF.Media.SystemSound.SetVolume(int.MaxValue);
                    OpenNETCF.Media.SystemSounds.Beep.Play();
                }                                
        }

        public static void alertVibrate() {
            if (!Utils.IsWindowsMobileProfessional) {
                // No pattern entries are passed and repeat is on; the 5000 ms timeout ends
                // vibration unless stopVibrate calls VibrateStop sooner.
                Vibrate(0, IntPtr.Zero, true, 5000);
            }
            else {
                // LED index 1 is switched on here, and a one-shot 2000 ms timer switches it off
                // again. A timer still pending is stopped first, so only the newest tick clears
                // the statics.
                if (vibTimr != null) vibTimr.Enabled = false;
                vib = new Led();
                vib.SetLedStatus(1, Led.LedState.On);
                vibTimr = new System.Windows.Forms.Timer();
                vibTimr.Interval = 2000;
                vibTimr.Tick += new EventHandler(vibTimr_Tick);
                vibTimr.Enabled = true;
            }
        }

        /// <summary>
        /// Runs once per timer: it switches the LED off and clears both statics, so a later
        /// stopVibrate finds vibTimr null.
        /// </summary>
        static void vibTimr_Tick(object sender, EventArgs e) {
            vib.SetLedStatus(1, Led.LedState.Off);
            vibTimr.Enabled = false;
            vibTimr = null;
            vib = null;
        }

        public static void stopVibrate() {
            Logger.monitor("stopVibrate");
                if(!Utils.IsWindowsMobileProfessional) {
                    VibrateStop();
                }
                else {            
                    // vib is null once a tick has run, so the LED is touched only while a timer is
                    // still pending.
                    if (vibTimr != null) {
                        vib.SetLedStatus(1, Led.LedState.Off);
                        vibTimr.Enabled = false;
                    }
                    vibTimr = null;
                    vib = null;
                }
        }
    }
}
