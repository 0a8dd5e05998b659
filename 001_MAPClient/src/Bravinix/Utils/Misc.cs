namespace Bravinix.Utils
{
    public class Misc 
    {
        public static bool IsEmpty(string x) {
            return x == null || x == "";
        }
        public static bool IsEmpty(string[] x)
        {
            return x == null || x.Length==0;
        }
      
    }
}
