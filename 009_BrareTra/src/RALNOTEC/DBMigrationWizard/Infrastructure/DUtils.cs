using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace DUtils
{
    /// <summary>
    /// Value conversions DatabaseHelper reads legacy rows with.
    /// </summary>
    internal static class DUtilsExtensions
    {
        public static bool HasColumn(this DbDataReader reader, string columnName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
                if (string.Equals(reader.GetName(i), columnName, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        public static bool HasColumn(this DataRow row, string columnName)
        {
            return row.Table.Columns.Contains(columnName);
        }

        /// <summary>
        /// A number is true when not 0; text is true for "true", "yes", "y" or a number not 0.
        /// </summary>
        public static bool ToBool(this object value)
        {
            if (value is bool)
                return (bool)value;
            var text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            decimal number;
            if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                return number != 0;
            return text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("yes", StringComparison.OrdinalIgnoreCase) || text.Equals("y", StringComparison.OrdinalIgnoreCase);
        }

        public static decimal ToDecimal(this object value)
        {
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        public static int ToInt(this object value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 0 when the value is no number.
        /// </summary>
        public static decimal TryParseDecimal(this object value)
        {
            decimal result;
            return decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? result : 0m;
        }

        /// <summary>
        /// 0 when the value is no whole number.
        /// </summary>
        public static int TryParseInteger(this object value)
        {
            int result;
            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }
    }
}
