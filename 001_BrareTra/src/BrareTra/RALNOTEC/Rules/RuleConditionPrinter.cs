using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition checking a single printer's name
    /// </summary>
    public class RuleConditionPrinter : RuleConditionImplObject 
    {
        /// <summary>
        /// No implementation at this time
        /// </summary>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Every job matches, whatever the operator or chosen printers, because no check is
            // made here.
            return true;
        }

        public RuleConditionPrinter()
        {
            ValidObjectType = ValidObjectTypes.Printer;
        }
    }
}
