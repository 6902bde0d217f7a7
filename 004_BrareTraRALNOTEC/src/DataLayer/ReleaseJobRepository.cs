using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using NLog;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class ReleaseJobRepository : BaseRepository<ReleaseJob>, IReleaseJobRepository
    {
        #region Fields

        private ILogger _logger;
        private static ReleaseJobRepository _instance;

        #endregion

        #region Instance Methods

        /// <summary>
        /// DateCreated is always overwritten in UTC, so any value set by the caller is discarded.
        /// </summary>
        public void Create(ReleaseJob toCreate)
        {
            // Set the date created.
            toCreate.DateCreated = DateTime.UtcNow;

            // Create the job.
            Create(toCreate, false);
        }

        public void Delete(int releaseJobId)
        {
            // This context serves only page and item cleanup; the job lookups and soft deletes go
            // through All() and SaveChanges(), which may not share it.
            using (var context = new PA7Entities())
            {
                // Look for the controlling release job.
                var controllingReleaseJob = All().SingleOrDefault(rj => rj.ReleaseJobID == releaseJobId);

                if (controllingReleaseJob != null)
                {
                    // Check for a linked release job.
                    var linkedReleaseJob = All().SingleOrDefault(rj => rj.ItemReleaseJobID == releaseJobId);

                    // The linked job is the one whose ItemReleaseJobID points at releaseJobId;
                    // SingleOrDefault throws if more than one job links to the same controller.
                    if (linkedReleaseJob != null)
                    {
                        // Mark any pages as deleted and reset the page number if there are multiple release jobs.
                        // For single release we should keep the pages as we're fully deleting them in the next part.
                        var releaseJobPages = context.ReleaseJobPages.Where(rjp => rjp.ReleaseJobID == linkedReleaseJob.ReleaseJobID);

                        foreach (var page in releaseJobPages)
                        {
                            page.IsDeleted = true;
                            // We should only reset the page number if we're not deleting the release job with it.
                            if (!releaseJobId.Equals(linkedReleaseJob.ReleaseJobID))
                                page.PageNumber = 0;
                        }
                        // Pages are saved before the linked job is soft deleted, so a failure in
                        // the status update still leaves the pages flagged.
                        context.SaveChanges();

                        // Soft delete the linked release job.
                        SaveChanges(r =>
                        {
                            r.DateDeleted = DateTime.UtcNow; r.Status = (int)FenvoVoJobStatus.Deleted;
                        }, linkedReleaseJob.ReleaseJobID);

                        // Did the linked release job existing have pages?
                        var linkedItemExists = context.ReleaseJobItems.Any(rji => rji.ReleaseJobID == linkedReleaseJob.ReleaseJobID);
                        // Any() runs at once against the database, so this sees the pages already
                        // saved above but not the status change made through SaveChanges(), which
                        // may use its own context.
                        if (linkedItemExists)
                        {
                            // Soft delete any pages and effected items it's linked to.
                            context.MarkPagesAsDeleted(linkedReleaseJob.ReleaseJobID);
                            // Clean up any job items.
                            context.DeleteReleaseJobItemsWithStatus(linkedReleaseJob.ReleaseJobID, (int)FenvoVoJobItemStatus.Deleted);
                            context.DeleteReleaseJobItemsWithStatus(linkedReleaseJob.ReleaseJobID, (int)FenvoVoJobItemStatus.Removed);
                            context.DeleteReleaseJobItemsWithStatus(linkedReleaseJob.ReleaseJobID, (int)FenvoVoJobItemStatus.Failed);
                        }
                    }
                }

                // Delete any outstanding items for the spooled job.
                var itemExists = context.ReleaseJobItems.Any(rji => rji.ReleaseJobID == releaseJobId);

                // This runs whether or not a controlling job was found, so outstanding items for
                // an unknown id are still cleaned up.
                if (itemExists)
                {
                    // Soft delete any pages and effected items it's linked to.
                    context.MarkPagesAsDeleted(releaseJobId);
                    // Only items in Deleted, Removed or Failed status are removed; Spooled or
                    // other items stay, which keeps them visible to ListItemsForSearch.
                    context.DeleteReleaseJobItemsWithStatus(releaseJobId, (int)FenvoVoJobItemStatus.Deleted);
                    context.DeleteReleaseJobItemsWithStatus(releaseJobId, (int)FenvoVoJobItemStatus.Removed);
                    context.DeleteReleaseJobItemsWithStatus(releaseJobId, (int)FenvoVoJobItemStatus.Failed);
                }

                // Soft delete the controlling release job.
                SaveChanges(rj =>
                {
                    // Both fields change in one SaveChanges call so DateDeleted and Status never
                    // disagree for this job.
                    rj.DateDeleted = DateTime.UtcNow;
                    rj.Status = (int)FenvoVoJobStatus.Deleted;
                }, releaseJobId);
            }
        }

        /// <summary>
        /// spoolJobId is accepted but not used; only the status of releaseJobId changes.
        /// </summary>
        public void UpdateStatus(int releaseJobId, FenvoVoJobStatus newStatus, int spoolJobId = 0)
        {
            // Update the status of the release job.
            SaveChanges(rj => rj.Status = (int)newStatus, releaseJobId);
        }

        /// <summary>
        /// Each matching job is saved in its own SaveChanges call, so a failure part way leaves
        /// earlier jobs already moved to newStatus.
        /// </summary>
        public void UpdateStatus(string serverName, FenvoVoJobStatus currentStatus, FenvoVoJobStatus newStatus)
        {
            // Get the release jobs that match the server name and current status.
            var releaseJobs = Where(rj => rj.ServerName.Equals(serverName) && rj.Status == (int)currentStatus).ToList();

            // Update the status of each release job.
            foreach (var rj in releaseJobs)
                SaveChanges(r => r.Status = (int)newStatus, rj.ReleaseJobID);
        }

        public FenvoVoJobStatus GetStatus(int releaseJobId)
        {
            // Look for the release job.
            var releaseJob = All().FirstOrDefault(rj => rj.ReleaseJobID == releaseJobId);

            // Check if we've found the release job.
            if (releaseJob != null) return (FenvoVoJobStatus)releaseJob.Status;

            // Check for a linked release job.
            var linkedReleaseJob = All().FirstOrDefault(rj => rj.ItemReleaseJobID == releaseJobId);

            // A missing id reports Deleted rather than failing, so callers cannot tell a
            // soft-deleted job from one that never existed.
            return linkedReleaseJob != null ? (FenvoVoJobStatus)linkedReleaseJob.Status : FenvoVoJobStatus.Deleted;
        }

        public List<ReleaseJob> ListForUser(int userId)
        {
            // List all undeleted release jobs for the user.
            return Where(rj => rj.UserID == userId && rj.DateDeleted == null).ToList();
        }

        /// <summary>
        /// Unlike ListForUser and ListPendingForServer, this includes soft-deleted jobs.
        /// </summary>
        public List<ReleaseJob> ListForServer(string serverName)
        {
            // List all release jobs for the server.
            return Where(rj => rj.ServerName.Equals(serverName)).ToList();
        }

        public List<ReleaseJob> ListPendingForServer(string serverName)
        {
            // List the release jobs that are pending for the server.
            return Where(rj => rj.ServerName.Equals(serverName) && rj.DateDeleted == null && rj.Status == (int)FenvoVoJobStatus.New).ToList();
        }

        /// <summary>
        /// Returns null, not an empty list, when the query fails; totalCount is then 0.
        /// </summary>
        public List<ReleaseJobListItem> ListItemsForSearch(ReleaseJobSearchCriteria criteria,
            PagingInfo pageInfo, out int totalCount)
        {
            // Set the total count to zero as a safety in-case of a failure.
            totalCount = 0;
            try
            {
                // This context is never disposed; it must live until ToList() below, since both
                // queries are deferred until then.
                var context = new PA7Entities();
                var latestControllersForPendingItems = criteria.GetLatestReleaseJobControllersForPendingItems(context);
                var latestControllersForAllItems = criteria.GetLatestReleaseJobControllersForAllItems(context);
                // Pending controllers are ordered by job creation date and come first in the
                // merge, so they win when the same job appears in both queries.
                var pendingControllerQuery = (from rj in latestControllersForPendingItems
                                              join rji in context.ReleaseJobItems on rj.ReleaseJobId equals rji.ReleaseJobID
                                              join rjp in context.ReleaseJobPages on rj.ReleaseJobId equals rjp.ReleaseJobID
                                              where rj.UserId == criteria.UserId &&
                                              rj.ServerName == criteria.ServerName &&
                                              rj.CustomerId == criteria.CustomerId &&
                                              rj.ItemReleaseJobID == null &&
                                              rji.ReleaseJobItemStatus == (int)FenvoVoJobItemStatus.Spooled &&
                                              rjp.IsDeleted == criteria.IsDeleted &&
                                              (rj.JobName != null && rjp.FileName != null &&
                                              (rj.JobName.ToLower().Contains(criteria.FileName.ToLower()) || rj.UserName.ToLower().Contains(criteria.FileName.ToLower()) || rjp.FileName.ToLower().Contains(criteria.FileName.ToLower()))) &&
                                              (DbFunctions.TruncateTime(rjp.DateCreated) >= criteria.DateFrom.Date) &&
                                              (DbFunctions.TruncateTime(rjp.DateCreated) <= criteria.DateTo.Date) &&
                                              (criteria.PrinterId == 0 || rji.PrinterID == criteria.PrinterId) &&
                                              (criteria.NetworkPlotterPrinterId == 0 || rji.PrinterID == criteria.NetworkPlotterPrinterId) &&
                                              (criteria.VectorPlotterPrinterId == 0 || rji.PrinterID == criteria.VectorPlotterPrinterId)
                                              orderby rj.DateCreated descending
                                              select rj).AsEnumerable().Distinct();

                // Same filters as the pending query, but ordered by page creation date.
                var allControllerQuery = (from rj in latestControllersForAllItems
                                          join rji in context.ReleaseJobItems on rj.ReleaseJobId equals rji.ReleaseJobID
                                          join rjp in context.ReleaseJobPages on rj.ReleaseJobId equals rjp.ReleaseJobID
                                          where rj.UserId == criteria.UserId &&
                                          rj.ServerName == criteria.ServerName &&
                                          rj.CustomerId == criteria.CustomerId &&
                                          rj.ItemReleaseJobID == null &&
                                          rji.ReleaseJobItemStatus == (int)FenvoVoJobItemStatus.Spooled &&
                                          rjp.IsDeleted == criteria.IsDeleted &&
                                          (rj.JobName != null && rjp.FileName != null &&
                                          (rj.JobName.ToLower().Contains(criteria.FileName.ToLower()) || rj.UserName.ToLower().Contains(criteria.FileName.ToLower()) || rjp.FileName.ToLower().Contains(criteria.FileName.ToLower()))) &&
                                          (DbFunctions.TruncateTime(rjp.DateCreated) >= criteria.DateFrom.Date) &&
                                          (DbFunctions.TruncateTime(rjp.DateCreated) <= criteria.DateTo.Date) &&
                                          (criteria.PrinterId == 0 || rji.PrinterID == criteria.PrinterId) &&
                                          (criteria.NetworkPlotterPrinterId == 0 || rji.PrinterID == criteria.NetworkPlotterPrinterId) &&
                                          (criteria.VectorPlotterPrinterId == 0 || rji.PrinterID == criteria.VectorPlotterPrinterId)
                                          orderby rjp.DateCreated descending
                                          select rj).AsEnumerable().Distinct();

                // Merge sequences
                var reportData = pendingControllerQuery.Concat(allControllerQuery).GroupBy(r => r.ReleaseJobId).Select(r => r.FirstOrDefault()).ToList();

                // Get the total count.
                totalCount = reportData.Count();

                // Get the paginated results.
                return reportData
                      .Skip((pageInfo.Page - 1) * pageInfo.Rows)
                      .Take(pageInfo.Rows).ToList();
            }
            catch (Exception ex)
            {
                // Logged as fatal but swallowed; the caller sees only the null result.
                _logger.Fatal(ex, "Failed to list release job items.");
            }

            return null;
        }

        /// <summary>
        /// Only jobs that are not soft deleted count as using the queue.
        /// </summary>
        public bool ExistForQueue(int queueId)
        {
            // Check if any release jobs exist which use the specified queue.
            return Exist(rj => rj.QueueID == queueId && rj.DateDeleted == null);
        }

        /// <summary>
        /// Only jobs that are not soft deleted count as using the secure job.
        /// </summary>
        public bool ExistForSecureJob(int secureJobId)
        {
            // Check if any release jobs exist which use the specified secure job.
            return Exist(rj => rj.SecureJobID == secureJobId && rj.DateDeleted == null);
        }

        #endregion


        #region Singleton

        /// <summary>
        /// Lazy creation without a lock; two threads calling at once can each build an instance,
        /// and only the last one is kept.
        /// </summary>
        internal static ReleaseJobRepository GetInstance()
        {
            return _instance ?? (_instance = new ReleaseJobRepository());
        }

        #endregion
    }
}
