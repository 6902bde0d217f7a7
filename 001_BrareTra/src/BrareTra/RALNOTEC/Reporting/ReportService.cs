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
    public class ReportService : IReportService
    {
        private readonly IReportBuildRepository _buildRepository;
        private readonly IPATaskStatusRepository _statusRepository;

        public ReportService(IReportBuildRepository buildRepository, IPATaskStatusRepository statusRepository)
        {
            _buildRepository = buildRepository;
            _statusRepository = statusRepository;
        }

        public ValidateResult CreateReportBuild(ReportBuild toCreate)
        {
            var result = toCreate.Validate();
            if (result.Success)
                _buildRepository.Create(toCreate);
            return result;
        }

        public ValidateResult DeleteReportBuild(int reportRunId)
        {
            _buildRepository.Delete(reportRunId);
            return new ValidateResult();
        }

        public ReportBuild GetReportBuild(int reportRunId)
        {
            return _buildRepository.Get(reportRunId);
        }

        public List<PATaskStatus> GetReportBuildHistory(List<PATaskState> states, PagingInfo pageInfo, out int totalCount, int userId = 0)
        {
            return userId == 0
                ? _statusRepository.ListForReportBuildHistory(states, pageInfo, out totalCount)
                : _statusRepository.ListForUserReportBuildHistory(userId, states, pageInfo, out totalCount);
        }

        public List<ReportBuild> GetReportBuilds(PagingInfo pagingInfo, out int count)
        {
            return _buildRepository.ListAll(pagingInfo, out count);
        }

        public List<ReportBuildWithDeliveryStatus> GetReportBuildsWithDeliveryStatus(PagingInfo pagingInfo, out int count, int userId = 0)
        {
            return userId == 0
                ? _buildRepository.ListWithDeliveryStatus(pagingInfo, out count)
                : _buildRepository.ListWithDeliveryStatusForUser(userId, pagingInfo, out count);
        }

        public List<PATaskStatus> GetReportHistory(int documentId, EvnoNiaType reportType, PagingInfo pageInfo, out int totalCount)
        {
            var allStates = System.Enum.GetValues(typeof(PATaskState)).Cast<PATaskState>().ToList();
            return _statusRepository.ListForReportHistory(documentId, reportType, allStates, pageInfo, out totalCount);
        }

        /// <summary>
        /// Builds whose stored files are gone.
        /// </summary>
        public List<ReportBuild> GetOrphanedReportBuilds()
        {
            int count;
            return _buildRepository.ListAll(null, out count).Where(b => !b.PathsExist()).ToList();
        }

        public void DeleteOrphanedReportBuilds()
        {
            foreach (var build in GetOrphanedReportBuilds())
                _buildRepository.Delete(build.ReportBuildId);
        }
    }
}
