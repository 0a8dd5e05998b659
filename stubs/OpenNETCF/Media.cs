// Stand-in for OpenNETCF.Media (tones and system sounds) on a device whose speaker is the
// desktop's: the beep hands on to System.Media; a tone takes its time, as on the device.
using System.Threading;

namespace OpenNETCF.Media
{
    public class Tone
    {
        private int duration;
        private int midiNote;

        // milliseconds
        public int Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        public int MIDINote
        {
            get { return midiNote; }
            set { midiNote = value; }
        }
    }

    public class SoundPlayer
    {
        // Returns when the tone has played, as the device call does; there is no tone generator here.
        public static void PlayTone(Tone tone)
        {
            Thread.Sleep(tone.Duration);
        }
    }

    public class SystemSound
    {
        private System.Media.SystemSound sound;

        internal SystemSound(System.Media.SystemSound sound)
        {
            this.sound = sound;
        }

        public void Play()
        {
            sound.Play();
        }

        // The desktop's volume is not this program's to set.
        public static void SetVolume(int volume)
        {
        }
    }

    public class SystemSounds
    {
        public static readonly SystemSound Beep = new SystemSound(System.Media.SystemSounds.Beep);
    }
}
