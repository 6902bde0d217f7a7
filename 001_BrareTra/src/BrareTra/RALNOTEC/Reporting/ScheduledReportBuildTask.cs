using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using NLog;
using NLog.Targets;
using ValidationException = BrareTra.RALNOTEC.Models.ValidationException;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// This is a scheduled version of the build task.
    /// </summary>
    public class ScheduledReportBuildTask : BaseReportBuildTask, IFileExporter
    {
        /// <summary>
        /// Holds whichever destination was assigned; DeliverTo exposes it only when it is also a
        /// file destination, otherwise null.
        /// </summary>
        private IExportDestination _destination;

        /// <summary>
        /// The services the build reads its report from, as the report build task has them.
        /// </summary>
        public ScheduledReportBuildTask()
            : base(new CannedReportService { GodMode = true }, new JobCustomReportService(new DataLayer.UnitOfWorkFactory(), new DataLayer.RepositoryFactory()))
        {
        }

        #region IFileExporter Implementation

        /// <summary>
        /// Null when the destination is not an IFileExportDestination, which PerformExport treats
        /// as a validation failure.
        /// </summary>
        public IFileExportDestination DeliverTo { get { return _destination as IFileExportDestination; } }

        public IExportDestination Destination { get { return _destination; } set { _destination = value; } }

        public void Cleanup()
        {
            // We're using the file stream output adapter for scheduled report builds right now so no cleanup really
            // needed
        }

        /// <summary>
        /// Never throws: every failure is logged and turned into a non-success result, so the
        /// scheduler always gets a PATaskResult back.
        /// </summary>
        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            PATaskResult ret = null;
            try
            {
                // The export does blocking build and upload work, so it runs on the thread pool;
                // ConfigureAwait(false) avoids resuming on a request context.
                var exportFile = await Task.Run(() => {
                    return PerformExport(concierge);
                }).ConfigureAwait(false);

                ret = BuildTaskResult(concierge, true, exportFile);
                ret.State = PATaskResultState.Success;
            }
            catch (ValidationException ve)
            {
                LogManager.GetCurrentClassLogger().Error(ve);

                ret = BuildTaskResult(concierge, false);
                // Validation failures keep the state carried by the exception plus its individual
                // messages, unlike other exceptions which are reported as Faulted with only the
                // message.
                ret.State = ve.State;

                ret.Message = ve.Message;
                foreach (var valmsg in ve.GetOriginalValidationMessages())
                {
                    ret.ValidationMessages.Add(valmsg);
                }
            }
            catch(System.Exception exc)
            {
                //Send them a response, but pass the exception along to our loggers too
                LogManager.GetCurrentClassLogger().Error(exc);

                var exftr = BuildTaskResult(concierge, false, null);
                exftr.State = PATaskResultState.Faulted;

                exftr.Message = exc.Message;
                ret = exftr; //set as response
            }
            return ret;
        }

        /// <summary>
        /// Exports the requested report from BrareTra
        /// </summary>
        /// <param name="concierge">A TaskConcierge to provide context and DB access</param>
        /// <returns>An <see cref="ExportFileResult"/> that contains the ExportedFile and useful status info</returns>
        public ExportFileResult PerformExport(IPATaskConcierge concierge)
        {
            //Early exit if there's no target file to write to
            if (DeliverTo == null)
            {
                throw new ValidationException("No FTP/SFTP Provided");
            }

            //Build the report and stream it to a file to be delivered
            string filename, content;
            // The filename and content type produced here are what DownloadReportStream uses for
            // the delivered file.
            GenerateReport(false, out filename, out content, "application/json");
            var streamResponse = DownloadReportStream(concierge, ReportDefinition, ReportParameters, filename, content);

            //Attempt to deliver the file via FTP or SFTP
            ExportFileResult ret = new ExportFileResult { CreatedOn = System.DateTime.UtcNow, Parameters = ReportParameters };

            // An adapter type other than FTP or SFTP falls through with ExportedFile left unset,
            // and the result is still returned.
            switch (DeliverTo.AdapterType)
            {
                case PAFileExporterType.FTP:
                    ret.ExportedFile = FtpAdapter.File(streamResponse.stream, DeliverTo as IFtpDestination, streamResponse.contentType);
                    break;
                case PAFileExporterType.SFTP:
                    ret.ExportedFile = SFtpAdapter.File(streamResponse.stream, DeliverTo as ISFtpDestination, streamResponse.contentType);
                    break;
            }

            // The stream is flushed and closed only after the adapter has finished reading it; an
            // exception from an adapter skips this close.
            streamResponse.stream.Flush();
            streamResponse.stream.Close();

            return ret;
        }
        #endregion

        #region IPABaseTask Implementation
        public override bool IsSchedulable { get { return true; } }

        public override PATaskClass TaskClass
        {
            get { return base.GenerateTaskClass(); }
        }
        #endregion
    }
}
