/*
 * Holds one entry linking a queue to a remote print service account, naming the service and
 * account, plus an object by id and display name with a type tag.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class QueueRemotePrintServiceUserItem
    {
        public int QueueId { get; set; }
        public int ObjectId { get; set; }
        public string ObjectDisplayName { get; set; }
        public PaQueueRemotePrintServiceUsersType Type { get; set; }
        public int RemotePrintServiceUserId { get; set; }
        public int RemotePrintServiceId { get; set; }
        public string RemotePrintServiceName { get; set; }
        public string AccountName { get; set; }

        public QueueRemotePrintServiceUserItem() {}
    }
}
