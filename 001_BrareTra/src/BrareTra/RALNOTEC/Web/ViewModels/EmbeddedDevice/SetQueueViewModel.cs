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
    }
}
