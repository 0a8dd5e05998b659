namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// The target platforms the publish and simulator pages offer; the same values as
    /// AppSettings.Platform_*, which the platform setting stores.
    /// </summary>
    public class PlatformList
    {
        public const int BB = AppSettings.Platform_BB;
        public const int AndroidPhone = AppSettings.Platform_Android;
        public const int WindowsMobile = AppSettings.Platform_WM;
        public const int Playbook = AppSettings.Platform_Playbook;
        public const int IOS = AppSettings.Platform_IOS;
    }
}
