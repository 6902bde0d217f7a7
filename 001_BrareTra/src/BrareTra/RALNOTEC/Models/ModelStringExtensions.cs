using System;
using System.ComponentModel;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The string and value helpers the models call on their property values (Printer).
    /// </summary>
    public static class ModelStringExtensions
    {
        public static string EmptyAsNull(this string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value;
        }

        public static string EmptyIfNull(this string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// The value without a leading toRemove (case ignored); null stays null.
        /// </summary>
        public static string RemoveIfExists(this string value, string toRemove)
        {
            if (value == null || string.IsNullOrEmpty(toRemove))
                return value;
            return value.StartsWith(toRemove, StringComparison.OrdinalIgnoreCase) ? value.Substring(toRemove.Length) : value;
        }

        /// <summary>
        /// The value with each of chars replaced by replacement.
        /// </summary>
        public static string ReplaceChars(this string value, string replacement, char[] chars)
        {
            return string.Join(replacement, value.Split(chars));
        }

        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The value converted to T; null, DBNull or a value that doesn't convert give default(T).
        /// </summary>
        public static T To<T>(this object value)
        {
            if (value == null || value is DBNull)
                return default(T);
            if (value is T typed)
                return typed;
            try
            {
                var converter = TypeDescriptor.GetConverter(typeof(T));
                if (converter.CanConvertFrom(value.GetType()))
                    return (T)converter.ConvertFrom(value);
                return (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
