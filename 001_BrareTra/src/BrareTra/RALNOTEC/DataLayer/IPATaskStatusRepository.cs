/*
 * Declares storage for PATaskStatus records of tasks. It covers single lookups and the newest
 * status per task or per class with an object, and paged searches and report-history listings that
 * return a total count. It also makes bulk state changes by state, by status id or by age, and
 * updates initiator names.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
   public interface IPATaskStatusRepository
    {
        void Create(PATaskStatus toCreate);

        void Delete(int taskStatusId);

        void DeleteAllWithState(PATaskState state);

        PATaskStatus Get(int taskStatusId);

        PATaskStatus GetNewest(int taskId);

        /// <summary>
        /// The newest status found through a task class and associated object id instead of a task
        /// id.
        /// </summary>
        PATaskStatus GetNewest(PATaskClass taskClass, int associatedObjectId);

        List<PATaskStatus> ListForSearch(TaskStatusSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);
        
        List<PATaskStatus> ListForReportBuildHistory(List<PATaskState> states, PagingInfo pageInfo, out int totalCount);

        List<PATaskStatus> ListForUserReportBuildHistory(int userId, List<PATaskState> states, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Report history is keyed by report id together with ReportType and limited to the listed
        /// states.
        /// </summary>
        List<PATaskStatus> ListForReportHistory(int reportId, ReportType reportType, List<PATaskState> states, PagingInfo pageInfo, out int totalCount);

        List<PATaskStatus> ListRunPending();

        List<PATaskStatus> ListForState(PATaskState state);

        List<PATaskStatus> ListForTask(int taskId);

        void Update(PATaskStatus toUpdate);

        /// <summary>
        /// Bulk change from one PATaskState to another; the overload below changes a single status
        /// by id.
        /// </summary>
        void UpdateState(PATaskState fromState, PATaskState toState);

        void UpdateStateAndEnd(PATaskState fromState, PATaskState toState);

        void UpdateState(int taskStatusId, PATaskState state);

        /// <summary>
        /// Applies the given state to statuses older than the DateTime passed.
        /// </summary>
        void UpdateStateOlderThan(DateTime olderThan, PATaskState state);

        /// <summary>
        /// Rewrites the stored initiator name for the initiator identified by type and id.
        /// </summary>
        void UpdateInitiatorName(PATaskInitiatorType initiatorType, int initiatorId, string initiatorName);
    }
}
