/*
 * Links a queue to a user or group entry by the queue's id, the object's id, a display name and
 * the type of entry. GetSampleItem returns one shared example with both ids set to 2, built on the
 * first call and reused after that.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The QueueRemotePrintServiceUserItem class is used to define all Queue Remote Print Service User entity list item details saved in the database
    /// </summary>
    public class QueueRemotePrintServiceUserItem
    {
        private int _queueId;
        private int _objectId;
        private string _objectDisplayName;
        private PaQueueRemotePrintServiceUsersType _type;

        private static QueueRemotePrintServiceUserItem _sampleItem;

        public int QueueId
        {
            get { return _queueId; }
            set { _queueId = value; }
        }

        public int ObjectId
        {
            get { return _objectId; }
            set { _objectId = value; }
        }

        public string ObjectDisplayName
        {
            get { return _objectDisplayName; }
            set { _objectDisplayName = value; }
        }

        public PaQueueRemotePrintServiceUsersType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public QueueRemotePrintServiceUserItem() { }

        /// <summary>
        /// The shared instance can be changed by any caller through its public setters.
        /// </summary>
        internal static QueueRemotePrintServiceUserItem GetSampleItem() { if (_sampleItem == null) { _sampleItem = new QueueRemotePrintServiceUserItem { QueueId = 2, ObjectId = 2, ObjectDisplayName = "Printer ABC", Type = PaQueueRemotePrintServiceUsersType.Group }; } return _sampleItem; }
    }
}
