/*
 * Reports whether a culture's date-time format defines AM or PM designators, starting either from
 * a CultureInfo or from a numeric locale identifier.
 */
using System.Globalization;

namespace BrareTra.RALNOTEC.Common
{
    internal static class CultureExt
    {
        /// <summary>
        /// Culture calendar has the "AM designator" and the "PM designator" set to an empty string, such as with the "ca-ES" culture. 
        /// </summary>
        /// <remarks>
        /// http://support.microsoft.com/kb/2468258
        /// </remarks>
        public static bool HasAMPMDesignators(int localeId)
        {
            // The CultureInfo constructor throws for an identifier the system does not recognize,
            // and that exception reaches the caller.
            return HasAMPMDesignators(new CultureInfo(localeId));
        }

        /// <summary>
        /// Culture calendar has the "AM designator" and the "PM designator" set to an empty string, such as with the "ca-ES" culture. 
        /// </summary>
        /// <remarks>
        /// http://support.microsoft.com/kb/2468258
        /// </remarks>
        public static bool HasAMPMDesignators(this CultureInfo culture)
        {
            DateTimeFormatInfo dtFormatInfo = culture.DateTimeFormat;

            // The ordinal comparison against an empty string returns false only when both
            // designators are empty. A culture with just one of them non-empty still counts as
            // having designators.
            if ((CultureInfo.InvariantCulture.CompareInfo.Compare(dtFormatInfo.AMDesignator, string.Empty,
                   CompareOptions.Ordinal) == 0) &&
                (CultureInfo.InvariantCulture.CompareInfo.Compare(dtFormatInfo.PMDesignator, string.Empty,
                    CompareOptions.Ordinal) == 0))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

    }
}
