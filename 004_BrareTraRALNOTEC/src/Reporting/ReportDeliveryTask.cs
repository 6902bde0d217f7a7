using System;
using System.IO;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.Models.v2_1.ImportExport;
using Error = BrareTra.RALNOTEC.ImportExport.Error;
using Task = System.Threading.Tasks.Task;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Defines a task that delivers a report
    /// </summary>
    public class ReportDeliveryTask : FileExportTask
    {
        private IExportDestination _destination;
        private string _reportStoragePath;
        private readonly IReportService _reportService;

        /// <summary>
        /// Constructs a new instance of the <see cref="ReportDeliveryTask"/> class
        /// </summary>
        public ReportDeliveryTask()
        {
            _reportService = new ReportService(new LoggerFactory().GetLogger(PAModule.CannedReportService)("CreateReportService"));
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="ReportDeliveryTask"/> class
        /// </summary>
        public ReportDeliveryTask(IReportService reportService)
        {
            _reportService = reportService;
        }

        #region Overrides of BaseFileExportTask

        /// <summary>
        /// Cleans up this task, removing any files created
        /// </summary>
        public override void Cleanup()
        {
            // E-mail destinations own their temporary output, so cleanup is handed to them. Every
            // other kind deletes the local file. A null Destination throws here, outside the try
            // blocks.
            if(Destination.DestinationType == FileExportDestinationType.EmailAddresses)
            {
                try
                {
                    Destination.Cleanup(ExportFileName);
                }
                catch (Exception ex)
                {
                    ModuleLogger.Error($"Could not cleanup destination. Error: {ex.Message}", ex);
                }
            }
            else
            {
                try
                {
                    // File.Delete does nothing when the file is absent. A name with a "PRINTER:"
                    // prefix is not a valid path, so the error is logged and then ignored.
                    File.Delete(ExportFileName);
                }
                catch (Exception ex)
                {
                    ModuleLogger.Error($"Could not delete temporary report file. Error: {ex.Message}", ex);
                }
            }
        }

        /// <summary>
        /// Performs the export task
        /// </summary>
        /// <param name="concierge"></param>
        /// <returns></returns>
        public override ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            _reportStoragePath = SettingsService.Instance.GetSetting("ReportStoragePath");

            // Only PDFFile keeps the plain report name. Every other method is given the "PRINTER:"
            // prefix, even when DestinationPrinter is empty.
            if (DeliveryMethod == ReportDeliveryMethod.PDFFile)
            {
                ExportFileName = _reportService.GetReportName(ReportName);
            }
            else
                ExportFileName = "PRINTER:" + DestinationPrinter + ":" + _reportService.GetReportName(ReportName);

            // DeliverTo always returns null in this class, so this call throws a
            // NullReferenceException unless a subclass overrides DeliverTo.
            return DeliverTo.CreateFiles(concierge);
        }

        #endregion

        /// <summary>
        /// The destination to deliver this file to
        /// </summary>
        public override IFileExportDestination DeliverTo => null;

        /// <summary>
        /// The destination to for this report
        /// </summary>
        public IExportDestination Destination { get => _destination; set=>_destination=value;  }

        /// <summary>
        /// Denotes this task is schedulable
        /// </summary>
        public override bool IsSchedulable => true;
        
        /// <summary>
        /// The name of the report
        /// </summary>
        public string ReportName { get; set; }

        /// <summary>
        /// Id to link job to report log
        /// </summary>
        public int ReportRunId { get; set; }

        /// <summary>
        /// Gets the <see cref="PATaskClass"/> that describes the task
        /// </summary>
        public override PATaskClass TaskClass => null;

        /// <summary>
        /// Constructs the report name
        /// </summary>
        /// <returns></returns>
        protected override string DisplayName => ReportName;
    }
}
