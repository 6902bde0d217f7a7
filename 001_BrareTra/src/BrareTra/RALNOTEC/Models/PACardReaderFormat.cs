namespace BrareTra.RALNOTEC.Models
{
    public enum PACardReaderFormat
    {
        All = 0,
        SwipeISO1,
        SwipeISO2,
        SwipeAll1,
        SwipeAll2,
        Custom
    }
}
