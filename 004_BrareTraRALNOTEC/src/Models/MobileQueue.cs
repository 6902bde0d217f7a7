namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Provides a mini-queue class to ensure that mobile print jobs
    /// can support Google Print, AirPrint and Mopria standards.
    /// </summary>
    public class MobileQueue
    {
        #region Public Properties

        /// <summary>
        /// The Id of the queue in the database.
        /// </summary>
        public int QueueId { get; set; } = 0;

        /// <summary>
        /// The Id of the physical printer attached to the queue.
        /// </summary>
        public int PhysicalPrinterId { get; set; } = 0;

        /// <summary>
        /// Determines whether the queue is held. If the queue
        /// is held, it will not print jobs.
        /// </summary>
        public bool HoldQueue { get; set; } = true;

        /// <summary>
        /// The friendly name of the queue.
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// The name of the spooling target on the physical
        /// printer.
        /// </summary>
        public string PrinterSpoolName { get; set; }

        /// <summary>
        /// The physical location of the queue (sent to the mobile
        /// server.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Determines if the queue can print in colour.
        /// </summary>
        public bool ColorCapable { get; set; } = true;

        /// <summary>
        /// Determines if the queue can print duplex.
        /// </summary>
        public bool DuplexCapable { get; set; } = true;

        /// <summary>
        /// Determines if the queue allows for offline
        /// release of jobs.
        /// </summary>
        public bool Offline { get; set; } = true;

        /// <summary>
        /// The Google Cloud Printer identifier. If the
        /// printer is not registered with GCP, then this
        /// will be a blank string.<p />
        /// This is returned by the MobileQueue on
        /// successfull exeuction of a GCP printer
        /// registration. <p />
        /// Do not set this property.
        /// </summary>
        public string GoogleCloudPrinterId { get; set; }

        /// <summary>
        /// The Google Cloud Printer public identifier link. If the
        /// printer is not registered with GCP, then this
        /// will be a blank string.<p />
        /// Do not set this property.
        /// </summary>
        public string GoogleCloudPrinterPublicLink { get; set; }

        /// <summary>
        /// Defines whether the queue allows anonymous releases.
        /// </summary>
        public PAQueueAnonymousOption OnAnonymousOption { get; set; }

        /// <summary>
        /// Defines whether the queue supports international sizes.
        /// </summary>
        public bool InternationalSizes { get; set; } = true;
        #endregion
    }
}
