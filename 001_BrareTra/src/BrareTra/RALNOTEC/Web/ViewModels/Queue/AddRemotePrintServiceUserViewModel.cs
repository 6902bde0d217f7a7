using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Posted when adding entries; ObjectIds carries several ids in one string, all added with the
    /// same Type.
    /// </summary>
    public class AddRemotePrintServiceUserViewModel
    {
        public int QueueId { get; set; }
        public string ObjectIds { get; set; }
        public PaQueueRemotePrintServiceUsersType Type { get; set; }
    }
}
