using System;
using System.Collections.Generic;



namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Relates any number of users to a remote print queue.
    /// </summary>
    public class QueueRemotePrintServiceUsers : IModelValidate
    {
        #region "Members"
        /// <summary>
        /// Fields stay at their defaults until set: ints are 0, strings are null and the date is
        /// DateTime.MinValue.
        /// </summary>
        private int xQueueId;
        private int xObjectId;
        private PaQueueRemotePrintServiceUsersType xType;
        private int xUserId;
        private string xEmailAddress;
        private string xUserName;
        private DateTime xDateModified;
        private string xUserModified;
        #endregion

        public QueueRemotePrintServiceUsers()
        {
        }

        /// <summary>
        /// The id of the Queue that this print service is associated with.
        /// </summary>
        public int QueueId
        {
            get { return xQueueId; }
            set { xQueueId = value; }
        }

        /// <summary>
        /// This is the id that maps to a PaQueueRemotePrintServiceUsersType.
        /// </summary>
        public int ObjectId
        {
            get { return xObjectId; }
            set { xObjectId = value; }
        }

        /// <summary>
        /// This tells us how UserId is to be treated. Whether it contains an ID for a Role or User.
        /// </summary>
        public PaQueueRemotePrintServiceUsersType Type
        {
            // UserId is read according to this value, so change Type and UserId together or UserId
            // will point at the wrong kind of record.
            get { return xType; }
            set { xType = value; }
        }

        /// <summary>
        /// The Id, meaning, it could be any of PaQueueRemotePrintServiceUsersType.
        /// </summary>
        public int UserId
        {
            // Holds a Role id or a User id depending on Type, so the same number can name
            // different things.
            get { return xUserId; }
            set { xUserId = value; }
        }

        /// <summary>
        /// The email address of the user that is on this print queue.
        /// </summary>
        public string EmailAddress
        {
            // Nothing here checks the address, so it may be null or empty.
            get { return xEmailAddress; }
            set { xEmailAddress = value; }
        }

        /// <summary>
        /// The user name associated with the UserId.
        /// </summary>
        public string UserName
        {
            get { return xUserName; }
            set { xUserName = value; }
        }

        /// <summary>
        /// The date this record is modified.
        /// </summary>
        public DateTime DateModified
        {
            // Stays at DateTime.MinValue unless a caller sets it; nothing here stamps it on
            // change.
            get { return xDateModified; }
            set { xDateModified = value; }
        }

        /// <summary>
        /// The user who modified this record.
        /// </summary>
        public string UserModified
        {
            get
            {
                return xUserModified;
            }
            set
            {
                xUserModified = value;
            }
        }

        /// <summary>
        /// Returns null for every instance, so no field combination is rejected by this check.
        /// </summary>
        public ValidateResult Validate()
        {
            return null;
        }
    }
}
