/*
 * Matches a job against the current weekday, read from the local clock of the process running the
 * rule rather than from any field of the job. Evaluate accepts only PAJob criteria. It compares
 * the day with DayOne alone for Is and IsNot, or with the inclusive span from DayOne to DayTwo for
 * the range operators. Validate rejects spans whose start falls after their end.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	/// <summary>
	/// Match against the day of the job using the local time of the machine that
	/// the job is queued on.
	/// </summary>
	[DataContract(Namespace = "http://schemas.datacontract.org/BrareTra.ClientServices/2017/07/RuleCondition/DayOfWeek", Name = "RuleConditionDayOfWeek")]
	public class RuleConditionDayOfWeek : RuleConditionImpl
	{
		private static List<RuleOperatorType> _validOperators
			= new List<RuleOperatorType>{
				RuleOperatorType.Is, 
				RuleOperatorType.IsNot, 
				RuleOperatorType.IsInRange, 
				RuleOperatorType.IsNotInRange};

		/// <summary>
		/// Default constructor.
		/// </summary>
		public RuleConditionDayOfWeek()
			: base()
		{ }

		/// <summary>
		/// Evaluate to see if this rule matches
		/// </summary>
		internal override bool Evaluate(RuleCriteria criteria)
		{
			if (!(criteria is PAJob))
			{
				return false;
			}

			// DateTime.Now is read again on each evaluation, so the same rule can give a different
			// result on a later call after midnight.
			DayOfWeek currentDay = DateTime.Now.DayOfWeek;

			switch (this.Operator)
			{
				case RuleOperatorType.Is:
					return currentDay == this.DayOne;

				case RuleOperatorType.IsNot:
					return currentDay != this.DayOne;

				case RuleOperatorType.IsInRange:
					return this.EvaluateInRange(currentDay);

				case RuleOperatorType.IsNotInRange:
					return this.EvaluateNotInRange(currentDay);
			}

			return false;
		}

		public override IReadOnlyList<RuleOperatorType> ValidOperators
		{
			get
			{
				return _validOperators;
			}
		}

		public override ValidateResult Validate()
		{
			if (this.Operator == RuleOperatorType.IsInRange
				|| this.Operator == RuleOperatorType.IsNotInRange)
			{
				// DayOfWeek runs from Sunday as 0 to Saturday as 6, so Monday to Friday (1 to 5)
				// passes while Friday to Monday (5 to 1) fails; a span cannot wrap past Saturday.
				if ((int)DayOne > (int)DayTwo)
				{
					return base.ValidateFailure(RuleMessageResource.DaysEndEarlierThanTheyStart, ValidationErrorType.Error);
				}
			}

			return base.Validate();
		}

		public DayOfWeek DayOne { get; set; }

		public DayOfWeek DayTwo { get; set; }

		public bool EvaluateInRange(DayOfWeek currentDay)
		{
			return currentDay >= this.DayOne && currentDay <= this.DayTwo;
		}

		public bool EvaluateNotInRange(DayOfWeek currentDay)
		{
			return currentDay < this.DayOne || currentDay > this.DayTwo;
		}
	}
}
