using System.Collections.Generic;
using System.Web;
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
    }
}
