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
            // An n-up value (both ends of a range) holds ValidNums.Min to ValidNums.Max images per sheet.
            var result = ValidateNonNegative();
            if (result.Success && (OutOfRange(ValueOne) || IsRange && OutOfRange(ValueTwo)))
                return new ValidateResult(ValidateResultType.badData, "ValueOne");
            return result;
        }

        private static bool OutOfRange(int value)
        {
            return value < ValidNums.Min || value > ValidNums.Max;
        }

        /// <summary>
        /// The n-up values a condition may name, both inclusive.
        /// </summary>
        private class ValidNums
        {
            public const int Min = 1;
            public const int Max = 1024;
        }
    }
}
