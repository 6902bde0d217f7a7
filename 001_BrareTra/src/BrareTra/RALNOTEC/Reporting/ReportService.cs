/*
 * Manages report builds and the task statuses of report runs, and queues report and delivery
 * tasks. Every repository call goes through Use, which opens a unit of work, hands the requested
 * repository to one operation and disposes the unit when it returns. Results must therefore be
 * fully read inside the operation. ExportReport and UpsertReport look up what they need, create a
 * temporary task through PATaskService and schedule it only when creation succeeded. They then
 * report the outcome in a returned status or on the request.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Report builds (the stored results of report tasks) and the task statuses that record how
    /// they ran, through the report build and task status repositories.
    /// </summary>
    public class ReportService : BaseService, IReportService
    {
        /// <summary>
        /// The parameterless constructor builds its own factories instead of taking them from the
        /// caller.
        /// </summary>
        public ReportService()
            : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public ReportService(BrareTra.Common.DataLayer.IUnitOfWorkFactory unitOfWorkFactory, BrareTra.Common.DataLayer.IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        /// <summary>
        /// Runs one operation on a repository of a fresh unit of work.
        /// </summary>
        private TResult Use<TRepository, TResult>(System.Func<TRepository, TResult> operation) where TRepository : class
        {
            using (var uow = _unitOfWorkFactory.CreateUnitOfWork())
            {
                return operation(_repositoryFactory.Create<TRepository>(uow));
            }
        }

        public ValidateResult CreateReportBuild(ReportBuild toCreate)
        {
            // Nothing is written when validation fails; the failed result is returned as is.
            var result = toCreate.Validate();
            if (result.Success)
                Use<IReportBuildRepository, bool>(repo => { repo.Create(toCreate); return true; });
            return result;
        }

        public ValidateResult DeleteReportBuild(int reportRunId)
        {
            Use<IReportBuildRepository, bool>(repo => { repo.Delete(reportRunId); return true; });
            return new ValidateResult();
        }

        public void Save(BrareTra.Common.DataLayer.IUnitOfWork handle)
        {
            // Commits the unit of work the caller passes in; that unit stays owned by the caller.
            handle.Commit();
        }

        public ReportBuild GetReportBuild(int reportRunId)
        {
            return Use<IReportBuildRepository, ReportBuild>(repo => repo.Get(reportRunId));
        }

        public ValidateResult DeleteReportBuild(ReportBuild build)
        {
            return DeleteReportBuild(build.ReportBuildId);
        }

        public void DeleteReportBuilds(string[] reportRunIds)
        {
            foreach (string reportRunId in reportRunIds)
                DeleteReportBuild(int.Parse(reportRunId));
        }

        public string GetReportBuildPdfPreview(int reportRunId)
        {
            return GetReportBuild(reportRunId).PdfPayloadPath;
        }

        public List<PATaskStatus> GetReportBuildHistory(List<PATaskState> states, PagingInfo pageInfo, out int totalCount, int userId = 0)
        {
            // The out value goes into a local because a lambda cannot assign an out parameter; it
            // is copied to totalCount after the call.
            int count = 0;
            // A userId of 0 selects every user's history; any other value limits it to that user.
            var found = Use<IPATaskStatusRepository, List<PATaskStatus>>(repo => userId == 0
                ? repo.ListForReportBuildHistory(states, pageInfo, out count)
                : repo.ListForUserReportBuildHistory(userId, states, pageInfo, out count));
            totalCount = count;
            return found;
        }

        public List<ReportBuild> GetReportBuilds(PagingInfo pagingInfo, out int count)
        {
            int total = 0;
            var found = Use<IReportBuildRepository, List<ReportBuild>>(repo => repo.ListAll(pagingInfo, out total));
            count = total;
            return found;
        }

        public List<ReportBuildWithDeliveryStatus> GetReportBuildsWithDeliveryStatus(PagingInfo pagingInfo, out int count, int userId = 0)
        {
            int total = 0;
            var found = Use<IReportBuildRepository, List<ReportBuildWithDeliveryStatus>>(repo => userId == 0
                ? repo.ListWithDeliveryStatus(pagingInfo, out total)
                : repo.ListWithDeliveryStatusForUser(userId, pagingInfo, out total));
            count = total;
            return found;
        }

        public List<PATaskStatus> GetReportHistory(int documentId, ReportType reportType, PagingInfo pageInfo, out int totalCount)
        {
            // Every PATaskState value is passed, so report history is not filtered by state.
            var allStates = System.Enum.GetValues(typeof(PATaskState)).Cast<PATaskState>().ToList();
            int count = 0;
            var found = Use<IPATaskStatusRepository, List<PATaskStatus>>(repo => repo.ListForReportHistory(documentId, reportType, allStates, pageInfo, out count));
            totalCount = count;
            return found;
        }

        /// <summary>
        /// Builds whose stored files are gone.
        /// </summary>
        public List<ReportBuild> GetOrphanedReportBuilds()
        {
            int count;
            // Loads builds with null paging and keeps those whose PathsExist is false; the count
            // is discarded.
            return GetReportBuilds(null, out count).Where(b => !b.PathsExist()).ToList();
        }

        public void DeleteOrphanedReportBuilds()
        {
            // Deletes run one at a time, each through DeleteReportBuild in its own unit of work.
            foreach (var build in GetOrphanedReportBuilds())
                DeleteReportBuild(build.ReportBuildId);
        }

        public PATaskStatus ExportReport(int reportRunId, ImportExport.IExportDestination destination, string notes)
        {
            var build = GetReportBuild(reportRunId);
            // The delivery task is built even when no build exists, so the returned status can
            // always be filled from it. ReportName and Name are null in that case.
            var delivery = new ReportDeliveryTask(this) { ReportRunId = reportRunId, ReportName = build?.ReportName, Name = build?.ReportName, Destination = destination, AssociatedObjectId = reportRunId };
            var tasks = new Tasks.PATaskService(_unitOfWorkFactory, _repositoryFactory);
            // A missing build gives a failed result without creating a task. For example, id 42
            // yields "No build has the id 42.".
            var created = build == null ? new ValidateResult(false, "No build has the id " + reportRunId + ".") : tasks.CreateTemporaryTask(delivery);
            if (created.Success)
                tasks.Schedule(delivery.TaskId);

            // The status is built here rather than read back. On success it is WaitingToRun with
            // the caller's notes; otherwise it is Unsuccessful with the error messages joined by
            // spaces.
            return new PATaskStatus
            {
                TaskId = delivery.TaskId, TaskClass = PATaskClass.ReportDelivery, Name = delivery.Name, StartTimeStamp = System.DateTime.Now,
                State = created.Success ? PATaskState.WaitingToRun : PATaskState.Unsuccessful,
                Message = created.Success ? notes : string.Join(" ", created.Errors.Select(e => e.Message))
            };
        }

        public void UpsertReport(Services.Reporting.ReportRequest report)
        {
            // Only the runSchedule action is handled; any other NextAction leaves the request
            // unchanged.
            if (report.NextAction != "runSchedule")
                return;
            var source = report.Source;
            var build = new ReportBuildTask { ReportId = source.ReportId, ReportType = source.ReportType, AssociatedObjectId = source.ReportId };
            // The report's name doubles as the existence check. Canned reports are looked up as
            // containers and others as custom job reports, and a null name means no such report.
            build.Name = build.ReportName = source.ReportType == ReportType.Canned
                ? new CannedReportService(_unitOfWorkFactory, _repositoryFactory).GetContainer(source.ReportId)?.Name
                : new JobCustomReportService(_unitOfWorkFactory, _repositoryFactory).GetById(source.ReportId)?.ReportName;
            var tasks = new Tasks.PATaskService(_unitOfWorkFactory, _repositoryFactory);
            var created = build.Name == null ? new ValidateResult(false, "No report has the id " + source.ReportId + ".") : tasks.CreateTemporaryTask(build);
            if (created.Success)
                tasks.Schedule(build.TaskId);
            // Id, StatusId and StatusMessage are written back onto the request in both outcomes.
            // StatusId is Ready on success and the worker Error status otherwise.
            report.Id = build.TaskId;
            report.StatusId = created.Success ? (int)Services.Reporting.ReportStatus.Ready : (int)Services.Reporting.PAWorkerReportStatus.Error;
            report.StatusMessage = created.Success ? null : string.Join(" ", created.Errors.Select(e => e.Message));
        }
    }
}
