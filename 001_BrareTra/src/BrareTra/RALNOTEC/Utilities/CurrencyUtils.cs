using System.Globalization;

namespace BrareTra.RALNOTEC.Utilities
{
    /// <summary>
    /// How the program writes money amounts (the user exports' balances).
    /// </summary>
    public static class CurrencyUtils
    {
        /// <summary>
        /// The culture amounts are formatted in: the one the server runs under.
        /// </summary>
        public static CultureInfo Currency
        {
            get { return CultureInfo.CurrentCulture; }
        }
    }
}
