using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// The copier as the Lexmark cloud registration reads it: its names for the device's key, serial
    /// number, name and address, the account this server talks to the device with, the embedded features
    /// switched on, and the device's registration data (DeviceCustomData, JSON). The account and features
    /// are kept in column EmbeddedSettings (Settings, JSON), the registration data in DeviceCustomData.
    /// </summary>
    public partial class EmbeddedCopier
    {
        [JsonIgnore]
        public int Id { get { return DeviceId; } }

        [JsonIgnore]
        public int CopierId { get { return DeviceId; } }

        [JsonIgnore]
        public string DeviceSerialNumber { get { return SerialNumber; } set { SerialNumber = value; } }

        [JsonIgnore]
        public string DeviceName { get { return Name; } set { Name = value; } }

        [JsonIgnore]
        public string CommunicationHost { get { return Host; } set { Host = value; } }

        [JsonIgnore]
        public string CommunicationUserName { get { return CommunicationUserAuthInfo.UserName; } }

        public CopierAuthInfo CommunicationUserAuthInfo { get; set; } = new CopierAuthInfo();

        public EmbeddedFeatures Features { get; set; } = new EmbeddedFeatures();

        [JsonIgnore]
        public string DeviceCustomData { get; set; }

        /// <summary>
        /// Whether the server's embedded files are to be installed on the device (not kept).
        /// </summary>
        [JsonIgnore]
        public bool InstallEmbeddedFiles { get; set; }

        /// <summary>
        /// The copier's settings (its profile and the rest of its members).
        /// </summary>
        [JsonIgnore]
        public EmbeddedCopier Settings { get { return this; } }
    }

    /// <summary>
    /// The account the server signs in to the device with.
    /// </summary>
    public class CopierAuthInfo
    {
        public CopierAuthOption AuthOption { get; set; } = CopierAuthOption.Account;
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// The embedded features switched on for a device. EnhancedEmbeddedMode above zero: the device runs
    /// in enhanced embedded mode (then ConfigIsWebServicesUser tells whether its account is the web
    /// services user).
    /// </summary>
    public class EmbeddedFeatures
    {
        public bool EnhancedAuditLogs { get; set; }
        public bool HardwareManagement { get; set; }
        public bool ServerlessJobUpload { get; set; }
        public int EnhancedEmbeddedMode { get; set; }
        public bool ConfigIsWebServicesUser { get; set; }
        public bool ExtendedRelayAgentMode { get; set; }
        public bool AllowLoginWithBarcodes { get; set; }
    }

    /// <summary>
    /// The customer's settings the copier screens take: the embedded profiles to choose from.
    /// </summary>
    public class CustomerSettings
    {
        public System.Collections.Generic.List<CopierProfileListItem> Profiles { get; set; } = new System.Collections.Generic.List<CopierProfileListItem>();
    }
}
