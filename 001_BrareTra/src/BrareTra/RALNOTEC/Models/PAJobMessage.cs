/*
 * Two enums: where a job message comes from, and what kind of message it is.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAJobMessageSource
    {
        Limit = 0,
        CustomRule,
        Desktop,
        Print,
        Architect
    }

    public enum PAJobMessageType
    {
        CancelJob = 0,
        OptionCancelJob,
        ContinueJob,
        Cancellation,
        Response,
        RuleProcessing,
        BillingCode
    }
}
