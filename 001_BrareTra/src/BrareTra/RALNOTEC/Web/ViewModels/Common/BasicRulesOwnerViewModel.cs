using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    /// <summary>
    /// Carries an owner's tracking option, pricing modifier and basic rules, plus who last changed
    /// them and when.
    /// </summary>
    public class BasicRulesOwnerViewModel
    {
        public int OwnerId { get; set; }
        public string SecondaryKey { get; set; }
        public PATrackOption TrackOption { get; set; }
        public bool AdvancedPricing { get; set; }
        public CostModifierViewModel CostModifier { get; set; }
        public BasicRulesViewModel BasicRules { get; set; }

        /// <summary>
        /// The owner's printing limits, and whether its profile's limits are used instead.
        /// </summary>
        public List<PrintingLimitsListItem> Limits { get; set; }
        public bool UseLimitsFromProfile { get; set; }

        /// <summary>
        /// The owner as a rules page names it (an embedded profile's activity: Id 0 the global
        /// default), what the page offers for it, and its limits under the name the page reads.
        /// </summary>
        public int Id { get; set; }
        public bool IsGlobal { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public bool SupportsRestriction { get; set; }
        public bool SupportsPricing { get; set; }
        public List<PrintingLimitsListItem> PrintLimits { get { return Limits; } set { Limits = value; } }
        public PriceProfileViewModel Pricing { get; set; }

        /// <summary>
        /// Audit stamp, paired with UserModified.
        /// </summary>
        public System.DateTime DateModified { get; set; }
        public string UserModified { get; set; }
    }
}
