using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // Number of images per physical page. Equivalent to NUP. 
    public partial class RuleConditionJobNupValue : RuleConditionImplNumeric<int>
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            return EvaluateNumber(criteria.Job.CostDrivers.NUpCount);
        }

        public override ValidateResult Validate()
        {
            return ValidateNonNegative();
        }
    }
}
