/*
 * Manages stored print rules and runs them against submitted jobs. Most calls open their own unit
 * of work from the factory, get a repository for it and commit before returning. Create, Update
 * and Delete then call CorrectRuleOrders, so stored RuleOrder values stay numbered 1, 2, … without
 * gaps. Condition and action edits go through ChangeRule, which loads a rule, changes it in memory
 * and saves it through Update. ProcessRules loads the enabled rules in RuleOrder and builds one
 * RuleCriteria per run from the job, its user, printer and groups. That criteria is reused stage
 * by stage, and the custom fields the actions name are swapped for stored copies at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data.Entity;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules {
    public class RuleService : BaseService, IRuleService {
        private List<PaperSize> _paperSizes;
        /// <summary>
        /// Criteria of the running ProcessRules call: set to null at its start, built on the first
        /// stage, then passed back to GetBaseCriteria on each later stage.
        /// </summary>
        private RuleCriteria _currRuleCriteria;

        public RuleService() {
        }

        public RuleService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory) {
        }

        /// <summary>
        /// Validation runs first, and an invalid rule is never stored. After the commit the stored
        /// rules are renumbered around this rule, matched by CustomRuleId. For example, RuleOrder 2
        /// among rules 1, 2, 3 makes it second, and the old second and third become 3 and 4.
        /// </summary>
        public ValidateResult Create(Rule newRule) {
            var result = newRule.Validate();
            if (!result.Success)
                return result;

            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                _repositoryFactory.Create<IRuleRepository>(unitOfWork).Create(newRule);
                unitOfWork.Commit();
            }
            CorrectRuleOrders(newRule);
            return result;
        }

        /// <summary>
        /// After the delete, the remaining rules are renumbered with no rule placed, so the gap
        /// closes: deleting the second of 1, 2, 3 leaves the others as 1 and 2. The result returned
        /// has no errors added.
        /// </summary>
        public ValidateResult Delete(int ruleId) {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                _repositoryFactory.Create<IRuleRepository>(unitOfWork).Delete(ruleId);
                unitOfWork.Commit();
            }
            CorrectRuleOrders();
            return new ValidateResult();
        }

        /// <summary>
        /// Returns null when the repository finds no rule; otherwise the rule is converted with
        /// ToDerived while the unit of work is still open.
        /// </summary>
        public Rule Get(int ruleId) {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                var rule = _repositoryFactory.Create<IRuleRepository>(unitOfWork).Get(ruleId);
                return rule == null ? null : rule.ToDerived();
            }
        }

        /// <summary>
        /// Works like Create: a changed RuleOrder in the edit moves the rule, since
        /// CorrectRuleOrders places it at that number.
        /// </summary>
        public ValidateResult Update(Rule toUpdate) {
            var result = toUpdate.Validate();
            if (!result.Success)
                return result;

            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                _repositoryFactory.Create<IRuleRepository>(unitOfWork).Update(toUpdate);
                unitOfWork.Commit();
            }
            CorrectRuleOrders(toUpdate);
            return result;
        }

        /// <summary>
        /// Runs the rules over the job held for release, through every stage (preRelease stops
        /// before the job is saved).
        /// </summary>
        public RuleResults ProcessRulesForRelease(SecureJob toRelease, bool preRelease) {
            // Both modes start at JobInitialization; preRelease ends at JobWithUserInfo, otherwise
            // the run goes on through JobSave.
            return ProcessRulesForJob(toRelease.JobDetails, PAJobProcessingStage.JobInitialization,
                                      preRelease ? PAJobProcessingStage.JobWithUserInfo : PAJobProcessingStage.JobSave);
        }

        /// <summary>
        /// Runs only the custom-field actions of the rules that match the job.
        /// </summary>
        public RuleResults GetCustomFieldsForJob(JobSubmission currentJob) {
            // SetCustomFields is passed to each rule's Execute as the only action type, over the
            // stages from JobInitialization to JobSave.
            return ProcessRules(currentJob, PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave, RuleActionType.SetCustomFields);
        }

        public RuleResults ProcessRulesForJob(JobSubmission currentJob, PAJobProcessingStage startAt,
                                              PAJobProcessingStage stopAfter,
                                              RuleProcessingMode mode = RuleProcessingMode.Full) {
            // Passes no action type, so each matching rule's Execute gets null for typeOnly.
            return ProcessRules(currentJob, startAt, stopAfter, null);
        }

        /// <summary>
        /// Steps through the stages from startAt to stopAfter; at each, the enabled rules whose
        /// conditions are met run the actions that fall on it, in RuleOrder.
        /// </summary>
        private RuleResults ProcessRules(JobSubmission currentJob, PAJobProcessingStage startAt,
                                         PAJobProcessingStage stopAfter, RuleActionType? typeOnly) {
            var results = new RuleResults();
            // Enabled rules only, already sorted by RuleOrder, so rules run first to last by that
            // number at every stage.
            var rules = GetRules(true);
            // Cleared so the first stage builds new criteria with user, printer and groups; later
            // stages reuse it, and only CustomRules and Stage are set again.
            _currRuleCriteria = null;



            // Stages are enum values stepped with ++, so each value from startAt to stopAfter is
            // visited in order. If startAt is after stopAfter, no stage runs and ProcessedToStage
            // is not set.
            for (var stage = startAt; stage <= stopAfter; stage++) {
                _currRuleCriteria = GetBaseCriteria(currentJob, rules, stage, _currRuleCriteria);
                foreach (RuleImpl rule in rules) {
                    // Checked before every rule: once results.StopProcessing is true, no further
                    // rule in this stage runs.
                    if (ShouldRuleStopProcessing(results, _currRuleCriteria.Job, stage))
                        break;
                    if (rule.ShouldExecute(_currRuleCriteria))
                        rule.Execute(results, _currRuleCriteria, typeOnly);
                }
                // After a stop, this holds the stage in which it happened, because the outer loop
                // breaks right after.
                results.ProcessedToStage = stage;
                if (results.StopProcessing)
                    break;
            }
            // Also runs after a stop, so the fields gathered up to then are still swapped for
            // stored ones.
            MergeAddedCustomFields(results);
            return results;
        }

        /// <summary>
        /// Sorting happens in memory after the repository call, before ToDerived converts the list.
        /// </summary>
        public List<Rule> GetRules(bool enabledOnly = false) {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                return _repositoryFactory.Create<IRuleRepository>(unitOfWork).ListCustomRules(enabledOnly)
                    .OrderBy(r => r.RuleOrder).ToList().ToDerived();
            }
        }

        /// <summary>
        /// Moves the rule up or down one place, or to the first or last place; the rules are then
        /// numbered 1, 2, ... in their new order.
        /// </summary>
        public void UpdateRuleOrder(int ruleId, RuleOrderChangeType typeOfChange) {
            // An unknown rule id makes this return without any change.
            var rules = GetRules();
            var index = rules.FindIndex(r => r.CustomRuleId == ruleId);
            if (index < 0)
                return;

            // the place the move names (1 the first); CorrectRuleOrders keeps it within the list
            var rule = rules[index];
            // Example with four rules and the target at index 2 (third place): Up sets 2, Down 4,
            // First 1, Last 4. Down from the last place sets 5, which CorrectRuleOrders clamps to
            // the end; Up from the first sets 0, which stays first. Any other change type keeps
            // index + 1, so the rule stays where it is.
            switch (typeOfChange) {
                case RuleOrderChangeType.First: rule.RuleOrder = 1; break;
                case RuleOrderChangeType.Up: rule.RuleOrder = index; break;
                case RuleOrderChangeType.Down: rule.RuleOrder = index + 2; break;
                case RuleOrderChangeType.Last: rule.RuleOrder = rules.Count; break;
                default: rule.RuleOrder = index + 1; break;
            }
            // Nothing is saved here directly; CorrectRuleOrders loads the stored rules, places
            // this one and commits the new numbers.
            CorrectRuleOrders(rule);
        }

        /// <summary>
        /// Gives an empty list when no rule has this id; otherwise the loaded rule's own list.
        /// </summary>
        public List<RuleCondition> GetRuleConditions(int ruleId) {
            var rule = Get(ruleId);
            return rule == null ? new List<RuleCondition>() : rule.Conditions;
        }

        public RuleCondition GetRuleCondition(int conditionId) {
            // Loads every rule, enabled or not, and returns the first condition with this id, or
            // null.
            return GetRules().SelectMany(r => r.Conditions).FirstOrDefault(c => c.CustomRuleConditionId == conditionId);
        }

        /// <summary>
        /// Adds the condition to its rule (CustomRuleId) and saves the rule.
        /// </summary>
        public ValidateResult InsertRuleCondition(RuleCondition toInsert) {
            return ChangeRule(toInsert.CustomRuleId, rule => rule.Conditions.Add(toInsert));
        }

        /// <summary>
        /// Puts the condition in the place of the rule's condition with its id and saves the rule.
        /// </summary>
        public ValidateResult UpdateRuleCondition(RuleCondition toUpdate) {
            // A condition id not found on the rule is appended instead, so this call can also
            // insert.
            return ChangeRule(toUpdate.CustomRuleId, rule => {
                var index = rule.Conditions.FindIndex(c => c.CustomRuleConditionId == toUpdate.CustomRuleConditionId);
                if (index < 0) rule.Conditions.Add(toUpdate); else rule.Conditions[index] = toUpdate;
            });
        }

        /// <summary>
        /// An unknown condition id returns a result with no errors rather than NotFound. The owning
        /// rule is taken from the stored condition's CustomRuleId.
        /// </summary>
        public ValidateResult DeleteRuleCondition(int conditionId) {
            var condition = GetRuleCondition(conditionId);
            if (condition == null)
                return new ValidateResult();
            return ChangeRule(condition.CustomRuleId, rule => rule.Conditions.RemoveAll(c => c.CustomRuleConditionId == conditionId));
        }

        public List<RuleAction> GetRuleActions(int ruleId) {
            var rule = Get(ruleId);
            return rule == null ? new List<RuleAction>() : rule.Actions;
        }

        public RuleAction GetRuleAction(int actionId) {
            return GetRules().SelectMany(r => r.Actions).FirstOrDefault(a => a.CustomRuleActionId == actionId);
        }

        public ValidateResult InsertRuleAction(RuleAction toInsert) {
            return ChangeRule(toInsert.CustomRuleId, rule => rule.Actions.Add(toInsert));
        }

        /// <summary>
        /// As with conditions, an action id not found on the rule is appended rather than replaced.
        /// </summary>
        public ValidateResult UpdateRuleAction(RuleAction toUpdate) {
            return ChangeRule(toUpdate.CustomRuleId, rule => {
                var index = rule.Actions.FindIndex(a => a.CustomRuleActionId == toUpdate.CustomRuleActionId);
                if (index < 0) rule.Actions.Add(toUpdate); else rule.Actions[index] = toUpdate;
            });
        }

        /// <summary>
        /// No error for an unknown action id; otherwise the owning rule is saved through
        /// ChangeRule, and Update validates it.
        /// </summary>
        public ValidateResult DeleteRuleAction(int actionId) {
            var action = GetRuleAction(actionId);
            if (action == null)
                return new ValidateResult();
            return ChangeRule(action.CustomRuleId, rule => rule.Actions.RemoveAll(a => a.CustomRuleActionId == actionId));
        }

        // the rule screen's names (RuleController)
        public Rule GetRule(int ruleId) { return Get(ruleId); }
        public ValidateResult UpdateRule(Rule toUpdate) { return Update(toUpdate); }
        public ValidateResult DeleteRule(int ruleId) { return Delete(ruleId); }
        public List<Rule> GetRuleList() { return GetRules(); }
        /// <summary>
        /// Loads all rules, enabled or not, just to count them.
        /// </summary>
        public int CountRules() { return GetRules().Count; }

        /// <summary>
        /// Changes the stored rule and saves it; a rule that no longer validates (no condition or
        /// action left, a condition type twice) stays as it was, and the result tells why.
        /// </summary>
        private ValidateResult ChangeRule(int ruleId, Action<Rule> change) {
            // The rule is loaded fresh, so a change is made to a stored copy, never to a rule the
            // caller holds. Saving through Update validates and renumbers it like any edit.
            var rule = Get(ruleId);
            if (rule == null) {
                var result = new ValidateResult();
                // The NotFound error is keyed to CustomRuleId, the field the caller's condition or
                // action carried.
                result.AddError("NotFound", "CustomRuleId");
                return result;
            }
            change(rule);
            return Update(rule);
        }

        private void AddToCollectionAndSortByOrder(Rule newRule) {
        }

        /// <summary>
        /// Numbers the stored rules 1, 2, … in their order; the given rule takes the place its
        /// RuleOrder names, the others move down or up around it.
        /// </summary>
        private void CorrectRuleOrders(Rule excludeRule = null) {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                // GetAll, not ListCustomRules, so disabled rules are numbered too. OrderBy is
                // stable, so rules with equal RuleOrder keep the repository's order. No repository
                // update call is made; only the Commit follows.
                var rules = _repositoryFactory.Create<IRuleRepository>(unitOfWork).GetAll().OrderBy(r => r.RuleOrder).ToList();
                var rule = excludeRule == null ? null : rules.FirstOrDefault(r => r.CustomRuleId == excludeRule.CustomRuleId);
                if (rule != null) {
                    rules.Remove(rule);
                    // The clamp keeps the index in range: RuleOrder 0 or below goes first, and
                    // anything past the end goes last. For example, RuleOrder 9 with three other
                    // rules inserts at index 3.
                    rules.Insert(Math.Min(Math.Max(excludeRule.RuleOrder - 1, 0), rules.Count), rule);
                }
                // Overwrites every RuleOrder with its position plus one, so duplicates and gaps in
                // the stored numbers disappear.
                for (int i = 0; i < rules.Count; i++)
                    rules[i].RuleOrder = i + 1;
                unitOfWork.Commit();
            }
        }

        private void ChangeOrder(int ruleId, RuleOrderChangeType type) {
        }

        private void ChangeOrderForCollection(ObservableCollection<Rule> collToChange) {
        }

        private List<PaperSize> GetApplicablePrintPapers(PriceProfile profile) {
            return null;
        }

        private bool ShouldRuleStopProcessing(RuleResults results, Job job, PAJobProcessingStage currStage) {
            // The stop flag carried in results alone decides.
            return results.StopProcessing;
        }

        private RuleCriteria GetBaseCriteria(JobSubmission job, List<Rule> rules, PAJobProcessingStage currStage,
                                             RuleCriteria overrideCriteria = null) {
            // Built only when no earlier criteria is passed in. User and printer are looked up
            // only for ids above zero, otherwise left null. RulesStarted is therefore the time of
            // the first stage.
            var criteria = overrideCriteria ?? new RuleCriteria
            {
                Job = new Job(job) { User = job.UserId > 0 ? GetUserFromId(job.UserId) : null,
                                     Device = job.DeviceId > 0 ? GetPrinterWithId(job.DeviceId.Value) : null },
                Calculations = new JobCalculations(new Job(job)),
                RulesStarted = DateTime.Now
            };
            if (overrideCriteria == null) {
                using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                    var groups = _repositoryFactory.Create<IGroupRepository>(unitOfWork);
                    criteria.UserGroups = groups.ListAllForUser(job.UserId);
                    // Group lists are loaded once per run as well; a job without a DeviceId is
                    // looked up as printer 0.
                    criteria.PrinterGroups = groups.ListAllForPrinter(job.DeviceId ?? 0);
                }
            }
            // Set on every call, so the reused criteria always names the current stage and rule
            // list.
            criteria.CustomRules = rules;
            criteria.Stage = currStage;
            return criteria;
        }

        /// <summary>
        /// The custom-field actions name the fields by id; the results get the stored fields.
        /// </summary>
        private void MergeAddedCustomFields(RuleResults results) {
            if (results.CustomFieldList == null)
                return;
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                var repository = _repositoryFactory.Create<ICustomFieldRepository>(unitOfWork);
                // Each field is replaced by the stored field with the same FieldId, or kept as
                // given when the lookup returns null; the list order is kept.
                results.CustomFieldList = results.CustomFieldList.Select(f => repository.GetFieldById(f.FieldId) ?? f).ToList();
            }
        }

        private SystemSettings GetSystemSettings() {
            return null;
        }

        private Computer GetComputerFromLocation(string computerLocation) {
            return null;
        }

        private void DownloadMatchesIfApplicable(List<Rule> rules, RuleCriteria parentCriteria) {
        }

        /// <summary>
        /// Each lookup opens and disposes its own unit of work, separate from the one used for
        /// groups.
        /// </summary>
        private User GetUserFromId(int userId) {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                return _repositoryFactory.Create<IUserRepository>(unitOfWork).Get(userId);
            }
        }

        private Printer GetPrinterWithId(int printerId) {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork()) {
                return _repositoryFactory.Create<IPrinterRepository>(unitOfWork).Get(printerId);
            }
        }

        private Application GetApplicationByName(string name) {
            return null;
        }

        private List<CustomField> GetCustomFields() {
            return null;
        }

        private ValidateResult CheckStopWords(Rule newRule) {
            return null;
        }

        private ValidateResult CheckOrders(bool increasing) {
            return null;
        }

        private void CheckBuiltInFile(RuleResults results) {
        }
    }
}
