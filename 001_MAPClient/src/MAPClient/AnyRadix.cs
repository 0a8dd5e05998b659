using System;

namespace MAPClient
{
    /// <summary>
    /// Formats an integer in the radix the format names, "Ra" followed by 2 to 36 (e.g. "Ra36"),
    /// with the digits 0-9 and A-Z. Other formats are left to the value's own formatting.
    /// </summary>
    public class AnyRadix : ICustomFormatter, IFormatProvider
    {
        private const string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (format == null || !format.StartsWith("Ra") || !(arg is IConvertible))
            {
                if (arg is IFormattable)
                    return ((IFormattable)arg).ToString(format, null);
                return arg == null ? "" : arg.ToString();
            }
            int radix = int.Parse(format.Substring(2));
            if (radix < 2 || radix > 36)
                throw new FormatException("radix " + radix + " out of range");
            long value = Convert.ToInt64(arg);
            bool negative = value < 0;
            ulong rest = negative ? (ulong)(-value) : (ulong)value;
            string result = "";
            do
            {
                result = digits[(int)(rest % (ulong)radix)] + result;
                rest /= (ulong)radix;
            } while (rest > 0);
            return negative ? "-" + result : result;
        }
    }
}
