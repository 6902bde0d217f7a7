using System;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A job released in batch from the secure queue
    /// </summary>
    public class ReleaseJob
    {
        /// <summary>
        /// The ID of the record in the Secure Queue table (T_SQ_SECURE_JOBS)
        /// </summary>
        public int SecureJobId { get; set; }
        /// <summary>
        /// The ID of the queue
        /// </summary>
        public int SubmittedToQueueId { get; set; }
        /// <summary>
        /// The queue a job is being released to, or is expected to be released to
        /// </summary>
        public int ReleasedToQueueId { get; set; }
        /// <summary>
        /// The ID of the tracked released job, if one exists
        /// </summary>
        public int ReleaseJobId { get; set; }
        /// <summary>
        /// The ID of the tracked spooled job, if one exists
        /// </summary>
        public int SpoolerJobId { get; set; }
        /// <summary>
        /// The document name of the job
        /// </summary>
        public string DocumentName { get; set; }
        /// <summary>
        /// The current release status of the job
        /// </summary>
        public FenvoVoJobStatus ReleaseStatus { get; set; }
        /// <summary>
        /// The user ID of the user releasing the job
        /// </summary>
        public int ReleasedByUserId { get; set; }
        /// <summary>
        /// The identifier for the secure job, as recognized by the client
        /// </summary>
        public Guid JobIdentifier { get; set; }
        /// <summary>
        /// The kind of payload data held for this secure job.
        /// </summary>
        public PASecureJobDataType DataType { get; set; }
        /// <summary>
        /// The owner recorded for the job's payload.
        /// </summary>
        public string PayloadOwner { get; set; }
        /// <summary>
        /// The printer ID of the printer/queue being released to
        /// </summary>
        public int ReleaseToPrinterId { get; set; }
        /// <summary>
        /// The print spool name of the printer/queue being released to.
        /// </summary>
        public string ReleaseToPrintSpoolName { get; set; }
        /// <summary>
        /// The date the job was released; DateTime defaults to MinValue until set.
        /// </summary>
        public DateTime ReleaseDate { get; set; }

        /// <summary>
        /// The document name of the job upon release
        /// </summary>
        public string ReleaseDocName { get; private set; }

        /// <summary>
        /// The total number of pages in the job
        /// </summary>
        public int TotalPages { get; set; }

        /// <summary>
        /// Information on the job itself
        /// </summary>
        public JobSubmission JobDetails { get; set; }
        /// <summary>
        /// Not public, so XmlSerializer skips it; this byte array never appears in serialized
        /// output.
        /// </summary>
        protected internal byte[] JobDetailsStorage { get; set; }

        /// <summary>
        /// The release job's id under the name the releaser tracks its task by.
        /// </summary>
        internal int Id => ReleaseJobId;
        /// <summary>
        /// The job's document name, under the name the releaser logs it by.
        /// </summary>
        internal string JobName => DocumentName;
        /// <summary>
        /// The server picked to release the job (in memory, while the releaser holds it).
        /// </summary>
        internal int? ReleaseServerId { get; set; }
        /// <summary>
        /// Time since the releaser took the job up, and time spent releasing it.
        /// </summary>
        internal System.Diagnostics.Stopwatch JobTimer { get; } = new System.Diagnostics.Stopwatch();
        internal System.Diagnostics.Stopwatch ReleaseJobTimer { get; } = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// The timings of each part of the job sent for release, by part id.
        /// </summary>
        internal System.Collections.Generic.Dictionary<long, ReleaseJobTimes> JobProcessingTimingMap { get; } = new System.Collections.Generic.Dictionary<long, ReleaseJobTimes>();
        /// <summary>
        /// The timings of one part of a job sent for release.
        /// </summary>
        internal class ReleaseJobTimes
        {
            public long jobPartID;
        }

        /// <summary>
        /// Parameterless constructor is required by XmlSerializer; all properties start at their
        /// type defaults.
        /// </summary>
        public ReleaseJob()
        {
        }
    }

    /// <summary>
    /// The outcome of releasing a job, with counts covering a batch release.
    /// </summary>
    public class ReleaseJobResult
    {
        /// <summary>
        /// The result of the job release
        /// </summary>
        [XmlIgnore]
        public FenvoVoJobResult Result { get; set; }
        /// <summary>
        /// If the job released successfully
        /// </summary>
        public bool Success { get { return Result == FenvoVoJobResult.Success; } }

        /// <summary>
        /// A release the releasing application could not take now (it is busy).
        /// </summary>
        public static ReleaseJobResult BUSY_APPLICATION { get { return new ReleaseJobResult { Result = FenvoVoJobResult.NotReady }; } }

        /// <summary>
        /// The result as its number.
        /// </summary>
        [XmlIgnore]
        public int Value { get { return (int)Result; } }

        /// <summary>
        /// XML Serialization only -- Get or set the success of the operation as an int
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [XmlElement("Result")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int ResultSerialize
        {
            // Serialized as the enum's underlying int, so XML carries a number, not the member
            // name; renumbering FenvoVoJobResult members changes what existing XML reads back
            // as.
            get { return (int)Result; }
            // The cast does not validate: an int with no matching FenvoVoJobResult member is
            // stored as is rather than rejected.
            set { Result = (FenvoVoJobResult)value; }
        }

        /// <summary>
        /// Nested job is serialized as a child element; when null, XmlSerializer writes no element
        /// for it.
        /// </summary>
        public ReleaseJob ReleaseJob { get; set; }

        /// <summary>
        /// If the job was routed
        /// </summary>
        public bool Routed { get; set; }

        /// <summary>
        /// The name of the queue the job routed to, if one was specified
        /// </summary>
        public string ReleasedToQueueName { get; set; }

        /// <summary>
        /// Contains the reason for the cancellation of the job (if cancelled)
        /// </summary>
        [XmlIgnore]
        public PAJobCancellationReason CancelReason { get; set; }

        /// <summary>
        /// XML Serialization only -- Get or set the cancellation reason as an int
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [XmlElement("CancelReason")]
        [System.ComponentModel.Browsable(false)]
        public int CancelReasonSerialize
        {
            // Same int round-trip as ResultSerialize; CancelReason itself is XmlIgnore'd, so this
            // element is the only place the reason appears in XML.
            get { return (int)CancelReason; }
            // Any int is accepted and cast to PAJobCancellationReason unchecked, including values
            // with no named member.
            set { CancelReason = (PAJobCancellationReason)value; }
        }

        /// <summary>
        /// If the job was cancelled, the message that describes why it was cancelled
        /// </summary>
        public JobMessage CancelMessage { get; set; }

        /// <summary>
        /// Returns a formatted error message that describes reason the job is unsuccessful
        /// </summary>
        public string FormattedError { get; }

        /// <summary>
        /// The number of jobs released
        /// </summary>
        public int ReleasedCount { get; set; }

        /// <summary>
        /// The number of jobs not released
        /// </summary>
        public int NotReleasedCount { get; set; }

        /// <summary>
        /// Required by XmlSerializer to create an instance when deserializing.
        /// </summary>
        public ReleaseJobResult()
        {
        }
    }
}
