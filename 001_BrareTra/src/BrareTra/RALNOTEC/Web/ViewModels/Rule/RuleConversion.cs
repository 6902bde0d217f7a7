using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;

namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    /// <summary>
    /// Rule form to stored rule and stored rule to list row, for the rules screen (RuleController).
    /// </summary>
    public static class RuleConversion
    {
        public static Models.Rule RuleFrom(RuleViewModel model, Func<Type, object> services = null)
        {
            return new Models.Rule
            {
                CustomRuleId = model.CustomRuleId,
                Name = model.Name,
                RuleType = (RuleType)model.RuleType,
                RuleOrder = model.RuleOrder,
                Enabled = model.Enabled,
                Conditions = (model.Conditions ?? new List<RuleConditionViewModel>()).Where(c => c != null).Select(c => ConditionConversion.RuleConditionFrom(c, services)).ToList(),
                Actions = (model.Actions ?? new List<RuleActionViewModel>()).Where(a => a != null).Select(ActionConversion.RuleActionFrom).ToList()
            };
        }

        /// <summary>
        /// The stored rule as the edit form, with its conditions and actions (services: the ones the condition
        /// mappers read, ConditionConversion.ViewModelFrom).
        /// </summary>
        public static RuleViewModel ViewModelFrom(Models.Rule rule, Func<Type, object> services = null)
        {
            return new RuleViewModel
            {
                CustomRuleId = rule.CustomRuleId,
                Name = rule.Name,
                RuleType = (int)rule.RuleType,
                RuleOrder = rule.RuleOrder,
                Enabled = rule.Enabled,
                StopProcessing = rule.Actions.OfType<RuleActionStopRuleProcessing>().Any(),
                Conditions = rule.Conditions.Where(c => c != null).Select(c => ConditionConversion.ViewModelFrom(c, services)).ToList(),
                Actions = rule.Actions.Where(a => a != null).Select(ActionConversion.ViewModelFrom).ToList(),
                IsCompletedRule = rule.Conditions.Any() && rule.Actions.Any()
            };
        }

        public static RuleListItem ListItemFrom(Models.Rule rule)
        {
            return new RuleListItem
            {
                RuleID = rule.CustomRuleId,
                Name = rule.Name,
                RuleType = (int)rule.RuleType,
                Order = rule.RuleOrder,
                Enabled = rule.Enabled
            };
        }
    }

    /// <summary>
    /// A condition of the rule form as the rules engine's condition class of its type (RulesFactory).
    /// </summary>
    public static class ConditionConversion
    {
        public static RuleCondition RuleConditionFrom(RuleConditionViewModel model, Func<Type, object> services = null)
        {
            var condition = new RuleCondition
            {
                CustomRuleConditionId = model.CustomRuleConditionId,
                CustomRuleId = model.CustomRuleId,
                ConditionType = (int)model.ConditionType,
                Operator = model.Operator,
                ForeignId = model.ReferencedObjectId == 0 ? (int?)null : model.ReferencedObjectId,
                Parameter1 = model.StringToMatch,
                Parameter3 = model.DecimalValueOne,
                Parameter4 = model.DecimalValueTwo
            }.ToDerived();

            // the form's typed fields into the parameters each condition class reads that its mapper (below) does
            // not write (the mappers write a count's first value, the first day, where the job is from, the job type
            // and the colour mode)
            switch (condition)
            {
                case RuleConditionImplNumeric<int> count:
                    count.ValueTwo = model.IntegerValueTwo;
                    break;
                case RuleConditionDayOfWeek day:
                    day.DayTwo = model.DayTwo;
                    break;
                case RuleConditionTime time:
                    time.TimeOne = model.TimeOne.TimeOfDay;
                    time.TimeTwo = model.TimeTwo.TimeOfDay;
                    break;
            }
            var mapper = MapperFor(condition, services);
            if (mapper != null)
                mapper.MapToDomain((dynamic)condition, model);
            return condition;
        }

        /// <summary>
        /// The mapper of the condition's type (CustomRuleConditionMapper of its class, e.g. CopiesConditionMapper),
        /// or null for a type that has none.
        /// </summary>
        private static dynamic MapperFor(RuleCondition condition, Func<Type, object> services = null)
        {
            return condition is RuleConditionImpl ? MapperFor(typeof(CustomRuleConditionMapper<>), condition.GetType(), services) : null;
        }

        /// <summary>
        /// Each generic mapper's class (null for none), found once in the assembly's types.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Type> MapperTypes = new System.Collections.Concurrent.ConcurrentDictionary<Type, Type>();

        /// <summary>
        /// The mapper of a rules engine class (a subclass of the generic mapper on that class), or null; what it is
        /// made with (TimeConditionMapper: the user's DateTimePreference) and the services it reads
        /// (UserConditionMapper.UserService, …) from services, else from the site's kernel.
        /// </summary>
        internal static dynamic MapperFor(Type genericMapper, Type domain, Func<Type, object> services = null)
        {
            var type = MapperTypes.GetOrAdd(genericMapper.MakeGenericType(domain),
                mapperType => typeof(ConditionConversion).Assembly.GetTypes().FirstOrDefault(t => !t.IsAbstract && mapperType.IsAssignableFrom(t)));
            if (type == null)
                return null;
            var resolve = services ?? DependencyResolver.Current.GetService;
            var constructor = type.GetConstructors().First();
            var mapper = constructor.Invoke(constructor.GetParameters().Select(p => resolve(p.ParameterType)).ToArray());
            foreach (var service in type.GetProperties().Where(p => p.CanWrite && p.PropertyType.IsInterface))
                service.SetValue(mapper, resolve(service.PropertyType));
            return mapper;
        }

        /// <summary>
        /// A stored condition as the condition form; services: the ones its mapper reads (MapperFor).
        /// </summary>
        public static RuleConditionViewModel ViewModelFrom(RuleCondition condition, Func<Type, object> services = null)
        {
            var model = new RuleConditionViewModel
            {
                CustomRuleConditionId = condition.CustomRuleConditionId,
                CustomRuleId = condition.CustomRuleId,
                ConditionType = (RuleConditionType)condition.ConditionType,
                Operator = condition.Operator,
                EarliestRuleStage = condition.EarliestRuleStage,
                ReferencedObjectId = condition.ForeignId ?? 0,
                StringToMatch = condition.Parameter1,
                DecimalValueOne = condition.Parameter3,
                DecimalValueTwo = condition.Parameter4
            };
            switch (condition)
            {
                case RuleConditionImplNumeric<int> count:
                    model.IntegerValueTwo = count.ValueTwo;
                    break;
                case RuleConditionDayOfWeek day:
                    model.DayTwo = day.DayTwo;
                    break;
                case RuleConditionTime time:
                    model.TimeOne = DateTime.Today.Add(time.TimeOne);
                    model.TimeTwo = DateTime.Today.Add(time.TimeTwo);
                    break;
                case RuleConditionJobFrom from:
                    model.Parameters.Add(from.TransactionFrom.ToString());
                    model.ConditionValues = Enum.GetValues(typeof(PATransactionFrom)).Cast<object>().ToList();
                    break;
            }
            model.ConditionName = (condition as RuleConditionImpl)?.ConditionName;
            var mapper = MapperFor(condition, services);
            if (mapper != null)
                mapper.MapToModel(model, (dynamic)condition);
            return model;
        }
    }

    /// <summary>
    /// An action of the rule form as the rules engine's action class of its type (RulesFactory).
    /// </summary>
    public static class ActionConversion
    {
        public static RuleAction RuleActionFrom(RuleActionViewModel model)
        {
            var action = new RuleAction
            {
                CustomRuleActionId = model.CustomRuleActionId,
                CustomRuleId = model.CustomRuleId,
                ActionType = (int)model.ActionType
            }.ToDerived();

            // the form's fields into the parameters each action class reads
            if (action is RuleActionSendEmail email)
            {
                email.Subject = model.Subject;
                email.Message = model.Message;
                email.From = model.From;
                email.To = model.To;
                email.CC = model.CC;
            }
            else if (action is RuleActionImplMessage message)
            {
                message.Title = model.Title;
                message.Message = model.Message;
                if (action is RuleActionImplCancelMessage cancel)
                    cancel.EventMessage = model.EventMessage;
            }
            else if (action is RuleActionSetAuthType auth)
                auth.AuthOption = model.AuthOption;
            else if (action is RuleActionSetTrackOption track)
                track.TrackOption = model.TrackOption;
            else if (action is RuleActionSetCustomFields fields)
                fields.IncludedCustomFields = (model.IncludedCustomFields ?? new List<ListItemViewModel>()).Where(f => f.Included).Select(f => f.FieldId).ToList();
            else if (action is RuleActionSetPriceProfile price && model.PriceProfile != null)
                price.PriceProfileId = model.PriceProfile.PriceProfileId;
            var mapper = MapperFor(action);
            if (mapper != null)
                mapper.MapToDomain((dynamic)action, model);
            return action;
        }

        /// <summary>
        /// The mapper of the action's type (BaseRuleActionMapper of its class, e.g. DoNotHoldActionMapper), or null
        /// for a type that has none.
        /// </summary>
        private static dynamic MapperFor(RuleAction action)
        {
            return action is RuleActionImpl ? ConditionConversion.MapperFor(typeof(BaseRuleActionMapper<>), action.GetType()) : null;
        }

        /// <summary>
        /// A stored action as the action form.
        /// </summary>
        public static RuleActionViewModel ViewModelFrom(RuleAction action)
        {
            var model = new RuleActionViewModel
            {
                CustomRuleActionId = action.CustomRuleActionId,
                CustomRuleId = action.CustomRuleId,
                ActionType = (RuleActionType)action.ActionType,
                ActionName = (action as RuleActionImpl)?.ActionName
            };
            if (action is RuleActionSendEmail email)
            {
                model.Subject = email.Subject;
                model.Message = email.Message;
                model.From = email.From;
                model.To = email.To;
                model.CC = email.CC;
            }
            else if (action is RuleActionImplMessage message)
            {
                model.Title = message.Title;
                model.Message = message.Message;
                if (action is RuleActionImplCancelMessage cancel)
                    model.EventMessage = cancel.EventMessage;
            }
            else if (action is RuleActionSetAuthType auth)
                model.AuthOption = auth.AuthOption;
            else if (action is RuleActionSetTrackOption track)
                model.TrackOption = track.TrackOption;
            else if (action is RuleActionSetCustomFields fields)
                model.IncludedCustomFields = fields.IncludedCustomFields.Select(id => new ListItemViewModel { FieldId = id, Included = true }).ToList();
            else if (action is RuleActionSetPriceProfile price)
                model.PriceProfile = new Common.PriceProfileViewModel { PriceProfileId = price.PriceProfileId };
            var mapper = MapperFor(action);
            if (mapper != null)
                mapper.MapToModel(model, (dynamic)action);
            return model;
        }
    }
}
