using System;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// Checks of values typed into the property grid; an exception thrown here is shown by the grid
    /// and the old value stays.
    /// </summary>
    public class MapPropertyHelpers
    {
        /// <summary>
        /// Returns the value as a whole number from min to max, or throws ArgumentException. An empty
        /// value passes only when allowEmpty is set.
        /// </summary>
        public static string checkIntValue(int min, int max, string value, bool allowEmpty)
        {
            if (value == null || value.Trim() == "")
            {
                if (allowEmpty)
                    return value;
                throw new ArgumentException("A value from " + min + " to " + max + " is required");
            }
            int n;
            if (!int.TryParse(value.Trim(), out n) || n < min || n > max)
                throw new ArgumentException("Value must be a number from " + min + " to " + max);
            return n.ToString();
        }

        /// <summary>
        /// Every grid display style is accepted as chosen.
        /// </summary>
        public static mapGridLayout checkGridProperty(string name, mapGridLayout value)
        {
            return value;
        }
    }
}
