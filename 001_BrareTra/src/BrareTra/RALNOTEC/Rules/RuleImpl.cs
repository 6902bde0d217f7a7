using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// NotMapped keeps Entity Framework from treating this subclass as its own stored type.
    /// </summary>
    [NotMapped]
    public class RuleImpl : Rule
    {
        /// <summary>
        /// Every condition must hold; the conditions are the derived classes RulesFactory.ToDerived
        /// puts in place of the stored ones (a condition it has no class for never holds).
        /// </summary>
        internal bool ConditionsAreMet(RuleCriteria criteria)
        {
            return Conditions.All(c => c is RuleConditionImpl && ((RuleConditionImpl)c).Evaluate(criteria));
        }

        /// <summary>
        /// A rule runs once the job has reached the stage its conditions need and they all hold.
        /// </summary>
        internal bool ShouldExecute(RuleCriteria criteria)
        {
            if (ConditionStage > criteria.Stage)
                return false;

            return ConditionsAreMet(criteria);
        }

        /// <summary>
        /// The stage by which the job holds all the conditions need.
        /// </summary>
        private PAJobProcessingStage ConditionStage
        {
            get { return Conditions.Count > 0 ? LatestRuleStage : PAJobProcessingStage.JobInitialization; }
        }

        /// <summary>
        /// Runs the actions that fall on the current stage (only those of typeOnly when given):
        /// an action runs once, at its own earliest stage or the rule's condition stage, whichever
        /// is later. An action that fails stops the ones after it and the result is false.
        /// </summary>
        internal bool Execute(RuleResults results, RuleCriteria criteria, RuleActionType? typeOnly = null)
        {
            foreach (RuleActionImpl action in Actions)
            {
                if (typeOnly.HasValue && action.ActionType != typeOnly.Value)
                    continue;
                var stage = action.EarliestRuleStage > ConditionStage ? action.EarliestRuleStage : ConditionStage;
                if (stage != criteria.Stage)
                    continue;
                if (!action.Execute(results, criteria))
                    return false;
            }
            return true;
        }
    }
}
