  /*
   * Holds the data for a held job and a lighter row that describes a queued job. SecureJob works
   * out its release state from stored fields: the two counters give the releases left, and
   * IsReleaseable combines that with SubmissionStatus and DateExpires. SecureQueueJob carries only
   * display values and writes its cancel reason to XML as an integer through a companion property.
   */
  using System;
 using System.ComponentModel;
 using System.Linq.Expressions;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public partial class SecureJob : IModelValidate
    {
        
        public int SecureJobId { get; set; }

        public Guid JobIdentifier { get; set; }

        public int SubmittedByUserId { get; set; }

        public int SubmittedToQueueId { get; set; }

        public string SubmittedFrom { get; set; }

        public PASecureSubmissionState SubmissionStatus { get; set; }

        public string DocumentName { get; set; }

        public int TotalPageCount { get; set; }

        public PASecureJobDataType DataType { get; set; }

        public DateTime DateSubmitted { get; set; }

        public DateTime DateExpires { get; set; }
        
        public DateTime? LastReleaseDate { get; set; }

        /// <summary>
        /// When the job last moved: its latest release, else its submission.
        /// </summary>
        public DateTime Timestamp => LastReleaseDate ?? DateSubmitted;

        /// <summary>
        /// The workstation the job was routed from (where it was submitted).
        /// </summary>
        public string WorkstationRouted => SubmittedFrom;

        public string ReleaseCode { get; set; }

        public int ReleaseCount { get; set; }

        public int MaxReleaseCount { get; set; }

        /// <summary>
        /// Gets the number of releases left on this job
        /// </summary>
        public int ReleasesRemaining
        {
            get
            {
                // This can go negative if ReleaseCount passes MaxReleaseCount. For example, a max
                // of 3 with 1 release used gives 2.
                return MaxReleaseCount - ReleaseCount;
            }
        }

        public bool IsUniversal {
            get
            {
                return true;
            }
        }

        public bool IsReleaseable
        {
            get
            {
                // Expiry is checked against the local clock on each read, so the result can turn
                // false with no field changing. A job with 0 releases left, or in any other state,
                // fails at once.
                return SubmissionStatus == PASecureSubmissionState.ReadyToRelease && ReleasesRemaining > 0 && DateExpires > DateTime.Now;
            }
        }

        public bool IsAnonymous
        {
            get
            {
                // A submitting user id of 0 is what marks the job as anonymous.
                return SubmittedByUserId == 0;
            }
        }

        public bool ProcessRules
        {
            get { return true; }
        }

        public JobSubmission JobDetails { get; set; }

        /// <summary>
        /// Property User for serializer/de-serializer that stores the job details
        /// </summary>
        protected internal byte[] JobDetailsStorage { get; set; }

        public ValidateResult Validate()
        {
            // No checks run, so every SecureJob validates with no errors added.
            ValidateResult result = new ValidateResult();

            return result;
        }

        public SecureJob() { }
    }



    public class SecureQueueJob
    {
                
        public int SecureJobId { get; set; }
        public string DocumentName { get; set; }
        public int TotalPageCount { get; set; }
        /// <summary>
        /// This is a stored value, unlike the computed one on SecureJob, and holds whatever was set
        /// when this row was filled.
        /// </summary>
        public int ReleasesRemaining { get; set; }
        public DateTime DateSubmitted { get; set; }
        public bool ColorJob { get; set; }
        public bool DuplexJob { get; set; }
        public decimal EstCost { get; set; }
        public bool Releasable
        {
            get
            {
                return true;
            }
        }


        [XmlIgnore]
        public PAJobCancellationReason CancelReason { get; set; }

        /// <summary>
        /// The XML element keeps the name CancelReason but holds the enum's integer. Any int read
        /// back is cast without checking that it names a defined member.
        /// </summary>
        [XmlElement("CancelReason")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int CancelReasonSerialize
        {
            get { return (int)this.CancelReason; }
            set { this.CancelReason = (PAJobCancellationReason)value; }
        }

        public SecureQueueJob() { }
    }

    

    
}
