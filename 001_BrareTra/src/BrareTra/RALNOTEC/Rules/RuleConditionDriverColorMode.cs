using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Only Is and IsNot apply, since the mode is either color or black and white.
    /// </summary>
    public partial class RuleConditionDriverColorMode : RuleConditionImpl
    {
        static List<RuleOperatorType> _operators = new List<RuleOperatorType>
	    {
		    RuleOperatorType.Is,
		    RuleOperatorType.IsNot,
	    };

        public RuleConditionDriverColorMode()
		{
			
		}


        internal override bool Evaluate(RuleCriteria criteria)
        {
	        // The job's driver was either in colour mode or in black and white.
var matches = criteria.Job.IsColor == InColorMode;
	        return Operator == RuleOperatorType.IsNot ? !matches : matches;
        }

        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get { return _operators; }
        }

        /// <summary>
        /// In color mode.
        /// </summary>
        public bool InColorMode
        {
	        get {
	        	// The stored mode is compared as a decimal against the numeric value of the flag.
	        	return Parameter3 == (decimal)PAJobModeFlags.DriverInColorMode;
	        }
            set {
				Parameter3 = (decimal)(value ? PAJobModeFlags.DriverInColorMode : PAJobModeFlags.None);
	        }
        }
	}
}
