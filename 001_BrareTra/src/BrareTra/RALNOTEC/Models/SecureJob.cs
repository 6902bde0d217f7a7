/*
 * Models a stored secure print job, holding its submission and expiry data and a release counter
 * with a derived remaining count. Release state is computed from expiry and lock. Its
 * JobSubmission details travel to and from storage as bytes through PASuperMarshaller in
 * JobDetailsStorage. Validate combines the details' own validation with checks on the job itself.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    public class SecureJob : IModelValidate
    {
        public int SecureJobId { get; set; }
        public Guid JobIdentifier { get; set; }
        public int SubmittedByUserId { get; set; }
        public Int32 SubmittedToQueueId { get; set; }
        public string SubmittedFrom { get; set; }
        public PASecureSubmissionState SubmissionStatus { get; set; }
        public string DocumentName { get; set; }
        public int TotalPageCount { get; set; }
        public PASecureJobDataType DataType { get; set; }
        public DateTime DateSubmitted { get; set; }
        public DateTime DateExpires { get; set; }
        public DateTime? LastReleaseDate { get; set; }
        public string ReleaseCode { get; set; }
        public int ReleaseCount { get; set; }
        public int MaxReleaseCount { get; set; }
        public Int32 ReleasesRemaining
        {
            // This goes negative if ReleaseCount passes MaxReleaseCount; for example, max 3 and
            // count 1 gives 2.
            get { return (MaxReleaseCount - ReleaseCount); }
        }
        /// <summary>
        /// True only while SubmittedToQueueId is 0.
        /// </summary>
        public bool IsUniversal { get { return (SubmittedToQueueId == 0); } }
        public bool IsReleaseable
        {
            get
            {
                // if expired, or locked (max release count = 0).
                bool expired = (DateTime.Now > DateExpires && DateExpires != DateTime.MaxValue);
                bool locked = (MaxReleaseCount == 0);

                // A DateExpires of DateTime.MaxValue means the job never expires, and expiry is
                // compared against local time. A job with MaxReleaseCount 0 is never releasable,
                // whatever its date.
                return !expired && !locked;
            }
        }
        public bool IsAnonymous { get { return DataType == PASecureJobDataType.SecureFax; } }
        public bool ProcessRules { get { return true; } }

        public JobSubmission JobDetails { get; set; }

        protected internal byte[] JobDetailsStorage
        {
            get
            {
                return PASuperMarshaller.PackObject(this.JobDetails);
            }
            set
            {
                // The as cast leaves JobDetails null if the bytes unpack to anything other than a
                // JobSubmission.
                JobSubmission submission = PASuperMarshaller.UnpackObject(value, typeof(JobSubmission)) as JobSubmission;

                this.JobDetails = submission;
            }
        }

        public ValidateResult Validate()
        {
            // JobDetails must be set or this call throws. Its result is the one returned, with the
            // job's own checks merged in and JobDetailsStorage entries left out.
            var result = JobDetails.Validate();

            result.MergeResult(Validator.Validate<SecureJob>(this,
                v => v.AddErrorFor(s => s.DataType, "Secure Jobs can only support file and image data."))
                .Except(t => t.PropertyName == "JobDetailsStorage"));

            return result;
        }
    }
}
