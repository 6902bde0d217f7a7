/*
 * Base for conditions that test a text value from the job against MatchToValue using one of six
 * string operators. Subclasses fetch their string and call EvaluateString, which compares
 * ordinally and ignores case unless told otherwise. Validate rejects a blank MatchToValue before
 * deferring to base validation.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Rules
{
	/// <summary>
	/// A Condition rule based around a string that can be evaluated.
	/// </summary>
	public abstract class RuleConditionImplString : RuleConditionImpl
	{
		private static List<RuleOperatorType> _validOperators 
			= new List<RuleOperatorType>{
				RuleOperatorType.Is, 
				RuleOperatorType.IsNot, 
				RuleOperatorType.Contains, 
				RuleOperatorType.DoesNotContain, 
				RuleOperatorType.StartsWith, 
				RuleOperatorType.EndsWith};

		public override IReadOnlyList<RuleOperatorType> ValidOperators
		{
			get 
			{
                return RuleConditionImplString._validOperators;
			}
		}
		/// <summary>
		/// the value to test against
		/// </summary>
		public string MatchToValue { get; set; }

		public override ValidateResult Validate()
		{
			if (string.IsNullOrWhiteSpace(this.MatchToValue))
			{
				return base.ValidateFailure(RuleMessageResource.EmptyValueNotAllowed, ValidationErrorType.Error);
			}

			return base.Validate();
		}

		protected bool EvaluateString(string toEvaluate, bool caseSensitive = false)
		{
			int i = (int)this.Operator;

			// In case-sensitive mode the comparison uses the invariant culture instead of ordinal
			// rules, so culture-aware character equivalences then apply.
			StringComparison comparison = StringComparison.OrdinalIgnoreCase;
			if (caseSensitive == true)
			{
				comparison = StringComparison.InvariantCulture;
			}

			switch (i)
			{
				case (int)RuleOperatorType.Is:
					// String.Compare accepts a null job value and treats it as less than any text,
					// so Is fails and IsNot matches when the job has no value.
					if (0 == String.Compare(toEvaluate, this.MatchToValue, comparison))
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.IsNot:
					if (0 != String.Compare(toEvaluate, this.MatchToValue, comparison))
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.Contains:
					// A null job value never matches Contains, DoesNotContain, StartsWith or
					// EndsWith. For example, MatchToValue PRN against office-prn-01 matches
					// Contains but not StartsWith.
					if (toEvaluate != null && 0 <= toEvaluate.IndexOf(this.MatchToValue, comparison))
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.DoesNotContain:
					if (toEvaluate != null && 0 > toEvaluate.IndexOf(this.MatchToValue, comparison))
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.StartsWith:
					if (toEvaluate != null && toEvaluate.StartsWith(this.MatchToValue, comparison))
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.EndsWith:
					if (toEvaluate != null && toEvaluate.EndsWith(this.MatchToValue, comparison))
					{
						return true;
					}
					break;
			}

			return false;
		}
	}
}
