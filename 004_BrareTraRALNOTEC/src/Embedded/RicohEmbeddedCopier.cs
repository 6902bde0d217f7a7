using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Ricoh copier with no behaviour beyond the base embedded copier.
    /// </summary>
    public class RicohEmbeddedCopier : EmbeddedCopier
    {
        public RicohEmbeddedCopier()
        {
        }

        /// <summary>
        /// A Ricoh copier as a create form gives it: its device's address and administrator, its configuration.
        /// </summary>
        public RicohEmbeddedCopier(IRicohCopierSource source) : base(PACopierType.RicohEmbedded)
        {
            Name = source.Name;
            Host = source.MFPIPOrHost;
            SerialNumber = source.SerialNumber;
            ProfileId = source.ProfileId;
            RegInfo = new RicohRegInfo { MachineAddress = source.MFPIPOrHost, AdminUsername = source.MFPAdminLoginName, AdminPassword = source.MFPAdminPassword, InstallationPassword = source.MFPInstallationPassword, InactivityTimeout = source.InactivityTimeout, LogLevel = source.LogLevel, SerialNumber = source.SerialNumber };
            // a level not given is the devices' default (Normal)
            Configuration = new RicohEmbeddedConfiguration { MFPHostOrIP = source.MFPIPOrHost, ClientServicesUrl = source.ClientServicesUrl, LogLevel = source.LogLevel == 0 ? RicohEmbeddedLogLevel.Normal : source.LogLevel, InactivityTimeout = source.InactivityTimeout, IsAutomaticallyRegistered = source.UseAutomaticRegistration };
        }

        /// <summary>
        /// A stored Ricoh copier with its configuration; its registration reaches the device at the copier's address.
        /// </summary>
        public RicohEmbeddedCopier(EmbeddedDeviceRecord device) : base(PACopierType.RicohEmbedded)
        {
            var copier = device.Device;
            DeviceId = copier.DeviceId;
            Name = copier.Name;
            Host = copier.Host;
            SerialNumber = copier.SerialNumber;
            ProfileId = copier.ProfileId;
            Configuration = device.RicohConfiguration ?? new RicohEmbeddedConfiguration { MFPHostOrIP = copier.Host };
            RegInfo = new RicohRegInfo { Id = copier.DeviceId, MachineAddress = Configuration.MFPHostOrIP ?? copier.Host, InactivityTimeout = Configuration.InactivityTimeout, LogLevel = Configuration.LogLevel, SerialNumber = copier.SerialNumber };
        }

        public RicohEmbeddedConfiguration Configuration { get; set; }

        public RicohRegInfo RegInfo { get; set; }

        /// <summary>
        /// The copier whose configuration and registration are stored (this one).
        /// </summary>
        public RicohEmbeddedCopier embeddedCopier => this;

        /// <summary>
        /// With automatic registration the device is reached: its serial number (the one given, if any, must match) is taken.
        /// </summary>
        public async Task<ValidateResult> ValidateRemoteAsync()
        {
            var result = Validate();
            if (!result.Success || !Configuration.IsAutomaticallyRegistered)
                return result;
            var device = await new RicohService().GetSerialNumber(RegInfo);
            if (!device.Success)
                return device;
            SerialNumber = RegInfo.SerialNumber = device.SerialNumber;
            return result;
        }
    }

    /// <summary>
    /// The values a Ricoh copier is created from (the create form's).
    /// </summary>
    public interface IRicohCopierSource
    {
        string Name { get; }
        string SerialNumber { get; }
        int ProfileId { get; }
        string MFPIPOrHost { get; }
        string MFPAdminLoginName { get; }
        string MFPAdminPassword { get; }
        string MFPInstallationPassword { get; }
        string ClientServicesUrl { get; }
        int InactivityTimeout { get; }
        RicohEmbeddedLogLevel LogLevel { get; }
        bool UseAutomaticRegistration { get; }
    }

    /// <summary>
    /// A copier as the data layer stores it with its configuration and registration (JSON).
    /// </summary>
    public class EmbeddedDeviceRecord
    {
        public EmbeddedCopier Device { get; set; }

        public string Configuration { get; set; }

        public string RegInfo { get; set; }

        public RicohEmbeddedConfiguration RicohConfiguration => string.IsNullOrEmpty(Configuration) ? null : JsonConvert.DeserializeObject<RicohEmbeddedConfiguration>(Configuration);

        /// <summary>
        /// The API servers a device's application may reach.
        /// </summary>
        public List<ApiServer> ApiServers { get; set; } = new List<ApiServer>();

        /// <summary>
        /// The server the device's application reaches: the first API server by host, else this server.
        /// </summary>
        public ApiServer GetBestApiServer()
        {
            return ApiServers.OrderBy(s => s.Host).FirstOrDefault() ?? new ApiServer { Host = System.Net.Dns.GetHostName() };
        }
    }

    /// <summary>
    /// A copier as its registration page starts: the copier with its configuration, and whether it is
    /// registered anew and answered as JSON (smart navigation).
    /// </summary>
    public class RegistrationParameters
    {
        public EmbeddedDeviceRecord EmbeddedDevice { get; set; }

        public bool NewRegistration { get; set; }

        public bool SmartNavigation { get; set; }
    }
}
