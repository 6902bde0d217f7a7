/*
 * Search criteria for the queue list: the server, the queue type, the search text, an offline-only
 * flag and a Google registration filter.
 */
using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class QueueSearchViewModel
    {
        public int QueueServerId { get; set; }

        /// <summary>
        /// Held as a plain int, not as an enum.
        /// </summary>
        public int QueueType { get; set; }

        public string SearchFor { get; set; }

        /// <summary>The server (QueueServerId) and search text (SearchFor) as the queue list reads them.</summary>
        public int ServerId { get { return QueueServerId; } }

        /// <summary>
        /// Has no setter, so the search text can only be assigned through SearchFor.
        /// </summary>
        public string Term { get { return SearchFor; } }

        public bool OffLineOnly
        {
            get;
            set;
        }

        public QueueSearchGoogleOption GoogleRegistered
        {
            get;
            set;
        }

    }
}
