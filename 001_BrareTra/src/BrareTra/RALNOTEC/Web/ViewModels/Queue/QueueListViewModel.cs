using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// Queue list grid page; GoogleEnabled tells the view whether Google-related options apply.
    /// </summary>
    public class QueueListViewModel : PA7WebGridPage
    {
        public bool GoogleEnabled { get; set; }

        /// <summary>
        /// The grid's rows from the list's result (its Data: the queues, with their groups; its
        /// SpoolerStatus: the printers of each print server): each queue with the name of its
        /// group and the status its print server reports for its printer.
        /// </summary>
        public static QueueListViewModel Map(dynamic result)
        {
            IEnumerable<DataLayer.Queue> queues = result.Data;
            Dictionary<int, List<SpoolPrinter>> printers = result.SpoolerStatus;

            return new QueueListViewModel
            {
                Items = queues.Select(q => new QueueListItemViewModel
                {
                    QueueId = q.QueueId,
                    PrinterSpoolName = q.PrintSpoolName,
                    QueueType = q.QueueType,
                    Offline = q.Offline,
                    GoogleRegistered = q.GoogleId != null,
                    Groups = q.QueueGroup?.Name,
                    Status = StatusOf(q, printers)
                }).ToList()
            };
        }

        private static string StatusOf(DataLayer.Queue queue, Dictionary<int, List<SpoolPrinter>> printers)
        {
            List<SpoolPrinter> onServer;
            if (!printers.TryGetValue(queue.QueueServerId, out onServer) || onServer == null)
                return SpoolPrinterStatus.ServerOffline.ToString();
            var printer = onServer.FirstOrDefault(p => string.Equals(p.Name, queue.PrintSpoolName, System.StringComparison.OrdinalIgnoreCase));
            return (printer == null ? SpoolPrinterStatus.NotAvailable : printer.Status).ToString();
        }
    }
}
