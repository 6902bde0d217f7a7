/*
 * Holds the form for adding an alias to a queue: the queue id and the chosen physical printer,
 * whose id is validated.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.WebResources.Queue;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class AddAliasViewModel
    {
        public AddAliasViewModel()
        {
        }

        /// <summary>
        /// The form of a new alias of the queue.
        /// </summary>
        public AddAliasViewModel(int queueId)
        {
            QueueId = queueId;
        }

        #region Properties
        public int QueueId { get; set; }
        /// <summary>
        /// A PhysicalPrinterId of 0, the int default when no printer is chosen, fails this range
        /// check and shows AddNoPrinterError.
        /// </summary>
        [Range(1, Int32.MaxValue, ErrorMessageResourceType = typeof(Aliases), ErrorMessageResourceName = "AddNoPrinterError")]
        public int PhysicalPrinterId { get; set; }
        public string PhysicalPrinterName { get; set; }
        #endregion
    }
}
