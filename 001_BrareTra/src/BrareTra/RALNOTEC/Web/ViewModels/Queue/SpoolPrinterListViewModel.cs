using System.Collections.Generic;
using System.Linq;
using System.Web;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Grid page of spooler printers for one server; HasError marks a failed printer lookup.
    /// </summary>
    public class SpoolPrinterListViewModel : PA7WebGridPage
    {
        public int QueueServerId { get; set; }

        public bool HasError
        {
            get;
            set;
        }

        /// <summary>
        /// The printers found, the server (QueueServerId), the queue they are listed for and the
        /// search text.
        /// </summary>
        public List<SpoolPrinter> Data { get; set; }

        public int ApiServerId { get { return QueueServerId; } set { QueueServerId = value; } }

        public int QueueId { get; set; }

        public string Term { get; set; }

        /// <summary>
        /// This page with the printers (Data) as its grid rows.
        /// </summary>
        public SpoolPrinterListViewModel ToDataGridSource()
        {
            Items = (Data ?? new List<SpoolPrinter>()).Select(p => new SpoolPrinterListItemViewModel
            {
                LocalName = p.LocalName ?? p.Name,
                Port = p.Port,
                Model = p.Model,
                ShareName = p.ShareName,
                Status = p.Status.ToString()
            }).ToList();
            return this;
        }
    }
}
