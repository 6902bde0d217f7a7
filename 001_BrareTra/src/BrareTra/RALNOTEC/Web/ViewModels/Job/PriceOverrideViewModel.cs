namespace BrareTra.RALNOTEC.Web.ViewModels.Job
{
    using BrareTra.RALNOTEC.WebResources.Job;
    using BrareTra.Web.Infrastructure;

    /// <summary>
    /// Carries a price override for one or more jobs; the two costs are nullable, so either colour
    /// may be left without an override.
    /// </summary>
    public class PriceOverrideViewModel
    {
        /// <summary>
        /// Kept as a single string rather than a list, so any splitting into separate job ids
        /// happens outside this class.
        /// </summary>
        private string jobIds;
        private decimal? bwCost;
        private decimal? colorCost;
        public string JobIds
        {
            get
            {
                return this.jobIds;
            }
            set
            {
                this.jobIds = value;
            }
        }

        /// <summary>
        /// RangeWithType takes 0 to 99999.99; its two boolean flags come from that attribute and
        /// are passed as given.
        /// </summary>
        [RangeWithType(0, 99999.99, false, true, ErrorMessageResourceType = typeof(Index), ErrorMessageResourceName = "BWPriceOverrideRangeError")]
        public decimal? BWCost
        {
            get
            {
                return this.bwCost;
            }
            set
            {
                this.bwCost = value;
            }
        }

        [RangeWithType(0, 99999.99, false, true, ErrorMessageResourceType = typeof(Index), ErrorMessageResourceName = "ColorPriceOverrideRangeError")]
        public decimal? ColorCost
        {
            get
            {
                return this.colorCost;
            }
            set
            {
                this.colorCost = value;
            }
        }

        /// <summary>
        /// The prices the override starts from (a preview shows the company's): how sheets are
        /// charged and their black-and-white and colour cost per sheet, and the toner coverage and
        /// passes a sheet is priced at with where each comes from (the options to choose from).
        /// </summary>
        public bool IsPreview { get; set; }
        public Models.CostingType CostPerSheetSource { get; set; }
        public Models.CostingType CostingType { get; set; }
        public Models.PAModifierOption TonerCoverageSource { get; set; }
        public Models.PAModifierOption PaginationSource { get; set; }
        public decimal TonerCoverage { get; set; }
        public decimal InputTonerCoverage { get; set; }
        public decimal Pagination { get; set; }
        public decimal BlackAndWhiteCPS { get; set; }
        public decimal ColorCPS { get; set; }
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>> ModifierOptions { get; set; }
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>> CostOptions { get; set; }
    }
}
