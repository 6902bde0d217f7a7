namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The print error a job comes with (a job fetched from the cloud has none).
    /// </summary>
    public enum PASmartDpaError
    {
        ERROR_NO_ERROR = 0
    }
}
