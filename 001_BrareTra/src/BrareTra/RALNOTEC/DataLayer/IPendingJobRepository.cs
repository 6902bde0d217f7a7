/*
 * Declares storage for PendingJob records: create, then delete one job, several by an id array, or
 * all. Reads get one job by id, or list per user, for a paged search, or all.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
   public interface IPendingJobRepository
    {
        void Create(PendingJob toCreate);

        void Delete(PendingJob toDelete);

        void Delete(int[] pendingJobIds);

        void DeleteAll();

        PendingJob Get(int id);

        List<PendingJob> ListForUser(int userId);

        List<PendingJobListItem> ListForSearch(PendingJobSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalCount);

        List<PendingJob> ListAll();
    }
}
