namespace BrareTra.RALNOTEC.Models
{
    public enum PAJobMessageSource
    {
        Limit = 0,
        CustomRule
    }

    public enum PAJobMessageType
    {
        CancelJob = 0,
        OptionCancelJob,
        ContinueJob
    }
}
