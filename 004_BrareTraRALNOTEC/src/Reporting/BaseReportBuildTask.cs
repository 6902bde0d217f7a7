using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;


namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Abstract Base Class to be inherited by the Parent Report Building Tasks
    /// </summary>    
    public abstract class BaseReportBuildTask : PATask
    {
        /// <summary>
        /// Both services stay null when the parameterless constructor is used.
        /// </summary>
        protected readonly IJobCustomReportService _jobCustomReportService;
        protected readonly ICannedReportService _cannedReportService;

        #region Properties

        /// <summary>
        /// The Report Id.
        /// </summary>
        public int ReportId { get; set; }

        /// <summary>
        /// Not set by either constructor; callers assign it after construction.
        /// </summary>
        public EvnoNiaType ReportType { get; set; }

        #endregion

        /// <summary>
        /// ctor()
        /// </summary>
        protected BaseReportBuildTask()
        { }

      
        /// <summary>
        /// ctor()
        /// </summary>
        protected BaseReportBuildTask(ICannedReportService cannedReportService, IJobCustomReportService jobCustomReportService)
        {
            // Stored as given, so a null service is only noticed when a subclass uses it.
            _cannedReportService = cannedReportService;
            _jobCustomReportService = jobCustomReportService;
        }

        /// <summary>
        /// Subclasses choose whether HTML, PDF or both are produced in one call.
        /// </summary>
        protected ReportBuilder.PARenderedReportResult RenderReport(IPATaskConcierge concierge, bool generateHtml, bool generatePdf) => null;
    }
}
