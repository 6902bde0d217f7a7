using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class BulkPrinterDeleteViewModel
    {
        /// <summary>
        /// For the view VM, but also used for submit so we know what printers to delete.
        /// </summary>
        public List<int> PrintersToDelete { get; set; }        
        /// <summary>
        /// Set when some selected printers were left in place.
        /// </summary>
        public bool PrintersNotDeleted { get; set; }        
        public int CountPrintersDeleted { get; set; }        
        public bool CompletedAction { get; set; }        
        /// <summary>
        /// Carries the selected ids between requests as text.
        /// </summary>
        public string SerializedPrinterIdList { get; set; }
    }

}
