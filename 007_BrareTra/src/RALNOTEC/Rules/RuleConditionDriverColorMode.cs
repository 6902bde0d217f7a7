/*
 * Compares the job's Color mode flag with the configured InColorMode value. Only Is and IsNot are
 * offered as operators, and criteria coming from a browser never match.
 */
using System.Collections.Generic;

using BrareTra.RALNOTEC.Core;
using BrareTra.RALNOTEC.Evaluation;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionDriverColorMode : RuleConditionImpl
    {
        #region [ (Private) Forbidden ]

        /// <summary>
        /// A single shared list, handed out through ValidOperators.
        /// </summary>
        private static readonly List<RuleOperatorType> AllowedOperators = new List<RuleOperatorType>() { RuleOperatorType.Is, RuleOperatorType.IsNot };

        #endregion [ (Private) Forbidden ]

        #region [ Implementation : RuleSupplier ]

        internal override bool Evaluate(RuleCriteria jobCriteria)
        {
	        // Null criteria and criteria carrying a browser both fail before the job flags are
	        // read.
	        if (jobCriteria == null || jobCriteria.Browser != null) return false;
            var hasColor = (jobCriteria.JobFlags.HasFlag(PAJobModeFlags.Color));
	        // Both the configured value and the job's flag go to the two-argument EvaluateValue.
	        return this.EvaluateValue(this.InColorMode, hasColor);
		}

		public override IReadOnlyList<RuleOperatorType> ValidOperators => AllowedOperators;
		#endregion [ Implementation : RuleSupplier ]

		#region [ Condition Data ]

		public bool InColorMode { get; set; }

        #endregion [ Condition Data ]
        
	}
}
