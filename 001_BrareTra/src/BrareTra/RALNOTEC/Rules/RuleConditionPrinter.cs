using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking a single printer's name
    /// </summary>
    public partial class RuleConditionPrinter : RuleConditionImplObject 
    {
        /// <summary>
        /// Whether the job's printer is (or is not) the chosen one.
        /// </summary>
        internal override bool Evaluate(RuleCriteria criteria)
        {
bool matches = criteria.Job.DeviceId == MatchToObjectId;
            return Operator == RuleOperatorType.IsNot ? !matches : matches;
        }

        public RuleConditionPrinter()
        {
            ValidObjectType = ValidObjectTypes.Printer;
        }
    }
}
