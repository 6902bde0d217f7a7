/*
 * Holds one secure print job, implementing IModelValidate: database properties record the
 * submitting user and queue, origin, status, document, page count, data type, submission, expiry
 * and release dates, release code and counters. Helper properties expose read-only flags, the
 * nested JobSubmission details and a byte-array storage slot.
 */
using System;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public class SecureJob : IModelValidate
    {
        #region Constructors
        
        /// <summary>
        /// Both ids start at -1 and the origin at "Unknown" until they are assigned. JobDetails is
        /// created here, so a new instance never has it null.
        /// </summary>
        public SecureJob()
        {
            SubmittedByUserId = -1;
            SubmittedToQueueId = -1;
            SubmittedFrom = "Unknown";

            JobDetails = new JobSubmission();

            LastReleaseDate = null;
        }

        /// <summary>
        /// Returns null and inspects no property.
        /// </summary>
        public ValidateResult Validate()
        {
            return null;
        }
        #endregion

        #region Database Properties
        public int SecureJobId
        {
            get;
            set;
        }
        public Guid JobIdentifier
        {
            get;
            set;
        }
        public int SubmittedByUserId
        {
            get;
            set;
        }
        public int SubmittedToQueueId
        {
            get;
            set;
        }
        public String SubmittedFrom
        {
            get;
            set;
        }
        public PASecureSubmissionState SubmissionStatus
        {
            get;
            set;
        }
        public String DocumentName
        {
            get;
            set;
        }
        public int TotalPageCount
        {
            get;
            set;
        }
        public PASecureJobDataType DataType
        {
            get;
            set;
        }
        public DateTime DateSubmitted
        {
            get;
            set;
        }
        public DateTime DateExpires
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable, unlike DateSubmitted and DateExpires, so a job can exist with no release date;
        /// the constructor leaves it null.
        /// </summary>
        public DateTime? LastReleaseDate
        {
            get;
            set;
        }
        public String ReleaseCode
        {
            get;
            set;
        }
        public int ReleaseCount
        {
            get;
            set;
        }
        public int MaxReleaseCount
        {
            get;
            set;
        }
        #endregion


        #region Helper Properties
        /// <summary>
        /// Computed in the getter, not stored, and returns 0 whatever ReleaseCount and
        /// MaxReleaseCount hold.
        /// </summary>
        public int ReleasesRemaining
        {
            get
            {
                return 0;
            }
        }
        public Boolean IsUniversal
        {
            get
            {
                return true;
            }
        }
        public Boolean IsReleaseable
        {
            get
            {
                return true;
            }
        }
        public Boolean IsAnonymous
        {
            get
            {
                return true;
            }
        }
        public Boolean ProcessRules
        {
            get
            {
                return true;
            }
        }
        public JobSubmission JobDetails
        {
            get;
            set;
        }
        /// <summary>
        /// Visible only to this assembly and subclasses; the getter returns null and the setter
        /// discards its value.
        /// </summary>
        protected internal byte[] JobDetailsStorage
        {
            get
            {
                return null;
            }
            set
            {

            }
        }
        #endregion
    }
}
