using BrareTra.RALNOTEC.RicohRegistration.Enums;
using System.Xml.Linq;

namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    ///     Represents device information retrieved from the device itself. 
    /// </summary>
    public class DeviceInformation
    {
        #region Public Properties

        /// <summary>
        ///     Gets the kind of device. 
        /// </summary>
        public DeviceKind DeviceKind { get; private set; }

        /// <summary>
        ///     The kind of device (DeviceKind). 
        /// </summary>
        public DeviceKind Kind { get { return DeviceKind; } }

        /// <summary>
        ///     Gets the model name. 
        /// </summary>
        public string Model { get; private set; }

        /// <summary>
        ///     Gets the serial number. 
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether the device uses Java Embedded. 
        /// </summary>
        public bool UsesJavaEmbedded
        {
            // Derived from the kind alone: every kind not needing SOP tools, including Unknown,
            // counts as Java Embedded.
            get { return this.DeviceKind.RequiresSOPTools() == false; }
        }

        /// <summary>
        ///     Gets a value indicating whether the device uses Java Tools. 
        /// </summary>
        public bool UsesJavaTools
        {
            // Always the opposite of UsesJavaEmbedded, so exactly one of the two is true.
            get { return this.UsesJavaEmbedded == false; }
        }

        /// <summary>
        /// The device's legacy reporting settings, its SmartSDK packages and its report setting.
        /// </summary>
        public DeviceSetting DeviceSetting { get; set; }

        public System.Collections.Generic.List<EmbeddedPackage> EmbeddedPackages { get; set; }

        public ReportSetting ReportSetting { get; set; }

        #endregion
        #region Public Methods

        /// <summary>
        ///     Parses the given raw data retrieved from the device. 
        /// </summary>
        /// <param name="data">
        ///     The raw data retrieved from the device.
        /// </param>
        /// <returns>
        ///     A <see cref="DeviceInformation"/>. 
        /// </returns>
        public static DeviceInformation Parse(string data)
        {
            // The "device-attributes" element and its three children must all exist, or the
            // chained Element calls return null and Value throws.
            XElement deviceInformationElement = XElement.Parse(data);
            string deviceKindElement = deviceInformationElement.Element("device-attributes").Element("device-kind").Value;
            string modelElement = deviceInformationElement.Element("device-attributes").Element("model").Value;
            string serialNumberElement = deviceInformationElement.Element("device-attributes").Element("serial-number").Value;

            // Only the exact text "MFP" maps to a known kind; any other value, including different
            // case, gives Unknown. Model and serial number are kept verbatim.
            return new DeviceInformation
            {
                DeviceKind = deviceKindElement == "MFP" ? DeviceKind.RicohAficioMPC5503 : DeviceKind.Unknown,
                Model = modelElement,
                SerialNumber = serialNumberElement
            };
        }

        #endregion
    }
}
