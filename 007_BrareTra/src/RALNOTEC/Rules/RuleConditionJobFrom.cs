/*
 * Tests whether the job's transaction-origin value equals the configured TransactionFrom, allowing
 * only Is and IsNot.
 */
using System.Collections.Generic;

using BrareTra.RALNOTEC.Configuration;
using BrareTra.RALNOTEC.Core;
using BrareTra.RALNOTEC.Evaluation;
using BrareTra.RALNOTEC.Instrumentation;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionJobFrom : RuleConditionImpl
    {
        #region [ (Private) Forbidden ]

        private static readonly List<RuleOperatorType> AllowedOperators = new List<RuleOperatorType>() { RuleOperatorType.Is, RuleOperatorType.IsNot };

        #endregion [ (Private) Forbidden ]

        #region [ Implementation : RuleSupplier ]

        internal override bool Evaluate(RuleCriteria jobCriteria)
        {
	        // Null criteria or a null JobTransactionFromFlags fails the condition outright.
	        if (jobCriteria?.JobTransactionFromFlags == null) return false;
	        // Comparing with == tests the whole value for equality, not individual bits. A job
	        // whose value has an extra flag set does not match.
	        var result = this.TransactionFrom == jobCriteria.JobTransactionFromFlags;
	        // Only the boolean result of the comparison is passed on, through the one-argument
	        // EvaluateValue.
	        return this.EvaluateValue(result);

        }

        public override IReadOnlyList<RuleOperatorType> ValidOperators => AllowedOperators;
		#endregion [ Implementation : RuleSupplier ]

		#region [ Condition Data ]

		public PATransactionFrom TransactionFrom { get; set; }

        #endregion [ Condition Data ]
	}
}
