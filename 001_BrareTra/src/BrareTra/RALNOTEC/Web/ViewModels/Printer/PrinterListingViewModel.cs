/*
 * Holds the printer list page's filter state (whether filtering is on, plus the selected profile
 * and connection type ids) and the profile dropdown entries.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class PrinterListingViewModel
    {
        public PrinterListingViewModel()
        {
        }
        public bool IsFiltered { get; set; }
        public int PrinterProfileIdFilter { get; set; }
        public int ConnectionTypeFilter { get; set; }
        public bool ManuallyCreatedPrinter { get; set; }
        public List<SelectListItem> PrinterProfileList { get; set; }
    }
}
