using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.Services.Reporting
{
    /// <summary>
    /// The export options of scheduled reports (IPATaskService.Create): where a scheduled report's
    /// build is delivered, kept as a delivery task of the report's destination whose
    /// AssociatedObjectId is the scheduled report's id (and no build yet).
    /// </summary>
    public interface IReportTaskService
    {
        /// <summary>
        /// Whether a build of the scheduled report is running now.
        /// </summary>
        bool IsPending(int scheduleId);
        void CreateNewReportExportOptions(int libraryId, int reportId, ReportType reportType, ReportExportOptions options);
        ReportExportOptions GetReportExportOptions(int scheduleId);
        /// <summary>
        /// 0 when stored, -1 when the scheduled report is gone or the destination is refused.
        /// </summary>
        int EditReportExportOptions(ReportExportOptions options);
    }

    public class ReportTaskService : BaseService, IReportTaskService
    {
        private readonly PATaskService _tasks;

        public ReportTaskService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
            _tasks = new PATaskService(unitOfWorkFactory, repositoryFactory);
        }

        public bool IsPending(int scheduleId)
        {
            return _tasks.IsTaskRunning(scheduleId);
        }

        public void CreateNewReportExportOptions(int libraryId, int reportId, ReportType reportType, ReportExportOptions options)
        {
            var scheduled = _tasks.GetTask(options.Id);
            _tasks.CreateTemporaryTask(new ReportDeliveryTask { Name = scheduled?.Name, ReportName = scheduled?.Name, Destination = options.Destination, AssociatedObjectId = options.Id });
        }

        public ReportExportOptions GetReportExportOptions(int scheduleId)
        {
            var delivery = Delivery(scheduleId);
            return new ReportExportOptions { Id = scheduleId, Destination = delivery?.Destination };
        }

        public int EditReportExportOptions(ReportExportOptions options)
        {
            var delivery = Delivery(options.Id);
            if (delivery == null)
                return -1;
            delivery.Destination = options.Destination;
            return _tasks.Update(delivery, "No scheduled report has the id " + options.Id + ".").Success ? 0 : -1;
        }

        private ReportDeliveryTask Delivery(int scheduleId)
        {
            return _tasks.ListWithStatus(PATaskClass.ReportDelivery).Select(t => t.Task as ReportDeliveryTask)
                .FirstOrDefault(t => t != null && t.AssociatedObjectId == scheduleId && t.ReportRunId == 0);
        }
    }
}
