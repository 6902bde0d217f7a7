using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    // What the rule editors' action mappers (001 Web/ViewModels/Rule/*ActionMapper) read and write on an action under
    // their names.
    public abstract partial class RuleActionImpl
    {
        // Where the action hands the job on (an API server, its destination and the value it returns, a workflow):
        // this version's actions hand no job on and store none of them.
        public int? ApiServerId { get; set; }
        public string Destination { get; set; }
        public string DestinationReturnValue { get; set; }
        public int? WorkflowId { get; set; }
    }

    public abstract partial class RuleActionImplMessage
    {
        public string AlertText { get { return Message; } set { Message = value; } }
    }

    public abstract partial class RuleActionImplCancelMessage
    {
        public string CancelReasonText { get { return EventMessage; } set { EventMessage = value; } }
    }

    public partial class RuleActionSetAuthType
    {
        public PAAuthenticationOption AuthTypeOn { get { return AuthOption; } set { AuthOption = value; } }
    }
}
