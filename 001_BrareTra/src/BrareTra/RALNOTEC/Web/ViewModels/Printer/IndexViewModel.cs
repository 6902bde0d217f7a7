using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Web;



namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    /// <summary>
    /// This class is intended for Admins to get Printer list.
    /// </summary>
    public class IndexViewModel
    {
        private List<PrinterListItem> _Printers;
        private string _SearchCriteria;
        private PAPrintConnectType _ConnectionType;

        /// <summary>
        /// Returns a list of logical printers that match the SearchCriteria.
        /// </summary>
        public List<PrinterListItem> Printers
        {
            get { return _Printers; }
            set { _Printers = value; }
        }

        /// <summary>
        /// String.Empty for all logical printers
        /// </summary>
        public string SearchCriteria
        {
            get { return _SearchCriteria; }
            set { _SearchCriteria = value; }
        }

        /// <summary>
        /// Holds the enum default until set.
        /// </summary>
        public PAPrintConnectType ConnectionType
        {
            get { return _ConnectionType; }
            set { _ConnectionType = value; }
        }

        /// <summary>
        /// The print profiles the page filters the printers by (printerProfileIdFilter).
        /// </summary>
        public List<System.Web.Mvc.SelectListItem> PrinterProfile { get; set; }

        /// <summary>
        /// The search the page starts with: its text (Term).
        /// </summary>
        public PagingInfo SearchPagingInfo { get; set; }

        /// <summary>
        /// The connection type the page filters by (-1 for all).
        /// </summary>
        public int ConnectionTypeFilter { get; set; }
    }
}
