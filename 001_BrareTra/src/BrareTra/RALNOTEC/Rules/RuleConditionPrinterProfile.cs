/*
 * Matches the job's device against one chosen print profile, inverting the result for IsNot.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition to check the Printer's profile
    /// </summary>
    public class RuleConditionPrinterProfile : RuleConditionImplObject 
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            var printer = criteria.Job.Device as Printer;
            // A device that is not a Printer never matches, so it fails Is and passes IsNot.
            bool matches = printer != null && printer.PrintProfileId == MatchToObjectId;
            return Operator == RuleOperatorType.IsNot ? !matches : matches;
        }

        public RuleConditionPrinterProfile()
        {
            ValidObjectType = ValidObjectTypes.PrinterProfile;
        }
    }
}
