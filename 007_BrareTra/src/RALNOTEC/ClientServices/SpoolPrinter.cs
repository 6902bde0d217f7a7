namespace BrareTra.RALNOTEC.ClientServices
{
    using System.Collections.Generic;
    using System.Linq;
    using BrareTra.RALNOTEC.Models;
    using Queue = BrareTra.RALNOTEC.DataLayer.Queue;

    /// <summary>
    /// A printer of a print server's spooler as the client web API lists it (SpoolPrintersController):
    /// its spool name, the host that serves it and the queues that print to it; and as the spool
    /// printer client reads it from the print server (the queue screen): the fields of the spooler's
    /// printer record (RALNOTEC_WINDOWS_PRINTER) it shows.
    /// </summary>
    public class SpoolPrinter
    {
        public string Name { get; set; }
        public string PrinterName { get; set; }
        public string PrinterHostName { get; set; }
        public List<MobileQueue> Queues { get; set; }
        public string Host { get; set; }
        public string Port { get; set; }
        public string Model { get; set; }
        public string ShareName { get; set; }
        public string Driver { get; set; }
        public string LocalName { get; set; }
        public SpoolPrinterStatus Status { get; set; }
        public string StatusString => Status.ToString();
        // a release queue's printer and its health (QueuesController)
        public int Id { get; set; }
        public string HealthScore { get; set; }
        public string Condition { get; set; }
        public bool Enabled { get; set; }
        public string NexudusId { get; set; }
        public int? SettingsId { get; set; }
        public SpoolSound SoundSettings { get; set; }

        public static SpoolPrinter FromQueue(Queue queue, IEnumerable<ApiServer> servers)
        {
            return FromQueues(new[] { queue }, servers).First();
        }

        /// <summary>One spool printer per spool name and host (of the queue's server among servers),
        /// with the queues that print to it.</summary>
        public static List<SpoolPrinter> FromQueues(IEnumerable<Queue> queues, IEnumerable<ApiServer> servers)
        {
            var hosts = servers.ToDictionary(s => s.ApiServerId, s => s.Host);
            return queues.GroupBy(q => new { q.PrintSpoolName, Host = hosts.ContainsKey(q.QueueServerId) ? hosts[q.QueueServerId] : null })
                .Select(g => new SpoolPrinter { Name = g.Key.PrintSpoolName, PrinterName = g.Key.PrintSpoolName, PrinterHostName = g.Key.Host, Queues = g.Select(q => q.ToMobileQueue()).ToList() })
                .ToList();
        }
    }

    /// <summary>The sound the print client plays when a job is released to the printer.</summary>
    public class SpoolSound
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
    }
}
