/*
 * Holds a printer merge request: MergeFrom lists the source printers and MergeTo is the single
 * target. Both start null and carry no validation, so an empty source list, or a target that is
 * also one of the sources, is not rejected here.
 */
using BrareTra.RALNOTEC.WebResources.Printer;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{
    public class MergeViewModel
    {
        private List<PrinterListItem> _MergeFrom;
        private PrinterListItem _MergeTo;

        /// <summary>
        /// Merge from these printers...
        /// </summary>
        public List<PrinterListItem> MergeFrom
        {
            get { return _MergeFrom; }
            set { _MergeFrom = value; }
        }

        /// <summary>
        /// Merge into this printer...
        /// </summary>
        public PrinterListItem MergeTo
        {
            get { return _MergeTo; }
            set { _MergeTo = value; }
        }
    }
}
