/*
 * Carries a bulk printer-profile change between view and controller: a serialized list of printer
 * ids, the profile choices offered, and the chosen profile id.
 */
using System.Collections.Generic;
using System.Web.Mvc;
namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class BulkPrinterUpdateViewModel
    {
        public BulkPrinterUpdateViewModel()
        {
        }

        public string SerializedPrinterIdList { get; set; }
        public IEnumerable<SelectListItem> SelectablePrinterProfiles { get; set; }
        public int NewPrinterProfile { get; set; }
        public string Account { get; set; }
        public string Model { get; set; }
    }
}
