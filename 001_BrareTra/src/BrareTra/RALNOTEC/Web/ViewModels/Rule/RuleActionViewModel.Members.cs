namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    using System.Collections.Generic;
    using System.Linq;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Rules;
    using MimeKit;

    /// <summary>
    /// The action form's fields under the names the action mappers (*ActionMapper) give them.
    /// </summary>
    public partial class RuleActionViewModel
    {
        public int? ApiServerId { get; set; }
        public string Destination { get; set; }
        public string DestinationReturnValue { get; set; }
        public int? WorkflowId { get; set; }

        // the action's type and rule under the names the rule screen (RuleController) gives them
        public RuleActionType Type { get { return ActionType; } set { ActionType = value; } }
        public int RuleID { get { return CustomRuleId; } set { CustomRuleId = value; } }

        public string AlertText { get { return Message; } set { Message = value; } }
        public string CancelReasonText { get { return EventMessage; } set { EventMessage = value; } }
        public PAAuthenticationOption AuthTypeOn { get { return AuthOption; } set { AuthOption = value; } }

        /// <summary>The authentication option as the site names it.</summary>
        public string AuthTypeOnText { get; set; }

        // The e-mail action's body and receivers: users (their ids), groups and the addresses of To.
        public string Content { get { return Message; } set { Message = value; } }
        public int[] ReceiverUsers { get; set; }
        public RuleSendEmailViewModel[] ReceiverGroups { get; set; }

        /// <summary>The addresses of To, separated by , or ; (one that is no address is left out); set, they become To.</summary>
        public List<MailboxAddress> ReceiverAddresses
        {
            get
            {
                MailboxAddress address = null;
                return (To ?? "").Split(',', ';').Where(a => MailboxAddress.TryParse(a.Trim(), out address)).Select(a => address).ToList();
            }
            set { To = value == null || !value.Any() ? null : string.Join(",", value.Select(a => a.Address)); }
        }
    }

    /// <summary>A group of receivers of the e-mail action: its group's id and how it is listed.</summary>
    public class RuleSendEmailViewModel
    {
        public int GroupValue { get; set; }
        public string GroupText { get; set; }
    }
}
