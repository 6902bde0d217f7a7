/*
 * Compares the job's type with the configured JobType. Only Is and IsNot are allowed, and there is
 * no special case for browser criteria.
 */
using System.Collections.Generic;

using BrareTra.RALNOTEC.Core;
using BrareTra.RALNOTEC.Evaluation;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionJobType : RuleConditionImpl
    {
        #region [ (Private) Forbidden ]

        private static readonly List<RuleOperatorType> AllowedOperators = new List<RuleOperatorType>() { RuleOperatorType.Is, RuleOperatorType.IsNot };

        #endregion [ (Private) Forbidden ]
        #region [ Implementation: RuleSupplier ]

        internal override bool Evaluate(RuleCriteria jobCriteria)
        {
	        // Null criteria fail before the job type is read.
	        if (jobCriteria == null) return false;
	        // The configured type is passed first and the job's type second.
	        return this.EvaluateValue(this.JobType, jobCriteria.JobType);
		}

		public override IReadOnlyList<RuleOperatorType> ValidOperators => AllowedOperators;

		#endregion [ Implementation: RuleSupplier ]

		#region [ Condition Data ]

		/// <summary>
		/// The value that the job's type is tested against.
		/// </summary>
		public PAJobType JobType { get; set; }

        #endregion [ Condition Data ]
	}
}
