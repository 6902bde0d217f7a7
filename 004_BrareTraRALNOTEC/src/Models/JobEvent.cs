/*
 * Records one event in a job's life: the event type, the user and the time, the document,
 * black-and-white and color page counts, an estimated cost, a reference id and, for cancellations,
 * a reason plus free text. Each property wraps a private field and writes it only when the new
 * value differs. Validate returns a new ValidateResult without examining any property.
 */
using BrareTra.RALNOTEC.Services;
using System;
using System.ComponentModel.DataAnnotations;
using static BrareTra.RALNOTEC.Models.ValidateResult;

namespace BrareTra.RALNOTEC.Models
{
    public class JobEvent : IModelValidate
    {
        #region Member Variables

        private int _jobEventId;
        private int _userId;
        private DateTime _eventDate;
        private string _userName;
        private string _documentName;
        /// <summary>
        /// Page counts are kept apart by black-and-white and color, so a mixed job carries both
        /// numbers.
        /// </summary>
        private int _bwPages;
        private int _colorPages;
        /// <summary>
        /// Decimal keeps the estimated cost free of binary rounding, so 0.1 plus 0.2 stays exactly
        /// 0.3.
        /// </summary>
        private decimal _estCost;
        private int _referenceId;
        private PAJobCancellationReason _cancelReason;
        /// <summary>
        /// Free text kept beside _cancelReason; the class does not require one to be set when the
        /// other is.
        /// </summary>
        private string _customCancelMessage;
        private PAJobEventType _eventType;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Leaves every field at its default: zero counts, a zero cost, null strings and an
        /// EventDate equal to DateTime.MinValue.
        /// </summary>
        public JobEvent()
        {
        }
        public JobEvent(PAJobEventType eventType, int userId, string userName, JobSubmission jobDetails, JobCalculations calcs = null, int referenceId = 0, PAJobCancellationReason cancelReason = PAJobCancellationReason.None, string customCancelMessage = null)
        {

        }

        #endregion Constructor

        #region Public Properties

        public int JobEventId
        {
            get { return _jobEventId; }
            set { if (_jobEventId != value) _jobEventId = value; }
        }

        public PAJobEventType EventType
        {
            get { return _eventType; }
            set { if (_eventType != value) _eventType = value; }
        }

        public int UserId
        {
            get { return _userId; }
            set { if (_userId != value) _userId = value; }
        }

        public DateTime EventDate
        {
            get { return _eventDate; }
            set { if (_eventDate != value) _eventDate = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { if (_userName != value) _userName = value; }
        }

        public string DocumentName
        {
            get { return _documentName; }
            set { if (_documentName != value) _documentName = value; }
        }

        public int BWPages
        {
            get { return _bwPages; }
            set { if (_bwPages != value) _bwPages = value; }
        }

        public int ColorPages
        {
            get { return _colorPages; }
            set { if (_colorPages != value) _colorPages = value; }
        }

        public decimal EstCost
        {
            get { return _estCost; }
            set { if (_estCost != value) _estCost = value; }
        }

        public int ReferenceId
        {
            get { return _referenceId; }
            set { if (_referenceId != value) _referenceId = value; }
        }

        public PAJobCancellationReason CancelReason
        {
            get { return _cancelReason; }
            set { if (_cancelReason != value) _cancelReason = value; }
        }

        public string CustomCancelMessage
        {
            get { return _customCancelMessage; }
            set { if (_customCancelMessage != value) _customCancelMessage = value; }
        }

        #endregion Public Properties

        #region IModelValidate members

        public ValidateResult Validate()
        {
            // Builds a new ValidateResult on every call without reading any field.
            return new ValidateResult();
        }
        #endregion IModelValidateMembers
    }
}
