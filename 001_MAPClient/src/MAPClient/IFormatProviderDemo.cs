/*
 * Formats a value through the AnyRadix format provider, after echoing the value and format string
 * to the console.
 */
using System;

namespace MAPClient
{
    public class IFormatProviderDemo
    {
        public static string ConvertToAnyRadix(object argToConvert, string formatStr)
        {
            AnyRadix anyR = new AnyRadix();    // Create an AnyRadix object.
            // Doubled braces are literal, so formatStr "X" gives "{0:X}"; a failed format prints
            // the exception's first line and returns an empty string.
            string fmt = string.Format("{{0:{0}}}", formatStr);
            Console.Write("{0,18}  {1,-6}", argToConvert, formatStr);  // Display formatted output.
            try
            {
                return String.Format(anyR, fmt, argToConvert);
            }
            catch (Exception e)
            {
                int nlPos = e.ToString().IndexOf('\n');
                Console.WriteLine("{0}\n", e.ToString().Substring(0, nlPos));
                return "";
            }
        }


    }
}
