/*
 * Releases a stored job to a printer through the .NET XPS print path. Release parses the job's
 * stored print ticket. Then, on its own MTA thread, it merges that ticket with the queue's user
 * ticket, applies the job metadata, and passes the result to BrareTraDocumentSerializer. Results
 * reach the caller through the shared XPSJobDefinition once the thread is joined, and exceptions
 * on that thread are logged and reported as failure.
 */
using System.Linq;
using System.Printing;
using BrareTra.RALNOTEC.Models;
using NLog;
using BrareTra.Common;

namespace BrareTra.RALNOTEC.ReleaseProcessor
{
    /// <summary>
    /// A job release engine that generates output directly using the XPS print path and print ticket APIs
    /// </summary>
    class XPSJobRelease : IJobRelease
    {
        private bool m_useEmbeddedTicket = false;
        private static ILogger Log = LogManager.GetCurrentClassLogger();

        public XPSJobRelease(bool useEmbeddedTicket = true)
        {
            m_useEmbeddedTicket = useEmbeddedTicket;
        }

        public bool Release(string printerName, string documentName, string pathToData, JobSubmission submission, out uint spoolJobId)
        {
            spoolJobId = 0;
            var job = new XPSJobDefinition()
            {
                PrinterName = printerName,
                DocumentName = documentName,
                PathToData = pathToData,
                Submission = submission
            };
            // The ticket is parsed on the calling thread, outside the worker's try block. A null
            // ticket skips the printer entirely, and Release returns false with job ID 0.
            var ticket = GetJobPrintTicket(submission.JobTicket);

            // explicitly run in MTA to take advantage of .NET print routines (otherwise they trigger runtime exceptions!)
            var t = new System.Threading.Thread(() =>
            {
                try
                {
                if (ticket != null)
                {
                    var server = new PrintServer();
                    var queue = server.GetPrintQueue(job.PrinterName);
                    // The job ticket's settings override the queue's user defaults, and validation
                    // adjusts any setting the printer cannot honour.
                    var validationResult = queue.MergeAndValidatePrintTicket(queue.UserPrintTicket, ticket);
                    var finalTicket = (PrintTicket)validationResult.ValidatedPrintTicket;
				    // update ticket from job metadata
				    finalTicket.UpdateFromJobMetadata(job.Submission);
                    var serializer = new BrareTraDocumentSerializer(job.PathToData, job.DocumentName);
                    uint jobId = 0;
                    // Only a successful send marks the job; otherwise Success stays false.
                    bool success = serializer.TrySend(queue, finalTicket, out jobId);
                    if (success == true) {
                        job.Success = true;
                        job.SpoolJobId = jobId;
                    }
                    server.Dispose();
                }
                }
                catch (System.Exception ex)
                {
                    Log.Error(ex, "XPS job release failed");
                }
            });
            t.SetApartmentState(System.Threading.ApartmentState.MTA);
            t.Start();
            // Join blocks until the worker ends, so the values read from job below are final.
            t.Join();
            spoolJobId = job.SpoolJobId;
            return job.Success;
        }

        /// <summary>
        /// Shared by Release and its worker thread: the inputs are set before the thread starts,
        /// and Success and SpoolJobId are read after Join.
        /// </summary>
        internal class XPSJobDefinition {
            public bool Success { get; set; }
            public string PrinterName { get; set; }
            public string DocumentName { get; set; }
            public string PathToData { get; set; }
            public JobSubmission Submission { get; set; }
            public uint SpoolJobId { get; set; }
        }

        PrintTicket GetJobPrintTicket(string jobTicket) {
            PrintTicket t = null;
            // A job with no stored ticket is not printed.
            if (!string.IsNullOrEmpty(jobTicket))
                t = new PrintTicket(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(jobTicket)));
            return t;
        }
    }
}
