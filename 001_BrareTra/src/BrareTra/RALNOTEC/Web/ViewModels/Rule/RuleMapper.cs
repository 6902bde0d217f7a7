/*
 * Converts between rule view models and domain Rule objects in both directions, using mapping
 * configurations registered once in the static constructor. MapToDomain copies view-model values
 * onto an existing domain rule. MapToModel copies domain values onto an existing view model, makes
 * sure the action and condition lists exist and start with a usable row, then spreads each
 * condition's stored compare values into date and time fields as the injected DateTimePreference
 * dictates. Rule, action and condition types are ints in the view model and enums in the domain,
 * cast each way.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.Rule;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    public class RuleMapper : BaseModelMapper<RuleViewModel, BrareTra.RALNOTEC.Models.Rule>
    {
        /// <summary>
        /// Read only by MapToModel, to choose how condition compare values are split into date and
        /// time fields.
        /// </summary>
        private readonly DateTimePreference _preferences;

        /// <summary>
        /// Runs once per type before first use, so both map directions are registered a single time
        /// for every instance.
        /// </summary>
        static RuleMapper()
        {
            // View model to domain: null action and condition rows are filtered out before new
            // domain objects are built.
            SafeMapper.CreateMap<RuleViewModel, BrareTra.RALNOTEC.Models.Rule>()
                .ForMember(m => m.RuleType, opt => opt.MapFrom(vm => (RuleType)vm.RuleType))
                .ForMember(m => m.Actions, opt => opt.MapFrom(vm => vm.Actions.Where(a => a != null).Select(a => new RuleAction { RuleActionType = (RuleActionType)a.RuleActionType, ValueToSet = a.ValueToSet, StopProcessingFurtherRules = a.StopProcessingFurtherRules, ExistingSharedRuleActionId = a.ExistingSharedRuleActionId })))
                .ForMember(m => m.Conditions, opt => opt.MapFrom(vm => vm.Conditions.Where(c => c != null).Select(c => new RuleCondition { RuleConditionType = (RuleConditionType)c.RuleConditionType, ValueToCompareCount = c.ValueToCompareCount, ValueToCompareString = c.ValueToCompareString, time1hour = c.time1Hour, time1minute = c.time1Minute, time1second = c.time1Second, time2hour = c.time2Hour, time2minute = c.time2Minute, time2second = c.time2Second, ExistingSharedRuleConditionId = c.ExistingSharedRuleConditionId })))
                ;

            // Domain to view model: ParameterId is copied onto conditions here, while the opposite
            // map does not carry it back.
            SafeMapper
                .CreateMap<BrareTra.RALNOTEC.Models.Rule, RuleViewModel>()
                .ForMember(m => m.RuleType, opt => opt.MapFrom(vm => (int)vm.RuleType))
                .ForMember(m => m.Actions, opt => opt.MapFrom(m => m.Actions.Select(a => new RuleActionViewModel { RuleActionType = (int)a.RuleActionType, ValueToSet = a.ValueToSet, StopProcessingFurtherRules = a.StopProcessingFurtherRules, ExistingSharedRuleActionId = a.ExistingSharedRuleActionId })))
                .ForMember(m => m.Conditions, opt => opt.MapFrom(m => m.Conditions.Select(c => new RuleConditionViewModel { RuleConditionType = (int)c.RuleConditionType, ValueToCompareCount = c.ValueToCompareCount, ValueToCompareString = c.ValueToCompareString, time1Hour = c.time1hour, time1Minute = c.time1minute, time1Second = c.time1second, time2Hour = c.time2hour, time2Minute = c.time2minute, time2Second = c.time2second, ExistingSharedRuleConditionId = c.ExistingSharedRuleConditionId , ParameterId = c.ParameterId })))
                ;
        }
        
        public RuleMapper(DateTimePreference preferences)
        {
            _preferences = preferences;
        }

        /// <summary>
        /// Overwrites the fields of existingDomain in place rather than returning a new rule.
        /// </summary>
        public override void MapToDomain(BrareTra.RALNOTEC.Models.Rule existingDomain, RuleViewModel model)
        {
            SafeMapper.Map(model, existingDomain);
        }

        public override void MapToModel(RuleViewModel existingModel, BrareTra.RALNOTEC.Models.Rule domainModel)
        {
            SafeMapper.Map(domainModel, existingModel);

            // Both lists must be non-null before the FindIndex and Insert calls below.
            if (existingModel.Actions == null)
                existingModel.Actions = new List<RuleActionViewModel>();

            if (existingModel.Conditions == null)
                existingModel.Conditions = new List<RuleConditionViewModel>();

            // FindIndex gives -1 when no non-null row exists; for [null, a] it gives 1, so a's
            // ApplyRemainingDuplicatesToAllRows is cleared, while an empty list gets a blank row
            // inserted at position 0.
            var firstActionVmIndex = existingModel.Actions.FindIndex(a => a != null);

            if (firstActionVmIndex >= 0)
                existingModel.Actions[firstActionVmIndex].ApplyRemainingDuplicatesToAllRows = false;
            else
                existingModel.Actions.Insert(0, new RuleActionViewModel());

            var firstConditionVmIndex = existingModel.Conditions.FindIndex(c => c != null);

            if (firstConditionVmIndex >= 0)
                existingModel.Conditions[firstConditionVmIndex].ApplyRemainingDuplicatesToAllRows = false;
            else
                existingModel.Conditions.Insert(0, new RuleConditionViewModel());

            // When the date and time formats are the same non-blank string, ValueToCompare1 goes
            // unchanged into both the date and the time field.
            if (_preferences.DateFormat == _preferences.TimeFormat && !string.IsNullOrWhiteSpace(_preferences.DateFormat))
            {
                foreach (var condition in existingModel.Conditions)
                {
                    condition.ValueToCompareDate = condition.ValueToCompare1;
                    condition.ValueToCompareTime = condition.ValueToCompare1;
                }
            }
            else
            {
                // Otherwise the time field takes the result of timeOnly on ValueToCompare1. A
                // blank ValueToCompare2 marks a single value, so ValueToCompare1 becomes the date;
                // a filled one becomes ValueToCompareDateTo, and ValueToCompareDate keeps whatever
                // the mapping left in it.
                foreach (var condition in existingModel.Conditions)
                {
                    condition.ValueToCompareTime = timeOnly(condition.ValueToCompare1);
                    if (string.IsNullOrWhiteSpace(condition.ValueToCompare2))
                        condition.ValueToCompareDate = condition.ValueToCompare1;
                    else
                    {
                        condition.ValueToCompareTime = timeOnly(condition.ValueToCompare1);
                        condition.ValueToCompareDateTo = condition.ValueToCompare2;
                    }
                }
            }
        }

        /// <summary>
        /// Lazily yields domain actions, skipping null rows; nothing runs until the result is
        /// enumerated. Only the type, value and stop flag are copied, not
        /// ExistingSharedRuleActionId.
        /// </summary>
        private static IEnumerable<BrareTra.RALNOTEC.Models.RuleAction> FromViewModel(IEnumerable<RuleActionViewModel> ruleActionViewModels)
        {
            foreach (var ruleActionViewModel in ruleActionViewModels)
            {
                if(ruleActionViewModel == null)
                    continue;;

                yield return new BrareTra.RALNOTEC.Models.RuleAction
                    {
                        RuleActionType = (RuleActionType)ruleActionViewModel.RuleActionType,
                        ValueToSet = ruleActionViewModel.ValueToSet,
                        StopProcessingFurtherRules = ruleActionViewModel.StopProcessingFurtherRules
                    };
            }
        }

        /// <summary>
        /// Lazy reverse of FromViewModel for actions: it also drops null entries and copies the
        /// same three fields.
        /// </summary>
        private static IEnumerable<RuleActionViewModel> ToViewModel(IEnumerable<BrareTra.RALNOTEC.Models.RuleAction> ruleActions)
        {
            return ruleActions.Where(ruleAction => ruleAction != null).Select(ruleAction => new RuleActionViewModel { RuleActionType = (int)ruleAction.RuleActionType, ValueToSet = ruleAction.ValueToSet, StopProcessingFurtherRules = ruleAction.StopProcessingFurtherRules });
        }

        /// <summary>
        /// Builds the list eagerly and skips null rows, copying only the condition type and the
        /// count and string compare values; time parts and shared-condition ids are not carried.
        /// </summary>
        private static List<RuleCondition> FromViewModel2(List<RuleConditionViewModel> ruleConditionViewModels, object preferences)
        {
            var returnValue = new List<RuleCondition>();

            foreach (var vm in ruleConditionViewModels)
            {
                if(vm == null)
                    continue;

                returnValue.Add(new RuleCondition {RuleConditionType = (RuleConditionType) vm.RuleConditionType, ValueToCompareCount = vm.ValueToCompareCount, ValueToCompareString = vm.ValueToCompareString});
            
            }

            return returnValue;
        }

        /// <summary>
        /// Condition counterpart of ToViewModel: copies the type, count and string values into a
        /// new list, without filtering null entries.
        /// </summary>
        private static List<RuleConditionViewModel> ToViewModel(List<BrareTra.RALNOTEC.Models.RuleCondition> ruleConditions, object preferences)
        {
            return ruleConditions.Select(ruleCondition => new RuleConditionViewModel {RuleConditionType = (int) ruleCondition.RuleConditionType, ValueToCompareCount = ruleCondition.ValueToCompareCount, ValueToCompareString = ruleCondition.ValueToCompareString}).ToList();
        }
    }
}
