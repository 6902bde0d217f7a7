/*
 * Holds the form values for a cost modifier. SelectedModifierType picks one PAModifierOption, and
 * each amount property carries a RequiredIf tied to one option value, so the chosen option decides
 * which amounts are demanded. UnitCost and UnitPercentage each have a BW and a Color amount, while
 * AddedCost and AddedPercentage each have one job-level amount.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources;
using BrareTra.Web.Infrastructure;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class CostModifierViewModel
    {
        /// <summary>
        /// The property that every RequiredIf below names, so the choice made here decides which
        /// amount fields must be filled in.
        /// </summary>
        public PAModifierOption SelectedModifierType { get; set; }
        /// <summary>
        /// Required only under UnitCost, as is ColorCostModifier below; UIHint("Cost") makes MVC
        /// render both with the editor or display template named Cost.
        /// </summary>
        [RequiredIf("SelectedModifierType", PAModifierOption.UnitCost, false, ErrorMessageResourceName = "BWCostModifierRequired", ErrorMessageResourceType = typeof(CostModifierResource))]
        [UIHint("Cost")]
        public decimal BWCostModifier { get; set; }
        [RequiredIf("SelectedModifierType", PAModifierOption.UnitCost, false, ErrorMessageResourceName = "ColorCostModifierRequired", ErrorMessageResourceType = typeof(CostModifierResource))]
        [UIHint("Cost")]
        public decimal ColorCostModifier { get; set; }
        /// <summary>
        /// Range rejects values below 0 or above 9999, so 10000 fails. The regular expression has
        /// to match the whole text of the value, so only unsigned digits pass and -5 also fails.
        /// IgnoreErrorsIfNot names UnitPercentage, the same option its RequiredIf uses.
        /// </summary>
        [Range(0, 9999, ErrorMessageResourceName = "BWCostModifierPercent", ErrorMessageResourceType = typeof(CostModifierResource))]
        [RequiredIf("SelectedModifierType", PAModifierOption.UnitPercentage, false, ErrorMessageResourceName = "BWCostModifierRequired", ErrorMessageResourceType = typeof(CostModifierResource))]
        [IgnoreErrorsIfNot("SelectedModifierType", PAModifierOption.UnitPercentage), RegularExpression("([0-9]+)", ErrorMessageResourceName = "BWCostModifierPercent", ErrorMessageResourceType = typeof(CostModifierResource))]
        public int BWCostModifierPercent { get; set; }
        [RequiredIf("SelectedModifierType", PAModifierOption.UnitPercentage, false, ErrorMessageResourceName = "ColorCostModifierRequired", ErrorMessageResourceType = typeof(CostModifierResource))]
        [IgnoreErrorsIfNot("SelectedModifierType", PAModifierOption.UnitPercentage), RegularExpression("([0-9]+)", ErrorMessageResourceName = "ColorCostModifierPercent", ErrorMessageResourceType = typeof(CostModifierResource))]
        [Range(0, 9999, ErrorMessageResourceName = "ColorCostModifierPercent", ErrorMessageResourceType = typeof(CostModifierResource))]
        public int ColorCostModifierPercent { get; set; }
        /// <summary>
        /// The single job-level amount, required under AddedCost; JobModifierPercent below belongs
        /// to AddedPercentage and has the same 0 to 9999 and digits-only checks as the unit
        /// percentages.
        /// </summary>
        [UIHint("Cost")]
        [RequiredIf("SelectedModifierType", PAModifierOption.AddedCost, false, ErrorMessageResourceName = "JobModifierRequired", ErrorMessageResourceType = typeof(CostModifierResource))]
        public decimal JobModifier { get; set; }
        [Range(0, 9999, ErrorMessageResourceName = "JobModifierPercent", ErrorMessageResourceType = typeof(CostModifierResource))]
        [RequiredIf("SelectedModifierType", PAModifierOption.AddedPercentage, false, ErrorMessageResourceName = "JobModifierRequired", ErrorMessageResourceType = typeof(CostModifierResource))]
        [IgnoreErrorsIfNot("SelectedModifierType", PAModifierOption.AddedPercentage), RegularExpression("([0-9]+)", ErrorMessageResourceName = "JobModifierPercent", ErrorMessageResourceType = typeof(CostModifierResource))]
        public int JobModifierPercent { get; set; }
    }
}
