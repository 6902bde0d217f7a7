using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Common.Auth;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The signed-in user's queues for the print client's release list (the client web API's QueuesController).
    /// </summary>
    public partial class QueueService
    {
        /// <summary>The queues the signed-in user is assigned to, with their server, the printer each
        /// prints to and the order of their group.</summary>
        public List<Queue> GetUserQueues()
        {
            var userId = PaAuth.UserId;
            var groups = GetQueueGroups().Result.ToDictionary(g => g.QueueGroupId, g => g.OrderWeight);
            var queues = Read(r => r.ListForUser(userId, true));
            foreach (var queue in queues)
            {
                int weight;
                queue.GroupingOrderWeight = groups.TryGetValue(queue.QueueGroupId, out weight) ? weight : 0;
                var printer = queue.PrinterId == null ? null : _unitOfWorkFactory.Read(_repositoryFactory, (IPrinterRepository r) => r.Get(queue.PrinterId.Value));
                if (printer != null)
                    queue.Printers.Add(printer);
            }
            return queues;
        }

        /// <summary>The release jobs waiting (Pending) for this service's queue server, oldest first;
        /// none for a service that names no server.</summary>
        public List<ReleaseJob> GetNewJobs()
        {
            if (_serverName == null)
                return new List<ReleaseJob>();
            return _unitOfWorkFactory.Read(_repositoryFactory, (IReleaseJobRepository r) => r.ListPendingForServer(_serverName));
        }

        public Queue GetUserReleaseQueue(int queueId)
        {
            return GetUserQueues().FirstOrDefault(q => q.QueueId == queueId);
        }

        /// <summary>All groups, each named as it is and weighted by its place in name order.</summary>
        public Task<List<QueueGroup>> GetQueueGroups()
        {
            var groups = GetGroups().OrderBy(g => g.Name).ToList();
            for (var i = 0; i < groups.Count; i++)
            {
                groups[i].Renamed = groups[i].Name;
                groups[i].OrderWeight = i + 1;
            }
            return Task.FromResult(groups);
        }
    }
}
