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
        public JobEventRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        /// <summary>
        /// Add a Job Event
        /// </summary>
        /// <param name="toCreate">Job Event to add</param>
        public void Create(JobEvent toCreate)
        {
            ObjectSet.Add(toCreate);
        }
        /// <summary>
        /// Events recorded with UserId 0 are anonymous; every such event whose user name (where it
        /// was submitted from) matches exactly is reassigned to userId. Changes are only tracked here and persist when
        /// the context is saved.
        /// </summary>
        public void UpdateAnonymousJobEventsToUser(int userId, string submittedFrom)
        {
            // Events already owned by a user are never touched, so calling this twice is harmless.
            foreach(var item in ObjectSet.Where(j => j.UserId ==  0  && j.UserName == submittedFrom).ToList())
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
            foreach(var item in ObjectSet.Where(j=>j.EventDate < olderThan).ToList())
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

            // An unset user or type takes all; an unset (default) FromUtcDate or ToUtcDate means no
            // bound on that side; both bounds are inclusive.
            if (searchCriteria.UserId != null)
                data = data.Where(j => j.UserId == searchCriteria.UserId);
            if (searchCriteria.EventType != null)
                data = data.Where(j => j.EventType == searchCriteria.EventType);
            if (searchCriteria.FromUtcDate != default(DateTime))
                data = data.Where(j => j.EventDate >= searchCriteria.FromUtcDate);

            if (searchCriteria.ToUtcDate != default(DateTime))
                data = data.Where(j => j.EventDate <= searchCriteria.ToUtcDate);

            totalRecords = data.Count();
            
            // Ordering by EventDate then JobEventId gives a total order, so pages do not overlap or skip
            // rows when times tie.
            data = data.OrderBy(j => j.EventDate).ThenBy(j => j.JobEventId);

            // With no paging info (or no page size), every matching event is returned.
            if (pageInfo != null && pageInfo.PageSize > 0)
            {
                data = data.Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize);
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
            IQueryable<JobEvent> jobEvents = ObjectSet.OrderByDescending(j=>j.EventDate);

            if (userId != 0)
                jobEvents = jobEvents.Where(j => j.UserId == userId);

            // Strictly newer: an event exactly at newerThan is excluded.
            if(newerThan != null)
                jobEvents = jobEvents.Where(j => j.EventDate > newerThan);

            if(eventType != null)
                jobEvents = jobEvents.Where(j => j.EventType == eventType);

            return jobEvents;
        }
	}
}
