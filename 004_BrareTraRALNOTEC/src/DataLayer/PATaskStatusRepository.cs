using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class PATaskStatusRepository : BaseRepository<PATaskStatus>, IPATaskStatusRepository
    {
		public PATaskStatusRepository(BrareTraUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		/// <summary>
		/// Save a new PATaskStatus object
		/// </summary>
		/// <param name="toCreate"></param>
		public void Create(PATaskStatus toCreate)
		{
			using (PaServer ctx = new PaServer())
			{
			    // If no start date yet...and not in future...use now
			    if (toCreate.StartTimeStamp == default(DateTime) && toCreate.State != PATaskState.WaitingToRun)
				{
					toCreate.StartTimeStamp = DateTime.Now;
				}

				ctx.PATaskStatuses.Add(toCreate);
				ctx.SaveChanges();
			}
		}


		/// <summary>
		/// Delete a previous PATaskStatus object
		/// </summary>
		/// <param name="taskStatusId"></param>
		public void Delete(int taskStatusId)
		{
			using (PaServer ctx = new PaServer())
			{
		        // First throws when no status has this id, so deleting an unknown id raises an
		        // exception rather than doing nothing.
		        PATaskStatus toDelete = ctx.PATaskStatuses.First(p => p.TaskStatusId == taskStatusId);
				ctx.PATaskStatuses.Remove(toDelete);
				ctx.SaveChanges();
			}
		}
        

		/// <summary>
		/// Delete all of the scheduled runs with a given state (not typically exposed to the UI)
		/// </summary>
		/// <param name="state"></param>
		public void DeleteAllWithState(PATaskState state)
		{
			using (PaServer ctx = new PaServer())
			{
                // Every matching row is loaded and removed in one save, so nothing is deleted if
                // the save fails. An empty match saves nothing.
                List<PATaskStatus> matchingTasks = ctx.PATaskStatuses.Where(x => x.State == state).ToList();
                ctx.PATaskStatuses.RemoveRange(matchingTasks);
				ctx.SaveChanges();
			}
		}


		/// <summary>
		/// Get a particular PATaskStatus by Id...for display of a PA report result
		/// </summary>
		/// <param name="taskStatusId"></param>
		/// <returns></returns>
		public PATaskStatus Get(int taskStatusId)
		{
			using (PaServer ctx = new PaServer())
			{
				// First throws when the id is not found, so callers get an exception, not null.
				return ctx.PATaskStatuses.First(pts => pts.TaskStatusId == taskStatusId);
			}
		}


		/// <summary>
		/// Get the newest PATaskStatus for a task id - if it exists, else null
		/// </summary>
		/// <param name="taskId"></param>
		/// <returns></returns>
		public PATaskStatus GetNewest(int taskId)
		{
			using (PaServer ctx = new PaServer())
			{
				return ctx.PATaskStatuses
					.Where(ts => ts.TaskId == taskId)
					.OrderByDescending(ts => ts.StartTimeStamp).FirstOrDefault();
			}
		}

		/// <summary>
		/// Some task classes are not really "runs" and we just need a task status with the current task "state"
		///   to be able to view progress on the web ui.  Example classes include...
		///   
		/// 1) Publishing policies - no "run" per se
		/// 
		/// 2) Building the xml dataset to support report query views (no report) - just need a task status
		/// 
		/// 3) anytime a task is initiated from the REST api...currently used for the quote/invoice plugins
		/// 
		/// Note that the update state logic always creates a task status if one doesn't already exist.  For Policy publish there
		///   are no PATask methods that create PATaskStatus.  The only places that create a PaTaskStatus are...
		///   
		///   1) PATask::Execute
		///   2) PATask::ExecuteSql - only used by build report xml
		///   3) PATask::Restart...(calls Execute and if needed, ExecuteSql)
		///   4) PATask::ExecuteForApi - only used by REST API
		///   5) PATask::ExecuteForDynamicReport - no longer used...in that case, there is a task status sent by FE to update 
		///   
		/// </summary>
		/// <param name="taskClass"></param>
		/// <param name="associatedObjectId"></param>
		/// <returns></returns>
		public PATaskStatus GetNewest(PATaskClass taskClass, int associatedObjectId)
		{
			using (PaServer ctx = new PaServer())
			{
				return ctx.PATaskStatuses
					.Where(ts => ts.TaskClass == taskClass && ts.AssociatedObjectId == associatedObjectId)
					.OrderByDescending(ts => ts.StartTimeStamp).FirstOrDefault();
			}
		}


		/// <summary>
		/// List taskes to be included in the completed/fail run report build history grid
		/// </summary>
		/// <param name="states"></param>
		/// <param name="pageInfo"></param>
		/// <param name="totalCount"></param>
		/// <returns></returns>
		public List<PATaskStatus> ListForReportBuildHistory(List<PATaskState> states, PagingInfo pageInfo, out int totalCount)
		{
		    using (PaServer ctx = new PaServer())
			{
			    IQueryable<PATaskStatus> query = ctx.PATaskStatuses
				    .Where(es => (es.TaskClass == PATaskClass.CannedReportBuild || es.TaskClass == PATaskClass.AdhocReportBuild)
				              && states.Contains(es.State))
				    .OrderByDescending(es => es.StartTimeStamp);

			    // Count runs on the filtered query before Skip and Take, so the grid gets the full
			    // total alongside one page. For example, an offset of 20 with a page size of 10
			    // returns rows 21 to 30.
			    totalCount = query.Count();
                // The offset and page size are cast to int for Skip and Take, so they must fit in
                // an int.
                return query.Skip((int)pageInfo.CurrentOffset).Take((int)pageInfo.PageSize).ToList();
			}
		}


        /// <summary>
		/// List tasks initiated by a particular user
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="states"></param>
        /// <param name="pageInfo"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
		public List<PATaskStatus> ListForUserReportBuildHistory(int userId, List<PATaskState> states, PagingInfo pageInfo, out int totalCount)
        {
            using (PaServer ctx = new PaServer())
            {
				IQueryable<PATaskStatus> query = ctx.PATaskStatuses
					.Where(x => x.InitiatorId == userId
					&& (x.TaskClass == PATaskClass.CannedReportBuild || x.TaskClass == PATaskClass.AdhocReportBuild)
					&& states.Contains(x.State))
					.OrderByDescending(ts => ts.StartTimeStamp);

				totalCount = query.Count();
                return query.Skip((int)pageInfo.CurrentOffset).Take((int)pageInfo.PageSize).ToList();
            }
        }


		/// <summary>
		/// List tasks for Schedule Run History modal dialog
		/// </summary>
		/// <param name="reportId"></param>
		/// <param name="reportType"></param>
		/// <param name="states"></param>
		/// <param name="pageInfo"></param>
		/// <param name="totalCount"></param>
		/// <returns></returns>
		public List<PATaskStatus> ListForReportHistory(int reportId, ReportType reportType, List<PATaskState> states, PagingInfo pageInfo, out int totalCount)
		{
			using (PaServer ctx = new PaServer())
			{
				IQueryable<PATaskStatus> query = ctx.PATaskStatuses
					.Where(ts => ts.TaskClass == (reportType == ReportType.Canned ? PATaskClass.CannedReportBuild :  PATaskClass.AdhocReportBuild) 
					          && ts.AssociatedObjectId == reportId && states.Contains(ts.State))
                    .OrderByDescending(ts => ts.StartTimeStamp);

				totalCount = query.Count();
                return query.Skip((int)pageInfo.CurrentOffset).Take((int)pageInfo.PageSize).ToList();
			}
		}


        /// <summary>
        /// Generic search mechanism...pass certain parameters or not...
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="pageInfo"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public List<PATaskStatus> ListForSearch(TaskStatusSearchCriteria criteria, PagingInfo pageInfo, out int totalCount)
        {
            using (PaServer ctx = new PaServer())
            {
                IQueryable<PATaskStatus> searchResults =
                    ctx.Database.SqlQuery<PATaskStatus>("PaTaskStatusSearch @TaskClass, @InitiatorName, @State, @Start, @End",
                        criteria.TaskClass.HasValue ? new System.Data.SqlClient.SqlParameter("@TaskClass", criteria.TaskClass) : new System.Data.SqlClient.SqlParameter("@TaskClass", DBNull.Value),
                        !string.IsNullOrEmpty(criteria.InitiatorName) ? new System.Data.SqlClient.SqlParameter("@InitiatorName", criteria.InitiatorName) : new System.Data.SqlClient.SqlParameter("@InitiatorName", DBNull.Value),
                        criteria.State.HasValue ? new System.Data.SqlClient.SqlParameter("@State", criteria.State) : new System.Data.SqlClient.SqlParameter("@State", DBNull.Value),
                        criteria.Start.HasValue ? new System.Data.SqlClient.SqlParameter("@Start", criteria.Start) : new System.Data.SqlClient.SqlParameter("@Start", DBNull.Value),
                        criteria.End.HasValue ? new System.Data.SqlClient.SqlParameter("@End", criteria.End) : new System.Data.SqlClient.SqlParameter("@End", DBNull.Value)
                        )
                        .AsQueryable()
                        .OrderByDescending(ptso => ptso.StartTimeStamp);


				// Count is taken before paging, so totalCount is the full number of matches while
				// the list holds only one page.
				totalCount = searchResults.Count();
				return searchResults.Skip((int)pageInfo.CurrentOffset).Take((int)pageInfo.PageSize).ToList();
			}
		}


		/// <summary>
		/// List all task statuses with a given state
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public List<PATaskStatus> ListForState(PATaskState state)
		{
			using (PaServer ctx = new PaServer())
			{
				// Every task class is returned here, unlike ListRunPending, which keeps only
				// report build and render runs.
				return ctx.PATaskStatuses.Where(pts => pts.State == state).ToList();
			}
		}

		/// <summary>
		/// List every status (the run history) of a task
		/// </summary>
		public List<PATaskStatus> ListForTask(int taskId)
		{
			using (PaServer ctx = new PaServer())
			{
				return ctx.PATaskStatuses.Where(pts => pts.TaskId == taskId).ToList();
			}
		}


        /// <summary>
        /// Find all PATaskStatus items with report build or report render task classes and run pending state
        /// </summary>
        /// <returns></returns>
        public List<PATaskStatus> ListRunPending()
        {
            using (PaServer ctx = new PaServer())
            {
                // Only report build and report render runs are returned; pending runs of other
                // task classes are left out.
                return ctx.PATaskStatuses.Where(ts => (ts.TaskClass == PATaskClass.CannedReportBuild
                                    || ts.TaskClass == PATaskClass.AdhocReportBuild)
                                    && ts.State == PATaskState.WaitingToRun)
                    .ToList();
            }
        }


 		/// <summary>
		/// Update an existing PATaskStatus object
		/// </summary>
		/// <param name="toUpdate"></param>
		public void Update(PATaskStatus toUpdate)
		{
			using (PaServer ctx = new PaServer())
			{
		        // First throws when the status is gone. Only the fields copied below are written
		        // back, and the task class, ids and initiator are kept as stored.
		        PATaskStatus ts = ctx.PATaskStatuses.First(pts => pts.TaskStatusId == toUpdate.TaskStatusId);
                ts.State = toUpdate.State;
                ts.StartTimeStamp = toUpdate.StartTimeStamp;
                ts.EndTimeStamp = toUpdate.EndTimeStamp;
                ts.UpdateTimeStamp = toUpdate.UpdateTimeStamp;
                ts.Message = toUpdate.Message;
                ts.CurrentProgress = toUpdate.CurrentProgress;
                ts.MaxProgress = toUpdate.MaxProgress;
                ts.GeneratedObjectId = toUpdate.GeneratedObjectId;
                ts.DataDirectory = toUpdate.DataDirectory;
                ts.PayloadType = toUpdate.PayloadType;
                ts.PayloadFileName = toUpdate.PayloadFileName;
                ts.ErrorLogFileName = toUpdate.ErrorLogFileName;
                ts.EventLogFileName = toUpdate.EventLogFileName;
				ctx.SaveChanges();
			}
		}

		/// <summary>
		/// Update the state of a taskStatus
		/// </summary>
		/// <param name="taskStatusId"></param>
		/// <param name="state"></param>
		public void UpdateState(int taskStatusId, PATaskState state)
		{
			using (PaServer ctx = new PaServer())
			{
				// Throws when no status has this id.
				PATaskStatus ps = ctx.PATaskStatuses.First(p => p.TaskStatusId == taskStatusId);
				ps.State = state;
				ctx.SaveChanges();
			}
		}


    /// <summary>
    /// Update all the statuses in one "from state" to the new "to state" - used at PA restart and at certain client task status send events
    /// </summary>
    /// <param name="fromState"></param>
    /// <param name="toState"></param>
    public void UpdateState(PATaskState fromState, PATaskState toState)
    {
      using (PaServer ctx = new PaServer())
      {
        // Only report build and report render runs are moved. Runs of other task classes, such as
        // policy publish, keep their state even when it equals fromState.
        List<PATaskStatus> ps = ctx.PATaskStatuses.Where(p => p.State == fromState && (p.TaskClass == PATaskClass.CannedReportBuild || p.TaskClass == PATaskClass.AdhocReportBuild) ).ToList();
        // Only runs with no start time get now as their start; an existing start is kept, so they
        // still sort by when they began in the history lists, which order newest start first.
        ps.ForEach(pts => { if (pts.StartTimeStamp == default(DateTime)) pts.StartTimeStamp = DateTime.Now; pts.State = toState; });
        ctx.SaveChanges();
      }
    }

    /// <summary>
    /// Update all the statuses in an "from state" to the new "to state" - also initialize them with a start and end date the same thing
    ///    because at PA startup we "roll up" all of those in these two states...so if the service is down for a while, and they never run
    ///    then at PA comes up, PA will roll them up...start and end date should be the same
    /// </summary>
    /// <param name="fromState"></param>
    /// <param name="toState"></param>
    public void UpdateStateAndEnd(PATaskState fromState, PATaskState toState)
    {
        using (PaServer ctx = new PaServer())
        {
            // Same filter as the plain state move: only report build and report render runs in
            // fromState are rolled up.
            List<PATaskStatus> ps = ctx.PATaskStatuses.Where(p => p.State == fromState && (p.TaskClass == PATaskClass.CannedReportBuild || p.TaskClass == PATaskClass.AdhocReportBuild)).ToList();
            // End is set equal to Start, so a run rolled up after the service was down shows zero
            // duration instead of the whole downtime. For example, a start of 09:00 gives an end
            // of 09:00, and a run with no start gets now for both.
            ps.ForEach(pts => { if (pts.StartTimeStamp == default(DateTime)) pts.StartTimeStamp = DateTime.Now; pts.EndTimeStamp = pts.StartTimeStamp; pts.State = toState; });
            ctx.SaveChanges();
        }
    }

		/// <summary>
		/// Update old task states by date...used at service start to update old status'
		/// </summary>
		/// <param name="olderThan"></param>
		/// <param name="state"></param>
		public void UpdateStateOlderThan(DateTime olderThan, PATaskState state)
		{
			using (PaServer ctx = new PaServer())
			{
				// Rows are changed by the stored procedure as the admin user, without loading
				// entities, so the date cutoff is applied in the database.
				ctx.Database.ExecuteSqlCommand("PaTaskStatusUpdateStateOlderThan @State, @OlderThan, @UpdatedByUserId",
					new System.Data.SqlClient.SqlParameter("@State", state),
					new System.Data.SqlClient.SqlParameter("@OlderThan", olderThan),
					new System.Data.SqlClient.SqlParameter("@UpdatedByUserId", PA.kAdminUserID)
					);
			}
		}


		/// <summary>
		/// Update the cached name
		/// </summary>
		/// <param name="initiatorType"></param>
		/// <param name="initiatorId"></param>
		/// <param name="initiatorName"></param>
		public void UpdateInitiatorName(PATaskInitiatorType initiatorType, int initiatorId, string initiatorName)
		{
			using (PaServer ctx = new PaServer())
			{
				// Only the names cached for BrareTra users are updated; other initiator types are
				// ignored without any error.
				if (initiatorType == PATaskInitiatorType.User)
				{
					ctx.Database.ExecuteSqlCommand("PaTaskStatusUpdateInitiatorName @InitiatingUserId, @InitiatorName, @UpdatedByUserId",
						new System.Data.SqlClient.SqlParameter("@InitiatingUserId", initiatorId),
						new System.Data.SqlClient.SqlParameter("@InitiatorName", initiatorName),
						new System.Data.SqlClient.SqlParameter("@UpdatedByUserId", PA.kAdminUserID)
						);
				}
			}
		}


    
    }
}
