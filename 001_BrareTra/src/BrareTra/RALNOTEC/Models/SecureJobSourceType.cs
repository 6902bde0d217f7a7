namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Where a held job was submitted from (the secure submission's log).
    /// </summary>
    public enum SecureJobSourceType
    {
        MOBILE_API
    }

    /// <summary>
    /// Why a submitted job could not be saved.
    /// </summary>
    public enum PAJobSaveError
    {
        None = 0
    }
}
