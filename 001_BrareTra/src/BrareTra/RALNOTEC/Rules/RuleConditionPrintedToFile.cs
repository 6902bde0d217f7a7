/*
 * Rule condition that tests whether a job's mode flags include ToFile, compares that with the
 * wanted value stored in Parameter3, and inverts the result for IsNot.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionPrintedToFile : RuleConditionImpl
    {
        static List<RuleOperatorType> _validOperators = new List<RuleOperatorType>(2) { RuleOperatorType.Is, RuleOperatorType.IsNot };

        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get
            {
                return _validOperators;
            }
        }

/// <summary>
/// Any nonzero Parameter3 means true, and the setter stores 1 or 0.
/// </summary>
public bool PrintedToFile { get { return Parameter3 != 0; } set { Parameter3 = value ? 1 : 0; } }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // HasFlag is true when all the bits of ToFile are set in ModeFlags.
            bool matches = criteria.Job.ModeFlags.HasFlag(PAJobModeFlags.ToFile) == PrintedToFile;
            return Operator == RuleOperatorType.IsNot ? !matches : matches;
        }

    }
}
