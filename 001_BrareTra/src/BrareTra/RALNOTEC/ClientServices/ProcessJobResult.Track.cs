using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// What the release service's track job handler reads of a processed job: the job as the rules
    /// left it, whether it goes on, and the choices the rules made for it.
    /// </summary>
    public partial class ProcessJobResult
    {
        private ProcessJobStatus _status;

        public Job Job { get; set; }

        public ProcessJobOptions Options { get; set; } = new ProcessJobOptions();

        /// <summary>
        /// Whether the job goes on: unless set, it proceeds when the rules cancelled nothing.
        /// </summary>
        public ProcessJobStatus Status
        {
            get
            {
                return _status ?? new ProcessJobStatus
                {
                    Stage = CancelReason == PAJobCancellationReason.None ? PAJobProcessingStage.Proceed : PAJobProcessingStage.Cancelled
                };
            }
            set { _status = value; }
        }

        public int CascadingRuleApplied { get; set; }
        public string SubstitutedQueue { get; set; }
        public bool ProxyUserEnabled { get; set; }
        public bool UsedProxyUser { get; set; }
        public int ProxyUserId { get; set; }
        public string ProxyUserCode { get; set; }
        public string RuleAdjustedSpoolFilePath { get; set; }
        public bool UsePdfFileCreated { get; set; }
        public string PrinterPdfFileName { get; set; }
        public string TrackingPdfFileName { get; set; }
        public BillingCodeChoice BillingCodes { get; set; }
        public bool CachePasswords { get; set; }
    }

    /// <summary>
    /// How far a job got, and the outcome of the call that processed it.
    /// </summary>
    public class ProcessJobStatus
    {
        public PAJobProcessingStage Stage { get; set; }
        public StatusCode Code { get; set; }
        public string Message { get; set; }

        public static implicit operator PAJobProcessingStage(ProcessJobStatus status)
        {
            return status == null ? PAJobProcessingStage.Cancelled : status.Stage;
        }

        public static implicit operator ProcessJobStatus(PAJobProcessingStage stage)
        {
            return new ProcessJobStatus { Stage = stage };
        }
    }

    /// <summary>
    /// What the rules are to tell the desktop client.
    /// </summary>
    public class ProcessJobOptions
    {
        public bool? IncludeDesktopNotifications { get; set; }
        public bool IncludeMachineNameInNotifications { get; set; }
    }

    /// <summary>
    /// A billing code (a custom field's name and the code entered for it).
    /// </summary>
    public class BillingCode
    {
        public string Name { get; set; }
        public string Code { get; set; }
    }

    /// <summary>
    /// The billing code the user picks from the rules' choice (a parent value and its child).
    /// </summary>
    public class BillingCodeChoice
    {
        public PAParentChildPair Pair { get; set; }
        public string Parent { get; set; }
        public string Child { get; set; }
    }

    public class PAParentChildPair
    {
        public string Parent { get; set; }
        public string Child { get; set; }
    }

    /// <summary>
    /// Whether a job's billing codes are accepted; AnswerCode tells why not (5: a code that isn't
    /// needed, 6: a needed code missing, else an unknown code).
    /// </summary>
    public class BillingCodeValidation
    {
        public PATrackOption Accept { get; set; }
        public int AnswerCode { get; set; }
    }
}
