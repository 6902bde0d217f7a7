/*
 * Reads and writes rules, with their conditions and actions, through the Context inherited from
 * BaseRepository. Create and Update stamp UpdatedDate first. Update copies the rule's scalar
 * values onto the tracked row, then passes the stored and incoming child lists to the two Sync
 * helpers, which reconcile them by id. Read methods use AsNoTracking. Update only stages changes
 * on Context and does not save them.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class RuleRepository : BaseRepository<Rule>, IRuleRepository
    {
        public void Create(Rule toCreate)
        {
            toCreate.UpdatedDate = MyTimeZone.Now;
            // Max yields null on an empty table, so the first rule gets 0; if the largest
            // SortOrder is 4, the new rule gets 5.
            var lastSortOrder = Context.Rules.Max(r => r.SortOrder);
            toCreate.SortOrder = lastSortOrder.HasValue ? lastSortOrder.Value + 1 : 0;
  
            base.Create(toCreate);
        }

        public Rule Get(int ruleId)
        {
            return Context.Rules.AsNoTracking().SingleOrDefault(r => r.RuleId == ruleId);
        }

        public List<Rule> GetAll()
        {
            return Context.Rules.AsNoTracking()
                .Include("RuleConditions")
                .Include("RuleActions")
                .OrderBy(r => r.SortOrder)
                .ThenBy(r => r.OriginalDate)
                .ToList();
        }

        public List<Rule> ListCustomRules(bool enabledOnly = false)
        {
            // Custom means UserCreated; with enabledOnly false, disabled custom rules are returned
            // as well.
            return Context.Rules.AsNoTracking().Where(r => r.UserCreated && (!enabledOnly || r.Enabled)).ToList();
        }

        public void Update(Rule toUpdate)
        {
            toUpdate.UpdatedDate = MyTimeZone.Now;

            // This query is tracked, unlike Get, so SetValues marks the row's changed columns for
            // the next save.
            var toModify = Context.Rules.SingleOrDefault(r => r.RuleId == toUpdate.RuleId);
            
            Context.Entry(toModify).CurrentValues.SetValues(toUpdate);
            var conditions = Context.RuleConditions.Where(rc => rc.RuleId == toUpdate.RuleId).ToList();

            SyncRuleConditions(conditions, toUpdate.RuleConditions.ToList());

            var actions = Context.RuleActions.Where(rc => rc.RuleId == toUpdate.RuleId).ToList();
            SyncRuleActions(actions, toUpdate.RuleActions.ToList());
        }

        public void Delete(int ruleId)
        {
            var toDelete = Get(ruleId);
            // Passes the untracked entity from Get to the entity overload of Delete.
            Delete(toDelete);
        }

        public int CountRules(bool enabledOnly = false)
        {
            // Counts every rule, not only user-created ones.
            return Context.Rules.Count(r => !enabledOnly || r.Enabled);
        }

        public bool ConditionHasReferences(int conditionType, int foreignId)
        {
            switch (conditionType)
            {
                case (int)RuleConditionType.QueueCondition:
                    return Context.PrintServers.Any(u => u.QueueRuleConditionId == foreignId);

                case (int)RuleConditionType.LocationCondition:
                    return Context.PrintServers.Any(u => u.LocationCondition == foreignId);

                case (int)RuleConditionType.DepartmentCondition:
                    return Context.PrintServers.Any(u => u.DepartmentCondition == foreignId);
            }

            // An unrecognised condition type is reported as referenced.
            return true;
        }

        public IEnumerable<RuleAction> GetRuleActions(int? filterByType = null)
        {
            // Null and 0 both mean no filter; 3 keeps only actions whose type is 3.
            var filterValue = filterByType ?? 0;
            return Context.RuleActions.Where(a => filterValue == 0 || a.RuleActionType == filterValue).ToList();
        }

        private void SyncRuleConditions(List<RuleCondition> fromDB, List<RuleCondition> toUpdate)
        {
            // Delete removed items
            foreach (var item in fromDB)
            {
                // A stored condition whose id is absent from the incoming list is removed.
                if (toUpdate.All(a => a.RuleConditionId != item.RuleConditionId))
                    Context.RuleConditions.Remove(item);
            }

            // Update/add items
            foreach (var item in toUpdate)
            {
                // An incoming item whose id matches no stored row, such as a new one, is added; a
                // matched item has its values copied onto the tracked row.
                var dbItem = fromDB.FirstOrDefault(d => d.RuleConditionId == item.RuleConditionId);
                if (dbItem == null)
                {
                    Context.RuleConditions.Add(item);
                }
                else
                {
                    Context.Entry(dbItem).CurrentValues.SetValues(item);
                }
            }
        }

        private void SyncRuleActions(List<RuleAction> fromDB, List<RuleAction> toUpdate)
        {
            // Delete removed items
            foreach (var item in fromDB)
            {
                // Same reconcile-by-id rule as SyncRuleConditions, applied to actions.
                if (toUpdate.All(a => a.RuleActionId != item.RuleActionId))
                    Context.RuleActions.Remove(item);
            }

            // Update/add items
            foreach (var item in toUpdate)
            {
                var dbItem = fromDB.FirstOrDefault(d => d.RuleActionId == item.RuleActionId);
                if (dbItem == null)
                {
                    Context.RuleActions.Add(item);
                }
                else
                {
                    Context.Entry(dbItem).CurrentValues.SetValues(item);
                }
            }
        }
    }
}
