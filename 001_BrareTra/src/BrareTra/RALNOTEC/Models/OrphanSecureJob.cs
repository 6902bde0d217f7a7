/*
 * Plain data record pairing an integer id and a queue id with a job Guid.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class OrphanSecureJob
    {
        public int OrphanSecureJobId { get; set; }
        public int SubmittedToQueueId { get; set; }
        public Guid JobIdentifier { get; set; }
    }
}
