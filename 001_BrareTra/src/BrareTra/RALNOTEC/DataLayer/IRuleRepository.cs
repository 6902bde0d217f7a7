/*
 * Declares storage for Rule records, with custom rule lists and counts that can be limited to
 * enabled rules, a reference check for conditions, and RuleAction lookup with an optional type
 * filter.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public interface IRuleRepository
    {
        void Create(Rule toCreate);

        void Update(Rule toUpdate);

        void Delete(int ruleId);

        Rule Get(int ruleId);

        List<Rule> GetAll();

        List<Rule> ListCustomRules(bool enabledOnly = false);

        int CountRules(bool enabledOnly = false);

        bool ConditionHasReferences(int conditionType, int foreignId);

        IEnumerable<RuleAction> GetRuleActions(int? filterByType = null);

    }
}
