namespace BrareTra.RALNOTEC.Utilities
{
    /// <summary>
    /// Facts about the running installation that JobSearchService asks.
    /// </summary>
    internal static class PAApplication
    {
        /// <summary>
        /// Whether the installation runs under a hosted customer's licence. No licence this code
        /// base issues or reads (ProductLicense, License) has a hosted kind, so none is.
        /// </summary>
        public static bool IsHostedCustomerLicense
        {
            get { return false; }
        }
    }
}
