/*
 * Holds one record that pairs a queue, by QueueId, with a user entry of a given
 * PaQueueRemotePrintServiceUsersType. The record also carries ObjectId, UserId, email address and
 * user name, plus who last changed it and when. Every property reads and writes its own private
 * field with no conversion or check, so a value that is set comes back unchanged.
 */
using System;
namespace BrareTra.RALNOTEC.Models
{
    public class QueueRemotePrintServiceUsers : IModelValidate
    {
        /// <summary>
        /// If left unset, the Int32 fields read 0 and the string fields read null, so an id of 0
        /// cannot be told apart from one never assigned.
        /// </summary>
        private Int32 _QueueId;
        private Int32 _ObjectId;
        private PaQueueRemotePrintServiceUsersType _Type;
        private Int32 _UserId;
        private String _EmailAddress;
        private String _UserName;
        /// <summary>
        /// If left unset, this holds DateTime.MinValue, the default of the struct.
        /// </summary>
        private DateTime _DateModified;
        private String _UserModified;
        public Int32 QueueId
        {
            get
            {
                return _QueueId;
            }
            set
            {
                _QueueId = value;
            }
        }

        public Int32 ObjectId
        {
            get
            {
                return _ObjectId;
            }
            set
            {
                _ObjectId = value;
            }
        }

        public PaQueueRemotePrintServiceUsersType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }

        public Int32 UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
            }
        }

        public String EmailAddress
        {
            get
            {
                return _EmailAddress;
            }
            set
            {
                _EmailAddress = value;
            }
        }

        public String UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
            }
        }

        public DateTime DateModified
        {
            get
            {
                return _DateModified;
            }
            set
            {
                _DateModified = value;
            }
        }

        public String UserModified
        {
            get
            {
                return _UserModified;
            }
            set
            {
                _UserModified = value;
            }
        }

        /// <summary>
        /// Returns null without reading any field, so this record adds no validation rule here.
        /// </summary>
        public ValidateResult Validate()
        {
            return null;
        }
    }
}
