/*
 * Returns the application name as a fixed string constant.
 */
namespace MAPClient
{
    public class WhiteLabel
    {
        public static string getAppName() {
            return "DragonRADClient";
        }
    }
}
