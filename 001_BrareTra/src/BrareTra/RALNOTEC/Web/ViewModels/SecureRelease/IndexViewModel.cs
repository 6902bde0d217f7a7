/*
 * Carries the state of the secure-release index page. This includes the chosen queue, its health
 * and reachability flags, the queue drop-down items and the balance panel. It has only settable
 * properties and no logic.
 */
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Common.Web;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureRelease
{
    public class IndexViewModel
    {
        public IndexViewModel()
        {

        }

        public int QueueId { get; set; }

        public bool Unreachable { get; set; }

        public bool UseReleaseCodes { get; set; }

        public FenvoVoQueueHealth QueueHealth { get; set; }

        /// <summary>
        /// Items for an MVC drop-down list. The constructor sets nothing, so this stays null until
        /// a caller assigns it.
        /// </summary>
        public List<SelectListItem> QueueList { get; set; }

        public BalanceViewModel BalanceInfo { get; set; }

        public bool ReleaseErrors { get; set; }
    }
}
