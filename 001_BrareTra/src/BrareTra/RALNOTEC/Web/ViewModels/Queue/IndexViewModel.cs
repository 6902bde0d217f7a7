using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Search filters for the queue list page; the view binds these from the filter form.
    /// </summary>
    public class IndexViewModel
    {
        public IndexViewModel()
        {
        }

        public int QueueServerId { get; set; }
        /// <summary>
        /// Nullable so the form can post with no queue type selected.
        /// </summary>
        public PAQueueType? QueueType { get; set; }
        public string SearchFor { get; set; }
        public bool OffLineOnly { get; set; }
        public bool GoogleEnabled { get; set; }
        public QueueSearchGoogleOption GoogleRegistered { get; set; }

        /// <summary>
        /// The constructor does not set these lists, so they stay null until the caller fills them
        /// before rendering.
        /// </summary>
        public List<SelectListItem> ServerList { get; set; }
        public List<SelectListItem> QueueTypeList { get; set; }

        /// <summary>
        /// The report page at the queue list's path reads these: whether the queue's scheduler is
        /// processing jobs (nothing is shown then), whether a valid queue is there, and its filters.
        /// </summary>
        public bool InScheduler { get; set; }
        public bool HasValidQueue { get; set; }
        public object ReportFilter { get; set; }
    }
}
