/*
 * Stores and reads report build records through the inherited dbSet and context, and links them to
 * PATaskStatus rows that share their batch. Runs are grouped by BatchId, and the batch head is the
 * run whose ReportRunId equals its BatchId; the delivery-status listings show heads only, and
 * cleanup works on whole batches. Deletion happens in two stages: runs are first flagged with
 * MarkForDelete, either one at a time or for batches whose tasks are in the Deleting state, and
 * DeleteMarked later removes flagged runs together with their task statuses. Listings return
 * newest first by ReportRunId and report the unpaged total through an out count.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using BrareTra.RALNOTEC.Models;

using System.Collections.Generic;
using System.Data.Entity;

// ReSharper disable TooManyChainedReferences

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class ReportBuildRepository : BaseRepository<ReportBuild>, IReportBuildRepository
    {
        #region IReportBuildRepository Members

        /// <summary>
        /// Saves a new entity copied from the given build instead of attaching toCreate itself,
        /// then writes the new key back so the caller can use it.
        /// </summary>
        public void Create( ReportBuild toCreate )
        {
            string archivePath = toCreate.ArchivePath;

            if ( !string.IsNullOrWhiteSpace( toCreate.ArchivePath ) )
            {
                // Keeps only the first substring made of three characters, an underscore, 32
                // lowercase hex digits, a dot and a 3 to 4 letter lowercase extension, so a folder
                // path ending in rpt_ plus 32 hex digits plus .pdf is stored as just that file
                // name; without a match the path is stored unchanged.
                Match m = Regex.Match( toCreate.ArchivePath, @".{3}_[a-f0-9]{32}\.[a-z]{3,4}" );

                if ( m.Success )
                {
                    archivePath = m.Value;
                }
            }

            ReportBuild rb = new ReportBuild
            {
                ArchivePath = archivePath,
                BatchId = toCreate.BatchId,
                End = toCreate.End,
                FriendlyName = toCreate.FriendlyName,
                MarkForDelete = toCreate.MarkForDelete,
                ReportClassId = toCreate.ReportClassId,
                ReportFilter = toCreate.ReportFilter,
                ReportId = toCreate.ReportId,
                ReportType = toCreate.ReportType,
                Start = toCreate.Start,
                UserId = toCreate.UserId
            };

            dbSet.Add( rb );
            context.SaveChanges();
            // This must follow SaveChanges, because rb only receives its key once the insert has
            // run.
            toCreate.ReportRunId = rb.ReportRunId;
        }

        public void MarkForDelete( int reportRunId )
        {
            ReportBuild rb = dbSet.Find( reportRunId );
            // An unknown id is ignored, and SaveChanges then has nothing to write.
            if ( rb != null )
            {
                rb.MarkForDelete = true;
            }

            context.SaveChanges();
        }

        public void MarkForDeleteForDeletedTaskState()
        {
            DbSet<PATaskStatus> pats = context.Set<PATaskStatus>();

            // Selects batch heads that have at least one task status of the same batch in the
            // Deleting state; the Count test is translated into the database query rather than run
            // per row.
            IQueryable<ReportBuild> ids = dbSet.Where(
                rb => rb.ReportRunId == rb.BatchId &&
                      pats.Where( s => s.State == PATaskState.Deleting && s.BatchId == rb.BatchId ).Count() >
                      0 );

            // The heads are loaded first; saving inside the loop then commits each mark as it is
            // made.
            foreach ( ReportBuild reportBuild in ids.ToList() )
            {
                reportBuild.MarkForDelete = true;
                context.SaveChanges();
            }
        }

        public void DeleteMarked()
        {
            // Ids are collected before any delete happens. Because Delete removes the whole batch
            // of the run it is given, later ids from an already deleted batch are not found, and
            // Delete returns early for them.
            IQueryable<ReportBuild> ids = dbSet.Where( rb => rb.MarkForDelete );

            List<int> reportBuilds = ids.Select( rb => rb.ReportRunId ).ToList();

            foreach ( int reportRunId in reportBuilds )
            {
                Delete( reportRunId );
            }
        }

        public void Delete( int reportRunId )
        {
            ReportBuild rb = dbSet.Find( reportRunId );
            if ( rb == null )
            {
                return;
            }

            // A run without a BatchId is deleted alone; otherwise every run sharing its BatchId is
            // deleted, whichever member's id was passed.
            bool singleton = rb.BatchId == null;

            // The runs are materialized with ToList before any removal happens.
            foreach ( ReportBuild reportRun in ( rb.BatchId == null
                ? dbSet.Where( _ => _.ReportRunId == reportRunId )
                : dbSet.Where( _ => _.BatchId == rb.BatchId ) ).ToList() )
            {
                DbSet<PATaskStatus> patss = context.Set<PATaskStatus>();

                IQueryable<PATaskStatus> taskStatus;

                if ( singleton )
                {
                    // A lone run's task statuses are matched by ReportRunId, limited to statuses
                    // that have no BatchId.
                    taskStatus = patss.Where( _ => _.BatchId == null && _.ReportRunId == reportRunId );
                }
                else
                {
                    // In batch mode this compares task BatchId to the run's BatchId, so task
                    // statuses are removed whichever run of the batch was passed in.
                    taskStatus = patss.Where( _ => _.BatchId == rb.BatchId );
                }

                // For a batch, the first pass removes all of the batch's statuses, so after that
                // save the later runs of the batch find none and only the run itself is removed.
                foreach ( PATaskStatus patStatus in taskStatus )
                {
                    Debug.WriteLine(
                        "Deleting PATaskStatus id: " + patStatus.TaskName + " from ReportRun: " +
                        patStatus.BatchId );
                    patss.Remove( patStatus );
                }

                Debug.WriteLine( "Deleting ReportRun Id: " + reportRun.ReportRunId );
                dbSet.Remove( reportRun );
                // Each run is saved in the same call as the task statuses removed before it.
                context.SaveChanges();
            }
        }

        public ReportBuild Get( int reportRunId )
        {
            // Find returns null for an unknown id, and that null goes back to the caller.
            ReportBuild rb = dbSet.Find( reportRunId );
            return rb;
        }

        public List<ReportBuild> ListAll( PagingInfo pagingInfo, out int count )
        {
            IOrderedQueryable<ReportBuild> rbs = dbSet.OrderByDescending( _ => _.ReportRunId );

            // The total is counted before paging, so callers get the full number of runs.
            count = rbs.Count();

            List<ReportBuild> data;

            if ( pagingInfo != null )
            {
                int batchSizeIndex = 1 - 1;
                if ( pagingInfo.BatchSize != -1 && pagingInfo.BatchSize != 0 )
                {
                    // The skip is BatchSize times CurrentPage, so pages count from zero: a
                    // BatchSize of 20 with CurrentPage 2 skips 40 rows and returns rows 41 to 60.
                    // A BatchSize of -1 or 0, or null paging info, returns every run.
                    data =
                        rbs.Skip( pagingInfo.BatchSize * ( pagingInfo.CurrentPage + batchSizeIndex ) ).Take(
                            pagingInfo.BatchSize ).ToList();
                }
                else
                {
                    data = rbs.ToList();
                }
            }
            else
            {
                data = rbs.ToList();
            }

            return data;
        }

        public List<ReportBuild> ListForReport( int reportId, ReportType reportType )
        {
            // An unknown report or type yields an empty list.
            return dbSet.Where( _ => _.ReportId == reportId && _.ReportType == reportType )
                .OrderByDescending( _ => _.ReportRunId )
                .ToList();
        }

        public List<ReportBuild> ListMarkedForDelete()
        {
            return dbSet.Where( _ => _.MarkForDelete ).OrderByDescending( _ => _.ReportRunId ).ToList();
        }

        public List<ReportBuildWithDeliveryStatus> ListWithDeliveryStatus( PagingInfo pagingInfo, out int count )
        {
            // A row passes when its ReportRunId equals its BatchId, so batch heads are listed and
            // counted once per batch.
            IQueryable<ReportBuild> data1 =
                dbSet.OrderByDescending( _ => _.ReportRunId )
                    .Where(
                        x =>
                            ( ( !x.BatchId.HasValue && x.ReportRunId == x.BatchId ) ||
                              x.ReportRunId == x.BatchId ) );

            count = data1.Count();
            List<ReportBuild> data = BatchSizeCheck( pagingInfo, data1 );

            DbSet<PATaskStatus> taskStatus = context.Set<PATaskStatus>();
            // This Select runs in memory over the already paged list and issues one status query
            // per head. Statuses match where their BatchId equals the head's ReportRunId. With no
            // statuses, FirstOrDefault gives null, so the run shows a DeliveryCount of 0 and
            // DeliverySuccess false; with three statuses of which one has Success false,
            // DeliveryCount is 3 and DeliverySuccess is false.
            List<ReportBuildWithDeliveryStatus> res = data.Select(
                    _ =>
                        new
                        {
                            Details = _,
                            Status = taskStatus.Where( ts => ts.BatchId == _.ReportRunId ).GroupBy( x => x.BatchId ).Select(
                                x => new { DeliveryCount = x.Count(), ErrCount = x.Count( e => e.Success == false ) } ).FirstOrDefault()
                        } ).Select( _ => new ReportBuildWithDeliveryStatus
                        {
                            ReportBuild = _.Details,
                            DeliverySuccess = _.Status != null ? _.Status.ErrCount == 0 : false,
                            DeliveryCount = _.Status != null?_.Status.DeliveryCount:0
                        } )
                    .ToList();
            return res;
        }

        /// <summary>
        /// Uses the same zero-based page arithmetic as ListAll but reads pagingInfo directly, so
        /// callers must pass a non-null PagingInfo; a BatchSize of -1 or 0 materializes the whole
        /// query.
        /// </summary>
        private List<ReportBuild> BatchSizeCheck( PagingInfo pagingInfo, IQueryable<ReportBuild> data1 )
        {
            int batchSizeIndex1 = 1 - 1;
            return pagingInfo.BatchSize != -1 && pagingInfo.BatchSize != 0
                ? data1.Skip( pagingInfo.BatchSize * ( pagingInfo.CurrentPage + batchSizeIndex1 ) ).Take( pagingInfo.BatchSize ).ToList()
                : data1.ToList();
        }

        public List<ReportBuildWithDeliveryStatus> ListWithDeliveryStatusForUser( int userId, PagingInfo pagingInfo, out int count )
        {
            // Uses the same head filter and delivery summary as ListWithDeliveryStatus, narrowed
            // to runs with this userId, so the count covers that user only.
            IQueryable<ReportBuild> data1 = dbSet.OrderByDescending( _ => _.ReportRunId ).Where(
                x =>
                    ( ( !x.BatchId.HasValue && x.ReportRunId == x.BatchId ) ||
                      x.ReportRunId == x.BatchId ) &&
                    x.UserId == userId );

            count = data1.Count();
            List<ReportBuild> data = BatchSizeCheck( pagingInfo, data1 );

            DbSet<PATaskStatus> taskStatus = context.Set<PATaskStatus>();
            List<ReportBuildWithDeliveryStatus> res = data.Select(
                    _ =>
                        new
                        {
                            Details = _,
                            Status = taskStatus.Where( ts => ts.BatchId == _.ReportRunId ).GroupBy( x => x.BatchId ).Select(
                                x =>
                                    new
                                    {
                                        DeliveryCount = x.Count(),
                                        ErrCount = x.Count( e => e.Success == false )
                                    } ).FirstOrDefault()
                        } ).Select( _ => new ReportBuildWithDeliveryStatus
                        {
                            ReportBuild = _.Details,
                            DeliverySuccess = _.Status != null ? _.Status.ErrCount == 0 : false,
                            DeliveryCount = _.Status != null ? _.Status.DeliveryCount : 0
                        } )
                .ToList();
            return res;
        }
        #endregion
    }
}
