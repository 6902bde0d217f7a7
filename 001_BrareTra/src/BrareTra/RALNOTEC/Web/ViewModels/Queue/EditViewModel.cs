/*
 * Holds the data for a form that edits one print queue, plus the request and result types for
 * looking up which spool printer a queue should print to. The constructor that takes a
 * `DataLayer.Queue` fills only some properties. The dropdown lists, the other group and route ids,
 * the status fields and the nested settings are left at their defaults for other code to set.
 * Validation attributes on the name and the card reader settings are checked when MVC binds a
 * posted form.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using System.Web.Optimization;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Resources;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class EditViewModel
    {
        public int QueueId { get; set; }
        /// <summary>
        /// MVC model validation rejects a null, empty or whitespace-only value here, using the
        /// resource string named `ValidFriendlyName` as the message.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(RALNOTEC.Models.Resources.Queue), ErrorMessageResourceName = "ValidFriendlyName")]
        public string FriendlyName { get; set; }
        public PAQueueType QueueType { get; set; }
        public bool Offline { get; set; }
        public bool ShowRemotePrint { get; set; }
        public bool RemotePrintEnabled { get; set; }
        public string PrinterSpoolName { get; set; }
        /// <summary>The print server's printer the queue prints to.</summary>
        public ClientServices.SpoolPrinter SpoolPrinter { get; set; }

        /// <summary>
        /// Lets MVC model binding create the object from posted form values. Every property then
        /// starts at its default: null, 0 or false.
        /// </summary>
        public EditViewModel()
        {
        }

        /// <summary>The queue's own fields.</summary>
        public EditViewModel(DataLayer.Queue queue)
        {
            QueueId = queue.QueueId;
            QueueType = queue.QueueType;
            Offline = queue.Offline;
            PrinterSpoolName = queue.PrintSpoolName;
            // The queue's `QueueGroupId` becomes `CompatibilityGroupId`. `LoadBalanceGroupId` and
            // the route ids stay 0, and `FriendlyName` stays null.
            CompatibilityGroupId = queue.QueueGroupId;
            SpoolPrinter = queue.SpoolPrinter;
        }

        /// <summary>
        /// These are null until they are assigned. None of the constructors fills them.
        /// </summary>
        public List<SelectListItem> PrinterSpoolList { get; set; }

        public int CompatibilityGroupId { get; set; }
        public List<SelectListItem> CompatibilityGroupList { get; set; }

        public int LoadBalanceGroupId { get; set; }
        public List<SelectListItem> LoadBalanceGroupList { get; set; }

        public int RouteToServerId { get; set; }
        public List<SelectListItem> RouteServerList { get; set; }

        public int RouteToQueueId { get; set; }
        public List<SelectListItem> RouteQueueList { get; set; }

        public int PhysicalPrinterId { get; set; }
        public string PhysicalPrinterName { get; set; }
        
        public PAQueueMatchOption MatchOption { get; set; }
        public bool ShowInReleaseList { get; set; }
        public bool SecureHoldAsk { get; set; }

        public string SharedAs { get; set; }
        public string Health { get; set; }
        public int NumQueueJobs { get; set; }
        public string Status { get; set; }
        
        public MobileSettingsViewModel MobileSettings { get; set; }
        public List<AliasListItemViewModel> Aliases { get; set; }
        
        
        //Remote Print
        public List<RemotePrintServiceUserViewModel> RemotePrintServiceUsers { get; set; }

        public int ReleaseEmbeddedId { get; set; }
        public string ReleaseEmbeddedName { get; set; }

        [IPAddress(AllowEmpty = true, ErrorMessageResourceType = typeof(RALNOTEC.Models.Resources.Queue), ErrorMessageResourceName = "ValidReaderIPAddress")]
        public string ReleaseCardReaderIPAddress { get; set; }
        /// <summary>
        /// `RangeAttribute` passes a null value, so leaving the port blank is valid. A value of 0
        /// or 70000 fails with the `ValidReaderIPPort` message.
        /// </summary>
        [Range(1, 65535, ErrorMessageResourceType = typeof(RALNOTEC.Models.Resources.Queue), ErrorMessageResourceName = "ValidReaderIPPort")]
        public int? ReleaseCardReaderIPPort { get; set; }


        public string UserModified { get; set; }
        /// <summary>
        /// If this is never set, it holds `DateTime.MinValue`.
        /// </summary>
        public DateTime DateModified { get; set; }
    }

    /// <summary>The spool printer a queue is to print to: its name, the queue (0: a new one) and the queue's server.</summary>
    public class MatchPrinterQuery
    {
        public string QueueName { get; set; }
        public int QueueId { get; set; }
        public int ApiServerId { get; set; }
    }

    /// <summary>
    /// Bundles the outcome of a printer lookup. `Validation` sits beside the matched logical
    /// printer, physical printer and spool information, which may be null when nothing is assigned.
    /// </summary>
    public class MatchPrinterResult
    {
        public ValidateResult Validation { get; set; }
        public RALNOTEC.Models.LogicalPrinter LogicalPrinter { get; set; }
        public RALNOTEC.Models.Printer PhysicalPrinter { get; set; }
        public ClientServices.SpoolPrinter SpoolInfo { get; set; }
        /// <summary>The queue bound to the matched spool printer.</summary>
        public DataLayer.Queue Printer { get; set; }
    }
}
