using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The data the embedded device screen's release queue form reads, under the other version's
    /// names: a copier (its printer row there, a Copier row here) with the queue it releases, and the
    /// queues of some types. Written from its callers; each call opens its own services.
    /// </summary>
    public class DataFactory
    {
        public static DataFactory Instance()
        {
            return new DataFactory();
        }

        /// <summary>
        /// The copier with this id, with the queue whose held jobs it releases (LinkedQueue); null when there is none.
        /// </summary>
        public EmbeddedCopier GetPrinter(int id)
        {
            var copier = new EmbeddedService(new UnitOfWorkFactory(), new RepositoryFactory()).GetEmbedded(id);
            if (copier != null && copier.ReleaseToQueueId.HasValue)
                copier.LinkedQueue = new QueueService().GetQueue(copier.ReleaseToQueueId.Value, false);
            return copier;
        }

        /// <summary>
        /// The queues whose type (a PAQueueType) is one of the criteria's TypeCapabilities.
        /// </summary>
        public List<Queue> GetQueues(QueueServiceModel criteria)
        {
            return new QueueService().GetQueues().Where(q => criteria.TypeCapabilities.Contains((int)q.QueueType)).ToList();
        }
    }
}
