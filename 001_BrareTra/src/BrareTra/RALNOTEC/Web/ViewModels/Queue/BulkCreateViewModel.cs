using System.Collections.Generic;
using System.Linq;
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

        /// <summary>The queues to add for a print server's printers (addAll: for all of them).</summary>
        public BulkCreateViewModel(ApiServer server, bool addAll)
        {
            QueueServerId = server == null ? -1 : server.ApiServerId;
            AddEntireServer = addAll ? 1 : 0;
            ConfigureServerSelectViewModel.SelectedServerId = QueueServerId;
        }

        /// <summary>The printers found on the print server, a page of them (BulkChangeViewData.PagingInfo); whether its spooler emulates another.</summary>
        public List<SpoolPrinter> AvailablePrinters { get; set; } = new List<SpoolPrinter>();
        public BulkChangeViewData BulkChangeViewData { get; } = new BulkChangeViewData();
        public bool IsEmulateModeDetected { get; set; }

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
            int page;
            if (int.TryParse(context.Request.QueryString["page"], out page) && page > 0)
                BulkChangeViewData.PagingInfo.PageIndex = page - 1;
        }
    }

    /// <summary>The paging of a bulk change's table.</summary>
    public class BulkChangeViewData
    {
        public PagingInfo PagingInfo { get; } = new PagingInfo();
    }

    /// <summary>
    /// A search of a print server's printers: its term, its page (PageNo from 0, PageSize), the
    /// printer names it keeps (SearchGroups; none: all), and what it found.
    /// </summary>
    public class PrinterSearchSetting
    {
        public string Term { get; set; }
        public int PageSize { get; set; }
        public int PageNo { get; set; }
        public List<string> Groups { get; } = new List<string>();
        public bool IsEmulateModeDetected { get; set; }
        public List<SpoolPrinter> Printers { get; set; } = new List<SpoolPrinter>();

        /// <summary>The printer names, comma separated.</summary>
        public void SearchGroups(string names)
        {
            Groups.AddRange((names ?? string.Empty).Split(',').Select(n => n.Trim()).Where(n => n.Length > 0));
        }
    }
}
