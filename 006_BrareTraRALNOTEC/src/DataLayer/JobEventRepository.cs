/*
 * Holds job events for the IJobEventRepository contract on top of BaseRepository<JobEvent>. As
 * written, Create, UpdateAnonymousJobEventsToUser and DeleteOlderThan change nothing, and every
 * list method returns null whatever filters it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class JobEventRepository : BaseRepository<JobEvent>, IJobEventRepository
    {
        public void Create(JobEvent toCreate)
        {

        }

        public void UpdateAnonymousJobEventsToUser(int userId, string submittedFrom)
        {

        }

        public void DeleteOlderThan(DateTime olderThan)
        {

        }

        public List<JobEvent> List(int userId = default(int), DateTime? newerThan = default(DateTime?), PAJobEventType? eventType = default(PAJobEventType?))
        {
            return null;
        }

        /// <summary>
        /// C# requires every out parameter to be assigned before a method returns, so totalCount is
        /// set to zero even though no list is produced.
        /// </summary>
        public List<JobEvent> ListPaged(int pageNumber, int pageSize, out int totalCount, int userId = default(int), DateTime? newerThan = default(DateTime?), PAJobEventType? eventType = default(PAJobEventType?))
        {
            totalCount = 0;
            return null;
        }

        public List<JobEvent> ListForSearch(JobEventSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalRecords)
        {
            // totalRecords is set to zero for the same out-parameter rule, and the null result
            // arrives with a count of zero.
            totalRecords = 0;
            return null;
        }

        private IQueryable<JobEvent> GetBaseListIQueryable(int userId, DateTime? newerThan, PAJobEventType? eventType)
        {
            return null;
        }
    }
}
