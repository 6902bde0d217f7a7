using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Reporting.Enums;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// How the canned report service is made and the unit of work it runs each call on.
    /// </summary>
    public partial class CannedReportService
    {
        /// <summary>
        /// The service on the BrareTra database; the acting user's policies decide each call.
        /// </summary>
        public CannedReportService()
            : this(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public CannedReportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        /// <summary>
        /// Set only where a call has no user (the task runner's report build): the service then
        /// passes its rights checks.
        /// </summary>
        internal bool GodMode { get; set; }

        /// <summary>
        /// The server is one application instance with one reports module; the rights are the
        /// user's policies, not scoped further by these.
        /// </summary>
        private int AppInstanceId
        {
            get { return 1; }
        }

        private int AppModuleId
        {
            get { return 1; }
        }

        /// <summary>
        /// The screen's order actions as this service's moves (First: MoveFirst, ...); NoChange
        /// moves nothing.
        /// </summary>
        void ICannedReportService.UpdateReportOrder(int reportId, EvnoNiaOrderChangeType changeType)
        {
            if (changeType != EvnoNiaOrderChangeType.NoChange)
                UpdateReportOrder(reportId, (ReportSortingChangeType)System.Enum.Parse(typeof(ReportSortingChangeType), "Move" + changeType));
        }

        private ReportingUnitOfWork GetUnitOfWork()
        {
            return new ReportingUnitOfWork((BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork(), GodMode);
        }
    }
}
