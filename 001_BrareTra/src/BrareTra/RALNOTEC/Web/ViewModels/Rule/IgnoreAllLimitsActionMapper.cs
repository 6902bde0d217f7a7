/*
 * Binds the plain base rule-action mapping to RuleActionIgnoreAllLimits. No extra fields are
 * mapped, and MapToModel only calls the base mapping.
 */
using BrareTra.RALNOTEC.Jobs.ShipmentUpload;
using BrareTra.RALNOTEC.Rules;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class IgnoreAllLimitsActionMapper : BaseRuleActionMapper<RuleActionIgnoreAllLimits>
    {
        private static IgnoreAllLimitsActionMapper instance = new IgnoreAllLimitsActionMapper();

        public override void MapToModel(RuleActionViewModel existingModel, RuleActionIgnoreAllLimits domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
    }
}
