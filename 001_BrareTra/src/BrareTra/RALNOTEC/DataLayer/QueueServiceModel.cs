using System.Collections.Generic;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// What DataFactory.GetQueues asks for: the queue types (PAQueueType values) wanted.
    /// </summary>
    public class QueueServiceModel
    {
        public List<int> TypeCapabilities { get; set; }
    }
}
