/*
 * Runs a report as a scheduled file export task. PerformExport resolves a destination on first
 * use, runs the report into a stream for the current company, local time and language, and hands
 * that stream to the base transfer routine, whose result it returns.
 */
using BrareTra.RALNOTEC.Data;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.PATM.Data;
namespace BrareTra.RALNOTEC.Reporting
{
    public class ReportFileExportTask : FileExportTask
    {
        private IExportDestination exportDestination;
        private string reportName;
        private readonly ReportService reportService;

        public ReportFileExportTask()
        { }

        public ReportFileExportTask(ReportService reportService)
        { }

        public override IFileExportDestination DeliverTo { get; }
        public IExportDestination Destination { get; set; }

        public override bool IsSchedulable { get; }

        public string ReportName { get; set; }
        public int ReportRunId { get; set; }
        public override PATaskClass TaskClass { get; }
        protected override string DisplayName { get; }

        public override void Cleanup()
        { }

        public override ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            var config = PAConfiguration.GetInstance(null, CurrentProcess.CompanyId);
            // The destination is looked up once and cached in the field, so later calls on the
            // same task reuse it.
            if (exportDestination == null)
            {
                exportDestination = GetSubscriberDestination();
            }
            var report = new Report();
            // The using block keeps the report stream open until PerformFileTransfer returns, then
            // disposes it.
            using (var runStream = report.RunExportToStream(ExportType, config.LocalDateTime(), CurrentProcess.CompanyId,
                                                             CurrentLanguage.LanguageKey))
            {
                // The file name comes from the localized report name resource, with the extension
                // taken from ReportExtensionType.
                var fileResult = PerformFileTransfer(new PAFilenamePart(BrareTra.RALNOTEC.PersistentObjects.Resources.LocalizedReportName),
                   exportDestination, runStream, ReportExtensionType);
                return fileResult;


            }

        }
    }
}
