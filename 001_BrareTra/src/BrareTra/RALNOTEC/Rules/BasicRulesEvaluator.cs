/*
 * Evaluates basic costing rules for the current Job. EvaluateAll fills in custom fields, runs rule
 * actions unless the blacklist check matches, and records the job stage and the names of the
 * current limits. EvaluateCosting resets the job's costs, loads the realm's basic rules for the
 * processing mode, runs their custom actions, keeps rules with active limited limits, tallies them
 * and picks one limit into LimitHit. LimitHit is shared state: TallyLimits sets it,
 * TallyAndAllocateLimits reads it to record allocations, SelectLimit's result replaces it, and
 * CheckUntrackedJob decides from it. Setting PACostFlags.AbortEvalRules on Job.CostFlags marks a
 * job that no limit covers.
 */
using BrareTra.AppLib.i18n;
using BrareTra.AppLib.Log;
using BrareTra.RALNOTEC.Enums;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.Rules
{
    partial class BasicRulesEvaluator : BaseEvaluator
    {
        /// <summary>
        /// The limit this evaluation landed on. TallyLimits overwrites it with each matching limit
        /// it visits, and EvaluateCosting then replaces it with SelectLimit's choice; null means no
        /// limit applied.
        /// </summary>
        public Limit LimitHit { get; set; }

        /// <summary>
        /// Collects the distinct custom table ids used by the job's application, device, folder,
        /// queue and user. It builds a CustomField from the job's stored value and data type for
        /// each id, and gives that list to whichever of the five objects had no custom fields of
        /// their own.
        /// </summary>
        public override void EvaluateCustomFields()
        {
            using (PALogger.MethodBoundaryLog(trackingIds: new[] { Job.JobId.ToString() }))
            {
                var objs = new object[] { Job.Application, Job.Device, Job.Folder, Job.Queue, Job.User };
                // Job.CustomFields is read by each collected id in the next step, so it must hold
                // an entry for every one of them.
                var allcfids = objs.Where(o => (o as PAClass).CustomFields != null).SelectMany(o => (o as PAClass).CustomFields).Select(cf => cf.CustomTableId).Distinct().ToList();
                // allcf is a deferred query, so new CustomField objects are built each time it is
                // enumerated, once per object below.
                var allcf = allcfids.Select(tid => new CustomField(tid, Job.CustomFields[tid].Value, Job.CustomFields[tid].DataType, DataProvider));

                // Only objects with null CustomFields become keys; each gets the built fields
                // whose value and data type match some entry in Job.CustomFields.
                var objCf = objs.Where(o => (o as PAClass).CustomFields == null).ToDictionary(o => o, o => allcf.Where(cf => Job.CustomFields.Any(jcf => jcf.Value.Value == cf.Value && jcf.Value.DataType == cf.DataType)).Select(cf => cf).ToList());
                // Objects whose matching list is empty keep null rather than an empty list.
                foreach (var z in objCf.Where(x => x.Value.Count() != 0))
                {
                    if (z.Key is PAClass)
                        (z.Key as PAClass).CustomFields = z.Value;
                }
            }
        }

        public override void EvaluateCosting(RuleProcessingMode mode = RuleProcessingMode.Full)
        {
            // Does nothing unless rules and costing are both enabled.
            if (Options.RulesEnabled != true || !Options.CostingInfo.CostingEnabled)
                return;
            // Print, refund and copy costs are reset to zero on each evaluation, before any rule
            // runs.
            this.Job.BAPrintCost = new Decimal(0.0);
            this.Job.BARefundCost = new Decimal(0.0);
            this.Job.BACopyCost = new Decimal(0.0);
            using (PALogger.MethodBoundaryLog(trackingIds: new[] { Job.JobId.ToString() }))
            {
                // Rules come back sorted by Ord, so SelectLimit's first-come choice follows that
                // order.
                List<BasicRules> basicRulesList1 = this.GetApplicableRules(mode);
                // Custom actions run for every applicable rule, whether or not it has limits.
                this.EvaluateCustomRules(basicRulesList1);
                // Keeps rules that have at least one limit and whose limits PALimit reports as
                // both active and limited; a null rule list stays null.
                List<BasicRules> basicRulesList2 = basicRulesList1 != null ? basicRulesList1.Where(r =>
                {
                    var limits = r.BasicLimitRules.Select(l => l.Limit).ToList();
                    return limits.Any() && PALimit.IsActive(limits) && PALimit.IsLimited(limits);
                }).ToList() : null;
                // With no such rule, the job is marked to abort unless skipped fax jobs are to be
                // saved.
                if ((basicRulesList2 == null || basicRulesList2.Count == 0) && !Options.TrackingOptions[PATrackOption.SaveSkippedFaxJobs])
                    this.Job.CostFlags |= PACostFlags.AbortEvalRules;
                // AlwaysPrintFree rules are left out of tallying and limit selection.
                List<BasicRules> basicRulesList3 = basicRulesList2 != null ? basicRulesList2.Where(r => r.Type != (int)RuleCustomType.AlwaysPrintFree).ToList() : null;
                this.TallyAndAllocateLimits(basicRulesList3, mode);
                // A separate list is built because SelectLimit removes rules from the list it is
                // given.
                List<BasicRules> basicRulesList4 = basicRulesList2 != null ? basicRulesList2.Where(r => r.Type != (int)RuleCustomType.AlwaysPrintFree).ToList() : null;
                // CheckUntrackedJob must run after this assignment, since it decides from
                // LimitHit.
                this.LimitHit = this.SelectLimit(basicRulesList4, mode);
                this.CheckUntrackedJob(mode);
            }
        }

        public override void EvaluateAll(RuleProcessingMode mode)
        {
            using (PALogger.MethodBoundaryLog(trackingIds: new[] { Job.JobId.ToString() }))
            {
                this.Job.JobStage = (int)PAJobProcessingStage.Rules;
                this.EvaluateCustomFields();
                // When the blacklist evaluator reports true, null is passed and PerformRuleActions
                // returns at once; otherwise the action rule for the mode is performed.
                this.PerformRuleActions((new BlacklistRulesEvaluator()).EvaluateBlacklist() ? (BasicRules)null : this.GetActionRule(mode));
                // A job whose state is Error, alone or with Costed, moves to Stopped; every other
                // state reaches RulesDone.
                this.Job.JobStage = this.Job.JobState == (PAJobState.Error | PAJobState.Costed) || this.Job.JobState == PAJobState.Error ? (int)PAJobProcessingStage.Stopped : (int)PAJobProcessingStage.RulesDone;
                // With no current limits, both limit name fields are set to null rather than an
                // empty string.
                if (PALoginManager.CurrentLimits == null || PALoginManager.CurrentLimits.Count == 0)
                {
                    this.Job.LocalLimits = (string)null;
                    this.Job.GroupLimits = (string)null;
                }
                else
                {
                    this.Job.LocalLimits = string.Join(", ", PALoginManager.CurrentLimits.Select(l => l.Name));
                    // Lists only limits with an assigned group whose GroupId is 0; e.g. limits A
                    // (group 0) and B (group 5) give LocalLimits "A, B" and GroupLimits "A".
                    this.Job.GroupLimits = string.Join(", ", PALoginManager.CurrentLimits.Where(l => l.AssignedGroups.Any(g => g.GroupId == 0)).Select(l => l.Name));
                }
            }
        }

        /// <summary>
        /// Walks each rule, each of its limit links and each current limit with that LimitId and
        /// LimitState 1, tallying the limit and setting LimitHit, so LimitHit ends as the last such
        /// limit visited.
        /// </summary>
        private void TallyLimits(List<BasicRules> basicRules, RuleProcessingMode mode)
        {
            if (basicRules == null)
                return;
            using (PALogger.MethodBoundaryLog(trackingIds: new[] { Job.JobId.ToString() }))
            {
                foreach (BasicRules basicRule in basicRules)
                {
                    BasicRules rule = basicRule;
                    foreach (BasicLimitRule basicLimitRule in rule.BasicLimitRules)
                    {
                        BasicLimitRule blr = basicLimitRule;
                        foreach (Limit limit in ((IEnumerable<Limit>)PALoginManager.CurrentLimits).Where(l => l.LimitId == blr.LimitId && l.LimitState == 1))
                        {
                            // AlwaysPrintFree rules skip the tally but still set LimitHit.
                            if (rule.Type != (int)RuleCustomType.AlwaysPrintFree)
                            {
                                // The argument is true only in Copy mode; in Print mode a second
                                // call with true follows, so a print job tallies once with false
                                // and once with true.
                                limit.TallyLimit(mode == RuleProcessingMode.Copy);
                                if (mode == RuleProcessingMode.Print)
                                    limit.TallyLimit(true);
                            }
                            LimitHit = limit;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tallies limits, then, for Print mode only, records a JobLimit allocation for each user
        /// or group assignment of LimitHit matching its id and limit type, and logs each one.
        /// </summary>
        private void TallyAndAllocateLimits(List<BasicRules> basicRules, RuleProcessingMode mode)
        {
            this.TallyLimits(basicRules, mode);
            if (mode != RuleProcessingMode.Print)
                return;
            try
            {
                // At most two allocations are written at the same time.
                var options = new ParallelOptions() { MaxDegreeOfParallelism = 2 };
                // If LimitHit is null here, the exception is caught below and logged with "<null>"
                // as the limit name.
                Parallel.ForEach(LimitHit.AssignedUsersGroups.Where(ugl => ugl.LimitId == LimitHit.LimitId && ugl.LimitType == (int)LimitHit.LimitType), options, ugl =>
                {
                    string filter = "{0}: {1}".FormatLogMessage((object)ugl.FilterOption.FilterOptionType.i18nkey, (object)ugl.FilterOption.i18nvalue);
                    // The JobLimit is flagged as carrying a cost only when the estimated cost is
                    // above zero; the enforcement flag passed is the inverse of the assignment's
                    // EnforcementType.
                    DataProvider.JobRepository.AddJobLimitAllocated(new JobLimit((PALimitAssignType)ugl.AssignType, (PALimitType)ugl.LimitType, (PAJobLimitType)ugl.FilterOption.FilterOptionTypeId, ugl.AssignId, filter, true, !ugl.EnforcementType, Job.JobId, this.Job.BAEstimatedCost > new Decimal(0), this.Job.BAEstimatedCost));
                    IActingLogger iactingLogger = LogManager.Activity.CreateLogger("EvaluateBasicRules");
                    iactingLogger.AddActivityBranch().Activity("LimitAllocated");
                    IActingLogger logger = iactingLogger;
                    object[] objArray = new object[4]
                    {
            (object) ugl.TargetName,
            (object) ugl.LimitName,
            null,
            null
                    };
                    // The logged cost is the estimated cost when positive, otherwise
                    // JobEstimatedPagecost.
                    double num = Job.BAEstimatedCost > new Decimal(0) ? (double)Job.BAEstimatedCost : (double)JobEstimatedPagecost;
                    objArray[2] = (object)num;
                    objArray[3] = (object)Job.Application.Version;
                    logger.Log((ILogMessage)new LogMessage("PA_ActLimitAllocatedToTargetWithCost", 1397955058, objArray));
                });
            }
            catch (JobAgedOutExUnchecked)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Other failures are logged with the limit name and its target names and are not
                // rethrown.
                LogManager.Activity.CreateLogger("EvaluateBasicRules").AddActivityBranch().Activity("LimitAllocated").LogError((ILogMessage)new LogMessage("PA_ActErrorAllocatingJobLimit", 934944058, new object[2] { LimitHit != null ? (object)LimitHit.Name : (object)"<null>", LimitHit != null ? (object)string.Join(", ", LimitHit.AssignedUsersGroups.Select(ugl => ugl.TargetName)) : (object)"" }), ex);
            }
        }

        /// <summary>
        /// Takes rules from the front of the list, removing each, and searches the current active
        /// limits of its limit links for one that allows minimum spend. The first rule that yields
        /// a limit ends the search, and in Full mode the first rule ends it whatever the result.
        /// </summary>
        private Limit SelectLimit(List<BasicRules> basicRules, RuleProcessingMode mode)
        {
            Limit limit = (Limit)null;
            if (basicRules != null)
            {
                while (limit == null && basicRules.Any())
                {
                    BasicRules rule = basicRules.First();
                    PALogger.CreatePALogger().Inform("getting limit from rule {0}", ("Rule: " + rule.Name + " id: " + rule.Rid + " count " + rule.BasicLimitRules.Count));
                    // Removing consumes the caller's list, so the EstimateCosts pass at the end
                    // sees only rules not yet taken.
                    basicRules.Remove(rule);
                    // ZeroCostApp rules zero print and copy cost in Print mode, and copy cost in
                    // Copy mode, before any limit is chosen.
                    if (rule.Type == (int)RuleCustomType.ZeroCostApp)
                    {
                        if (mode == RuleProcessingMode.Print)
                        {
                            this.Job.BAPrintCost = new Decimal(0.0);
                            this.Job.BACopyCost = new Decimal(0.0);
                        }
                        else if (mode == RuleProcessingMode.Copy)
                            this.Job.BACopyCost = new Decimal(0.0);
                    }
                    foreach (BasicLimitRule basicLimitRule in rule.BasicLimitRules)
                    {
                        BasicLimitRule blr = basicLimitRule;
                        // Limits with AssignedToGroup 0 sort after the others; ties order by id
                        // then name when aggregate limits are on, or by descending priority then
                        // name when priority limits are on.
                        IOrderedEnumerable<Limit> source = ((IEnumerable<Limit>)PALoginManager.CurrentLimits).Where(l => l.LimitId == blr.LimitId && l.LimitState == 1).OrderBy(l => l.AssignedToGroup == 0 ? 1 : 0);
                        if (Options.AggregateLimitsEnabled)
                            source = source.ThenBy(l => l.LimitId).ThenBy(l => l.Name);
                        else if (Options.PriorityLimitEnabled)
                            source = source.ThenByDescending(l => l.PriorityOrder).ThenBy(l => l.Name);
                        foreach (Limit lim in source)
                        {
                            limit = lim;
                            // A limit without minimum spend is dropped and the next is tried. One
                            // with minimum spend flags the job; if the minimum is below spent plus
                            // this job's cost it is kept and the search stops, e.g. minimum 10,
                            // spent 8, cost 3 gives 10 < 11. Otherwise the next limit is tried,
                            // and if none passes the last one tried stays chosen.
                            if (limit.AllowMinimumSpend != null && (bool)limit.AllowMinimumSpend)
                            {
                                this.Job.CostFlags |= PACostFlags.CountsTowardMinSpend;
                                if ((double)limit.MinimumSpend < (double)limit.GetSpent() + (double)PAHelper.ConvertTotalCost(Options.CostingInfo.JobPrintCost, RuleProcessingMode.Full, Job.BAEstimatedCost))
                                    break;
                            }
                            else
                            {
                                limit = (Limit)null;
                                continue;
                            }
                        }
                        // A non-null limit from one link ends the scan of the rule's other links.
                        if (limit != null)
                            break;
                    }
                    // A positive BeforeLimitDiscountPercent scales the costs to that percent; e.g.
                    // 80 turns a print cost of 5.00 into 4.00.
                    if (limit != null && (double)limit.BeforeLimitDiscountPercent > 0.0)
                    {
                        this.Job.BAPrintCost *= new Decimal(limit.BeforeLimitDiscountPercent / 100.0);
                        this.Job.BACopyCost *= new Decimal(limit.BeforeLimitDiscountPercent / 100.0);
                    }
                    if (mode == RuleProcessingMode.Full || limit != null)
                        break;
                }
            }
            // Custom actions of the leftover EstimateCosts rules run in estimate mode, which skips
            // pre-job actions; a null list runs nothing.
            this.EvaluateCustomRules(basicRules != null ? basicRules.Where(r => r.Type == (int)RuleCustomType.EstimateCosts).ToList() : (List<BasicRules>)null, true);
            return limit;
        }

        /// <summary>
        /// Loads rules for the job's realm that are of Basic type and either evaluate everything or
        /// are enabled for the mode, ordered by Ord. PrintFromCopy mode matches both
        /// WhenPrintingFromCopying and WhenCopying rules.
        /// </summary>
        private List<BasicRules> GetApplicableRules(RuleProcessingMode mode)
        {
            GenericRealm genericRealm = new GenericRealm();
            IObjectSet<BasicRules> objectSet = genericRealm.CreateObjectSet<BasicRules>();
            PAHelper.ChangeRealmOwnership<BasicRules>(objectSet, Job.Realm);
            return objectSet.Where(r => r.RuleType.TypeId == (int)RuleType.Basic && (r.EvaluatesAll == true || r.WhenPrinting && mode == RuleProcessingMode.Print || r.WhenPrintingFromCopying && mode == RuleProcessingMode.PrintFromCopy || r.WhenCopying && (mode == RuleProcessingMode.Copy || mode == RuleProcessingMode.PrintFromCopy) || r.WhenScanning == true && mode == RuleProcessingMode.Scan || r.WhenFaxing == true && mode == RuleProcessingMode.Fax)).OrderBy(r => r.Ord).ToList();
        }

        /// <summary>
        /// Runs actions for each active custom rule: pre-job ones unless estimateOnly, post-job
        /// ones only when the application guarantees post rule actions. Pre-job matches pass null
        /// to PerformRuleActions, which returns at once; post-job matches perform the action rule
        /// for Full mode.
        /// </summary>
        private void EvaluateCustomRules(List<BasicRules> basicRules, bool estimateOnly = false)
        {
            if (basicRules == null)
                return;
            using (PALogger.MethodBoundaryLog(trackingIds: new[] { Job.JobId.ToString() }))
            {
                foreach (BasicRules basicRule in basicRules)
                {
                    BasicRules rule = basicRule;
                    if (rule.CustomRules != null && rule.CustomRules.Count != 0)
                    {
                        foreach (CustomRules customAction in rule.CustomRules.Where(c =>
                        {
                            if (c.IsCustomRuleActive && c.EvaluatesType == CustomRuleEvaluatesType.RunPreJobRuleAction)
                                return !estimateOnly;
                            if (c.IsCustomRuleActive && c.EvaluatesType == CustomRuleEvaluatesType.RunPostJobRuleAction)
                                return (bool)Job.Application.GuaranteedPostRuleAction;
                            return false;
                        }))
                        {
                            this.PerformRuleActions(customAction.EvaluatesType == CustomRuleEvaluatesType.RunPostJobRuleAction ? this.GetActionRule(RuleProcessingMode.Full) : (BasicRules)null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the rule's custom rules in Ord order, leaving out those with DisableRuleOnError set
        /// while the job status is Error. A custom rule whose filter is of Skip type is only
        /// logged; otherwise its operations run in Order.
        /// </summary>
        private void PerformRuleActions(BasicRules rule)
        {
            if (rule == null)
                return;
            using (PALogger.MethodBoundaryLog(trackingIds: new[] { Job.JobId.ToString() }))
            {
                foreach (CustomRules c in ((IEnumerable<CustomRules>)rule.CustomRules.OrderBy(cr => cr.Ord)).Where(cr => cr.DisableRuleOnError != true || Job.Status != (int)PAJobStatus.Error))
                {
                    if (c.FilterToApplyOn.Type == (int)PAXFilterType.Skip)
                    {
                        PALogger.CreatePALogger().InformJob(Job, "Skipping action due to skip filter {0}", (new object[1] { (object)c.FilterToApplyOn.Name }));
                    }
                    else
                    {
                        foreach (var operation in c.Operations.OrderBy(o => o.Order))
                            this.PerformAction(operation);
                    }
                }
            }
        }

        /// <summary>
        /// Nothing happens once a limit was chosen. Outside Full mode an unlimited job is aborted;
        /// in Full mode it is kept when there is no user, when untracked jobs are saved, or when
        /// the user is the guest and untracked jobs go to the workstation, and aborted otherwise.
        /// </summary>
        private void CheckUntrackedJob(RuleProcessingMode mode)
        {
            if (LimitHit != null)
                return;
            if (mode != RuleProcessingMode.Full)
            {
                this.Job.CostFlags |= PACostFlags.AbortEvalRules;
            }
            else
            {
                if (Job.User == null || Options.TrackingOptions[PATrackOption.SaveUntrackedJobs] || Job.User.UserId == Options.GuestUserId && (Options.TrackingOptions[PATrackOption.AssignUntrackedJobsToWorkstation] || Options.TrackingOptions[PATrackOption.AssignUntrackedJobsToWorkstation] && Job.User.UserId != Options.GuestUserId))
                    return;
                this.Job.CostFlags |= PACostFlags.AbortEvalRules;
            }
        }

        /// <summary>
        /// In Full mode, AssignUntrackedJobsToWorkstation becomes SaveSkippedFaxJobs when that
        /// option is on. AllowTrackedJobs for application id 1 stays only when the job's tracking
        /// choice is one of four options, else becomes AssignUntrackedJobsToWorkstation; any other
        /// option is returned unchanged.
        /// </summary>
        private PATrackOption ResolveTrackOption(RuleProcessingMode mode, PATrackOption option)
        {
            if (option == PATrackOption.AssignUntrackedJobsToWorkstation && mode == RuleProcessingMode.Full)
                return Options.TrackingOptions[PATrackOption.SaveSkippedFaxJobs] ? PATrackOption.SaveSkippedFaxJobs : PATrackOption.AssignUntrackedJobsToWorkstation;
            if (option == PATrackOption.AllowTrackedJobs && Job.Application != null && Job.Application.ApplicationId == 1)
                return Job.TrackingChoice == PATrackOption.AssignUntrackedJobsToWorkstation || Job.TrackingChoice == PATrackOption.SaveJob || (Job.TrackingChoice == PATrackOption.SaveUntrackedJobs || Job.TrackingChoice == PATrackOption.AssignJob) ? PATrackOption.AllowTrackedJobs : PATrackOption.AssignUntrackedJobsToWorkstation;
            return option;
        }
    }
}
