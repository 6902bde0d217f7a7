using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using Queue = BrareTra.RALNOTEC.Models.Queue;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Printing.Common.Native;

namespace BrareTra.RALNOTEC.SpoolMonitor
{
    /// <summary>
    /// A spool job's status (the spooler's job status bits); Failed and Completed are also a release
    /// job's end states (IPrinterService.GetJobStatus).
    /// </summary>
    [Flags]
    public enum JobStatus
    {
        None = 0,
        Paused = 0x1,
        Failed = 0x2,
        Spooling = 0x8,
        Printed = 0x80,
        Completed = 0x1000
    }

    /// <summary>
    /// Why the spooler reports a job: it was added to a queue, its data is spooled.
    /// </summary>
    public enum JobEvents
    {
        JobQueued,
        Spooling
    }

    /// <summary>
    /// What the spooler tells about a job of a queue.
    /// </summary>
    public class JobInfoBase
    {
        public uint JobID { get; set; }
        public string QueueName { get; set; }
        public string Printer { get; set; }
        public string Document { get; set; }
        public string UserName { get; set; }
        public string WorkstationName { get; set; }
        public JobStatus Status { get; set; }
        public string StatusMessage { get; set; }
        public DateTime SubmittedDateTime { get; set; }
        public int PageCount { get; set; }
        public string XmlDescription { get; set; }
        public List<JobEvents> EventReasons { get; } = new List<JobEvents>();

        public string GetEventMessages(string separator)
        {
            return string.Join(separator, EventReasons);
        }

        public override bool Equals(object obj)
        {
            var other = obj as JobInfoBase;
            return other != null && other.JobID == JobID && string.Equals(other.QueueName, QueueName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return JobID.GetHashCode() ^ (QueueName ?? "").ToLowerInvariant().GetHashCode();
        }
    }

    /// <summary>
    /// A job of a queue as the spool monitor hands it to its handlers: the spool file that holds it.
    /// </summary>
    public class SpoolJobInfo : JobInfoBase
    {
        /// <summary>
        /// The job's shadow file in the system spool folder.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The spool file (the job's data).
        /// </summary>
        public string SpoolFile { get; set; }

        public string Filename => Document;

        /// <summary>
        /// The queue's print processor.
        /// </summary>
        public string JobProcType { get; set; } = "";

        public string DataType { get; set; }

        public bool SendToClient { get; set; }

        public PAJobType JobType { get; set; } = PAJobType.Print;

        public bool IsPSPrintCSV { get; set; }

        public string PSPrintData { get; set; }

        public override string ToString()
        {
            return $"{QueueName}:{JobID} '{Document}' {UserName}@{WorkstationName} {Status} {PageCount} page(s)";
        }
    }

    public class SpoolJob
    {
        public uint JobId { get; set; }
    }

    /// <summary>
    /// The jobs of one queue.
    /// </summary>
    public class SpoolList : IEnumerable<SpoolJob>, IDisposable
    {
        readonly List<SpoolJob> jobs;

        public SpoolList(IEnumerable<SpoolJob> jobs)
        {
            this.jobs = jobs.ToList();
        }

        public SpoolJob Select(uint jobId)
        {
            return jobs.FirstOrDefault(j => j.JobId == jobId);
        }

        public IEnumerator<SpoolJob> GetEnumerator() => jobs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The print spooler's queues and jobs (winspool).
    /// </summary>
    public static class PrintSpooler
    {

        public static IList<SpoolJobInfo> FindJobsForPrinter(string printerName)
        {
            return WinSpool.EnumJobs(printerName).Select(job =>
            {
                var info = new SpoolJobInfo
                {
                    JobID = job.JobId,
                    QueueName = job.PrinterName,
                    Printer = job.PrinterName,
                    Document = job.Document,
                    UserName = job.UserName,
                    WorkstationName = job.MachineName,
                    DataType = job.DataType,
                    PageCount = job.TotalPages,
                    SubmittedDateTime = job.Submitted,
                    SpoolFile = job.SpoolFile,
                    Status = (job.Status & WinSpoolJobStatus.Paused) != 0 ? JobStatus.Paused : JobStatus.None
                };
                // A job that isn't held yet has just been queued; every job in a queue is spooled.
                if (info.Status != JobStatus.Paused)
                    info.EventReasons.Add(JobEvents.JobQueued);
                info.EventReasons.Add(JobEvents.Spooling);
                return info;
            }).ToList();
        }

        public static SpoolList GetSpoolQueue(string printerName)
        {
            return new SpoolList(WinSpool.EnumJobs(printerName).Select(job => new SpoolJob { JobId = job.JobId }));
        }

        public static bool PauseJob(string printerName, uint jobId)
        {
            return WinSpool.SetJob(printerName, jobId, WinSpoolJobControl.Pause);
        }

        public static bool ResumeJob(string printerName, uint jobId)
        {
            return WinSpool.SetJob(printerName, jobId, WinSpoolJobControl.Resume);
        }

        public static bool CancelJob(string printerName, uint jobId)
        {
            return WinSpool.SetJob(printerName, jobId, WinSpoolJobControl.Cancel);
        }

        /// <summary>
        /// Hands the jobs of the given queues to the handler.
        /// </summary>
        public static void AddSpooler(IQueueService queueService, ISettingsRetrieveService settingsService, ApiServer apiServer, SpoolJobHandler handler, Queue[] queues)
        {
            handler.Watch(apiServer, queues);
        }
    }
}
