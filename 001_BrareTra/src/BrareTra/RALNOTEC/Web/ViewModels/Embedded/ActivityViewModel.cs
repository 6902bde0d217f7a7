/*
 * View models that carry an embedded activity's rule settings into the shared rules screens. The
 * base activity model converts itself into a BasicRulesOwnerViewModel, and an EmbeddedId of zero
 * marks the global default owner. The advanced-pricing subclass overrides that conversion to
 * attach a price profile. The simple-pricing models hold two validated unit costs, and the
 * restriction model holds a group's allow flag for one restriction type.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using BrareTra.Web.Extensions;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.BLL.Resources;
using BrareTra.RALNOTEC.BLL.Managers;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.RALNOTEC.Web.ViewModels.Groups;
using BrareTra.Web.Mvc.Select;
using BrareTra.RALNOTEC.Web.ViewModels.Select;

namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded
{
    public class ActivityViewModel
    {
        public int EmbeddedId { get; set; }
        public string Name { get; set; }
		
        public ActivityTypes ActivityType { get; set; }
        public bool Track { get; set; }
		
        public int DefaultPaperSizeId { get; set; }
        public List<SelectListItem> PaperSizeList { get; set; }
		
        public bool SupportsLimits { get; set; }
        public List<PrintingLimitsListItem> Limits { get; set; }

        /// <summary>
        /// Builds the rules owner with restriction support only, so pricing is off and Pricing is
        /// null. An EmbeddedId of 0 gives IsGlobal true and the shared default text as both names;
        /// any other id keeps the activity's own Name.
        /// </summary>
        public virtual BasicRulesOwnerViewModel ToRulesOwnerViewModel()
        {
            return new BasicRulesOwnerViewModel
            {
                SupportsRestriction = true,
                SupportsPricing = false,
                Id = EmbeddedId,
                IsGlobal = EmbeddedId == 0,
                Name = EmbeddedId == 0 ? Resources.DefaultText : Name,
                FullName = EmbeddedId == 0 ? Resources.DefaultText : Name,
                PrintLimits = Limits,
                Pricing = null
            };
        }
    }
    
    public class AdvancedPricingActivityViewModel : ActivityViewModel
    {
        public PriceProfileViewModel Pricing { get; set; }

        /// <summary>
        /// Same mapping as the base, but with pricing enabled. For EmbeddedId 0 Pricing is left
        /// null and never touched. For any other id, Pricing must be non-null, because it is
        /// dereferenced with the id pair {0, EmbeddedId} and Name; for example, id 7 passes {0, 7}.
        /// </summary>
        public override BasicRulesOwnerViewModel ToRulesOwnerViewModel()
        {
            return new BasicRulesOwnerViewModel
            {
                SupportsRestriction = true,
                SupportsPricing = true,
                Id = EmbeddedId,
                IsGlobal = EmbeddedId == 0,
                Name = EmbeddedId == 0 ? Resources.DefaultText : Name,
                FullName = EmbeddedId == 0 ? Resources.DefaultText : Name,
                PrintLimits = Limits,
                Pricing = EmbeddedId == 0 ? null : Pricing.ToPriceProfileUsageViewModel(new[] {0, EmbeddedId}, Name)
            };
        }

    }

    public class RestrictionViewModel
    {
        public int EmbeddedId { get; set; }
        public int GroupId { get; set; }
        
        public string GroupName { get; set; }        
        public RestrictionFunctionType RestrictionType { get; set; }
        public List<RestrictionFunctionType> SupportedRestrictions { get; set; }
        public bool Allow { get; set; }
    }

    public class SimplePricingViewModel
    {
        /// <summary>
        /// Both costs are required and must pass RangeWithType between 0 and 99999.99. Error text
        /// is looked up by name in BasicRulesResource.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.BasicRulesResource),
            ErrorMessageResourceName = "PricingBWUnitCostError")]
        [RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.BasicRulesResource), ErrorMessageResourceName = "InvalidCostError")]
        [UIHint("Cost")]
        public decimal BWUnitCost { get; set; }
        
        [Required(ErrorMessageResourceType = typeof(WebResources.BasicRulesResource),
            ErrorMessageResourceName = "PricingColorUnitCostError")]
        [RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.BasicRulesResource), ErrorMessageResourceName = "InvalidCostError")]
        [UIHint("Cost")]
        public decimal ColorUnitCost { get; set; }
    }

    /// <summary>
    /// This model does not override ToRulesOwnerViewModel, so its conversion comes from the base:
    /// SupportsPricing false, Pricing null, and this Pricing property ignored.
    /// </summary>
    public class SimplePricingActivityViewModel : ActivityViewModel
    {
        public SimplePricingViewModel Pricing { get; set; }
    }
}
