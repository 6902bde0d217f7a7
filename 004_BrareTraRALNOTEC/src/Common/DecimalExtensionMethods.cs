using System;

namespace BrareTra.RALNOTEC.Common
{
    public static class DecimalExtensionMethods
    {
        /// <summary>
        /// Convert a decimal to a specific number of decimal places
        /// </summary>
        /// <param name="d"></param>
        /// <param name="decimalPlaces"></param>
        /// <returns></returns>
        public static decimal ToDecimalPlaces(this decimal d, int decimalPlaces)
        {
            // Math.Round without a MidpointRounding argument rounds halves to even, so 2.345 to 2
            // places gives 2.34 while 2.355 gives 2.36.
            return Math.Round(d, decimalPlaces);
        }

        /// <summary>
        /// Return a string representation of a specific number of decimal places
        /// </summary>
        /// <param name="d"></param>
        /// <param name="decimalPlaces"></param>
        /// <returns></returns>
        public static string AsDecimalFormat(this decimal d, int decimalPlaces)
        {
            // The "n" format takes group and decimal separators from the current culture. For
            // example, 1234.5 with 2 places gives "1,234.50" under en-US.
            return string.Format("{0:n" + decimalPlaces + "}", d);
        }

        /// <summary>
        /// Return a string representation of a specific number of decimal places
        /// </summary>
        /// <param name="d"></param>
        /// <param name="decimalPlaces"></param>
        /// <returns></returns>
        public static string AsCurrencyFormat(this decimal d, int decimalPlaces)
        {
            // The currency symbol and its placement also come from the current culture, so output
            // differs between machines.
            return string.Format("{0:c" + decimalPlaces + "}", d);
        }
    }
}
