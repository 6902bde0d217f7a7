using System.Collections.Generic;
using System.IO;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Encapsulates a <see cref="ReportQueryTask"/> object that is scheduled or ran in a background thread.
    /// </summary>
    public class ReportDeliveryTask : FileExportTask
    {
        
        #region Class members.

        /// <summary>
        /// Report-specific destination, held apart from DeliverTo, which is typed as
        /// IFileExportDestination rather than IExportDestination.
        /// </summary>
        private IExportDestination destination;

        private string reportName;
        /// <summary>
        /// Readonly, so only the constructors set it.
        /// </summary>
        private readonly IReportService reportService;
        
        #endregion

        #region Class constructors.

        /// <summary>
        /// Used when a stored task is read back; the builds are read through a new ReportService.
        /// </summary>
        public ReportDeliveryTask()
            : this(new ReportService())
        {
        }

        /// <summary>
        /// Initializes a new <see cref="ReportDeliveryTask"/> with the specified reporting service.
        /// </summary>
        /// <param name="reportService"></param>
        public ReportDeliveryTask(IReportService reportService)
        {
            // Stored as passed with no null check, so a null service is kept as null.
            this.reportService = reportService;
        }
        #endregion

        #region Class properties.

        /// <summary>
        /// Gets the <see cref="IFileExportDestination"/> object indicating the destination for the scheduled export operation.
        /// </summary>
        public override IFileExportDestination DeliverTo
        {
            get { return this.destination as IFileExportDestination; }
        }

        /// <summary>
        /// Gets or sets the <see cref="IExportDestination"/> object representing the destination that this report should be delivered to.
        /// </summary>
        public IExportDestination Destination
        {
            get { return this.destination; }
            set { this.destination = value; }
        }

        /// <summary>
        /// Gets a bool indicating whether the task is schedulable.
        /// </summary>
        public override bool IsSchedulable
        {
            get
            {
                // Always true, so this task type may be queued on a schedule as well as run
                // immediately.
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the report name
        /// </summary>
        public string ReportName
        {
            get {return this.reportName; }
            set { this.reportName = value; }
        }

        /// <summary>
        /// Id of the report run being delivered; it is 0 until assigned.
        /// </summary>
        public int ReportRunId { get; set; }

        public override PATaskClass TaskClass
        {
            get { return PATaskClass.ReportDelivery; }
        }

        #region Overrides of PATaskBase

        protected override string DisplayName
        {
            get { return this.ReportName; }
        }

        #endregion

        #endregion

        #region Class methods

        /// <summary>
        /// Performs cleanup that is to be performed after the task is complete.
        /// </summary>
        public override void Cleanup() {
        }

        /// <summary>
        /// The deliverable is the PDF of the report run's build.
        /// </summary>
        public override ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            var build = this.reportService.GetReportBuild(this.ReportRunId);
            if (build == null || !File.Exists(build.PdfPayloadPath))
            {
                return new ExportFileResult { State = PATaskResultState.Failed, Message = "The report build " + this.ReportRunId + " has no file to deliver." };
            }
            return new ExportFileResult { State = PATaskResultState.Success, Deliverables = new List<string> { build.PdfPayloadPath } };
        }
        
        #endregion
    }

}
