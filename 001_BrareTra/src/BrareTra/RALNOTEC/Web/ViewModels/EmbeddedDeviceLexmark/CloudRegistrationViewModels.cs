using System.Collections.Generic;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark
{
    /// <summary>
    /// How a Lexmark device is added: read from the device at its address (Automatic) or found in the
    /// Lexmark cloud by its serial number and PIN (Manual).
    /// </summary>
    public enum EmbeddedDeviceLexmarkCommunication
    {
        Automatic,
        Manual
    }

    public class AutomaticCommunicationViewModel
    {
        public string Name { get; set; }
        public string MfpIpOrHost { get; set; }
        public string MfpUserId { get; set; }
        public string MfpPassword { get; set; }
        public string ClientServicesUrl { get; set; }
        /// <summary>
        /// A guest (service) account is created on the device first.
        /// </summary>
        public bool CreateServiceAccount { get; set; }
    }

    public class ManualCommunicationViewModel
    {
        public string Name { get; set; }
        public string SerialNumber { get; set; }
        public string DevicePin { get; set; }
        public bool UserIsGuest { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
    }

    public partial class CreateViewModel
    {
        public EmbeddedDeviceLexmarkCommunication Communication { get; set; }
        public AutomaticCommunicationViewModel AutomaticCommunication { get; set; } = new AutomaticCommunicationViewModel();
        public ManualCommunicationViewModel ManualCommunication { get; set; } = new ManualCommunicationViewModel();
    }

    /// <summary>
    /// The copier registered with the Lexmark cloud by the device's PIN, with the customer's details.
    /// </summary>
    public partial class RegisterViewModel
    {
        public int Id { get { return DeviceId; } set { DeviceId = value; } }
        public int CopierId { get; set; }
        public string Name { get; set; }
        public string DeviceRegPin { get; set; }
        public string ClientName { get; set; }
        public string ClientNumber { get; set; }
        public string Location { get; set; }
        public string Administrator { get; set; }
        public string Email { get; set; }
        public string Telephone1 { get; set; }
        public string Telephone2 { get; set; }
        public bool TechSupportLocalOnly { get; set; }
        public string DeviceHelpInfo { get; set; }
        public List<SelectListItem> APIServers { get; set; } = new List<SelectListItem>();
    }

    /// <summary>
    /// The device's account and the embedded features switched on.
    /// </summary>
    public partial class ConfigureViewModel
    {
        public int Id { get { return DeviceId; } set { DeviceId = value; } }
        public int CopierId { get; set; }
        public CopierAuthOption AuthOption { get; set; }
        public bool? ConfigIsWebServicesUser { get; set; }
        public List<SelectListItem> ProfileOptions { get; set; } = new List<SelectListItem>();
        public int ProfileId { get; set; }
        public string CommunicationUserName { get; set; }
        public string CommunicationUserPassword { get; set; }
        public CopierAuthOption CommunicationUserAuthOption { get; set; }
        public bool EnhancedAuditLogsEnabled { get; set; }
        public bool HardwareManagementEnabled { get; set; }
        public bool ServerlessJobUploadEnabled { get; set; }
        public bool EnhancedEmbeddedModeEnabled { get; set; }
        public bool ExtendedRelayAgentModeEnabled { get; set; }
        public bool AllowLoginWithBarcodes { get; set; }
    }
}
