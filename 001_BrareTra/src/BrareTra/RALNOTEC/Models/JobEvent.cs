/*
 * Holds one recorded event in a job's life: its type, the user behind it, when it happened, the
 * document name, black-and-white and colour page counts, estimated cost, a reference number and a
 * cancellation reason with an optional custom message. The full constructor fills these from a
 * submission and optional calculations. The parameterless one leaves every field at its default,
 * to be set later through the properties.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class JobEvent : IModelValidate
    {
        #region Member Variables

        private int _jobEventId;
        private PAJobEventType _eventType;
        private int _userId;
        private DateTime _date;
        private string _userName;
        private string _documentName;
        private int _bwPages;
        private int _colorPages;
        private decimal _estCost;
        private int _referenceId;
        private PAJobCancellationReason _cancelReason;
        private string _customCancelMsg;

        #endregion Member Variables

        #region Constructors

        public JobEvent() { }
        /// <summary>
        /// Only the first four arguments are required; the rest default to no calculations,
        /// reference 0, reason None and no custom message.
        /// </summary>
        public JobEvent(PAJobEventType eventType, int userId, string userName, JobSubmission jobDetails, JobCalculations calcs = null, int referenceId = 0, PAJobCancellationReason cancelReason = PAJobCancellationReason.None, string customCancelMessage = null)
        {
            // The event happens now; pages and cost are the job's calculated ones, when given.
            _eventType = eventType;
            _userId = userId;
            _userName = userName;
            // DateTime.Now gives the machine's local time, not UTC.
            _date = DateTime.Now;
            // A null submission leaves the document name null instead of throwing.
            _documentName = jobDetails == null ? null : jobDetails.DocumentName;
            // Without calculations, BWPages, ColorPages and EstCost stay at zero.
            if (calcs != null)
            {
                _bwPages = calcs.PhysicalBWPages;
                _colorPages = calcs.PhysicalColorPages;
                _estCost = calcs.TotalCost;
            }
            _referenceId = referenceId;
            _cancelReason = cancelReason;
            _customCancelMsg = customCancelMessage;
        }

        #endregion Constructors

        #region Model Validation

        public ValidateResult Validate()
        {
            // No checks are run: every event validates to null.
            return null;
        }

        #endregion Model Validation

        #region Properties

        public int JobEventId
        {
            set { _jobEventId = value; }
            get { return _jobEventId; }
        }

        public PAJobEventType EventType
        {
            set { _eventType = value; }
            get { return _eventType; }
        }

        public int UserId
        {
            set { _userId = value; }
            get { return _userId; }
        }

        /// <summary>
        /// Events made with the parameterless constructor keep DateTime.MinValue here until it is
        /// set.
        /// </summary>
        public DateTime EventDate
        {
            set { _date = value; }
            get { return _date; }
        }

        public string UserName
        {
            set { _userName = value; }
            get { return _userName; }
        }

        public string DocumentName
        {
            set { _documentName = value; }
            get { return _documentName; }
        }

        public int BWPages
        {
            set { _bwPages = value; }
            get { return _bwPages; }
        }

        public int ColorPages
        {
            set { _colorPages = value; }
            get { return _colorPages; }
        }

        public decimal EstCost
        {
            set { _estCost = value; }
            get { return _estCost; }
        }

        /// <summary>
        /// Zero unless a reference is supplied.
        /// </summary>
        public int ReferenceId
        {
            set { _referenceId = value; }
            get { return _referenceId; }
        }

        /// <summary>
        /// None unless a cancellation reason is supplied.
        /// </summary>
        public PAJobCancellationReason CancelReason
        {
            set { _cancelReason = value; }
            get { return _cancelReason; }
        }

        public string CustomCancelMessage
        {
            set { _customCancelMsg = value; }
            get { return _customCancelMsg; }
        }

        #endregion Properties
    }
}
