/*
 * Holds one printer's list-row data: the owning company, how the printer is reached, its identity
 * and location, its profile, and flags for membership and capabilities. Every property is a plain
 * get/set over its own private field with no checks, so nulls, empty strings and zero ids are
 * stored as given. GetFormattedName builds display text from Name and CompanyName. GetSampleItem
 * hands out one shared example instance.
 */
namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The PrinterListItem class is used to define all Printer entity list item details saved in the database
    /// </summary>
    public class PrinterListItem
    {
        /// <summary>
        /// Company Details
        /// </summary>
        private int _companyId;
        private string _companyName;

        /// <summary>
        /// Physical Printer Details
        /// </summary>
        private int _deviceId;
        /// <summary>
        /// Until it is set, this holds the enum's default value, the member equal to zero.
        /// </summary>
        private PAPrintConnectType _connectionType;
        private string _name;
        private string _host;
        /// <summary>
        /// The port is kept as text and is never parsed or range-checked here.
        /// </summary>
        private string _port;
        private string _macAddress;
        private string _assetNumber;
        private string _location;
        private string _sharedAs;
        private bool _manuallyCreatedPrinter;
        private string _manufacturerModel;
        private string _printerProfileName;
        private int _printerProfileId;

        /// <summary>
        /// The explicit and implicit membership flags are independent, so nothing here stops both
        /// from being true or both from being false.
        /// </summary>
        private bool _isExplicitMember;
        private bool _isImplicitMember;
        private bool _enhancedMatchingDevice;
        private bool _colorDevice;
        private bool _duplexDevice;

        /// <summary>
        /// Shared across all callers and filled in on the first GetSampleItem call only.
        /// </summary>
        private static PrinterListItem _sampleItem;

        public int CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }


        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        public int DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        public PAPrintConnectType ConnectionType
        {
            get { return _connectionType; }
            set { _connectionType = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string MACAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }


        public string AssetNumber
        {
            get { return _assetNumber; }
            set { _assetNumber = value; }
        }

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public string SharedAs
        {
            get { return _sharedAs; }
            set { _sharedAs = value; }
        }

        public bool ManuallyCreatedPrinter
        {
            get { return _manuallyCreatedPrinter; }
            set { _manuallyCreatedPrinter = value; }
        }

        public string ManufacturerModel
        {
            get { return _manufacturerModel; }
            set { _manufacturerModel = value; }
        }

        public string PrinterProfileName
        {
            get { return _printerProfileName; }
            set { _printerProfileName = value; }
        }

        public int PrinterProfileId
        {
            get { return _printerProfileId; }
            set { _printerProfileId = value; }
        }

        public bool IsExplicitMember
        {
            get { return _isExplicitMember; }
            set { _isExplicitMember = value; }
        }

        public bool IsImplicitMember
        {
            get { return _isImplicitMember; }
            set { _isImplicitMember = value; }
        }

        public bool EnhancedMatchingDevice
        {
            get { return _enhancedMatchingDevice; }
            set { _enhancedMatchingDevice = value; }
        }

        public bool ColorDevice
        {
            get { return _colorDevice; }
            set { _colorDevice = value; }
        }

        public bool DuplexDevice
        {
            get { return _duplexDevice; }
            set { _duplexDevice = value; }
        }

        /// <summary>
        /// A null Name is treated as empty. The company prefix is added only when showCompanyName
        /// is true and CompanyName is non-empty. For example, CompanyName "Sales" with Name
        /// "Printer ABC" gives "Sales - Printer ABC" when the flag is true and "Printer ABC" when
        /// it is false. A null Name with the flag true gives "Sales - ".
        /// </summary>
        public string GetFormattedName(bool showCompanyName = false)
        {
            string name = Name ?? string.Empty;
            if (showCompanyName && !string.IsNullOrEmpty(CompanyName))
            {
                return CompanyName + " - " + name;
            }
            return name;
        }

        public PrinterListItem() { }

        /// <summary>
        /// The instance is created lazily on the first call and then reused, so every caller gets
        /// the same object. Because its setters are public, a change made by one caller is seen by
        /// all later callers.
        /// </summary>
        internal static PrinterListItem GetSampleItem() { if (_sampleItem == null) { _sampleItem = new PrinterListItem { DeviceId = 2, Name = "Printer ABC", Host = "127.0.0.1" }; } return _sampleItem; }
    }
}
