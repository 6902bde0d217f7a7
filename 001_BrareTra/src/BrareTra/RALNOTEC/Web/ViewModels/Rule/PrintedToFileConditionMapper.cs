/*
 * Maps the printed-to-file condition and swaps Is with IsNot in both directions. The domain object
 * therefore stores the inverse of the operator shown in the view model. Because both methods swap,
 * mapping to the domain and back returns the original operator, and any other operator is left as
 * the base mapping set it.
 */
using BrareTra.RALNOTEC.Globalization;
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class PrintedToFileConditionMapper : CustomRuleConditionMapper<RuleConditionPrintedToFile>
    {
        public override void MapToDomain(RuleConditionPrintedToFile existingDomain, RuleConditionViewModel model)
        {
            base.MapToDomain(existingDomain, model);
            // The swap runs after the base call, so its result is the last value written; for
            // example, a view model with Is is saved with IsNot.
            if (model.OperatorType == RALNOTEC.Models.RuleOperatorType.Is)
            {
                existingDomain.OperatorType = RALNOTEC.Models.RuleOperatorType.IsNot;
            }
            else if (model.OperatorType == RALNOTEC.Models.RuleOperatorType.IsNot)
            {
                existingDomain.OperatorType = RALNOTEC.Models.RuleOperatorType.Is;
            }

            // A flag left empty in the view model is stored as false.
            existingDomain.PrintedToFile = model.PrintedToFile.GetValueOrDefault();
        }

        public override void MapToModel(RuleConditionViewModel existingModel, RuleConditionPrintedToFile domainModel)
        {
            base.MapToModel(existingModel, domainModel);

            existingModel.PrintedToFile = domainModel.PrintedToFile;

            // This is the mirror of the swap in MapToDomain: a stored IsNot is shown as Is, and a
            // stored Is as IsNot.
            if (domainModel.OperatorType == RALNOTEC.Models.RuleOperatorType.Is)
            {
                existingModel.OperatorType = RALNOTEC.Models.RuleOperatorType.IsNot;
            }
            else if (domainModel.OperatorType == RALNOTEC.Models.RuleOperatorType.IsNot)
            {
                existingModel.OperatorType = RALNOTEC.Models.RuleOperatorType.Is;
            }
        }
    }
}
