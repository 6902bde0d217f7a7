using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    [NotMapped]
    public class RuleImpl : Rule
    {
        #region Methods

        internal bool ConditionsAreMet(RuleCriteria criteria)
        {
            // if any conditions are not met, return false immediately
            foreach (var rc in Conditions)
            {
                if (!rc.Evaluate(criteria))
                    return false;
            }
            return true;
        }

        internal bool ShouldExecute(RuleCriteria criteria)
        {
            return ConditionsAreMet(criteria);
        }

        /// <summary>
        /// Returns false if any rule condition fails or an action fails; actions after a failing
        /// one are not run.
        /// </summary>
        internal bool Execute(RuleResults results, RuleCriteria criteria, RuleActionType? typeOnly = null)
        {
            bool success = true;

            // Same all-conditions check as ConditionsAreMet, repeated so Execute can be called
            // without ShouldExecute.
            foreach (RuleConditionImplObject rc in Conditions)
            {
                if (!rc.Evaluate(criteria))
                    return false;
            }

            #region Figure out which actions to run

            // If this rule should be run, determine which actions it has
            foreach (var ra in Actions)
            {
                // skip notification rules that don't occur at or earlier than current stage
                if(ra.EarliestRuleStage > results.Stage)
                    continue;

                // skip queue rules that don't occur at this precise stage
                // eg: no repeated setting of job destination queue (80, Agent One) if job is requeued (81, Agent Two) 
                if (ra.RuleAction.RuleType == RuleType.QueueAction && ra.EarliestRuleStage != results.Stage)
                    continue;

                // Skip this action if the only rule action
                //   type we're concerned with doesn't match
                if (typeOnly.HasValue
                        && ra.RuleAction.RuleType != typeOnly.Value)
                    continue;

                // Only process the rule action if the overall
                // rule may change Job Data, otherwise skip it
                if ((criteria.ProcessingMode & RuleProcessingMode.DryRun) == RuleProcessingMode.DryRun)
                    if (!this.ChangesJobData) continue;

                // figure out if the action should be processed - look for action exceptions
                bool processAction = true;
                // Any exception holding a UserProfile condition suppresses the action outright,
                // whatever that condition would evaluate to.
                foreach (var rae in ra.Exceptions)
                {
                    if (rae.Conditions.Where(c => c.ObjType == PAQCriterion.RuleCriterionObjectType.UserProfile).Count() > 0)
                    {
                        processAction = false;
                        break;
                    }
                }

                // check for Never as an action criteria before trying to execute it
                if (ra.Conditions.Where(c => c.Operator == PAQCriterion.RuleCriterionOperator.NotEqualTo).Count() == 1)
                {
                    // With exactly one NotEqualTo condition the action runs directly, skipping
                    // action conditions and the exception check above.
                    success = ra.RuleAction.Execute(results[this.RuleRecNr], criteria);
                    if (!success)
                        break;
                }
                else
                {
                    // All action conditions must pass, checked only after exceptions, so a
                    // suppressed action stays suppressed.
                    foreach (var rac in ra.Conditions)
                    {
                        if (!rac.Evaluate(criteria))
                        {
                            processAction = false;
                            break;
                        }
                    }
                    if (processAction)
                    {
                        // write a free form debug log entry if appropriate
                        if (Debugger.IsAttached)
                        {
                            // Execution is the same in both branches; the debugger branch only
                            // adds a trace line afterwards.
                            success = ra.RuleAction.Execute(results[this.RuleRecNr], criteria);
                            Debug.Print("rrn_{0}(o_{1}, s_{2}), outcome {3}", this.RuleRecNr, results.OubId, (int)results.Stage, (success ? "true" : "false"));
                        }
                        else
                        {
                            success = ra.RuleAction.Execute(results[this.RuleRecNr], criteria);
                        }
                        if (!success)
                            break;
                    }
                }
            }
            #endregion Figure out which actions to run

            // Stays true when every action is skipped, so a rule with no runnable actions counts
            // as a success.
            return success;
        }

        #endregion Methods
    }
}
