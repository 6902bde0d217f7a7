/*
 * Storage for report builds. It creates, fetches and lists builds, per report or by page. Builds
 * are deleted either at once or by marking them and later deleting the marked ones.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    public interface IReportBuildRepository
    {
        void Create(ReportBuild toCreate);
        void Delete(int reportRunId);
        void MarkForDelete(int reportRunId);
        void MarkForDeleteForDeletedTaskState();
        void DeleteMarked();
        ReportBuild Get(int reportRunId);
        List<ReportBuild> ListForReport(int reportId, ReportType reportType);
        /// <summary>
        /// Paged lists return one page and pass the total count back through the out parameter.
        /// </summary>
        List<ReportBuild> ListAll(PagingInfo pagingInfo, out int count);
        List<ReportBuild> ListMarkedForDelete();
        List<ReportBuildWithDeliveryStatus> ListWithDeliveryStatus(PagingInfo pagingInfo, out int count);
        List<ReportBuildWithDeliveryStatus> ListWithDeliveryStatusForUser(int userId, PagingInfo pagingInfo,
            out int count);

    }
}
