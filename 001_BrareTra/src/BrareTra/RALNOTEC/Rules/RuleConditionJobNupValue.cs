using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // Number of images per physical page. Equivalent to NUP. 
    public class RuleConditionJobNupValue : RuleConditionImplNumeric<int>
    {
        /// <summary>
        /// The missing-field check runs before the base checks, so its error comes first in the
        /// combined result.
        /// </summary>
        public override ValidateResult Validate()
        {
            base.AddMissingFieldError("JobNupValue");
            base.AddValidateResult(base.Validate());
            return base.validateResult;
        }
    }
}
