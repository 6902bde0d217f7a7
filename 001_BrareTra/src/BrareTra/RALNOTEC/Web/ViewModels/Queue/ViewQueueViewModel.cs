using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// The queue page: the queue servers to list queues for, and the one chosen (-1 for all); the
    /// page (its precompiled Index) reads them as its IndexViewModel, with the list's search as
    /// its filters.
    /// </summary>
    public class ViewQueueViewModel : IndexViewModel
    {
        public ViewQueueViewModel(List<ApiServer> servers)
        {
            Servers = servers;
            ServerList = servers.Select(s => new SelectListItem { Value = s.ApiServerId.ToString(), Text = s.Host }).ToList();
            ReportFilter = new QueueSearchViewModel();
        }

        public List<ApiServer> Servers { get; private set; }

        /// <summary>The chosen server (QueueServerId), selected in the server list.</summary>
        public int SelectedServerId
        {
            get { return QueueServerId; }
            set
            {
                QueueServerId = value;
                ServerList.ForEach(s => s.Selected = s.Value == value.ToString());
            }
        }
    }
}
