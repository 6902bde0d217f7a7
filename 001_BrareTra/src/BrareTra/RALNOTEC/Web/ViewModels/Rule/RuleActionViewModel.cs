/*
 * Holds one rule action's fields as the rule editor edits them, and checks them with data
 * annotations that depend on ActionType. Each RequiredIf attribute names ActionType and a set of
 * action types, and carries the error resource reported when the field is missing. The
 * display-message types ask for a title, a message and, for the two cancelling types, an event
 * message. SendEmail asks for a sender, recipients, a subject and a message. The address fields
 * are also checked for format, whatever the action type.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Web;

    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Rules;
    using BrareTra.RALNOTEC.Rules.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
    using BrareTra.Web.Infrastructure;

    /// <summary>
    /// Class RuleActionViewModel.
    /// </summary>
    public partial class RuleActionViewModel
    {
        public int CustomRuleActionId { get; set; }

        public int CustomRuleId { get; set; }

        public string ActionName { get; set; }

        /// <summary>
        /// Every RequiredIf below is tested against this value, so changing an action's type
        /// changes which of the fields must be filled in.
        /// </summary>
        public RuleActionType ActionType { get; set; }

        /// <summary>
        /// Only the three display-message types list Title, so SendEmail can be saved without one.
        /// </summary>
        [RequiredIf(
            "ActionType",
            new object[] { RuleActionType.DisplayMessageAndCancel, RuleActionType.DisplayMessageAndConditionallyCancel, RuleActionType.DisplayMessageAndContinue },
            false,
            ErrorMessageResourceName = "MissingMessageTitleErrorMessage",
            ErrorMessageResourceType = typeof(Actions))]
        public string Title { get; set; }

        /// <summary>
        /// This is the only field listed for both the display types and SendEmail, so an email
        /// action uses it as well, and its missing-field error is the message body one.
        /// </summary>
        [RequiredIf(
            "ActionType",
            new object[] { RuleActionType.DisplayMessageAndCancel, RuleActionType.DisplayMessageAndConditionallyCancel, RuleActionType.DisplayMessageAndContinue, RuleActionType.SendEmail },
            false,
            ErrorMessageResourceName = "MissingMessageBodyErrorMessage",
            ErrorMessageResourceType = typeof(Actions))]
        public string Message { get; set; }

        /// <summary>
        /// Only the two cancelling display types list EventMessage; DisplayMessageAndContinue does
        /// not.
        /// </summary>
        [RequiredIf(
            "ActionType",
            new object[] { RuleActionType.DisplayMessageAndCancel, RuleActionType.DisplayMessageAndConditionallyCancel },
            false,
            ErrorMessageResourceName = "MissingMessageEventErrorMessage",
            ErrorMessageResourceType = typeof(Actions))]
        public string EventMessage { get; set; }

        /// <summary>
        /// A missing sender and a malformed one report the same InvalidFromEmailAddress resource.
        /// </summary>
        [RequiredIf(
            "ActionType",
            RuleActionType.SendEmail,
            false,
            ErrorMessageResourceName = "InvalidFromEmailAddress",
            ErrorMessageResourceType = typeof(Actions))]
        [EmailAddress(
            ErrorMessageResourceName = "InvalidFromEmailAddress",
            ErrorMessageResourceType = typeof(Actions))]
        public string From { get; set; }

        /// <summary>
        /// EmailAddressList checks the whole string, so To may name several recipients; a missing
        /// value and a bad address report different resources.
        /// </summary>
        [RequiredIf(
            "ActionType",
            RuleActionType.SendEmail,
            false,
            ErrorMessageResourceName = "MissingToEmailAddress",
            ErrorMessageResourceType = typeof(Actions))]
        [EmailAddressList(
            ErrorMessageResourceName = "InvalidToEmailAddress",
            ErrorMessageResourceType = typeof(Actions))]
        public string To { get; set; }

        /// <summary>
        /// CC has no RequiredIf, so any action type may leave it empty, but any text given is
        /// checked as an address list.
        /// </summary>
        [EmailAddressList(
            ErrorMessageResourceName = "InvalidCCEmailAddress",
            ErrorMessageResourceType = typeof(Actions))]
        public string CC { get; set; }

        /// <summary>
        /// Subject is listed only for SendEmail.
        /// </summary>
        [RequiredIf(
            "ActionType",
            RuleActionType.SendEmail,
            false,
            ErrorMessageResourceName = "MissingEmailSubjectErrorMessage",
            ErrorMessageResourceType = typeof(Actions))]
        public string Subject { get; set; }

        public PAAuthenticationOption AuthOption { get; set; }

        public List<ListItemViewModel> IncludedCustomFields { get; set; }

        public PriceProfileViewModel PriceProfile { get; set; }

        public PATrackOption TrackOption { get; set; }

        /// <summary>
        /// Gets or sets the text that describes the current action.
        /// </summary>
        /// <value>The action display text.</value>
        public string ActionDisplayText { get; set; }

        /// <summary>The action's place in the rule's list of actions (its row in RuleActionList).</summary>
        public int Index { get; set; }

        /// <summary>The action types a row can be changed to.</summary>
        public IEnumerable<RuleActionType> ActionTypes { get; set; }

        /// <summary>The type the action is stored with: its fields are shown only while the row keeps it.</summary>
        public RuleActionType OriginalActionType { get; set; }

        /// <summary>The partial view holding the fields of the action's type.</summary>
        public string ActionTemplate { get; set; }
    }
}
