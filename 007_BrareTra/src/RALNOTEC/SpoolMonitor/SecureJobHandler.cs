/*
 * Hands a spooled print job to secure release. It builds a SecureJob description from the server,
 * queue and spool details, then writes the spool file into a zip archive named after the user.
 * Only after that does it ask the desktop client to send the job to the printer along with the
 * release URL. Archiving errors reach the caller as exceptions with a descriptive message rather
 * than through the return value.
 */
namespace BrareTra.RALNOTEC.SpoolMonitor
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Threading.Tasks;
    using BrareTra.RALNOTEC.DesktopClientCommunication;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Secure;
    using BrareTra.RALNOTEC.Authentication;
    using System.Threading;
    using System.Collections.Generic;
    using System.Linq;
    using NLog;
    using System.Xml.Serialization;

    partial class SecureJobHandler
    {
        private ISecureService secureService;
        private IReleaseService releaseService;
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public SecureJobHandler()
        {
        }

        public SecureJobHandler(ISecureService secureService, IReleaseService releaseService)
        {
        }

        public async Task<bool> ProcessJobAsync(DesktopClientCommunicator desktopClient, ApiServer hostServer,
            Queue queue, AuthenticatedUser authUser, string spoolFilePath, SpoolJobInfo spoolInfo, JobSubmission job)
        {
            // A queue with no release URL gets one built from the host server's Url with an https
            // scheme and a WebPrintRelease path. The change is made on the queue object itself, so
            // later readers of the queue see the filled-in value.
            if (queue.URLRelease == null || queue.URLRelease == "")
                queue.URLRelease = "https://" + hostServer.Url + "/WebPrintRelease";

            var secureJob = this.CreateSecureJob(hostServer, queue, spoolInfo, job);
            var submitted = await this.ArchiveSpoolAsync(spoolInfo, authUser.UserID.Replace(@"\", "_"), spoolFilePath).ConfigureAwait(false);
            // ArchiveSpoolAsync either returns true or throws, so failures arrive here as
            // exceptions rather than as false.
            if (!submitted)
                return false;

            await this.ReleaseJobAsync(desktopClient, queue, secureJob, authUser, spoolInfo.Filename).ConfigureAwait(false);

            logger.Info("Send to release success");
            return true;
        }

        private async Task ReleaseJobAsync(DesktopClientCommunicator desktopClient, Queue queue, SecureJob secureJob, AuthenticatedUser authUser, string jobName)
        {
            logger.Info("WebPrintRelease: " + queue.URLRelease);

            // The token source is created fresh and nothing here cancels it, so this send cannot
            // be cancelled from this class.
            await desktopClient.SendJobToPrinterAsync(jobName,
                    queue.PrinterName, queue.URLRelease, secureJob.JobId, authUser.ToString(),
                    new System.Threading.CancellationTokenSource()).ConfigureAwait(false);
        }

        private SecureJob CreateSecureJob(ApiServer hostServer, Queue queue, SpoolJobInfo spoolInfo, JobSubmission job)
        {
            // Copies, duplex and color are fixed values. Only the job id, file name, page count
            // and location come from the inputs.
            var formData = new SecureJobFormData()
            {
                JobId = job.Id.Value,
                CopyCount = 1,
                DuplexSetting = DuplexOption.DuplexOff,
                PCName = Environment.MachineName,
                JobName = spoolInfo.Filename,
                ColorOption = ColorOption.ColorAlways,
                PageCountTk = spoolInfo.PageCount,
                Location = queue.QueueGroup
            };
            var fileData = new SecureJobFileData()
            {
                FileName = spoolInfo.Filename,
                DocumentType = "PDF",
                EncodingType = "None",
                PDLType = "pdf"
            };
            var jobXML = this.CreateControlFile(formData);
            var jobFile = this.CreateJobFile(fileData);
            var portal = new SecurePortal()
            {
                FQDN = hostServer.Url
            };
            return new SecureJob()
            {
                ControlFile = jobXML,
                JobFile = jobFile,
                Portal = portal
            };
        }

        private async Task<bool> ArchiveSpoolAsync(SpoolJobInfo spoolInfo, string destPath, string spoolFilePath)
        {
            try
            {
                // FileMode.Create overwrites an earlier archive for the same user, and
                // FileShare.None blocks other access while it is written.
                using (var fs = new FileStream(destPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                using (var zipArchive = new ZipArchive(fs, ZipArchiveMode.Create))
                {
                    // The entry is named after the spool file but holds gzip-compressed data
                    // inside the zip, so readers must gunzip the entry after extracting it.
                    var gzippedSpoolFile = zipArchive.CreateEntry(spoolInfo.Filename);
                    using (var entryStream = gzippedSpoolFile.Open())
                    using (var gzs = new GZipStream(entryStream, CompressionMode.Compress))
                    using (var spoolStream = new FileStream(spoolFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // The nested usings dispose the gzip stream first, which writes its footer
                        // before the entry closes and the zip writes its directory.
                        await spoolStream.CopyToAsync(gzs).ConfigureAwait(false);
                    }
                }
                return true;
            }
            catch (IOException ioe)
            {
                throw new Exception("Could not write the job to the shared folder.  The secure release feature may not work correctly on some printers.  Error Message: " + ioe.Message, ioe);
            }
            catch (Exception e)
            {
                // The message reads "Will  print" when JobProcType contains SECURE in any letter
                // case, and "Will NOT print" otherwise.
                throw new Exception(
                    $"Error while writing job to zipped file: {destPath}. Will {(spoolInfo.JobProcType.Trim().ToUpper().Contains("SECURE") ? "" : "NOT")} print on secure printers. messsage:{e.Message}",
                    e);
            }
        }
    }
}
