namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// The action form's fields under the names the action mappers (*ActionMapper) give them.
    /// </summary>
    public partial class RuleActionViewModel
    {
        public int? ApiServerId { get; set; }
        public string Destination { get; set; }
        public string DestinationReturnValue { get; set; }
        public int? WorkflowId { get; set; }

        public string AlertText { get { return Message; } set { Message = value; } }
        public string CancelReasonText { get { return EventMessage; } set { EventMessage = value; } }
        public PAAuthenticationOption AuthTypeOn { get { return AuthOption; } set { AuthOption = value; } }

        /// <summary>The authentication option as the site names it.</summary>
        public string AuthTypeOnText { get; set; }
    }
}
