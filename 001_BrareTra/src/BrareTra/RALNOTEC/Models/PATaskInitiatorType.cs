namespace BrareTra.RALNOTEC.Models
{
    public enum PATaskInitiatorType
    {
        User = 0,
        Schedule,
        // started by an alert (the recent task list marks these)
        Alert
    }
}
