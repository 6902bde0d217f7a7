using System;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Copier settings are serialized, so the Xerox configuration type is registered here for SOAP
    /// serialization of the configuration it carries.
    /// </summary>
    [Serializable()]
    [SoapInclude(typeof(XeroxEmbeddedConfiguration))]
    public class XeroxEmbeddedCopier : EmbeddedCopier
    {
        /// <summary>
        /// Default constructor. Serialized copier objects require a parameterless constructor, but do not have to do anything.
        /// </summary>
        public XeroxEmbeddedCopier()
        {
        }

        /// <summary>
        /// Indicates if the protocol implementation automatically retrieved and stored the serial number for the machine. If true, a required configuration parameter has been omitted by the administrator.
        /// </summary>
        public override bool AutoSerialNumber
        {
            // Always true: the device reports its own serial number, so the administrator need not
            // enter one.
            get { return true; }
        }

        /// <summary>
        /// Flags if this copier can be registered remotely, by automatically pushing application and configuration settings to the device.
        /// </summary>
        public override bool CanRemoteRegister
        {
            // Always true, so the service may push application and configuration settings to these
            // devices.
            get { return true; }
        }
    }
}
