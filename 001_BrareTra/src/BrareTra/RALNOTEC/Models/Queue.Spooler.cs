namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A queue as the release service's spool monitor watches it: the print server's queue of that
    /// name, whose jobs a secure queue holds for release.
    /// </summary>
    public partial class Queue
    {
        /// <summary>
        /// The print server (its host name) the queue is on.
        /// </summary>
        public string ServerName => Server?.Host;

        /// <summary>
        /// The spooler's name of the queue.
        /// </summary>
        public string Name => PrinterSpoolName;

        public string QueueName => PrinterSpoolName;

        /// <summary>
        /// The printer a held job is sent to when released.
        /// </summary>
        public string PrinterName => RouteToQueue?.PrinterSpoolName ?? PrinterSpoolName;

        /// <summary>
        /// Jobs printed to the queue are held until released.
        /// </summary>
        public bool SecureJob => QueueType == PAQueueType.SecureHold;

        /// <summary>
        /// The queue's location: the name of its load balance group.
        /// </summary>
        public string QueueGroup => LoadBalanceGroup?.Name;

        /// <summary>
        /// The page where the user releases the queue's held jobs.
        /// </summary>
        public string URLRelease { get; set; }

        /// <summary>
        /// The request the rules attach to the queue's jobs.
        /// </summary>
        public string Request { get; set; }

        /// <summary>
        /// The queue's driver on the print server, where a third-party accounting process handles
        /// its jobs; none when the queue is ours alone.
        /// </summary>
        public ServerQueueDriver ServerQueueDriver { get; set; }
    }

    public class ServerQueueDriver
    {
        public PaperCutProcess PaperCutProcess { get; set; }
        public bool PrintatPrinter { get; set; }
        public string PaperCutPrinter { get; set; }
    }

    public enum PaperCutProcess
    {
        Off = 0,
        Track,
        Hold
    }
}
