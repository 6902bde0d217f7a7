using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Secure;
using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>The held jobs the criteria, the server (SITE_NO) and the user (USER_NAME) find.</summary>
        public List<SeqJobViewModel> SeqJobs { get; set; }

        /// <summary>The queue server (its id) whose jobs are listed; blank for all.</summary>
        public string SITE_NO { get; set; }

        /// <summary>The computer jobs came from; held jobs keep none, so it filters nothing.</summary>
        public string COMP_NAME { get; set; }

        /// <summary>The client and host device addresses; held jobs keep none, so they filter nothing.</summary>
        public string Client_Device_MAC { get; set; }

        public string Host_Device_MAC { get; set; }

        /// <summary>The network name of the user whose jobs are listed; blank for all.</summary>
        public string USER_NAME { get; set; }

        public PADateRangeType DateRangeType { get { return RangeType; } set { RangeType = value; } }

        public DateTime CustomDateFrom { get { return CustomFromDate; } set { CustomFromDate = value; } }

        public DateTime CustomDateTo { get { return CustomToDate; } set { CustomToDate = value; } }

        /// <summary>The queue servers (sites) held jobs are sent to.</summary>
        public List<SeqJobSite> SITES { get; set; }

        /// <summary>The queues held jobs are released to.</summary>
        public List<SeqJobQueue> QUEUES { get; set; }

        /// <summary>The search the list is filtered by (date range, releasable only, user and queue ids).</summary>
        public JobSearchCriteriaViewModel CurrentStatus { get { return this; } }

        public string CurrentSite { get { return SITE_NO; } }

        public int CurrentQueue { get { return SubmittedToQueueId; } }

        public string CurrentClient { get { return COMP_NAME; } }

        public string CurrentUser { get { return USER_NAME; } }

        /// <summary>The page's address with one filter of its query set (null: taken away).</summary>
        public static string FilterUrl(HttpRequestBase request, string key, object value)
        {
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            if (value == null)
                query.Remove(key);
            else
                query[key] = value.ToString();
            return request.Path + "?" + query;
        }

        /// <summary>
        /// Every user's held jobs the criteria find (a user or queue id of 0 takes all; the custom range
        /// runs from the first day's start to the last day's end), with their queue's name.
        /// </summary>
        public static List<SecureJobListItem> Search(ISecureService secureService, IQueueService queueService, JobSearchCriteriaViewModel criteria, PagingInfo pagingInfo)
        {
            var qResult = queueService.GetQueues(false);
            DateTime fromDate = criteria.CustomFromDate.Date.Add(TimeSpan.Parse("00:00:00"));
            DateTime toDate = criteria.CustomToDate.Date.Add(TimeSpan.Parse("23:59:59"));
            if (criteria.RangeType != PADateRangeType.Custom)
                criteria.RangeType.Range(TimeZoneInfo.Local, out fromDate, out toDate, false);
            var search = new SecureJobSearchCriteria { SubmittedByUserId = criteria.SubmittedByUserId, SubmittedToQueueId = criteria.SubmittedToQueueId, ReleasableOnly = criteria.ReleasableOnly, UseDateRange = criteria.RangeType != PADateRangeType.All, FromUtcDate = fromDate, ToUtcDate = toDate };

            int totalCount;
            var model = secureService.SearchForSecureJobs(search, pagingInfo, criteria.SubmittedToQueueId, out totalCount);

            model.ForEach(row =>
            {
                var queue = qResult.FirstOrDefault(q => q.QueueId == row.SubmittedToQueueId);

                if (queue != null)
                {
                    row.SubmittedToQueue = queue.PrintSpoolName;
                }
                else
                    row.SubmittedToQueue = "UNKNOWN!";
            });
            return model;
        }

        /// <summary>
        /// The held jobs of the search that went to the server site (its id; blank for all) and were
        /// sent by user (network name; blank for all).
        /// </summary>
        public static List<SeqJobViewModel> FindSeqJobs(ISecureService secureService, IQueueService queueService, JobSearchCriteriaViewModel criteria, string site, string user)
        {
            var queues = queueService.GetQueues(false);
            return Search(secureService, queueService, criteria, new PagingInfo())
                .Where(j => string.IsNullOrEmpty(site) || queues.Any(q => q.QueueId == j.SubmittedToQueueId && q.QueueServerId.ToString() == site))
                .Where(j => string.IsNullOrEmpty(user) || string.Equals(j.SubmittedBy, user, StringComparison.OrdinalIgnoreCase))
                .Select(j => new SeqJobViewModel(j)).ToList();
        }
	}

    /// <summary>
    /// A held job as the held jobs list shows it.
    /// </summary>
    public class SeqJobViewModel
    {
        public SeqJobViewModel(SecureJobListItem job)
        {
            DocumentId = job.SecureJobId;
            ChildId = job.SubmittedToQueueId;
            Name = job.DocumentName;
            HeldAs = job.SubmittedToQueue;
            UserName = job.SubmittedBy;
            LogTime = job.DateSubmitted;
            Pages = job.TotalPageCount;
            CanRelease = job.CanRelease;
        }

        /// <summary>The held job's id.</summary>
        public int DocumentId { get; set; }

        /// <summary>The id of the queue the job is held in.</summary>
        public int ChildId { get; set; }

        public string Name { get; set; }

        /// <summary>The queue the job is held in.</summary>
        public string HeldAs { get; set; }

        public string UserName { get; set; }

        /// <summary>The computer the job came from: held jobs keep none (blank).</summary>
        public string ClientName { get; set; }

        public DateTime LogTime { get; set; }

        public int Pages { get; set; }

        /// <summary>Held jobs keep no copy count: 0.</summary>
        public int Copies { get; set; }

        /// <summary>Users keep no country: blank.</summary>
        public string UserCountry { get; set; }

        public bool CanRelease { get; set; }
    }

    public class SeqJobSite
    {
        public int SiteNo { get; set; }

        public string SiteName { get; set; }
    }

    public class SeqJobQueue
    {
        public int QueueId { get; set; }

        public string QueueName { get; set; }
    }
}
