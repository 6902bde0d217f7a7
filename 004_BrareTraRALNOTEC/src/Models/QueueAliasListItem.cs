/*
 * Describes a queue alias row by the physical printer it points to: id, name, connection type,
 * host, port and share name, each stored as given with no checks. GetSampleItem lazily creates and
 * then reuses one shared example instance, so all callers get the same object.
 */
namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The QueueAliasListItem class is used to define all Queue Alias entity list item details saved in the database
    /// </summary>
    public class QueueAliasListItem
    {
        /// <summary>
        /// Physical Printer Details
        /// </summary>
        private int _physicalPrinterId;
        private string _physicalPrinterName;
        /// <summary>
        /// Holds the enum's zero value until it is assigned.
        /// </summary>
        private PAPrintConnectType _physicalPrinterConnectType;
        private string _physicalPrinterHost;
        private string _physicalPrinterPort;
        private string _physicalPrinterSharedAs;

        private static QueueAliasListItem _sampleItem;

        public int PhysicalPrinterId
        {
            get { return _physicalPrinterId; }
            set { _physicalPrinterId = value; }
        }

        public string PhysicalPrinterName
        {
            get { return _physicalPrinterName; }
            set { _physicalPrinterName = value; }
        }

        public PAPrintConnectType PhysicalPrinterConnectType
        {
            get { return _physicalPrinterConnectType; }
            set { _physicalPrinterConnectType = value; }
        }

        public string PhysicalPrinterHost
        {
            get { return _physicalPrinterHost; }
            set { _physicalPrinterHost = value; }
        }

        public string PhysicalPrinterPort
        {
            get { return _physicalPrinterPort; }
            set { _physicalPrinterPort = value; }
        }

        public string PhysicalPrinterSharedAs
        {
            get { return _physicalPrinterSharedAs; }
            set { _physicalPrinterSharedAs = value; }
        }

        public QueueAliasListItem() { }

        /// <summary>
        /// Only the id, name and host are set. The connection type stays at the enum's zero value,
        /// and port and share name stay null.
        /// </summary>
        internal static QueueAliasListItem GetSampleItem() { if (_sampleItem == null) { _sampleItem = new QueueAliasListItem { PhysicalPrinterId = 2, PhysicalPrinterName = "Printer ABC", PhysicalPrinterHost = "127.0.0.1" }; } return _sampleItem; }
    }
}
