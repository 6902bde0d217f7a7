/*
 * Holds the form for changing a queue's spool printer: the queue, its server, a search text and
 * the chosen printer's names.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class ChangeSpoolPrinterViewModel
    {
        #region Properties
        public int QueueId { get; set; }
        public int QueueServerId { get; set; }
        public string SearchFor { get; set; }
        public string FriendlyName { get; set; }
        public string PrinterSpoolName { get; set; }
        #endregion
    }
}
