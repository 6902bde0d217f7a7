using System.Xml.Serialization;
using System.ComponentModel;

namespace BrareTra.RALNOTEC.ClientServices
{
	/// <summary>
	/// Every public read/write property becomes an XML element, and the class relies on its
	/// implicit parameterless constructor for deserialization. Renaming a property renames its
	/// element, so peers still reading the old name lose the value.
	/// </summary>
	[System.Serializable()]
	public class Printer
	{
	  private int _id;
	  private string _printerName;
	  private string _printerPort;
	  private string _printerHost;
    private string _logicalKey;
    private string _networkShare;
    private string _macAddress;
		private string _location;
		private string _serial;
		private string _manufacturerModel;
		private string _driver;
		private string _driverVersion;
    /// <summary>
    /// Plain bools default to false, so a device whose capabilities were never filled in reads as
    /// neither color nor duplex capable.
    /// </summary>
    private bool _colorCapable;
    private bool _duplexCapable;
    private bool _isVirtual;
    private bool _isRemote;
    private int _secureQueueId;
    /// <summary>
    /// Shared backing store for SecureQueueFlags and SecureQueueFlagsSerialize. Both properties
    /// read and write this one field, so there is no second copy to keep in sync.
    /// </summary>
    private PrinterQueueFlags _secureQueueFlags;

		/// <summary>
		/// Sequentially assigned ID
		/// </summary>
		/// <value>The ID.</value>
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// Hostname of the printer
		/// </summary>
		/// <value>The name of the printer.</value>
		public string Name
		{
			get { return _printerName; }
			set { _printerName = value; }
		}

		/// <summary>
		/// Gets or sets the printer port.
		/// </summary>
		/// <value>The printer port.</value>
		public string Port
		{
			get { return _printerPort; }
			set { _printerPort = value; }
		}

		/// <summary>
		/// Gets or sets the printer host.
		/// </summary>
		/// <value>The printer host.</value>
		public string Host
		{
			get { return _printerHost; }
			set { _printerHost = value; }
		}

    /// <summary>
    /// Gets or sets the logical key.
    /// </summary>
    /// <value>The logical key.</value>
    public string LogicalKey
    {
      get { return _logicalKey; }
      set { _logicalKey = value; }
    }

    /// <summary>
    /// Gets or sets the name of the network place.
    /// </summary>
    /// <value>The name of the network place.</value>
    public string NetworkShare
    {
      get { return _networkShare; }
      set { _networkShare = value; }
    }

    /// <summary>
    /// Gets or sets the MAC address.
    /// </summary>
    /// <value>The MAC address.</value>
    public string MACAddress
    {
      get { return _macAddress; }
      set { _macAddress = value; }
    }

		/// <summary>
		/// Gets or sets the printer location.
		/// </summary>
		/// <value>The printer location.</value>
		public string Location
		{
			get { return _location; }
			set { _location = value; }
		}

		/// <summary>
		/// Gets or sets the printer serial.
		/// </summary>
		/// <value>The printer serial.</value>
		public string Serial
		{
			get { return _serial; }
			set { _serial = value; }
		}

		/// <summary>
		/// Gets or sets the printer manufacturer.
		/// </summary>
		/// <value>The printer manufacturer.</value>
		public string ManufacturerModel
		{
			get { return _manufacturerModel; }
			set { _manufacturerModel = value; }
		}

		/// <summary>
		/// Gets or sets the printer driver.
		/// </summary>
		/// <value>The printer driver.</value>
		public string Driver
		{
			get { return _driver; }
			set { _driver = value; }
		}

		/// <summary>
		/// Gets or sets the printer driver version.
		/// </summary>
		/// <value>The printer driver version.</value>
		public string DriverVersion
		{
			get { return _driverVersion; }
			set { _driverVersion = value; }
		}

    /// <summary>
    /// Gets or sets whether or not the device has set flags indicating that it's color capable
    /// </summary>
    /// <value>The color capable.</value>
    public bool ColorCapable
    {
      get { return _colorCapable; }
      set { _colorCapable = value; }
    }

    /// <summary>
    /// Gets or sets whether the device has set flags indicating that it's duplex capable
    /// </summary>
    /// <value>The duplex capable.</value>
    public bool DuplexCapable
    {
      get { return _duplexCapable; }
      set { _duplexCapable = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is virtual.
    /// </summary>
    /// <value><c>true</c> if this instance is virtual; otherwise, <c>false</c>.</value>
    public bool IsVirtual
    {
      get { return _isVirtual; }
      set { _isVirtual = value; }
    }

    /// <summary>
    /// The stored printer (device) this one was matched to, when known (PrinterMapper maps its name
    /// and id); not sent.
    /// </summary>
    [XmlIgnore, Newtonsoft.Json.JsonIgnore]
    public Models.Printer Device { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is a remote printer (set by Client.)
    /// </summary>
    /// <value><c>true</c> if this instance is remote connection; otherwise, <c>false</c>.</value>
    public bool IsRemoteConnection
    {
      get { return _isRemote; }
      set { _isRemote = value; }
    }

    /// <summary>
    /// Zero when never assigned. It has no companion flag, so a received 0 cannot be told apart
    /// from a value that was never set.
    /// </summary>
    public int SecureQueueId
    {
      get { return _secureQueueId; }
      set { _secureQueueId = value; }
    }

    /// <summary>
    /// Hidden from XML so the flags travel only through SecureQueueFlagsSerialize as a plain
    /// integer. Dropping XmlIgnore would clash with the element name SecureQueueFlags already
    /// claimed by that property.
    /// </summary>
    [XmlIgnore]
    [Description("Queue Flags that are set for the print queue running the Secure Queue driver.")]
    public PrinterQueueFlags SecureQueueFlags
    {
      // The cast in SecureQueueFlagsSerialize does no range check. An integer with bits no
      // PrinterQueueFlags member defines, such as 0x40, is stored and written back as 0x40.
      get { return _secureQueueFlags; }
      set { _secureQueueFlags = value; }
    }

    /// <summary>
    /// Used when serializing the Printer object to XML.
    /// This can't be consumed outside of the binary XML serialization, so is not usable with JSON.
    /// </summary>
    [XmlElement("SecureQueueFlags")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public int SecureQueueFlagsSerialize { get { return (int)_secureQueueFlags; } set { _secureQueueFlags = (PrinterQueueFlags)value; } }
  }
}
