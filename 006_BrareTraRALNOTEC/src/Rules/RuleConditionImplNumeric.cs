/*
 * Shared base for conditions that compare one number from the job against one or two stored
 * thresholds of type T. Subclasses read their value from the criteria and pass it to
 * EvaluateNumber as a decimal. EvaluateNumber converts ValueOne and ValueTwo to decimal before
 * applying the operator. ValidateNonNegative rejects negative thresholds before deferring to base
 * validation.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	/// <summary>
	/// The base class for rule conditions that implement numeric values.
	/// </summary>
	public abstract class RuleConditionImplNumeric<T> : RuleConditionImpl
	{
		/// <summary>
		/// As a static field of a generic class, one list exists per closed type, for example one
		/// for int conditions and one for decimal conditions, each with the same contents.
		/// </summary>
		private static List<RuleOperatorType> _validOperators
			= new List<RuleOperatorType>{
				RuleOperatorType.Is, 
				RuleOperatorType.IsNot, 
				RuleOperatorType.IsGreaterThan, 
				RuleOperatorType.IsGreaterThanOrEqual, 
				RuleOperatorType.IsLessThan, 
				RuleOperatorType.IsLessThanOrEqual,
				RuleOperatorType.IsInRange,
				RuleOperatorType.IsNotInRange};

		public override IReadOnlyList<RuleOperatorType> ValidOperators
		{
			get
			{
				return RuleConditionImplNumeric<T>._validOperators;
			}
		}

		/// <summary>
		/// the value to test against
		/// </summary>
		public T ValueOne { get; set; }
		
		/// <summary>
		/// used with the in range and not in range
		/// </summary>
		public T ValueTwo { get; set; }

		/// <summary>
		/// Makes sure the value is valid
		/// </summary>
		protected ValidateResult ValidateNonNegative()
		{
            // The threshold is turned into text and parsed back as decimal so that a T of any type
            // can be compared with zero; a ValueOne of -1 fails here.
            if (decimal.Compare(decimal.Parse(this.ValueOne.ToString()), 0) < 0)
			{
				return base.ValidateFailure(RuleMessageResource.NoNegativeValueTermAllowed, ValidationErrorType.Error);
			}

            if ((Operator == RuleOperatorType.IsInRange) 
                && decimal.Compare(decimal.Parse(ValueTwo.ToString()), 0) < 0)
            {
                return base.ValidateFailure(RuleMessageResource.NoNegativeValueTermAllowed, ValidationErrorType.Error);
            }

			return base.Validate();
		}

		protected bool EvaluateNumber(decimal compareTo)
		{
			int i = (int)this.Operator;

			switch (i)
			{
				case (int)RuleOperatorType.Is:
                    if ((decimal)Convert.ChangeType(ValueOne, typeof(decimal)) == compareTo) 
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.IsNot:
                    if ((decimal)Convert.ChangeType(ValueOne, typeof(decimal)) != compareTo)
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.IsGreaterThan:
                    // The job value sits on the left of each comparison, so IsGreaterThan with
                    // ValueOne 10 matches a job value of 11 but not 10.
                    if (decimal.Compare(compareTo, (decimal)Convert.ChangeType(ValueOne, typeof(decimal))) > 0)
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.IsGreaterThanOrEqual:
                    if (decimal.Compare(compareTo, (decimal)Convert.ChangeType(ValueOne, typeof(decimal))) >= 0)
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.IsLessThan:
                    if (decimal.Compare(compareTo, (decimal)Convert.ChangeType(ValueOne, typeof(decimal))) < 0)
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.IsLessThanOrEqual:
                    if (decimal.Compare(compareTo, (decimal)Convert.ChangeType(ValueOne, typeof(decimal))) <= 0)
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.IsInRange:
                    // Both ends of the range are inclusive: with ValueOne 10 and ValueTwo 20, the
                    // values 10, 15 and 20 match and 21 does not; IsNotInRange is the exact
                    // complement and matches 9 or 21.
                    if ((decimal.Compare(compareTo, (decimal)Convert.ChangeType(ValueOne, typeof(decimal))) >= 0)
                        && (decimal.Compare(compareTo, (decimal)Convert.ChangeType(ValueTwo, typeof(decimal))) <= 0))
					{
						return true;
					}
					break;

				case (int)RuleOperatorType.IsNotInRange:
                    if ((decimal.Compare(compareTo, (decimal)Convert.ChangeType(ValueOne, typeof(decimal))) < 0
                        || decimal.Compare(compareTo, (decimal)Convert.ChangeType(ValueTwo, typeof(decimal))) > 0))
					{
						return true;
					}
					break;
			}

			// An operator outside this switch, or a comparison that fails, gives no match.
			return false;
		}
	}
}
