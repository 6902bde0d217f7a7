using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Only Is and IsNot apply, since the mode is either color or black and white.
    /// </summary>
    public class RuleConditionDriverColorMode : RuleConditionImpl
    {
        static List<NorlaRiaOperatorType> _operators = new List<NorlaRiaOperatorType>
	    {
		    NorlaRiaOperatorType.Is,
		    NorlaRiaOperatorType.IsNot,
	    };

        public RuleConditionDriverColorMode()
		{
			
		}


        internal override bool Evaluate(RuleCriteria criteria)
        {
	        // The condition only distinguishes Color from BlackWhite, so any other driver mode
	        // value never equals the target.
	        var matches = criteria.Settings.DriverSettings.DriverColorMode == (InColorMode ? PAJobModeFlags.Color : PAJobModeFlags.BlackWhite);
	        return Operator == NorlaRiaOperatorType.IsNot ? !matches : matches;
        }

        public override IReadOnlyList<NorlaRiaOperatorType> ValidOperators
        {
            get { return _operators; }
        }

        /// <summary>
        /// In color mode.
        /// </summary>
        public bool InColorMode
        {
	        get {
	        	// The stored mode is compared as a decimal against the numeric value of Color.
	        	return PAConverterHelpers.ChangeTypeTo<object, decimal>(_jobMode) == (decimal)PAJobModeFlags.Color;
	        }
            set {
				_jobMode = value ? PAJobModeFlags.Color : PAJobModeFlags.BlackWhite;
	        }
        }
	}
}
