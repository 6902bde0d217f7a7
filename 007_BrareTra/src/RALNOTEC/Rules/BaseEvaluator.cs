/*
 * Base class for rule evaluators: it holds the RuleResults and RuleCriteria passed to its
 * constructor for subclasses to use. Subclasses must supply full, custom-field and costing
 * evaluation.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    internal abstract class BaseEvaluator
    {
        protected RuleResults _results;

        protected RuleCriteria _criteria;

        public BaseEvaluator(RuleResults results, RuleCriteria criteria)
        {
            this._results = results;
            this._criteria = criteria;
        }

        public abstract void EvaluateAll(RuleProcessingMode mode = RuleProcessingMode.Full);

        public abstract void EvaluateCustomFields();

        public abstract void EvaluateCosting(RuleProcessingMode mode = RuleProcessingMode.Full);

        /// <summary>
        /// Returns true for every job, whatever the criteria.
        /// </summary>
        public bool IsJobTracked()
        {
            return true;
        }

        public void SetJobCancelled(PAJobCancellationReason reason)
        {
        }
    }
}
