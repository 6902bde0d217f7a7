/*
 * Maps the printer-profile rule condition to and from the shared condition view model, and exposes
 * a print-profile service as a settable property.
 */
using System.Web;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Rule.ConditionViewModels;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class PrinterProfileConditionMapper : CustomRuleConditionMapper<RuleConditionPrinterProfile>
    {
        /// <summary>
        /// Nothing in this class assigns this property, so the code that creates the mapper has to
        /// set it.
        /// </summary>
        public IPrintProfileService PinterProfileService { get; set; }

        public override void MapToDomain(RuleConditionPrinterProfile existingDomain, RuleConditionViewModel model)
        {   
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionPrinterProfile domainModel)
        {
        }
    }
}
