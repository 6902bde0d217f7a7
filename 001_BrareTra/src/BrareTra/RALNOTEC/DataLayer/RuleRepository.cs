namespace BrareTra.RALNOTEC.DataLayer
{
    using BrareTra.RALNOTEC.Models;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    internal class RuleRepository : BaseRepository<Rule>, IRuleRepository
    {
        public RuleRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// The rules with their conditions and actions.
        /// </summary>
        private IQueryable<Rule> Items()
        {
            return DbContext.Rules.Include(r => r.Conditions).Include(r => r.Actions);
        }

        /// <summary>
        /// The stored form of a rule: base Rule, RuleCondition and RuleAction rows; RulesFactory
        /// turns them back into the derived classes.
        /// </summary>
        private static Rule ToStored(Rule rule)
        {
            var stored = rule.Clone<Rule>();
            stored.Conditions = rule.Conditions.Select(c => c.Clone<RuleCondition>()).ToList();
            stored.Actions = rule.Actions.Select(a => a.Clone<RuleAction>()).ToList();
            return stored;
        }

        private void CreateNew(Rule toCreate)
        {
            var stored = ToStored(toCreate);
            DbContext.Rules.Add(stored);
            DbContext.SaveChanges();
            toCreate.CustomRuleId = stored.CustomRuleId;
        }

        private Rule FindById(int ruleId)
        {
            return Items().FirstOrDefault(r => r.CustomRuleId == ruleId);
        }

        /// <summary>
        /// Saves the rule's values and replaces its conditions and actions with the given ones.
        /// </summary>
        private void UpdateItem(Rule toUpdate)
        {
            var existing = Items().First(r => r.CustomRuleId == toUpdate.CustomRuleId);
            var stored = ToStored(toUpdate);
            DbContext.Entry(existing).CurrentValues.SetValues(stored);
            DbContext.RuleConditions.RemoveRange(existing.Conditions.ToList());
            DbContext.RuleActions.RemoveRange(existing.Actions.ToList());
            stored.Conditions.ForEach(c => { c.CustomRuleConditionId = 0; c.CustomRuleId = existing.CustomRuleId; });
            stored.Actions.ForEach(a => { a.CustomRuleActionId = 0; a.CustomRuleId = existing.CustomRuleId; });
            DbContext.RuleConditions.AddRange(stored.Conditions);
            DbContext.RuleActions.AddRange(stored.Actions);
            DbContext.SaveChanges();
        }

        private void DeleteById(int ruleId)
        {
            var toRemove = Items().FirstOrDefault(r => r.CustomRuleId == ruleId);
            if (toRemove == null)
                return;
            DbContext.RuleConditions.RemoveRange(toRemove.Conditions);
            DbContext.RuleActions.RemoveRange(toRemove.Actions);
            DbContext.Rules.Remove(toRemove);
            DbContext.SaveChanges();
        }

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
                ? DbContext.Rules.Where(r => r.Enabled).AsNoTracking().Select(r => r.CustomRuleId).Count()
                : DbContext.Rules.AsNoTracking().Select(r => r.CustomRuleId).Count();
        }

        /// <remarks>This method is meant to be called from RuleController.CheckConditionReferences   
        ///  to ensure that either a RuleType or a Computer/Group/UserNmae record isn’t deleted while  there’s a reference to it in a rule condition.</remarks>
        public bool ConditionHasReferences(int conditionType, int foreignId)
        {
            // Only conditions of the requested type are loaded, untracked, so the checks below run
            // in memory.
            var conditions = DbContext.RuleConditions.Where(c => c.ConditionType == conditionType).AsNoTracking().ToList();

            // makes sure we're dealing with the same record as in the condition
            // since there could be other id fields that match the given value
            switch ((Rules.RuleConditionType)conditionType)
            {
                case Rules.RuleConditionType.ComputerName:
                    return conditions.Any(c => c.ForeignId == foreignId && c.ConditionType == (int)Rules.RuleConditionType.ComputerName);
                case Rules.RuleConditionType.UserGroup:
                    return conditions.Any(c => c.ForeignId == foreignId && c.ConditionType == (int)Rules.RuleConditionType.UserGroup);
                case Rules.RuleConditionType.User:
                    return conditions.Any(c => c.ForeignId == foreignId && c.ConditionType == (int)Rules.RuleConditionType.User);
                case Rules.RuleConditionType.OtherRule:
                    // OtherRule matches on ForeignId alone, because the list above is already
                    // limited to the requested type.
                    return conditions.Any(c => c.ForeignId == foreignId);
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
                ? DbContext.RuleActions.Where(a => a.ActionType == filterByType)
                : Context.RuleActions.AsEnumerable();
        }

        private void SaveConditions(List<RuleCondition> toCreate, List<RuleCondition> toUpdate)
        {
            // When toUpdate is non-empty, index is the position of its first condition within the
            // owning rule's condition list, taken before that list is changed below. It is -1 when
            // toUpdate is empty and is then never used.
            var index = toUpdate.Any() ? DbContext.Rules.FirstOrDefault(r => r.Conditions.Any(c => c.CustomRuleConditionId == toUpdate[0].CustomRuleConditionId)).Conditions.ToList().FindIndex(0, i => i.CustomRuleConditionId == toUpdate[0].CustomRuleConditionId) : -1;
            // Every rule that already has conditions is marked Modified, not only the rule being
            // edited.
            Context.Rules.ToList().FindAll(r => r.Conditions.Count > 0).ForEach((r) => Context.Entry(r).State = EntityState.Modified);

            if (toCreate.Any())
            {
                // The new conditions are added to the rule that already holds a condition whose ID
                // matches the first new one. If no rule matches, FirstOrDefault returns null and
                // this line throws.
                DbContext.Rules.FirstOrDefault(r => r.Conditions.Any(c => c.CustomRuleConditionId == toCreate[0].CustomRuleConditionId)).Conditions.AddRange(toCreate);
            }

            if (toUpdate.Any())
            {
                var rule = DbContext.Rules.FirstOrDefault(r => r.Conditions.Any(c => c.CustomRuleConditionId == toUpdate[0].CustomRuleConditionId));

                // The condition at index is replaced by all of toUpdate in order, and the old copies
                // of the other updated conditions are dropped. With
                // conditions [A,B,C], index 1 and toUpdate [B'], the result is [A,B',C].
                var conditions = rule.Conditions.Take(index).Where(c => !toUpdate.Any(u => u.CustomRuleConditionId == c.CustomRuleConditionId)).Concat(toUpdate).Concat(rule.Conditions.Skip(index + 1).Where(c => !toUpdate.Any(u => u.CustomRuleConditionId == c.CustomRuleConditionId)));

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
            var index = toUpdate.Any() ? DbContext.Rules.FirstOrDefault(r => r.Actions.Any(a => a.CustomRuleActionId == toUpdate[0].CustomRuleActionId)).Actions.ToList().FindIndex(0, i => i.CustomRuleActionId == toUpdate[0].CustomRuleActionId) : -1;
            Context.Rules.ToList().FindAll(r => r.Actions.Count > 0).ForEach((r) => Context.Entry(r).State = EntityState.Modified);

            if (toCreate.Any())
            {
                DbContext.Rules.FirstOrDefault(r => r.Actions.Any(c => c.CustomRuleActionId == toCreate[0].CustomRuleActionId)).Actions.AddRange(toCreate);
            }

            if (toUpdate.Any())
            {
                var rule = DbContext.Rules.FirstOrDefault(r => r.Actions.Any(c => c.CustomRuleActionId == toUpdate[0].CustomRuleActionId));

                // The action at index is swapped for the whole toUpdate list, and the old copies of
                // the other updated actions are dropped. With [A,B,C], index
                // 0 and toUpdate [A'], the result is [A',B,C].
                var actions = rule.Actions.Take(index).Where(a => !toUpdate.Any(u => u.CustomRuleActionId == a.CustomRuleActionId)).Concat(toUpdate).Concat(rule.Actions.Skip(index + 1).Where(a => !toUpdate.Any(u => u.CustomRuleActionId == a.CustomRuleActionId)));

                rule.Actions = actions.ToList();

                rule.Actions.Select(c => c).ToList().ForEach(c => Context.Entry(c).State = EntityState.Modified);
            }
        }

    }
}
