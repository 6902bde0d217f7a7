using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Grid page for one queue's remote print entries, filtered by UserType.
    /// </summary>
    public class RemotePrintServiceUserWebGridModel : PA7WebGridPage
    {
        public PaQueueRemotePrintServiceUsersType UserType { get; set; }
        public int QueueId { get; set; }
    }
}
