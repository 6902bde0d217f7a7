using System.Runtime.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
	[DataContract(Namespace = "http://schemas.datacontract.org/BrareTra.ClientServices/2017/07/RuleCondition/ComputerName", Name = "RuleConditionComputerName")]
	public class RuleConditionComputerName : RuleConditionImplString
	{
		public RuleConditionComputerName() : base()
		{ }

		/// <summary>
		/// Evaluate to see if this rule matches
		/// </summary>
		/// <param name="criteria">the computer name to evaluate</param>
		/// <returns>true on match</returns>
		internal override bool Evaluate(RuleCriteria criteria)
		{
			// attempt to cast to our derived criteria type
			if (!(criteria is PAJob))
			{
				return false;
			}

			PAJob jobCriteria = (PAJob)criteria;

			// Compared without regard to case, so names match however they are capitalised.
			return base.EvaluateString(jobCriteria.ComputerName);
		}
	}
}
