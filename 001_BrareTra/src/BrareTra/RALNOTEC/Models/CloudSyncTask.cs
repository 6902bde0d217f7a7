using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A job's sync task on a queue (table CloudSyncTask): the secure job it stands for, its status
    /// (TaskStatus) and when that status expires. The secure job clean-up walks them.
    /// </summary>
    public class CloudSyncTask
    {
        public enum JobProcessType
        {
            SecureOne
        }

        [Key]
        public Guid TaskId { get; set; }
        public int QueueId { get; set; }
        public int SecureId { get; set; }
        public string DocumentName { get; set; }
        public byte StatusId { get; set; }
        public int RetryCount { get; set; }
        public bool IsSecureJobProcessed { get; set; }
        public DateTime? ExpiresAt { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public string LogMessage { get; set; }
    }

    /// <summary>
    /// A change of a sync task's status; the values left null stay as they are.
    /// </summary>
    public class CloudSyncTaskQueueStatus
    {
        public byte StatusId { get; set; }
        public DateTime? ExpiresAt { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public int? RetryCount { get; set; }
        public string LogMessage { get; set; }
    }
}

namespace BrareTra.RALNOTEC
{
    /// <summary>
    /// The status of a sync task (CloudSyncTask.StatusId).
    /// </summary>
    public enum TaskStatus : byte
    {
        Pending,
        Submitted,
        Success,
        Cancelled
    }
}
