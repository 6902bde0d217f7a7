using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    [NotMapped]
    public class RuleImpl : Rule
    {
        /// <summary>
        /// Every condition must pass; a rule with no conditions never matches, so it cannot fire on
        /// every job.
        /// </summary>
        internal bool ConditionsAreMet(RuleCriteria criteria)
        {
            // If there are no conditions at all, the rule is not met.
            if (this.RuleConditions.Count == 0)
                return false;

            return this.RuleConditions.TrueForAll(rc => rc.Evaluate(criteria) == true);
        }

        internal bool ShouldExecute(RuleCriteria criteria)
        {
            // The stage is checked first, so conditions never run against a job whose data is not
            // ready yet.
            if (!PrintJobUtils.CheckStage(RuleStage, criteria.PrintJob))
            {
                System.Diagnostics.Debug.WriteLine("Execution stopped in stage check", "RULE_DEBUG");
                return false;
            }

            // Check conditions
            if (!ConditionsAreMet(criteria))
            {
                System.Diagnostics.Debug.WriteLine("Execution stopped in condition check", "RULE_DEBUG");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Executes the rule's actions, except cost actions.
        /// </summary>
        internal bool Execute(RuleResults results, RuleCriteria criteria, RuleActionType? typeOnly = null)
        {
            // Execute actions
            RuleActions.FindAll(a => a.ActionType != RuleActionType.CreateCost)
                .ForEach(ra => ra.Execute(results, criteria, typeOnly)); // Execute rule actions

            // Always returns true; failures inside actions are not reported through this value.
            return true;
        }
    }
}
