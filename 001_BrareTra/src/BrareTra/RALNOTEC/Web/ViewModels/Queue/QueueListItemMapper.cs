/*
 * Turns stored queues into the rows of a queue list, one row per queue in input order, with
 * display text for port, port type, printer, queue type and status. A missing link along the port
 * chain gives null rather than an error.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class QueueListItemMapper
    {
        

        public List<QueueListItemViewModel> MapToModel(List<BrareTra.RALNOTEC.Models.Queue> queues, List<BrareTra.RALNOTEC.ClientServices.QueueStatus> statuses)
        {
            // A null queues list throws when ToList runs the query; an empty one gives an empty
            // list.
            return (from i in queues
                    select new QueueListItemViewModel()
                    {
                        Id = i.Id,
                        Alias = i.Alias,
                        PortName = i.PortName != null ? i.PortName.PortName : null,
                        PortType = i.PortName != null ? i.PortName.PortTypeType != null ? i.PortName.PortTypeType.Description : null : null,
                        Printer = i.PortName != null ? i.PortName.Printer != null ? i.PortName.Printer.DisplayName : null : null,
                        QueueNumber = i.QueueNumber,
                        QueueTypeName = i.PaQueueType.HasValue ? PAQueueTypeDescription.GetDescription((PAQueueType)i.PaQueueType) : "",
                        QueueTypeValue = i.QueueType,
                        Status = QueueStatusDescription.GetDescription((QueueStatus)i.Status)
                    }).ToList();
        }

        private string GetBulkEditSettings(bool rpsEnabled, bool googleEnabled)
        {
            // The four flag pairs map to three texts: (true, false) falls to the else branch and
            // also reads as all settings enabled.
            if (rpsEnabled && googleEnabled)
                return "All settings enabled for this queue";
            else if (!rpsEnabled && googleEnabled)
                return "Only non-RPS and Google settings enabled for this queue";
            else if (!rpsEnabled && !googleEnabled)
                return "Only non-RPS settings enabled for this queue";
            else
                return "All settings enabled for this queue";
        }
    }
}
