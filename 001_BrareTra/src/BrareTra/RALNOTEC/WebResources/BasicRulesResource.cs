namespace BrareTra.RALNOTEC.WebResources
{
    /// <summary>
    /// Messages of the basic rules' pricing form (the validation attributes of PriceProfileViewModel
    /// and SizeOverrideViewModel).
    /// </summary>
    public class BasicRulesResource
    {
        internal BasicRulesResource() { }

        public static string InvalidCostError { get { return "The cost is 0 to 99999.99."; } }
        public static string PricingBWUnitCostError { get { return "The black and white unit cost is required."; } }
        public static string PricingColorUnitCostError { get { return "The colour unit cost is required."; } }
        public static string PricingBWPageCostError { get { return "The black and white page cost is 0 to 99999."; } }
        public static string PricingColorCostError { get { return "The colour page cost is 0 to 99999."; } }
    }
}
