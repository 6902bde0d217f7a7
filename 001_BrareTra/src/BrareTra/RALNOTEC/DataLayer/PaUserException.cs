using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// A change the repositories refuse because of the data it would break (QueueRepository.Update
    /// throws it). Written from its callers; no part declares it.
    /// </summary>
    public class PaUserException : Exception
    {
        public PaUserException(PaUserExceptionCode code)
            : base(code.ToString())
        {
            Code = code;
        }

        public PaUserExceptionCode Code { get; private set; }
    }

    public enum PaUserExceptionCode
    {
        CantMigrateCommunityWithAssignedUsers,
        CantMigrateHubToCommunity,
        CantChangeQueueGroup
    }

    /// <summary>
    /// Where a queue sends its jobs (Queue.SendTo).
    /// </summary>
    public enum PaQueueSendType
    {
        Printer = 0,
        ApiQueue = 1
    }
}
