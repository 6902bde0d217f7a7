using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// A device's job count, as JobRepository.UpdateDeviceForJobs reads it back after moving jobs
    /// (64-bit, as SQLite returns a key and a count).
    /// </summary>
    internal class MergePercent
    {
        public long DeviceId { get; set; }
        public long Count { get; set; }
    }

    /// <summary>
    /// One row of the job merge query (JobRepository.ListJobsForMerge): a job joined with one of
    /// its custom values; the columns are the ones the repository reads.
    /// </summary>
    internal class BulkJobResult
    {
        public int JobId { get; set; }
        public int? UserId { get; set; }
        public int? DeviceId { get; set; }
        public string JobProcessName { get; set; }
        public string ComputerName { get; set; }
        public string DocumentName { get; set; }
        public DateTime? DatePrinted { get; set; }
        public string CustomField { get; set; }
        public string Value { get; set; }
    }
}
