/*
 * Declares storage for ReleaseJob records, which carry a FenvoVoJobStatus and are listed per user,
 * per server name, pending for a server, or through a paged search.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
   public interface IReleaseJobRepository
    {
        void Create(ReleaseJob toCreate);

        void Delete(int releaseJobId);

        /// <summary>
        /// Sets one job's status; spoolJobId is optional and defaults to 0.
        /// </summary>
        void UpdateStatus(int releaseJobId, FenvoVoJobStatus newStatus, int spoolJobId=0);

        /// <summary>
        /// Server-wide form: jobs on the named server in currentStatus are moved to newStatus.
        /// </summary>
        void UpdateStatus(string serverName, FenvoVoJobStatus currentStatus, FenvoVoJobStatus newStatus);

        List<ReleaseJob> ListForUser(int userId);

        List<ReleaseJob> ListForServer(string serverName);

        List<ReleaseJob> ListPendingForServer(string serverName);

        List<ReleaseJobListItem> ListItemsForSearch(ReleaseJobSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Existence checks by queue id here and by secure job id below.
        /// </summary>
        bool ExistForQueue(int queueId);

        bool ExistForSecureJob(int secureJobId);
    }
}
