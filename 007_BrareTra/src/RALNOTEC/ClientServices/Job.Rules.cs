namespace BrareTra.RALNOTEC.ClientServices
{
    using System.Collections.Generic;
    using Models;

    /// <summary>
    /// A job as the rules processed it (ProcessJobResult.Job): its options and messages, and the
    /// submission the release service records from it.
    /// </summary>
    public partial class Job
    {
        public PAJobOptions Options { get; set; } = new PAJobOptions();
        public string MachineName { get; set; }
        public string Request { get; set; }
        public PAJobMessageSource JobProcessingSource { get; set; }
        public List<JobMessage> Messages { get; set; } = new List<JobMessage>();

        /// <summary>
        /// The submission of the job that came in (from) with what the rules decided for it.
        /// </summary>
        public JobSubmission ToJobSubmission(JobSubmission from)
        {
            return new JobSubmission
            {
                Id = Id ?? from.Id ?? (int?)from.JobID,
                JobID = from.JobID,
                JobIdentifier = from.JobIdentifier,
                UserName = from.UserName,
                UserId = from.UserId,
                ComputerName = from.ComputerName,
                ProcessName = from.ProcessName,
                DocumentName = from.DocumentName,
                DatePrinted = from.DatePrinted,
                ColorMode = from.ColorMode,
                JobFlags = from.JobFlags,
                PageFlags = from.PageFlags,
                DocInfo = from.DocInfo,
                DocStyle = from.DocStyle,
                CustomData1 = from.CustomData1,
                TransactionFrom = from.TransactionFrom,
                JobType = Options.JobType,
                Copies = Options.Copies,
                Comment = Options.Comment,
                SpoolFileName = SpoolFileName ?? from.SpoolFileName,
                DeviceName = MachineName ?? from.DeviceName,
                Account = Account ?? from.Account,
                Cost = Cost ?? from.Cost
            };
        }
    }

    /// <summary>
    /// A job's options as the rules and the desktop client set them.
    /// </summary>
    public class PAJobOptions
    {
        public PASecureOption Secure { get; set; }
        public PAQueueType QueueType { get; set; }
        public bool IsCustom { get; set; }
        public bool Landscape { get; set; }
        public PATrackOption TrackOption { get; set; }
        public PAPriceOption PriceOption { get; set; }
        public PAJobType JobType { get; set; }
        public string Comment { get; set; }
        public int Copies { get; set; } = 1;
        public bool? IncludeDesktopNotifications { get; set; }
    }
}
