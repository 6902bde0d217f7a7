/*
 * Numeric condition that compares the job's N-up value with the configured ParCondition_Value
 * through the integer EvaluateValue.
 */
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using BrareTra.RALNOTEC.Core;
using BrareTra.RALNOTEC.Evaluation;
using BrareTra.RALNOTEC.Instrumentation;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionJobNupValue : RuleConditionImplNumeric<int>
    {
        #region [ Validation ]

        /// <summary>
        /// Validation adds nothing of its own and returns the base result unchanged.
        /// </summary>
        public override ValidateResult Validate()
        {
            return base.Validate();
        }

        #endregion [ Validation ]

        #region [ Implementation : RuleSupplier ]

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Null criteria fail the condition, so the comparison is never reached.
            if (criteria == null) return false;
            // The configured value is passed first and the job's value second.
            return this.EvaluateValue(this.ParCondition_Value, criteria.JobNupValue);
        }

        #endregion [ Implementation : RuleSupplier ]
    }
}
