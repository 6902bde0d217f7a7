namespace BrareTra.RALNOTEC.DataLayer
{
    using BrareTra.RALNOTEC.Models;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    internal class RuleRepository : BaseRepository<Rule>, IRuleRepository
    {
        public void Create(Rule toCreate)
        {
            CreateNew(toCreate);
        }

        public Rule Get(int ruleId)
        {
            return FindById(ruleId);
        }

        public List<Rule> GetAll()
        {
            return Items().ToList();
        }

        public List<Rule> ListCustomRules(bool enabledOnly = false)
        {
            return enabledOnly
                ? Items().Where(r => r.Enabled).AsNoTracking().ToList()
                : Items().AsNoTracking().ToList();
        }

        public void Update(Rule toUpdate)
        {
            UpdateItem(toUpdate);
        }

        public void Delete(int ruleId)
        {
            DeleteById(ruleId);
        }

        public int CountRules(bool enabledOnly = false)
        {
            return enabledOnly
                ? Items().Where(r => r.Enabled).AsNoTracking().Select(r => r.RuleID).Count()
                : Items().AsNoTracking().Select(r => r.RuleID).Count();
        }

        /// <remarks>This method is meant to be called from RuleController.CheckConditionReferences   
        ///  to ensure that either a RuleType or a Computer/Group/UserNmae record isn’t deleted while  there’s a reference to it in a rule condition.</remarks>
        public bool ConditionHasReferences(int conditionType, int foreignId)
        {
            // Only conditions of the requested type are loaded, untracked, so the checks below run
            // in memory.
            var conditions = Context.RuleConditions.Where(c => c.ConditionTypeID == conditionType).AsNoTracking().ToList();

            // makes sure we're dealing with the same record as in the condition
            // since there could be other id fields that match the given value
            switch ((ConditionType)conditionType)
            {
                case ConditionType.Computer:
                    return conditions.Any(c => c.ForeignID == foreignId && c.ConditionTypeID == (int)ConditionType.Computer);
                case ConditionType.Group:
                    return conditions.Any(c => c.ForeignID == foreignId && c.ConditionTypeID == (int)ConditionType.Group);
                case ConditionType.Username:
                    return conditions.Any(c => c.ForeignID == foreignId && c.ConditionTypeID == (int)ConditionType.Username);
                case ConditionType.RuleType:
                    // RuleType matches on ForeignID alone, because the list above is already
                    // limited to the requested type.
                    return conditions.Any(c => c.ForeignID == foreignId);
                default:
                    // An unknown type reports no references, so the record is treated as free to
                    // delete.
                    return false;
            }
        }

        public IEnumerable<RuleAction> GetRuleActions(int? filterByType = null)
        {
            // Without a filter, every rule action is returned.
            return filterByType != null
                ? Context.RuleActions.Where(a => a.ActionTypeID == filterByType)
                : Context.RuleActions.AsEnumerable();
        }

        private void SaveConditions(List<RuleCondition> toCreate, List<RuleCondition> toUpdate)
        {
            // When toUpdate is non-empty, index is the position of its first condition within the
            // owning rule's condition list, taken before that list is changed below. It is -1 when
            // toUpdate is empty and is then never used.
            var index = toUpdate.Any() ? Context.Rules.FirstOrDefault(r => r.Conditions.Any(c => c.RuleConditionID == toUpdate[0].RuleConditionID)).Conditions.ToList().FindIndex(0, i => i.RuleConditionID == toUpdate[0].RuleConditionID) : -1;
            // Every rule that already has conditions is marked Modified, not only the rule being
            // edited.
            Context.Rules.ToList().FindAll(r => r.Conditions.Count > 0).ForEach((r) => Context.Entry(r).State = EntityState.Modified);

            if (toCreate.Any())
            {
                // The new conditions are added to the rule that already holds a condition whose ID
                // matches the first new one. If no rule matches, FirstOrDefault returns null and
                // this line throws.
                Context.Rules.FirstOrDefault(r => r.Conditions.Any(c => c.RuleConditionID == toCreate[0].RuleConditionID)).Conditions.AddRange(toCreate);
            }

            if (toUpdate.Any())
            {
                var rule = Context.Rules.FirstOrDefault(r => r.Conditions.Any(c => c.RuleConditionID == toUpdate[0].RuleConditionID));

                // Only the condition at index is replaced, by all of toUpdate in order. With
                // conditions [A,B,C], index 1 and toUpdate [B'], the result is [A,B',C].
                var conditions = rule.Conditions.Take(index).Concat(toUpdate).Concat(rule.Conditions.Skip(index + 1));

                rule.Conditions = conditions.ToList();

                // Each condition in the rebuilt list is marked Modified, so conditions that did
                // not change are written back as well.
                rule.Conditions.Select(c => c).ToList().ForEach(c => Context.Entry(c).State = EntityState.Modified);
            }
        }

        private void SaveActions(List<RuleAction> toCreate, List<RuleAction> toUpdate)
        {
            // When toUpdate is non-empty, index is the position of its first action within the
            // owning rule's action list, taken before that list is changed below. It is -1 when
            // toUpdate is empty.
            var index = toUpdate.Any() ? Context.Rules.FirstOrDefault(r => r.Actions.Any(a => a.RuleActionID == toUpdate[0].RuleActionID)).Actions.ToList().FindIndex(0, i => i.RuleActionID == toUpdate[0].RuleActionID) : -1;
            Context.Rules.ToList().FindAll(r => r.Actions.Count > 0).ForEach((r) => Context.Entry(r).State = EntityState.Modified);

            if (toCreate.Any())
            {
                Context.Rules.FirstOrDefault(r => r.Actions.Any(c => c.RuleActionID == toCreate[0].RuleActionID)).Actions.AddRange(toCreate);
            }

            if (toUpdate.Any())
            {
                var rule = Context.Rules.FirstOrDefault(r => r.Actions.Any(c => c.RuleActionID == toUpdate[0].RuleActionID));

                // The action at index is swapped for the whole toUpdate list. With [A,B,C], index
                // 0 and toUpdate [A'], the result is [A',B,C].
                var actions = rule.Actions.Take(index).Concat(toUpdate).Concat(rule.Actions.Skip(index + 1));

                rule.Actions = actions.ToList();

                rule.Actions.Select(c => c).ToList().ForEach(c => Context.Entry(c).State = EntityState.Modified);
            }
        }

    }
}
