/*
 * Reads and writes task status rows through the shared Db context and Ctx change tracker, and each
 * write method saves its changes before returning. Lookups find rows by status id, by task id, or
 * by the report or tabulation id reached through each row's PATask. List methods filter by task
 * class, state, initiator and dates, then count the whole match before ordering and paging with
 * pageInfo. ListRunPending picks the Pending rows that may start now by comparing task masks
 * against RunningTasks and GrabbedTasks. Bulk state methods load the matching rows, change each
 * one in memory, then commit them with one SaveChanges call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    class PATaskStatusRepository : BaseRepository<PATaskStatus>, IPATaskStatusRepository
    {
        public void Create( PATaskStatus toCreate )
        {
            Db.PATaskStatus.Add( toCreate );
            Db.SaveChanges();
        }

        /// <summary>
        /// A missing id is a no-op: nothing is marked deleted and nothing is saved.
        /// </summary>
        public void Delete( int taskStatusId )
        {
            var item = Db.PATaskStatus.FirstOrDefault( i => i.TaskStatusId == taskStatusId );
            if ( item != null ) {
                Ctx.Entry( item ).State = System.Data.Entity.EntityState.Deleted;
                Db.SaveChanges();
            }
        }

        public void DeleteAllWithState( PATaskState state )
        {
            var items = Db.PATaskStatus.Where( i => i.State == state );
            // ToList loads every match before each is marked Deleted, and one SaveChanges commits
            // them together; no match still calls SaveChanges with nothing to write.
            items.ToList().ForEach( ( i ) => Ctx.Entry( i ).State = System.Data.Entity.EntityState.Deleted );
            Db.SaveChanges();
        }

        public PATaskStatus Get( int taskStatusId )
        {
            var item = Db.PATaskStatus.FirstOrDefault( i => i.TaskStatusId == taskStatusId );
            return item;
        }

        public PATaskStatus GetNewest( int taskId )
        {
            // Several statuses can share a task id, and the one with the latest LastUpdated is
            // returned; null comes back when the task has none.
            var item = Db.PATaskStatus.Where( i => i.TaskId == taskId ).OrderByDescending( i => i.LastUpdated ).FirstOrDefault();
            return item;
        }

        public PATaskStatus GetNewest( PATaskClass taskClass, int associatedObjectId )
        {
            IQueryable<PATaskStatus> results;
            // Each task class links its PATask through a different column, so the switch picks
            // which column associatedObjectId is compared with; ReportExecution, for example,
            // matches RunNowReportId.
            switch ( taskClass ) {
                case PATaskClass.ReportExecution:
                    results = Db.PATaskStatus.Where( i => i.PATask.RunNowReportId == associatedObjectId );
                    break;
                case PATaskClass.ReportScheduled:
                    results = Db.PATaskStatus.Where( i => i.PATask.ScheduledReportId == associatedObjectId );
                    break;
                case PATaskClass.ReportUserDefined:
                    results = Db.PATaskStatus.Where( i => i.PATask.UserReportId == associatedObjectId );
                    break;
                case PATaskClass.UsageTabulation:
                    results = Db.PATaskStatus.Where( i => i.PATask.UsageTabulationId == associatedObjectId );
                    break;
                default:
                    // Any class outside these four throws before a query runs.
                    throw new System.ArgumentOutOfRangeException( nameof( taskClass ), $"Not expected taskClass value: {taskClass}" );
            }
            return results.OrderByDescending( i => i.LastUpdated ).FirstOrDefault();
        }

        public List<PATaskStatus> ListForReportBuildHistory( List<PATaskState> states, PagingInfo pageInfo, out int totalCount )
        {
            PATaskClass reportExecutionClass = PATaskClass.ReportExecution;
            PATaskClass reportScheduledClass = PATaskClass.ReportScheduled;
            PATaskClass reportUserDefinedClass = PATaskClass.ReportUserDefined;
            // Keeps only statuses whose task is one of the three report classes, so
            // UsageTabulation and any other class are left out.
            var results = Db.PATaskStatus
                .Where( i => i.PATask.Class == reportExecutionClass
                    || i.PATask.Class == reportScheduledClass
                    || i.PATask.Class == reportUserDefinedClass );
            // An empty states list means no state filter, not an empty result, and the list must
            // be non-null because Any is called on it.
            if ( states.Any() ) {
                results = results.Where( i => states.Contains( i.State ) );
            }
            // Counted after all filters but before ordering and paging, so totalCount covers the
            // whole matching set while the returned list holds only the page pageInfo selects.
            totalCount = results.Count();
            return results
                .OrderUsing( pageInfo )
                .ToPaginationList( pageInfo );
        }

        public List<PATaskStatus> ListForUserReportBuildHistory( int userId, List<PATaskState> states, PagingInfo pageInfo, out int totalCount )
        {
            PATaskClass reportExecutionClass = PATaskClass.ReportExecution;
            PATaskClass reportScheduledClass = PATaskClass.ReportScheduled;
            PATaskClass reportUserDefinedClass = PATaskClass.ReportUserDefined;
            var results = Db.PATaskStatus
                .Where( i => i.PATask.Class == reportExecutionClass
                    || i.PATask.Class == reportScheduledClass
                    || i.PATask.Class == reportUserDefinedClass );
            if ( states.Any() ) {
                results = results.Where( i => states.Contains( i.State ) );
            }
            // Narrows the same class and state filter used in ListForReportBuildHistory to rows
            // whose InitiatorId is this user.
            results = results.Where( i => i.InitiatorId == userId );
            totalCount = results.Count();
            return results
                .OrderUsing( pageInfo )
                .ToPaginationList( pageInfo );
        }

        public List<PATaskStatus> ListForReportHistory( int reportId, ReportType reportType, List<PATaskState> states, PagingInfo pageInfo, out int totalCount )
        {
            IQueryable<PATaskStatus> results;
            // Each report type matches a different PATask column, and every branch applies the
            // same empty-means-all state filter, counts before paging and returns its own page.
            switch ( reportType ) {
                case ReportType.Execution:
                    results = Db.PATaskStatus.Where( i => i.PATask.RunNowReportId == reportId );
                    if ( states.Any() ) {
                        results = results.Where( i => states.Contains( i.State ) );
                    }
                    totalCount = results.Count();
                    return results
                        .OrderUsing( pageInfo )
                        .ToPaginationList( pageInfo );
                case ReportType.Scheduled:
                    results = Db.PATaskStatus.Where( i => i.PATask.ScheduledReportId == reportId );
                    if ( states.Any() ) {
                        results = results.Where( i => states.Contains( i.State ) );
                    }
                    totalCount = results.Count();
                    return results
                        .OrderUsing( pageInfo )
                        .ToPaginationList( pageInfo );
                case ReportType.UserDefined:
                    results = Db.PATaskStatus.Where( i => i.PATask.UserReportId == reportId );
                    if ( states.Any() ) {
                        results = results.Where( i => states.Contains( i.State ) );
                    }
                    totalCount = results.Count();
                    return results
                        .OrderUsing( pageInfo )
                        .ToPaginationList( pageInfo );
                default:
                    // Unknown report types throw, so no page and no count come back.
                    throw new InvalidOperationException( "ReportType: 'reportType' value unexpected." );
            }
        }

        public List<PATaskStatus> ListForSearch( TaskStatusSearchCriteria criteria, PagingInfo pageInfo, out int totalCount )
        {
            // Starts from every status and narrows by each criterion that is set; empty lists and
            // null dates add no filter, so blank criteria return all rows, paged.
            IQueryable<PATaskStatus> results = Db.PATaskStatus;
            if ( criteria.TaskClasses.Any() ) {
                results = results.Where( i => criteria.TaskClasses.Contains( i.PATask.Class ) );
            }
            if ( criteria.DateStart.HasValue ) {
                // Both date bounds are exclusive, so a row updated exactly at DateStart or DateEnd
                // is left out.
                results = results.Where( i => i.LastUpdated > criteria.DateStart.Value );
            }
            if ( criteria.DateEnd.HasValue ) {
                results = results.Where( i => i.LastUpdated < criteria.DateEnd.Value );
            }
            if ( criteria.States.Any() ) {
                results = results.Where( i => criteria.States.Contains( i.State ) );
            }
            if ( criteria.InitiatorNames.Any() ) {
                // Compared against the stored InitiatorName copy, which UpdateInitiatorName
                // rewrites.
                results = results.Where( i => criteria.InitiatorNames.Contains( i.InitiatorName ) );
            }
            totalCount = results.Count();
            return results
                .OrderUsing( pageInfo )
                .ToPaginationList( pageInfo );
        }

        public List<PATaskStatus> ListForState( PATaskState state )
        {
            var results = Db.PATaskStatus.Where( i => i.State == state );
            return results.ToList();
        }
        public List<PATaskStatus> ListRunPending()
        {
            // Ids of tasks named as OnCompletedId by any Pending task, skipping null and
            // non-positive ids; the first branch below excludes these tasks.
            var singleDependants = 
                Db.PATaskStatus.Where( i => i.State == PATaskState.Pending )
                .Select( i => i.PATask.OnCompletedId )
                .Where( i => i.HasValue && i.Value > 0 );
            // A Pending row qualifies through any of three branches: tasks with no Period and not
            // in singleDependants whose CompletedMask is null or differs from the OR of
            // RunningTasks' DependsMask values; Real-time tasks, or Idle ones when not
            // Unconstrained and TenantIndex is above zero, whose CompletedMask is null or differs
            // from the OR over GrabbedTasks; and tasks with CompleteAtEntry true already in
            // RunningTasks. Example: CompletedMask 6 against running masks 2 and 4 gives 6 ^ (2|4)
            // = 0, so it is held back; with nothing running, DefaultIfEmpty supplies zero, so any
            // nonzero mask passes.
            var runPending = Db.PATaskStatus.Where( status =>
                ( status.State == PATaskState.Pending &&  // Only tasks that are currently Pending.
                status.PATask.Period == null &&        // Which do NOT have a Period.
                !singleDependants.Contains( status.PATask.TaskId ) && // And is not one of the single dependants.
                (
                    // Which do not have a CompletedMask.
                    status.PATask.CompletedMask == null ||  
                    // Or whose CompletedMask does not match the combined DependsMask of the current RunningTasks.
                    (
                        status.PATask.CompletedMask.Value ^ 
                        RunningTasks.Select( 
                            i => i.PATask.DependsMask.Value ).DefaultIfEmpty().Aggregate( ( a, x ) => a|x ) ) 
                        != 0 
                    )
                ) || ( status.State == PATaskState.Pending && // Only tasks that are currently Pending.
                    status.PATask.Period != null && // Which have a period.
                    ( status.PATask.Period == "Real-time" || // And are Real-time or Idle.
                        ( status.PATask.Period == "Idle" && 
                        !LicenseInformation.Current.Unconstrained && 
                        TenantManager.TenantIndex > 0 ) ) && // are not the primary tenant and we aren't unconstrained.
                    ( status.PATask.CompletedMask == null || ( // And do not have a CompletedMask or their CompletedMask does not match the GrabbedTasks.
                        status.PATask.CompletedMask.Value ^ 
                        GrabbedTasks.Select( 
                            i => i.PATask.DependsMask.Value ).DefaultIfEmpty().Aggregate( ( a, x ) => a | x ) ) 
                        != 0 
                    )
                ) || 
                // Or are in the running tasks and can never be complete because they have a CompleteAtEntry.
                ( status.State == PATaskState.Pending && 
                    status.PATask.CompleteAtEntry != (bool?)null &&
                    status.PATask.CompleteAtEntry.Value && RunningTasks.Select( i => i.PATask.TaskId ).Contains( status.PATask.TaskId ) )
            );
            return runPending.ToList();
        }

        /// <summary>
        /// Update the provided PATaskStatus record.
        /// </summary>
        /// <param name="toUpdate">The PATaskStatus to persist.</param>
        public void Update( PATaskStatus toUpdate )
        {
            // Matches by TaskStatusId; an unknown id falls through to Create, so the passed object
            // is inserted instead.
            var dbEntry = Db.PATaskStatus.FirstOrDefault( i => i.TaskStatusId == toUpdate.TaskStatusId );
            if ( dbEntry == null ) {
                Ctx.Entry( toUpdate ).State = System.Data.Entity.EntityState.Added;
                Create( toUpdate );
                return;
            }

            // Only these five fields are copied onto the stored row; fields such as TaskId,
            // InitiatorId, LastUpdated and the end times are not taken from toUpdate.
            dbEntry.Message = toUpdate.Message;
            dbEntry.Progress = toUpdate.Progress;
            dbEntry.State = toUpdate.State;
            dbEntry.TaskStatusName = toUpdate.TaskStatusName;
            dbEntry.ProcessedInLast30Seconds = toUpdate.ProcessedInLast30Seconds;

            Ctx.Entry( dbEntry ).State = System.Data.Entity.EntityState.Modified;
            Db.SaveChanges();
        }

        public void UpdateState( int taskStatusId, PATaskState state )
        {
            var item = Db.PATaskStatus.FirstOrDefault( i => i.TaskStatusId == taskStatusId );
            if ( item != null ) {
                // Records the loaded State as the property's original value before assigning the
                // new one, then flags the whole entity Modified; an unknown id saves nothing.
                Ctx.Entry( item ).Property( i => i.State ).OriginalValue = item.State;
                item.State = state;
                Ctx.Entry( item ).State = System.Data.Entity.EntityState.Modified;
                Db.SaveChanges();
            }
        }

        public void UpdateState( PATaskState fromState, PATaskState toState )
        {
            // Loads every row in fromState, moves each to toState in memory and commits them
            // together; with no matches nothing changes.
            var items = Db.PATaskStatus.Where( i => i.State == fromState );
            items.ToList().ForEach( ( i ) => {
                Ctx.Entry( i ).Property( prop => prop.State ).OriginalValue = i.State;
                i.State = toState;
                Ctx.Entry( i ).State = System.Data.Entity.EntityState.Modified;
            } );
            Db.SaveChanges();
        }

        public void UpdateStateAndEnd( PATaskState fromState, PATaskState toState )
        {
            var items = Db.PATaskStatus.Where( i => i.State == fromState );
            items.ToList().ForEach( ( i ) => {
                Ctx.Entry( i ).Property( prop => prop.State ).OriginalValue = i.State;
                i.State = toState;
                // A task with no ExecutionType is treated as Manual, so its ManualEnd is stamped.
                PATaskExecutionType pATaskExecutionType = PATaskExecutionType.Manual;
                if ( i.PATask.ExecutionType != null ) {
                    pATaskExecutionType = i.PATask.ExecutionType.Value;
                }
                // Only the end column for the execution type is set, using local DateTime.Now; an
                // Import task gets ImportEnd and its other three end columns are untouched.
                switch ( pATaskExecutionType ) {
                    case PATaskExecutionType.Manual:
                        i.ManualEnd = System.DateTime.Now;
                        break;
                    case PATaskExecutionType.Import:
                        i.ImportEnd = System.DateTime.Now;
                        break;
                    case PATaskExecutionType.Sync:
                        i.SyncEnd = System.DateTime.Now;
                        break;
                    case PATaskExecutionType.Purge:
                        i.PurgeEnd = System.DateTime.Now;
                        break;
                    default:
                        // An unknown type throws from inside the loop, so this method's
                        // SaveChanges is never reached.
                        throw new InvalidOperationException( "Unknown PATaskExecutionType value" );
                }

                Ctx.Entry( i ).State = System.Data.Entity.EntityState.Modified;
            } );
            Db.SaveChanges();
        }

        public void UpdateStateOlderThan( DateTime olderThan, PATaskState state )
        {
            // state only selects the rows; every match becomes Aborted whatever state was passed.
            // For example, passing Pending aborts Pending rows whose LastUpdated is strictly
            // earlier than olderThan.
            var items = Db.PATaskStatus.Where( i => i.State == state && i.LastUpdated < olderThan );
            items.ToList().ForEach( ( i ) => {
                Ctx.Entry( i ).Property( prop => prop.State ).OriginalValue = i.State;
                i.State = PATaskState.Aborted;
                Ctx.Entry( i ).State = System.Data.Entity.EntityState.Modified;
            } );
            Db.SaveChanges();
        }

        public void UpdateInitiatorName( PATaskInitiatorType initiatorType, int initiatorId, string initiatorName )
        {
            // Only the User initiator type is handled, and every other type throws without
            // touching the database.
            switch ( initiatorType ) {
                case PATaskInitiatorType.User:
                    // Rewrites the InitiatorName copy on every status with this InitiatorId, so
                    // ListForSearch's name filter matches the new name.
                    var items = Db.PATaskStatus.Where( i => i.InitiatorId == initiatorId );
                    items.ToList().ForEach( ( i ) => {
                        Ctx.Entry( i ).State = System.Data.Entity.EntityState.Modified;
                        i.InitiatorName = initiatorName;
                    } );
                    Db.SaveChanges();
                    break;
                default:
                    throw new InvalidOperationException( "PATaskInitiatorType: 'initiatorType' value unexpected." );
            }
        }
    }
}
