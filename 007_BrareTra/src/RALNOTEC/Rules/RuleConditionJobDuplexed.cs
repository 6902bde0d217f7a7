/*
 * Checks whether a job's Duplex flag matches the configured Duplexed value. Unlike the other
 * conditions here, it applies the Is/IsNot operator itself with a boolean comparison instead of
 * calling EvaluateValue.
 */
using System.Collections.Generic;

using BrareTra.RALNOTEC.Configuration;
using BrareTra.RALNOTEC.Core;
using BrareTra.RALNOTEC.Evaluation;
using BrareTra.RALNOTEC.Instrumentation;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionJobDuplexed : RuleConditionImpl
    {
        #region [ (Private) Forbidden ]

        private static readonly List<RuleOperatorType> AllowedOperators = new List<RuleOperatorType>() { RuleOperatorType.Is, RuleOperatorType.IsNot };

        #endregion [ (Private) Forbidden ]
        #region [ Implementation : RuleSupplier ]

        internal override bool Evaluate(RuleCriteria jobCriteria)
        {
            // Null criteria and browser criteria fail before the flags are inspected.
            if (jobCriteria == null || jobCriteria.Browser != null) return false;
            // True when the Duplex flag on the job equals the configured value, or under IsNot when
            // it differs from it.
            if ((jobCriteria.JobFlags.HasFlag(PAJobModeFlags.Duplex) == this.Duplexed) != (this.Operator == RuleOperatorType.IsNot)) return true;
			
			// Example: Duplexed true, operator Is, simplex job gives (false == true) = false, and
			// false != false is false, so the code reaches here.
			return false;
		}

        public override IReadOnlyList<RuleOperatorType> ValidOperators => AllowedOperators;
		#endregion [ Implementation : RuleSupplier ]

		#region [ Condition Data ]

		/// <summary>
		/// The configured flag state; Operator decides whether a match or a mismatch satisfies the
		/// rule.
		/// </summary>
		public bool Duplexed { get; set; }

        #endregion [ Condition Data ]
	}
}
