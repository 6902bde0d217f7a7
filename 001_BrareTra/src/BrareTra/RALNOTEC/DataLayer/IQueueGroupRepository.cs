/*
 * Declares storage for QueueGroup records: create, update, delete by id, and lookups by id, by a
 * queue and PAQueueGroupType, or across all groups with an optional type filter.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public interface IQueueGroupRepository
    {
        void Create(QueueGroup toCreate);

        void Update(QueueGroup toUpdate);

        void Delete(int groupId);

        QueueGroup Get(int groupId, bool deepLoad = false);

        QueueGroup GetForQueueAndType(int queueId, PAQueueGroupType groupType, bool deepLoad = false);

        List<QueueGroup> ListForQueue(int queueId, PAQueueGroupType? groupType = null);

        List<QueueGroup> ListAll(PAQueueGroupType? groupType = null);

        /// <summary>
        /// Answers with a bool whether the group's members are route destinations.
        /// </summary>
        bool MembersAreRouteDestinations(int groupId);

    }
}
