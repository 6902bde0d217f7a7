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
        RuleResults ProcessRulesForJob(JobSubmission toProcess, PAJobProcessingStage startAt, PAJobProcessingStage stopAfter, RuleProcessingMode mode = RuleProcessingMode.Full);
        /// <summary>
        /// preRelease selects evaluation before the release itself rather than at release.
        /// </summary>
        RuleResults ProcessRulesForRelease(SecureJob toRelease, bool preRelease);
        /// <summary>
        /// Moves a rule in the evaluation order.
        /// </summary>
        void UpdateRuleOrder(int ruleId, RuleOrderChangeType typeOfChange);

        // the rule editors: one condition or action of a stored rule at a time (the rule is saved
        // only while it still validates)
        List<RuleCondition> GetRuleConditions(int ruleId);
        RuleCondition GetRuleCondition(int conditionId);
        ValidateResult InsertRuleCondition(RuleCondition toInsert);
        ValidateResult UpdateRuleCondition(RuleCondition toUpdate);
        ValidateResult DeleteRuleCondition(int conditionId);
        List<RuleAction> GetRuleActions(int ruleId);
        RuleAction GetRuleAction(int actionId);
        ValidateResult InsertRuleAction(RuleAction toInsert);
        ValidateResult UpdateRuleAction(RuleAction toUpdate);
        ValidateResult DeleteRuleAction(int actionId);

        // the rule screen's names (RuleController) for Get, Update, Delete and GetRules
        Rule GetRule(int ruleId);
        ValidateResult UpdateRule(Rule toUpdate);
        ValidateResult DeleteRule(int ruleId);
        List<Rule> GetRuleList();
        int CountRules();
    }
}
