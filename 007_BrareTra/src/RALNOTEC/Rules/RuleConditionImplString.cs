/*
 * Base for conditions that match a job string against MatchToValue. Both sides are upper-cased for
 * the case-insensitive default. Subclasses pass their job field to EvaluateString from Evaluate,
 * and Validate accepts any configuration.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Rules
{
    public abstract class RuleConditionImplString : RuleConditionImpl
    {
        private static List<RuleOperatorType> STRING_VALID_OPERATORS = new List<RuleOperatorType>
        {
            RuleOperatorType.Is,
            RuleOperatorType.IsNot,
            RuleOperatorType.Contains,
            RuleOperatorType.DoesNotContain,
            RuleOperatorType.StartsWith,
            RuleOperatorType.EndsWith
        };
        public override IReadOnlyList<RuleOperatorType> ValidOperators { get { return STRING_VALID_OPERATORS; } }

        public string MatchToValue { get; set; }

        public override ValidateResult Validate()
        {
            var res = new ValidateResult(true);
            return res;
        }

        /// <summary>
        /// ToUpper uses the current culture, so the case folding follows the thread's culture; for
        /// example, "pc-01" matches "PC-01" under Is.
        /// </summary>
        protected bool EvaluateString(string toEvaluate, bool caseSensitive = false)
        {
            var _toEvaluate = toEvaluate;
            var _matchTo = MatchToValue;
            if (!caseSensitive)
            {
                // Null values stay null, so Is and IsNot still compare null with null; the other
                // operators treat a null job value as no match.
                if(_toEvaluate != null)
                    _toEvaluate = _toEvaluate.ToUpper();
                if(_matchTo != null)
                    _matchTo = _matchTo.ToUpper();
            }
            switch(Operator)
            {
                case RuleOperatorType.Is:
                    return _toEvaluate == _matchTo;
                case RuleOperatorType.IsNot:
                    return _toEvaluate != _matchTo;
                case RuleOperatorType.Contains:
                    // With a non-null job value and a null MatchToValue, Contains, StartsWith and
                    // EndsWith throw ArgumentNullException.
                    return _toEvaluate?.Contains(_matchTo) == true;
                case RuleOperatorType.DoesNotContain:
                    // DoesNotContain is true only when the job value is non-null and lacks the
                    // match text.
                    return _toEvaluate?.Contains(_matchTo) == false;
                case RuleOperatorType.StartsWith:
                    return _toEvaluate?.StartsWith(_matchTo) == true;
                case RuleOperatorType.EndsWith:
                    return _toEvaluate?.EndsWith(_matchTo) == true;
            }
            // Reached for operators outside the string set, such as GreaterThan.
            throw new NotSupportedException("Operator not found: " + Operator);
        }
    }
}
