/*
 * Builds a display label from a field name.
 */
using System;

namespace Bravinix.AppBuilder.Library
{
    public class MapMisc
    {
        /// <summary>
        /// Keeps the text after the first dot, turns underscores into spaces and capitalises the
        /// first character, so "cust.first_name" gives "First name"; an empty remainder throws.
        /// </summary>
        public static string labelFromFieldName(string fieldname)
        {
            int index = fieldname.IndexOf(".");
            if (index != -1)
            {
                fieldname = fieldname.Substring(index + 1);
            }

            string replaced = fieldname.Replace("_", " ");

            string ret = replaced.Substring(0, 1).ToUpper();

            if (replaced.Length > 1)
            {
                ret += replaced.Substring(1);
            }

            return ret;
        }
    }
}
