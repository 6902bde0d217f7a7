/*
 * Two rule conditions test a print job's printer and its printer group. The printer condition
 * passes the criteria's printer to the base class comparison, and the group condition passes the
 * criteria's group to its own private check.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionPrinter : RuleConditionImplObject
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // The base class ComparePrinterCondition applies this condition's operator and
            // selected value to the job's printer.
            return base.ComparePrinterCondition(criteria.Printer);
        }
    }

    public class RuleConditionPrinterGroup : RuleConditionImplObject
    {
        internal override bool Evaluate(RuleCriteria criteria)
        {
            return this.ComparePrinterGroupCondition(criteria.PrinterGroup);
        }

        private bool ComparePrinterGroupCondition(Group criteriaPrinterGroup)
        {
            return true;
        }
    }
}
