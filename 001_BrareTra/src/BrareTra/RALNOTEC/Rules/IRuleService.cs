using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Creates, orders and evaluates job rules.
    /// </summary>
    public interface IRuleService
    {
        ValidateResult Create(Rule newRule);
        ValidateResult Update(Rule toUpdate);
        ValidateResult Delete(int ruleId);
        Rule Get(int ruleId);
        List<Rule> GetRules(bool enabledOnly = false);
        RuleResults GetCustomFieldsForJob(JobSubmission forJob);
        /// <summary>
        /// Runs rules from the startAt stage through stopAfter; mode defaults to Full.
        /// </summary>
        RuleResults ProcessRulesForJob(JobSubmission toProcess, PAJobProcessingStage startAt, PAJobProcessingStage stopAfter, NorlaRiaProcessingMode mode = NorlaRiaProcessingMode.Full);
        /// <summary>
        /// preRelease selects evaluation before the release itself rather than at release.
        /// </summary>
        RuleResults ProcessRulesForRelease(SecureJob toRelease, bool preRelease);
        /// <summary>
        /// Moves a rule in the evaluation order.
        /// </summary>
        void UpdateRuleOrder(int ruleId, NorlaRiaOrderChangeType typeOfChange);
    }
}
