namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    using System.Collections.Generic;
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// The printer table of the add-queues page: its search on the chosen print server, its paging,
    /// and whether the remote print service is set up.
    /// </summary>
    public class MaintainQueuesViewModel
    {
        public SpoolPrinterSearchViewModel SearchViewModel { get; set; }
        public PagingInfo PagingInfo { get; set; }
        public bool RemotePrintServiceConfigured { get; set; }
    }

    /// <summary>The print servers to choose from and the chosen one (-1: none).</summary>
    public class ConfigureServerSelectViewModel
    {
        public List<ApiServer> Servers { get; set; } = new List<ApiServer>();
        public int SelectedServerId { get; set; } = -1;
    }
}
