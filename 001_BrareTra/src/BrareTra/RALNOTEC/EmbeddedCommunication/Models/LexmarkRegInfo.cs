using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
    /// <summary>
    /// This class is used to send Registration information of the Device
    /// </summary>
    public class LexmarkRegInfo
    {
        /// <summary>
        /// Gets or sets the Authentication ID to be used
        /// </summary>
        public string AuthID { get; set; }

        /// <summary>
        /// Gets or sets the Name of Service
        /// </summary>
        public string AuthName { get; set; }

        /// <summary>
        /// Gets or sets the Admin UserName of the Device
        /// </summary>
        public string AdminUsername { get; set; }

        /// <summary>
        /// Gets or sets the Admin Password of the Device
        /// </summary>
        public string AdminPassword { get; set; }

        /// <summary>
        /// Gets or sets the IP Address of the Device
        /// </summary>
        public string MFPIPOrHost { get; set; }

        /// <summary>
        /// Gets or sets the ESF Version if the device
        /// </summary>
        public string ESFVersion { get; set; }

        /// <summary>
        /// Gets or sets the Client Service URL
        /// <example>http://203.0.113.1/clientservice</example>
        /// </summary>
        public string ClientServicesUrl { get; set; }

        /// <summary>
        /// Gets or sets the LogLevel of the device
        /// </summary>
        public LexmarkLogLevel LogLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the device will be auto registered or not.
        /// Default value is True
        /// </summary>
        public bool IsAutomaticallyRegistered { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the service will unlock the device when the 
        /// device looses connection with the client service.
        /// Default value is True
        /// </summary>
        public bool UnlockOnNetworkDisconnect { get; set; } = true;
    }
}
