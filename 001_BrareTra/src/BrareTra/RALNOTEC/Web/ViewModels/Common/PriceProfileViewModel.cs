using BrareTra.Web.Infrastructure;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common {
    /// <summary>
    /// Form model for a pricing profile: base per-page costs plus optional size overrides.
    /// </summary>
    public class PriceProfileViewModel {
        public int OwnerId { get; set; }
        public string SecondaryKey { get; set; }

        public int PriceProfileId { get; set; }

        /// <summary>The profile's record id (PriceProfileId).</summary>
        public int RecId { get { return PriceProfileId; } }

        /// <summary>The profile's name: price profiles store none, so their owner's.</summary>
        public string Name { get; set; }

        /// <summary>The basic rules of the owners that hold a price profile, one to pick (SetPriceProfileOverrideList).</summary>
        public List<BasicRulesViewModel> List { get; set; }
        
        /// <summary>
        /// Both unit costs share the InvalidCostError message, so a range failure does not say
        /// which of the two costs is wrong.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.BasicRulesResource), ErrorMessageResourceName = "PricingBWUnitCostError"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.BasicRulesResource), ErrorMessageResourceName = "InvalidCostError"),
        UIHint("Cost")]
        public decimal BWUnitCost { get; set; }

        [Required(ErrorMessageResourceType = typeof(WebResources.BasicRulesResource), ErrorMessageResourceName = "PricingColorUnitCostError"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.BasicRulesResource), ErrorMessageResourceName = "InvalidCostError"),
        UIHint("Cost")]
        public decimal ColorUnitCost { get; set; }

        public int SelectedPriceOption { get; set; }
        public int SelectedJobType { get; set; }

        /// <summary>
        /// No validation attribute sits on this list, so it may be null or empty.
        /// </summary>
        public List<SizeOverrideViewModel> SizeOverrides { get; set; }

        /// <summary>
        /// This profile as the owners given use it (the last is its own), under the owner's name.
        /// </summary>
        public PriceProfileViewModel ToPriceProfileUsageViewModel(int[] ownerIds, string name)
        {
            OwnerId = ownerIds[ownerIds.Length - 1];
            Name = name;
            return this;
        }
    }
}
