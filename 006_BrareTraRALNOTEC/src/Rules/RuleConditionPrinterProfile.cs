/*
 * Rule condition that matches a job's document against the printer profile held in the condition's
 * Value object, using the Is or IsNot operator.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionPrinterProfile : RuleConditionImplObject
    {
        #region Methods
        internal override bool Evaluate(RuleCriteria criteria)
        {
            switch (Operator)
            {
                case RuleOperatorType.Is:
                    // A document with no profile id never matches Is and always matches IsNot.
                    // Otherwise its id is compared with Value.Id.
                    return !criteria.Job.Document.PrinterProfile_ID.HasValue ? false : criteria.Job.Document.PrinterProfile_ID == Value.Id;
                case RuleOperatorType.IsNot:
                    return !criteria.Job.Document.PrinterProfile_ID.HasValue ? true : criteria.Job.Document.PrinterProfile_ID != Value.Id;
            }

            return false;
        }
        #endregion Methods
    }
}
