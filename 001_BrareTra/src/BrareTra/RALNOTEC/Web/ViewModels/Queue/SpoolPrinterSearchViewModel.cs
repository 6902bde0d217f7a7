using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Search form for spooler printers; ServerList feeds the server drop-down behind
    /// QueueServerId.
    /// </summary>
    public class SpoolPrinterSearchViewModel
    {
        public int QueueServerId
        {
            get;
            set;
        }

        public string SearchFor
        {
            get;
            set;
        }

        /// <summary>The server (QueueServerId) and search text (SearchFor) as the printer list reads them.</summary>
        public int ApiServerId { get { return QueueServerId; } set { QueueServerId = value; } }

        public string Term { get { return SearchFor; } }

        /// <summary>The queue whose printer is chosen (0: queues to add).</summary>
        public int QueueId { get; set; }

        public bool SharedOnly
        {
            get;
            set;
        }

        public List<SelectListItem> ServerList
        {
            get;
            set;
        }
    }
}
