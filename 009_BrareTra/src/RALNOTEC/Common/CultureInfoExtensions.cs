using System;
using System.Globalization;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Contains logic to test if locales have AMPM designators.  Used
    /// to run unit tests in exceptional cases.
    /// </summary>
    internal static class CultureInfoExtensions
    {
        /// <summary>
        /// Returns whether the locale designator
        /// specified has AMPM designators.
        /// </summary>
        /// <param name="localeId"></param>
        /// <returns></returns>
        public static bool HasAMPMDesignators(Int32 localeId)
        {
            // Throws for a locale id the framework does not recognise.
            return CultureInfo.GetCultureInfo(localeId).HasAMPMDesignators();
        }

        /// <summary>
        /// Returns whether the culture given has AMPM designators.
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        public static bool HasAMPMDesignators(this CultureInfo culture)
        {
            bool hasDesignators = false;
            
            // Both designators must be non-empty; a culture with only one counts as having none.
            if (!String.IsNullOrEmpty(culture.DateTimeFormat.AMDesignator) && !String.IsNullOrEmpty(culture.DateTimeFormat.PMDesignator))
            {
                hasDesignators = true;
            }

            return hasDesignators;
        }
    }
}
