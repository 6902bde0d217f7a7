/*
 * Renders a report into a file and passes it to the destination's file format, which packages it
 * as an export result. Setting Destination copies this task's DataSource and its report format
 * onto the destination, so DataSource must already be set by then. ExecuteAsync runs PerformExport
 * on a thread-pool thread, waits for it, then returns a new PATaskResult. PerformExport switches
 * the ambient account to the concierge's account, and its finally block returns to bootstrap on
 * every exit path.
 */
#pragma warning disable CS0108 // member hides inherited member; missing new keyword
using System.IO;
using Ninject;
using BrareTra.Common.Providers;
using BrareTra.RALNOTEC.ExtensionMethods;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.App.Vendors;
using BrareTra.RALNOTEC.Tasks;
using Telerik.Reporting;
using Telerik.Reporting.Processing;


// ReSharper disable once CheckNamespace
namespace BrareTra.RALNOTEC.Reporting
{
    public class BaseReportFileExporter : BaseReportableTask, IFileExporter
    {
        #region Fields and Properties

        private IExportDestination _destination;

        /// <summary>
        /// Null when Destination is not an IFileExportDestination.
        /// </summary>
        public IFileExportDestination DeliverTo => Destination as IFileExportDestination;
        public override bool IsSchedulable => true;
        public IExportDestination Destination
        {
            get { return _destination; }
            set
            {
                _destination = value;

                // Assigning null clears the destination without reading DataSource.
                if (Destination == null)
                    return;
                Destination.DataSource = DataSource;
                Destination.FileFormat = DataSource.ReportFormat;
            }
        }
        public override PATaskClass TaskClass => ReportHelper.GetTaskClassFromReportType(ReportType);
        #endregion

        public void Cleanup()
        {
        }

        public override async System.Threading.Tasks.Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            // Rendering is synchronous, so it runs on the thread pool; ConfigureAwait(false)
            // resumes without the captured context.
            await System.Threading.Tasks.Task.Run(() => PerformExport(concierge)).ConfigureAwait(false);
            var result = new PATaskResult();
            return result;
        }

        public ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            

            // Main Execution
            try
            {
                // The account switch happens before the report is fetched and rendered; the
                // finally below undoes it even when the report is null or rendering throws.
                PAContext.AccountAccessor.SetAccount(concierge.AccountName);
                // Resolves ReportPort from the Ninject kernel; the direct cast throws if the
                // returned object is not a Report.
                var report = (Report)PAApplication.Kernel.Get<ReportPort>().GetReport(this);
                if (report != null)
                {
                    // This run's file name: the stored name, with the current time text after it
                    // when the destination asks for the date; the stored name stays as it is.
                    var fileName = DeliverTo.FileNameIncludesDate ? $"{DeliverTo.FileName} {LocalTimeUtils.NowMessage}" : DeliverTo.FileName;
                    var reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
                    // Renders in the data source's format with no device info.
                    var rsultrsult = reportProcessor.RenderReport(DataSource.ReportFormat, report, null) as RenderingResult;
                    // The stream is handed on to the result and is not disposed here.
                    Stream stream = new MemoryStream(rsultrsult.DocumentBytes);

                    return Destination.FileFormat.ToExportFileResult(concierge.ScheduledTask.Name,stream,fileName);

                    

                }
                else
                {
                    // A missing report yields null rather than an empty result.
                    return null;
                }

               
            }
            finally
            {
                PAContext.AccountAccessor.ReturnToBootstrap();
            }
        }



    }
}
