/*
 * Holds one search: the text typed, the queue it is for, and the kind of entry sought.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class RemotePrintServiceUserSearchViewModel
    {
        public string SearchText { get; set; }
        public int QueueId { get; set; }
        public PaQueueRemotePrintServiceUsersType UserType { get; set; }
    }
}
