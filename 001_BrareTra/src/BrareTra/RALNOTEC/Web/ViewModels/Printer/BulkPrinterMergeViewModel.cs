using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    /// <summary>
    /// Merges the printers in MergeFrom into the single device identified by MergeTo.
    /// </summary>
    public class BulkPrinterMergeViewModel
    {
        public List<PrinterListItem> MergeFrom { get; set; }
        public PrinterListItem MergeToDevice { get; set; }
        public int MergeTo { get; set; }
        public List<int> PrintersToMerge { get; set; }
        /// <summary>
        /// Carries the selected ids between requests as text.
        /// </summary>
        public string SerializedPrinterIdList { get; set; }
        public string TextFilter { get; set; }
        /// <summary>
        /// The two printers to merge: the second goes into the first.
        /// </summary>
        public int[] SelectedPrinters { get; set; }
        /// <summary>
        /// How closely the second printer matches the first, in percent.
        /// </summary>
        public int PercentMatch { get; set; }
        public bool ConfirmMerge { get; set; }

    }

}
