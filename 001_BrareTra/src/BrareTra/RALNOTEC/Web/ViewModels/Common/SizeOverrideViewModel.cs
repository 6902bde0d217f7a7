/*
 * Carries one paper size's price override within a price profile: the black-and-white and colour
 * page costs being edited, the costs they had before editing, and the size's description, name and
 * list position for display.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class SizeOverrideViewModel
    {
        [Required]
        public int PriceProfileId { get; set; }
        [Required]
        public int PaperSizeId { get; set; }
        /// <summary>
        /// Both page costs are limited to 0 through 99999; a missing or out-of-range
        /// black-and-white cost shows the PricingBWPageCostError message.
        /// </summary>
        [RangeWithType(0, 99999, false, false, ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "PricingBWPageCostError")]
        [UIHint("Cost")]
        [Required(ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "PricingBWPageCostError")]
        public decimal BWPageCost { get; set; }
        [UIHint("Cost")]
        [RangeWithType(0, 99999, false, false, ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "PricingColorCostError")]
        [Required(ErrorMessageResourceType = typeof(BasicRulesResource), ErrorMessageResourceName = "PricingColorCostError")]
        public decimal ColorPageCost { get; set; }
        /// <summary>
        /// The two Original costs carry no validation attributes, unlike the edited costs above.
        /// </summary>
        public decimal OriginalBWPageCost { get; set; }
        public decimal OriginalColorPageCost { get; set; }
        [Required]
        public string Description { get; set; }
        [Required]
        public string Size { get; set; }
        public int ListPosition { get; set; }
    }
}
