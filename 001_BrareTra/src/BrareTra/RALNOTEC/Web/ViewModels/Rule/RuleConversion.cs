using System.Collections.Generic;
using System.Linq;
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
        public static Models.Rule RuleFrom(RuleViewModel model)
        {
            return new Models.Rule
            {
                CustomRuleId = model.CustomRuleId,
                Name = model.Name,
                RuleType = (NorlaRiaType)model.RuleType,
                RuleOrder = model.RuleOrder,
                Enabled = model.Enabled,
                Conditions = (model.Conditions ?? new List<RuleConditionViewModel>()).Where(c => c != null).Select(ConditionConversion.RuleConditionFrom).ToList(),
                Actions = (model.Actions ?? new List<RuleActionViewModel>()).Where(a => a != null).Select(ActionConversion.RuleActionFrom).ToList()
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
        public static RuleCondition RuleConditionFrom(RuleConditionViewModel model)
        {
            return new RuleCondition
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
            return action;
        }
    }
}
