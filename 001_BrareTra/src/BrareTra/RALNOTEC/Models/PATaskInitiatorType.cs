namespace BrareTra.RALNOTEC.Models
{
    public enum PATaskInitiatorType
    {
        User = 0,
        Schedule
    }
}
