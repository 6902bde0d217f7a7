using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Condition to check the Printer's profile
    /// Not implemented yet
    /// </summary>
    public class RuleConditionPrinterProfile : RuleConditionImplObject 
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Every job matches, whatever the operator or chosen profiles, because no check is
            // made here.
            return true;
        }

        public RuleConditionPrinterProfile()
        {
            ValidObjectType = ValidObjectTypes.PrinterProfile;
        }
    }
}
