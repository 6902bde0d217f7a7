/*
 * Base for conditions that match a stored object id using only Is or IsNot. Its validation accepts
 * any MatchToObjectId, including zero, and it defines no evaluation of its own.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Rules
{
	public abstract class RuleConditionImplObject : RuleConditionImpl
	{
		private static List<RuleOperatorType> _validOperators
			= new List<RuleOperatorType> 
				{
					RuleOperatorType.Is, 
					RuleOperatorType.IsNot,
				};

		public override IReadOnlyList<RuleOperatorType> ValidOperators
		{
			get
			{
                return RuleConditionImplObject._validOperators;
			}
		}

		public int MatchToObjectId { get; set; }

		public override ValidateResult Validate()
		{
			return new ValidateResult(this, true);
		}

		protected RuleConditionImplObject()
		{}
	}
}
