using BrareTra.RALNOTEC.ClientServices;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureJobs
{
	/// <summary>
	/// Search criteria plus the dropdown lists for the filter form.
	/// </summary>
	public class IndexViewModel : JobSearchCriteriaViewModel
	{
        public List<SelectListItem> QueueList { get; set; }
        public List<SelectListItem> UserList { get; set; }
        public List<SelectListItem> ReleaseToList { get; set; }
        /// <summary>
        /// Target queue for releasing jobs; zero when no value is posted.
        /// </summary>
        public int ReleaseQueueId { get; set; }
        public FenvoVoQueueHealth QueueHealth { get; set; }
	}
}
