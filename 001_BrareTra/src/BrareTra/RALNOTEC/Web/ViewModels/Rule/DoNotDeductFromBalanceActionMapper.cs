/*
 * Binds the plain base rule-action mapping to RuleActionDoNotDeductFromBalance. No extra fields
 * are mapped, and MapToModel only calls the base mapping.
 */
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Rules;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class DoNotDeductFromBalanceActionMapper : BaseRuleActionMapper<RuleActionDoNotDeductFromBalance>
    {
        private static DoNotDeductFromBalanceActionMapper instance = new DoNotDeductFromBalanceActionMapper();

        public override void MapToModel(RuleActionViewModel existingModel, RuleActionDoNotDeductFromBalance domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
    }
}
