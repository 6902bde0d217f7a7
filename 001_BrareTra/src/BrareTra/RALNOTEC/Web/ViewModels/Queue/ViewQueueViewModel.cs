using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// The queue page: the queue servers to list queues for, and the one chosen (-1 for all).
    /// </summary>
    public class ViewQueueViewModel
    {
        public ViewQueueViewModel(List<ApiServer> servers)
        {
            Servers = servers;
        }

        public List<ApiServer> Servers { get; private set; }

        public int SelectedServerId { get; set; }
    }
}
