using System;
using System.Collections.Generic;
using System.Linq;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Job Event Repository class
	/// </summary>
	internal class JobEventRepository : BaseRepository<JobEvent>, IJobEventRepository
	{
        /// <summary>
        /// Add a Job Event
        /// </summary>
        /// <param name="toCreate">Job Event to add</param>
        public void Create(JobEvent toCreate)
        {
            ObjectSet.Add(toCreate);
        }
        /// <summary>
        /// Events recorded with UserId 0 are anonymous; every such event whose SubmittedFrom
        /// matches exactly is reassigned to userId. Changes are only tracked here and persist when
        /// the context is saved.
        /// </summary>
        public void UpdateAnonymousJobEventsToUser(int userId, string submittedFrom)
        {
            // Events already owned by a user are never touched, so calling this twice is harmless.
            foreach(var item in ObjectSet.Where(j => j.UserId ==  0  && j.SubmittedFrom == submittedFrom))
            {
                item.UserId = userId;
            }
        }

        /// <summary>
        /// Delete all job events older than a specified Date
        /// </summary>
        /// <param name="olderThan">Date</param>
        public void DeleteOlderThan(DateTime olderThan)
        {
            // Each matching event is loaded and removed one by one; nothing is deleted until the
            // context is saved.
            foreach(var item in ObjectSet.Where(j=>j.Time < olderThan))
                ObjectSet.Remove(item);
        }

        /// <summary>
        /// List job event by criteria
        /// </summary>
        /// <param name="userId">userId to filter on, 0 to not filter</param>
        /// <param name="newerThan">date to filter on</param>
        /// <param name="eventType">eventType to filter on</param>
        /// <returns>List of job events</returns>
        public List<JobEvent> List(int userId = 0, DateTime? newerThan = null, PAJobEventType? eventType = null)
        {
            return ListFilter(userId, newerThan, eventType).ToList();
        }

        /// <summary>
        /// List job event by criteria
        /// </summary>
        /// <param name="pageNumber">the 1 based index of the page</param>
        /// <param name="pageSize">the number of records per page</param>
        /// <param name="totalCount">the total number of records for this criteria (over all pages)</param>
        /// <param name="userId">userId to filter on, 0 to not filter</param>
        /// <param name="newerThan">date to filter on</param>
        /// <param name="eventType">eventType to filter on</param>
        /// <returns>List of job events</returns>
        public List<JobEvent> ListPaged(int pageNumber, int pageSize, out int totalCount, int userId = 0, DateTime? newerThan = null, PAJobEventType? eventType = null)
        {
            var fetchData = ListFilter(userId, newerThan, eventType);

            // Counted before paging so totalCount covers all pages, e.g. 53 matches with pageSize
            // 20 gives 3 pages.
            totalCount = fetchData.Count();

            // pageNumber is 1-based: page 3 of size 20 skips 40 and takes at most 20. Page 0 gives
            // a negative skip.
            return fetchData.Skip((pageNumber-1) * pageSize).Take(pageSize).ToList();
        }
        
        public List<JobEvent> ListForSearch(JobEventSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalRecords)
        {
            IQueryable<JobEvent> data = ObjectSet;

            // An unset (default) StartTime or EndTime means no bound on that side; both bounds are
            // inclusive.
            if (searchCriteria.StartTime != default(DateTime))
                data = data.Where(j => j.Time >= searchCriteria.StartTime);

            if (searchCriteria.EndTime != default(DateTime))
                data = data.Where(j => j.Time <= searchCriteria.EndTime);

            totalRecords = data.Count();
            
            // Ordering by Time then EventId gives a total order, so pages do not overlap or skip
            // rows when times tie.
            data = data.OrderBy(j => j.Time).ThenBy(j => j.EventId);

            // With no paging info, every matching event is returned.
            if (pageInfo != null)
            {
                data = data.Skip((pageInfo.CurrentPage - 1) * pageInfo.PageSize).Take(pageInfo.PageSize);
            }

            return data.ToList();
        }

        /// <summary>
        /// List job event by criteria
        /// </summary>
        /// <param name="userId">userId to filter on, 0 to not filter</param>
        /// <param name="newerThan">date to filter on</param>
        /// <param name="eventType">eventType to filter on</param>
        /// <returns>List of job events</returns>
        private IQueryable<JobEvent> ListFilter(int userId = 0, DateTime? newerThan = null, PAJobEventType? eventType = null)
        {
            // Ordered newest first before filtering; the later Where calls keep this order.
            IQueryable<JobEvent> jobEvents = ObjectSet.OrderByDescending(j=>j.Time);

            if (userId != 0)
                jobEvents = jobEvents.Where(j => j.UserId == userId);

            // Strictly newer: an event exactly at newerThan is excluded.
            if(newerThan != null)
                jobEvents = jobEvents.Where(j => j.Time > newerThan);

            if(eventType != null)
                jobEvents = jobEvents.Where(j => j.EventTypeDescription == eventType.ToString());

            return jobEvents;
        }
	}
}
