using System;
using System.Drawing;

namespace Bravinix.ProjectObjectModel {

    /// <summary>
    /// Marks the objects that hold screen fields (tabs and tab sets).
    /// </summary>
    public interface mapHasFields {
    }

    /// <summary>
    /// An object whose actions a mapAction finds its position in.
    /// </summary>
    public interface mapHasActions {
        mapAction[] Actions { get; }
    }

    public class mapHelpers {
        /// <summary>
        /// The comparing operators as symbols; every other operator by its name.
        /// </summary>
        public static string GetMapOperatorNameShort(mapOperators op) {
            switch (op) {
                case mapOperators.eq: return "=";
                case mapOperators.neq: return "<>";
                case mapOperators.gt: return ">";
                case mapOperators.gteq: return ">=";
                case mapOperators.lt: return "<";
                case mapOperators.lteq: return "<=";
            }
            return op.ToString();
        }

        public static mapOperators stringToMapOperator(string s) {
            foreach (mapOperators op in Enum.GetValues(typeof(mapOperators))) {
                if (GetMapOperatorNameShort(op) == s)
                    return op;
            }
            return mapOperators.none;
        }

        /// <summary>
        /// The first declared of the names of an enum value, the one the file keeps: where names share
        /// a value, ToString and the order of GetNames may give any of them.
        /// </summary>
        public static string FirstName(Enum value) {
            foreach (System.Reflection.FieldInfo f in value.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                if (f.GetValue(null).Equals(value))
                    return f.Name;
            return value.ToString();
        }

        public static string ArrayLengthString<T>(T[] a) {
            return "(" + (a == null ? 0 : a.Length) + ")";
        }

        /// <summary>
        /// A width as "n%" (minPercent to maxPercent) or pixels, "n" or "npx" (minPixels to maxPixels);
        /// empty gives defaultWidth. Throws ArgumentException for anything else.
        /// </summary>
        public static string parseWidth(string value, int defaultWidth, int minPercent, int maxPercent, int minPixels, int maxPixels) {
            string v = value == null ? "" : value.Trim();
            if (v == "")
                return defaultWidth.ToString();
            bool percent = v.EndsWith("%");
            string num = percent ? v.Substring(0, v.Length - 1) : (v.EndsWith("px") ? v.Substring(0, v.Length - 2) : v);
            int n;
            if (!int.TryParse(num.Trim(), out n) || (percent ? (n < minPercent || n > maxPercent) : (n < minPixels || n > maxPixels)))
                throw new ArgumentException("Width must be " + minPercent + "-" + maxPercent + "% or " + minPixels + "-" + maxPixels + " pixels");
            return percent ? n + "%" : n.ToString();
        }
    }

    public class mapColorConvert {
        /// <summary>
        /// Default is no colour of its own (Color.Empty); none and Transparent are transparent.
        /// </summary>
        public static Color mapColorToColor(mapColors c) {
            if (c == mapColors.Default)
                return Color.Empty;
            if (c == mapColors.none)
                return Color.Transparent;
            return Color.FromName(c.ToString());
        }

        /// <summary>
        /// The palette colour with the same ARGB value, else Default.
        /// </summary>
        public static mapColors colorToMapColor(Color c) {
            if (c.IsEmpty)
                return mapColors.Default;
            foreach (mapColors m in Enum.GetValues(typeof(mapColors))) {
                if (m != mapColors.Default && mapColorToColor(m).ToArgb() == c.ToArgb())
                    return m;
            }
            return mapColors.Default;
        }

        public static Color getColorFromName(string name) {
            return Color.FromName(name);
        }
    }
}
