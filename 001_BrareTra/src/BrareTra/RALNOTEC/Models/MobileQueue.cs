using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// This class serves as a more logically grouped subset of information to return about a queue for
    /// the purpose of managing a mobile print spooler from the queue management portal
    /// </summary>
    public class MobileQueue
    {
        private int _QueueId;
        private int _PhysicalPrinterId;
        /// <summary>
        /// True means the queue holds jobs; false means no hold is set.
        /// </summary>
        private bool _HoldQueue;
        private string _FriendlyName;
        private string _PrinterSpoolName;
        private string _Location;
        private bool _ColorCapable;
        private bool _DuplexCapable;
        /// <summary>
        /// This covers both a queue set offline on purpose and a printer that cannot be detected,
        /// and the flag does not say which.
        /// </summary>
        private bool _Offline;
        private string _GoogleCloudPrinterId;
        private string _GoogleCloudPrinterPublicLink;
        /// <summary>
        /// Left unset, this holds the enum's zero value.
        /// </summary>
        private PAQueueAnonymousOption _OnAnonymousOption;
        private bool _InternationalSizes;

        /// <summary>
        /// The Id of the queue object that gave us this information in the first place
        /// </summary>
        public int QueueId
        {
            get { return _QueueId; }
            set { _QueueId = value; }
        }

        /// <summary>
        /// The Id of the physical printer associated with this queue / comprom object
        /// </summary>
        public int PhysicalPrinterId
        {
            get { return _PhysicalPrinterId; }
            set { _PhysicalPrinterId = value; }
        }

        /// <summary>
        /// Specifies whether the queue is in Hold mode (control being not specifying it's off)
        /// </summary>
        public bool HoldQueue
        {
            get { return _HoldQueue; }
            set { _HoldQueue = value; }
        }

        /// <summary>
        /// The friendly name of the queue that end users will see in the GCP interface (in
        /// the case of mobile print, that is)
        /// </summary>
        public string FriendlyName
        {
            get { return _FriendlyName; }
            set { _FriendlyName = value; }
        }

        /// <summary>
        /// The name of the queue spooler object in the operating system
        /// </summary>
        public string PrinterSpoolName
        {
            get { return _PrinterSpoolName; }
            set { _PrinterSpoolName = value; }
        }

        /// <summary>
        /// The user-programmable location for this mobile printer
        /// </summary>
        public string Location
        {
            get { return _Location; }
            set { _Location = value; }
        }

        /// <summary>
        /// Is this printer color capable (do NOT specify hold states here; use the appropriate methods
        /// on the Copromanagement queue)
        /// </summary>
        public bool ColorCapable
        {
            get { return _ColorCapable; }
            set { _ColorCapable = value; }
        }

        /// <summary>
        /// Is this printer duplex (do NOT specify overrides such as force simplex / force duplex here; 
        /// that should 
        /// be modified via another interface using Queue Management records)
        /// </summary>
        public bool DuplexCapable
        {
            get { return _DuplexCapable; }
            set { _DuplexCapable = value; }
        }

        /// <summary>
        /// Is the queue in an offline state? This may because it's set in to offline mode internally, or
        /// because PWM can't actually detect the printer
        /// </summary>
        public bool Offline
        {
            get { return _Offline; }
            set { _Offline = value; }
        }

        /// <summary>
        /// Returns the GCP printer Id of the mobile printer
        /// </summary>
        public string GoogleCloudPrinterId
        {
            get { return _GoogleCloudPrinterId; }
            set { _GoogleCloudPrinterId = value; }
        }

        /// <summary>
        /// Returns the link that will appear in GCP queues
        /// </summary>
        public string GoogleCloudPrinterPublicLink
        {
            get { return _GoogleCloudPrinterPublicLink; }
            set { _GoogleCloudPrinterPublicLink = value; }
        }

        /// <summary>
        /// What the queue should do with anomymous prints
        /// </summary>
        public PAQueueAnonymousOption OnAnonymousOption
        {
            get { return _OnAnonymousOption; }
            set { _OnAnonymousOption = value; }
        }

        /// <summary>
        /// Whether international page sizes are allowed by this queue
        /// </summary>
        public bool InternationalSizes
        {
            get { return _InternationalSizes; }
            set { _InternationalSizes = value; }
        }

        /// <summary>
        /// Registered with Google Cloud Print (Queue.GoogleAdded), and the cloud registration's state
        /// (Queue.GoogleAutoCreated, GoogleDeleteInProgress, GoogleEula, GoogleQueueName).
        /// </summary>
        public bool SupportsGoogleCloudPrint { get; set; }
        public bool GoogleCloudAutoCreated { get; set; }
        public bool GoogleCloudDeleteInProgress { get; set; }
        public string GoogleCloudEula { get; set; }
        public string GoogleCloudQueueName { get; set; }

        /// <summary>
        /// The names the Google registration gives the spool name (PrinterSpoolName), the colour and
        /// duplex capabilities (ColorCapable, DuplexCapable) and the anonymous option (OnAnonymousOption).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public string Name { get { return PrinterSpoolName; } set { PrinterSpoolName = value; } }
        [Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public bool PrinterColor { get { return ColorCapable; } set { ColorCapable = value; } }
        [Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public bool PrinterDuplex { get { return DuplexCapable; } set { DuplexCapable = value; } }
        [Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore]
        public PAQueueAnonymousOption AnonymousOption { get { return OnAnonymousOption; } }

        /// <summary>
        /// Jobs of the queue go to the anonymous user; guests may print to it.
        /// </summary>
        public bool NoUserAnonymous { get; set; }

        /// <summary>A hub queue, which serves every queue group (Queue.IsCommunityHub).</summary>
        public bool IsGlobalQueue { get; set; }
        public bool AllowGuestJobs { get; set; }

        /// <summary>
        /// What the cloud printer reported when it was registered.
        /// </summary>
        public string OS { get; set; }
        public string PrinterStatus { get; set; }
        public bool PrinterTray { get; set; }
        public List<string> PrinterSupportedPapers { get; set; }
        public bool Ready { get; set; }
    }
}
