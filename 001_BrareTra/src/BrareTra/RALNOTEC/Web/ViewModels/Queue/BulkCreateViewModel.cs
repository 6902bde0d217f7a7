using System.Collections.Generic;
using System.Web.Mvc;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Queue;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Form model for creating queues in bulk from one print server; the two list properties feed
    /// the drop-downs for the matching Id fields.
    /// </summary>
    public class BulkCreateViewModel
    {
        public int QueueServerId { get; set; }
        /// <summary>
        /// Held as an int rather than a bool, so the posted form value must be numeric.
        /// </summary>
        public int AddEntireServer { get; set; }
        public bool RegisterRemotePrintService { get; set; }
        public bool ShowRemotePrint { get; set; }
        public PAQueueType QueueType { get; set; }
        public bool ShowGoogle { get; set; }
        public bool RegisterGoogle { get; set; }
        public int CompatibilityGroupId { get; set; }
        public List<SelectListItem> CompatibilityGroupList { get; set; }
        public int LoadBalanceGroupId { get; set; }
        public List<SelectListItem> LoadBalanceGroupList { get; set; }

        public BulkCreateViewModel()
        {
        }

        /// <summary>The add-queues page: the print servers to choose from.</summary>
        public BulkCreateViewModel(List<ApiServer> servers, GeneralSettings setting)
        {
            ConfigureServerSelectViewModel.Servers = servers;
            PaxCompleteKey = setting.PaxCompleteKey;
        }

        public ConfigureServerSelectViewModel ConfigureServerSelectViewModel { get; } = new ConfigureServerSelectViewModel();
        public string PaxCompleteKey { get; set; }
        /// <summary>Whether the printers were searched; whether their state is read afresh from the spooler.</summary>
        public bool Searched { get; set; }
        public bool IsToRefreshPrinter { get; set; }
        /// <summary>The printer search of the request (SearchFor, SharedOnly).</summary>
        public string SearchFor { get; set; }
        public bool SharedOnly { get; set; }

        public void SetViewData(System.Web.HttpContextBase context)
        {
            SearchFor = context.Request.QueryString["SearchFor"];
            SharedOnly = context.Request.QueryString["SharedOnly"] == "true";
        }
    }
}
