using System;

namespace Beldavia
{
    /// <summary>
    /// Enum parsing that returns a fallback instead of throwing.
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// Returns the boxed value of <paramref name="enumType"/> named by <paramref name="value"/>
        /// (case-insensitive), or null when the text names no defined value.
        /// </summary>
        public static object ParseValidEnum(Type enumType, string value)
        {
            return ParseValidEnum(enumType, value, null);
        }

        /// <summary>
        /// Returns the boxed value of <paramref name="enumType"/> named by <paramref name="value"/>
        /// (case-insensitive), or <paramref name="defaultValue"/> when the text is empty or names no
        /// defined value. Numbers that are not defined values are not valid.
        /// </summary>
        public static object ParseValidEnum(Type enumType, string value, object defaultValue)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(value.Trim()))
            {
                return defaultValue;
            }
            object result;
            try
            {
                result = Enum.Parse(enumType, value.Trim(), true);
            }
            catch (ArgumentException)
            {
                return defaultValue;
            }
            catch (OverflowException)
            {
                return defaultValue;
            }
            return Enum.IsDefined(enumType, result) ? result : defaultValue;
        }
    }
}
