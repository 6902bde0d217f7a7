/*
 * Holds one queue's row for a list view as plain settable properties, with no logic of its own.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class QueueListItemViewModel
    {
        public int QueueId { get; set; }
        public string FriendlyName { get; set; }
        public string PrinterSpoolName { get; set; }
        /// <summary>
        /// Uses the domain enum directly.
        /// </summary>
        public PAQueueType QueueType { get; set; }
        public bool RemotePrintEnabled { get; set; }
        public bool Offline { get; set; }
        /// <summary>
        /// Groups is a single string, not a collection.
        /// </summary>
        public string Groups { get; set; }
        public bool GoogleRegistered { get; set; }
        public int NumActiveJobs { get; set; }
        public string Status { get; set; }
    }
}
