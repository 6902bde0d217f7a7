using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// A queue as the print client's release list shows it (the client web API's QueuesController):
    /// its name, server, group order, printer and health.
    /// </summary>
    public partial class Queue
    {
        public string Name => PrintSpoolName;

        /// <summary>
        /// The queue's id, as the embedded device screen's release queue form reads it.
        /// </summary>
        public int Id => QueueId;

        public string Description => QueueServer == null ? PrintSpoolName : PrintSpoolName + " (" + QueueServer.Host + ")";

        /// <summary>The place of the queue's group in the list of groups (QueueService.GetUserQueues).</summary>
        [NotMapped]
        public int GroupingOrderWeight { get; set; }

        /// <summary>Not stored in this schema: PDFs go to the queue as they are.</summary>
        [NotMapped]
        public bool SendMimePdfs { get; set; }

        /// <summary>Not stored in this schema: only online printers count for the queue's health.</summary>
        [NotMapped]
        public bool IncludeFaultPrinters { get; set; }

        /// <summary>The printer the queue prints to, when it has one (QueueService.GetUserQueues).</summary>
        [NotMapped]
        public List<Printer> Printers { get; set; } = new List<Printer>();

        /// <summary>The print server's printer the queue prints to: its spool name, and its printer's id
        /// (SpoolPrinter.Id is the id of this program's printer; -1 for a queue bound to none).</summary>
        /// <summary>The queue's server as QueueService.GetQueue reads it along (none: a server of the spooler kind).</summary>
        [NotMapped]
        public ApiServer ApiServer { get { return apiServer ?? (apiServer = new ApiServer()); } set { apiServer = value; } }
        private ApiServer apiServer;

        /// <summary>The queue's mobile print settings: anonymous jobs, a custom field asked for each job.</summary>
        public PAQueueAnonymousOption OnAnonymousOption { get; set; }
        public bool RequireCustomFieldEntry { get; set; }

        [NotMapped]
        public int ApiServerId { get { return QueueServerId; } set { QueueServerId = value; } }

        /// <summary>The printers of the queue's print server, and the printers that are its aliases (as the queue screen reads them along).</summary>
        [NotMapped]
        public List<ClientServices.SpoolPrinter> SpoolPrinters { get; set; } = new List<ClientServices.SpoolPrinter>();
        [NotMapped]
        public List<QueueAliasListItem> Aliases { get; set; } = new List<QueueAliasListItem>();

        [NotMapped]
        public ClientServices.SpoolPrinter SpoolPrinter => new ClientServices.SpoolPrinter { Name = PrintSpoolName, Id = PrinterId ?? -1 };

        public bool IsActive()
        {
            return !Offline;
        }

        public string GetQueueHealthScoreString()
        {
            return Offline ? "0" : "100";
        }

        /// <summary>Offline or Online; with requirePrinter, a queue that prints to no printer has no printer.</summary>
        public string GetHealthCondition(bool requirePrinter)
        {
            if (Offline)
                return "Offline";
            return requirePrinter && PrinterId == null ? "No printer" : "Online";
        }

        /// <summary>The icons of the queue's state: offline, held jobs, a card reader.</summary>
        public List<string> GetQueueStatusIcons()
        {
            var icons = new List<string>();
            if (Offline)
                icons.Add("offline");
            if (QueueType == PAQueueType.SecureHold)
                icons.Add("secure");
            if (!string.IsNullOrEmpty(ReleaseCardReaderIPAddress))
                icons.Add("cardreader");
            return icons;
        }
    }

    public partial class QueueGroup
    {
        /// <summary>The name the release list shows for the group.</summary>
        [NotMapped]
        public string Renamed { get; set; }

        /// <summary>The group's place in the release list (QueueService.GetQueueGroups: by name).</summary>
        [NotMapped]
        public int OrderWeight { get; set; }
    }
}
