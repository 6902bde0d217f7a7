namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// The delete and delete-all confirmations of the pending jobs page; they carry no fields.
    /// </summary>
    public class PendingJobDeleteViewModel
    {
    }
}
