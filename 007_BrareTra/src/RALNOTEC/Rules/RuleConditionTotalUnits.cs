using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Compares the job's units as a decimal, so fractional unit counts are kept rather than
    /// rounded to pages.
    /// </summary>
    public class RuleConditionTotalUnits : RuleConditionImplNumeric<decimal>
    {
        public RuleConditionTotalUnits()
        {
        }

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Units only become reliable after PDL analysis, which is why this waits for the Valid
            // stage.
            return this.EvaluateInt(criteria.PrintJob.Units);
        }

        /// <summary>
        /// Gets rule stage in which this condition can first be reliably evaluated.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage
        {
            get { return PAJobProcessingStage.Valid; } // Wait for PDL to be analysed
        }

        /// <summary>
        /// Check data object and return list of validation errors
        /// </summary>
        public override ValidateResult Validate()
        {
            return base.Validate(new ValidateResult());
        }
    }

}
