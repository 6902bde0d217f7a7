using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Queue row of the BrareTra database (table Queue in BrareTra.sql), as QueueRepository reads
    /// it. The designer-generated entity classes are not in the code base; members come from the
    /// repository's uses.
    /// </summary>
    public class Queue
    {
        public int QueueId { get; set; }
        public int QueueGroupId { get; set; }
        public int QueueServerId { get; set; }
        public string PrintSpoolName { get; set; }
        public int? PrinterId { get; set; }
        public int? LogicalQueueId { get; set; }
        public int MatchOption { get; set; }
        public int SendTo { get; set; }
        public int PrintReleases { get; set; }
        public bool IsCommunityHub { get; set; }
        public int? CardReaderId { get; set; }
        public string PcLogin { get; set; }
        public string PcPassword { get; set; }
        public DateTime? DateModified { get; set; }
    }
}
