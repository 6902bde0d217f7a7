/*
 * Retrieves report run history by calling the ReportBuildsGetReportHistory stored procedure with a
 * report build type, a result type, a date range and paging settings. The procedure returns the
 * requested page of PATaskStatus rows. It also reports the full match count through an output
 * parameter, which the caller receives as totalCount.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ReportRetrieveService : BaseService, IReportRetrieveService
    {
        /// <summary>
        /// documentId is sent as ReportBuildTypeID. pageInfo and its DateRange must be non-null,
        /// because their members are read before any database work starts.
        /// </summary>
        public List<PATaskStatus> GetReportHistory(int documentId, ReportType reportType, PagingInfo pageInfo, out int totalCount)
        {
            Procedure proc = new Procedure("ReportBuildsGetReportHistory");
            proc.AddParameter("ReportBuildTypeID", documentId);
            proc.AddParameter("ResultTypeID", reportType);
            proc.AddParameter("DateFrom", pageInfo.DateRange.From);
            proc.AddParameter("DateTo", pageInfo.DateRange.To);
            proc.AddParameter("PageForward", pageInfo.PageForward);
            proc.AddParameter("PageStartID", pageInfo.PageStart);
            proc.AddParameter("PageSize", pageInfo.PageSize);
            proc.AddParameter("PageSort", pageInfo.PageSortDirection);
            // The returned parameter object is kept so that its Value can be read once the
            // procedure has run.
            var totalCountResult = proc.AddOutputParameter("TotalCount", System.Data.SqlDbType.Int);
            using (var con = OpenConnection())
            {
                var result = proc.ExecuteReader<PATaskStatus>(con);
                // This is read only after ExecuteReader, because the output value is filled in by
                // executing the procedure. The cast needs the procedure to set TotalCount to a
                // non-null integer.
                totalCount = (int)totalCountResult.Value;

                return result;
            }
        }

        public ValidateResult CreateReportBuild(ReportBuild toCreate)
        {
            ValidateResult result = new ValidateResult();
            return result;
        }

        public ValidateResult DeleteReportBuild(int reportRunId)
        {
            ValidateResult result = new ValidateResult();

            return result;
        }

        public ReportBuild GetReportBuild(int reportRunId)
        {
            return null;
        }

        public List<ReportBuild> GetReportBuilds(PagingInfo pagingInfo, out int count)
        {
            count = 0;
            return new List<ReportBuild>();
        }

        public List<ReportBuildWithDeliveryStatus> GetReportBuildsWithDeliveryStatus(PagingInfo pagingInfo, out int count, int userId = 0)
        {
            count = 0;
            return new List<ReportBuildWithDeliveryStatus>();
        }

        /// <summary>
        /// <see cref="IReportRetrieveService.GetOrphanedReportBuilds"/>
        /// </summary>
        /// <returns></returns>
        public List<ReportBuild> GetOrphanedReportBuilds()
        {
            return new List<ReportBuild>();
        }

        public List<PATaskStatus> GetReportBuildHistory(List<PATaskState> states, PagingInfo pageInfo, out int totalCount, int userId = 0)
        {
            totalCount = 0;
            return new List<PATaskStatus>();
        }

        public void DeleteOrphanedReportBuilds()
        {

        }
    }
}
