using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Report builds are individual runs of reports; history is tracked as task statuses.
    /// </summary>
    public interface IReportService
    {
        ValidateResult CreateReportBuild(ReportBuild toCreate);
        ValidateResult DeleteReportBuild(int reportRunId);
        /// <summary>
        /// As DeleteReportBuild by the build's id.
        /// </summary>
        ValidateResult DeleteReportBuild(ReportBuild build);
        /// <summary>
        /// Deletes the build of each id listed.
        /// </summary>
        void DeleteReportBuilds(string[] reportRunIds);

        /// <summary>
        /// Saves the report builds a task added to its concierge's handle.
        /// </summary>
        void Save(BrareTra.Common.DataLayer.IUnitOfWork handle);
        ReportBuild GetReportBuild(int reportRunId);
        /// <summary>
        /// The path of the build's PDF file.
        /// </summary>
        string GetReportBuildPdfPreview(int reportRunId);
        
        /// <summary>
        /// Filters history by task state; totalCount is the unpaged count and userId 0 is the
        /// default.
        /// </summary>
        List<PATaskStatus> GetReportBuildHistory(List<PATaskState> states, PagingInfo pageInfo, out int totalCount, int userId = 0);
        
        List<ReportBuild> GetReportBuilds(PagingInfo pagingInfo, out int count);

        List<ReportBuildWithDeliveryStatus> GetReportBuildsWithDeliveryStatus(PagingInfo pagingInfo, out int count, int userId = 0);

        List<PATaskStatus> GetReportHistory(int documentId, ReportType reportType, PagingInfo pageInfo, out int totalCount);

        /// <summary>
        /// Gets a list of orphaned report builds for deletion
        /// </summary>
        List<ReportBuild> GetOrphanedReportBuilds();

        /// <summary>
        /// Deletes the builds GetOrphanedReportBuilds would return.
        /// </summary>
        void DeleteOrphanedReportBuilds();

        /// <summary>
        /// Delivers a build's PDF to the destination: a delivery task the task runner runs now; the
        /// status answered is the queued run's (not stored), its message the notes or the errors.
        /// </summary>
        PATaskStatus ExportReport(int reportRunId, ImportExport.IExportDestination destination, string notes);

        /// <summary>
        /// Carries out the report's NextAction: "runSchedule" builds it now (a build task the task
        /// runner runs; Id its id, StatusId ReportStatus.Ready, or PAWorkerReportStatus.Error with the reasons).
        /// </summary>
        void UpsertReport(Services.Reporting.ReportRequest report);
    }
}
