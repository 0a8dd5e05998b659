namespace MAPClient
{
    public class DateTimeFormatDictionary
    {
      /// <summary>
      /// Maps a DateTimeFormat to a .NET format string, building the table on first use. A value
      /// that is not listed returns null. The "hh" pattern is a 12-hour clock, so "tt" goes with
      /// it to keep AM and PM apart.
      /// </summary>
      public static string getFormat(DateTimeFormat format)
        {
            if (formatsDictionary == null)
            {
                formatsDictionary = new System.Collections.Generic.Dictionary<DateTimeFormat, string>();
                formatsDictionary.Add(DateTimeFormat.Long, "ddd, d MMM yyyy");
                formatsDictionary.Add(DateTimeFormat.Medium, "d MMM yyyy");
                formatsDictionary.Add(DateTimeFormat.Short, "d/ M/ yyyy");
                formatsDictionary.Add(DateTimeFormat.Full, "dddd, d MMM yyyy");
                formatsDictionary.Add(DateTimeFormat.DateTime, "d MMM yyyy hh:mm tt");
                formatsDictionary.Add(DateTimeFormat.Time, "hh:mm tt");
                formatsDictionary.Add(DateTimeFormat.Custom, "dddd,  MMMM dd, yyyy hh:mm:ss tt");
            }
            string dateFormat;
            bool found = formatsDictionary.TryGetValue(format, out dateFormat);

            if (found)
                return dateFormat;

            return null;

        }

        private static System.Collections.Generic.Dictionary<DateTimeFormat, string> formatsDictionary = null;
     
    }
}
