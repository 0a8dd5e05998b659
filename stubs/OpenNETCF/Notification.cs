// Stand-in for OpenNETCF.WindowsCE.Notification.Led: the notification LEDs (index 1 is the
// vibrator on Windows Mobile Professional devices). This device has neither.
namespace OpenNETCF.WindowsCE.Notification
{
    public class Led
    {
        public enum LedState
        {
            Off = 0,
            On = 1,
            Blink = 2
        }

        public void SetLedStatus(int led, LedState state)
        {
        }
    }
}
