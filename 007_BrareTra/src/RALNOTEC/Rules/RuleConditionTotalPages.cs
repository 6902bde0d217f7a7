using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;
namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Tests the job's page count against the condition's numeric value, once the job has reached
    /// the Valid stage.
    /// </summary>
    public class RuleConditionTotalPages : RuleConditionImplNumeric<int>
    {
        public RuleConditionTotalPages()
        {
        }

        /// <summary>
        /// Reads PrintJob without a null check, so it assumes the stage gate has already ensured a
        /// job is present.
        /// </summary>
        internal override bool Evaluate(RuleCriteria criteria)
        {
            // Compare to value - the value would have been converted to a number
            return this.EvaluateInt(criteria.PrintJob.Pages);
        }

        /// <summary>
        /// Gets rule stage in which this condition can first be reliably evaluated.
        /// </summary>
        public override PAJobProcessingStage EarliestRuleStage {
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
