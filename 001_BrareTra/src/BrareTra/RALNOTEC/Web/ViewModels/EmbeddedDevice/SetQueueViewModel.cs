using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice
{
    using System.Collections.Generic;
    using System.Web.Mvc;


    /// <summary>
    /// Holds the chosen server and queue for releasing jobs at a copier, plus the dropdown choices
    /// offered for each.
    /// </summary>
    public class SetQueueViewModel
    {
        public int ReleaseForCopierId { get; set; }

        public int QueueServerId { get; set; }

        public int QueueId { get; set; }

        public List<SelectListItem> QueueServerList
        {
            get;
            set;
        }

        public List<SelectListItem> QueueList
        {
            get;
            set;
        }

        /// <summary>
        /// The fields above under the other version's names (the copier its printer, the queue server
        /// its API server, the release queue its linked queue).
        /// </summary>
        public int PrinterId { get { return ReleaseForCopierId; } set { ReleaseForCopierId = value; } }

        public int ApiServerId { get { return QueueServerId; } set { QueueServerId = value; } }

        public int QueueLinkedId { get { return QueueId; } set { QueueId = value; } }

        public List<SelectListItem> PossibleApiServers { get { return QueueServerList; } set { QueueServerList = value; } }

        public List<SelectListItem> Queues { get { return QueueList; } set { QueueList = value; } }

        /// <summary>
        /// The name of the queue the copier releases now.
        /// </summary>
        public string CurrentQueueName { get; set; }
    }
}
