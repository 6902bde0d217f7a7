using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The embedded copiers (table Copier, one row per copier as the Copier model holds it, through
    /// the copier repository), written from the admin site's embedded device screen, which
    /// registers, lists and deletes them; 001's, 004's and 007's EmbeddedService are other designs
    /// (see README). A copier is known by its type and serial number (its copier key). The members
    /// nothing in the build calls answer NotSupportedException.
    /// </summary>
    public partial class EmbeddedService : BaseService, IEmbeddedService
    {
        public EmbeddedService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        /// <summary>
        /// Reads (or changes and saves) the copiers through their repository in one unit of work.
        /// </summary>
        private T Copiers<T>(Func<ICopierRepository, T> use)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var result = use(_repositoryFactory.Create<ICopierRepository>(unitOfWork));
                unitOfWork.Commit();
                return result;
            }
        }

        public ValidateResult DisableSingleFactorAuth()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The account needs a user (an empty password keeps the stored ones). Every embedded copier
        /// whose agent signs in with network credentials (CopierAuthOption.Network) takes it as its
        /// account and is saved; then the network settings keep it as their domain account
        /// (DirectorySettings). A copier refused leaves the settings as they were.
        /// </summary>
        public ValidateResult TestAndResetAllEmbeddedAgents(DomainInformation domainAuthentication)
        {
            var result = new ValidateResult();
            if (string.IsNullOrWhiteSpace(domainAuthentication?.DomainUsername))
            {
                result.AddError("The domain account's user is required.", nameof(DomainInformation.DomainUsername));
                return result;
            }
            foreach (var copier in GetEmbeddedListItems().Select(c => GetEmbedded(c.DeviceId)))
            {
                if (copier?.CommunicationUserAuthInfo?.AuthOption != CopierAuthOption.Network)
                    continue;
                result.Merge(SetCommunicationCredentials(copier, domainAuthentication.DomainUsername, domainAuthentication.DomainPassword, out bool changed));
                if (changed && result.Success)
                    result.Merge(UpdateEmbedded(copier));
            }
            if (!result.Success)
                return result;

            var settingsService = new SettingsService(_unitOfWorkFactory, _repositoryFactory);
            var network = settingsService.GetNetworkSettings();
            network.DirectorySettings = network.DirectorySettings ?? new ActiveDirectorySettings();
            network.DirectorySettings.DomainUsername = domainAuthentication.DomainUsername;
            if (!string.IsNullOrEmpty(domainAuthentication.DomainPassword))
                network.DirectorySettings.DomainPassword = domainAuthentication.DomainPassword;
            return settingsService.UpdateNetworkSettings(network);
        }

        /// <summary>
        /// A copier without a name, or of a type and serial number already registered, is refused.
        /// </summary>
        public ValidateResult CreateEmbedded(EmbeddedCopier toCreate)
        {
            var result = Validate(toCreate);
            if (!result.Success)
                return result;

            // the default company (a copier is known by its type and key within its company)
            var copier = new Copier
                {
                    CompanyId = 1,
                    Name = toCreate.Name,
                    CopierType = toCreate.Type,
                    CopierKey = toCreate.SerialNumber,
                    Host = toCreate.Host,
                    CopierProfileId = toCreate.ProfileId > 0 ? toCreate.ProfileId : (int?)null,
                    DeviceCustomData = toCreate.DeviceCustomData,
                    EmbeddedSettings = SettingsOf(toCreate)
                };
            Copiers(repo => { repo.Create(copier); return copier; });
            toCreate.DeviceId = copier.DeviceId;
            result.SavedId = toCreate.DeviceId;
            return result;
        }

        /// <summary>
        /// A copier without a name, or with the type and serial number of another copier, is refused.
        /// </summary>
        public ValidateResult UpdateEmbedded(EmbeddedCopier toUpdate)
        {
            var result = Validate(toUpdate);
            if (!result.Success)
                return result;

            var found = Copiers(repo =>
            {
                var copier = repo.Get(toUpdate.DeviceId);
                if (copier != null)
                {
                    copier.Name = toUpdate.Name;
                    copier.CopierType = toUpdate.Type;
                    copier.CopierKey = toUpdate.SerialNumber;
                    copier.Host = toUpdate.Host;
                    copier.CopierProfileId = toUpdate.ProfileId > 0 ? toUpdate.ProfileId : (int?)null;
                    copier.ReleaseToQueueId = toUpdate.ReleaseToQueueId;
                    copier.DeviceCustomData = toUpdate.DeviceCustomData;
                    copier.EmbeddedSettings = SettingsOf(toUpdate);
                }
                return copier != null;
            });
            if (!found)
            {
                result.AddError("Not found");
                return result;
            }
            result.SavedId = toUpdate.DeviceId;
            return result;
        }

        public ValidateResult DeleteEmbedded(int deviceId)
        {
            var result = new ValidateResult();
            var found = Copiers(repo =>
            {
                if (repo.Get(deviceId) == null)
                    return false;
                repo.Delete(deviceId);
                return true;
            });
            if (!found)
                result.AddError("Not found");
            return result;
        }

        public List<CopierListItem> GetEmbeddedListItems()
        {
            return Copiers(repo => repo.ListEmbeddedItems()).OrderBy(c => c.Name).ToList();
        }

        public EmbeddedCopier GetEmbedded(int deviceId)
        {
            return AsEmbedded(Copiers(repo => repo.Get(deviceId)));
        }

        public RegistrationParameters GetRegistrationParameters(int deviceId)
        {
            var copier = GetEmbedded(deviceId);
            if (copier == null)
                return null;
            var device = new EmbeddedDeviceRecord { Device = copier, Configuration = Newtonsoft.Json.JsonConvert.SerializeObject(GetRicohConfiguration(deviceId)), ApiServers = new ApiServerService(_unitOfWorkFactory, _repositoryFactory).GetServers() };
            return new RegistrationParameters { EmbeddedDevice = device };
        }

        public RicohEmbeddedConfiguration GetRicohConfiguration(int deviceId)
        {
            var copier = GetEmbedded(deviceId);
            if (copier == null)
                return null;
            var config = GetDevice(deviceId).Config;
            var own = config == null || config.Length == 0 ? null : new RicohEmbeddedConfiguration().Deserialize(config) as RicohEmbeddedConfiguration;
            var profile = own != null || copier.ProfileId == 0 ? null : GetProfile(copier.ProfileId);
            return own ?? profile?.Configuration as RicohEmbeddedConfiguration ?? new RicohEmbeddedConfiguration { MFPHostOrIP = copier.Host };
        }

        /// <summary>
        /// The copier of this type with this key (its serial number), any case; null when there is none.
        /// </summary>
        public EmbeddedCopier GetEmbedded(PACopierType type, string copierKey)
        {
            return AsEmbedded(Copiers(repo => repo.Get(type, copierKey)));
        }

        public EmbeddedCopier GetEmbeddedForReleaseQueue(int queueId)
        {
            return AsEmbedded(Copiers(repo => repo.GetByReleaseQueueId(queueId)));
        }

        public List<EmbeddedCopier> GetEmbeddedsForProfile(int profileId)
        {
            return Copiers(repo => repo.ListEmbeddedForProfile(profileId)).Select(AsEmbedded).ToList();
        }

        public Copier GetDevice(int deviceId)
        {
            return Copiers(repo => repo.Get(deviceId));
        }

        public ValidateResult UpdateConfiguration(int deviceId, EmbeddedConfiguration configuration)
        {
            var result = new ValidateResult();
            var found = Copiers(repo =>
            {
                if (repo.Get(deviceId) == null)
                    return false;
                repo.UpdateConfiguration(deviceId, configuration.Serialize());
                return true;
            });
            if (!found)
                result.AddError("Not found");
            return result;
        }

        /// <summary>
        /// A new device is a Xerox embedded copier named by its model (its address when it reports
        /// none), keyed by its serial number; it is reached again at its address with the administrator
        /// password given and unregistered with the token
        /// it holds (XeroxEmbeddedConfiguration, the device answering for itself).
        /// </summary>
        public System.Threading.Tasks.Task<RegisterDeviceResponse> RegisterDeviceAsync(DeviceDetails device, bool supportsExtensibility = true)
        {
            var result = new ValidateResult();
            var deviceId = device.DeviceID;
            if (deviceId == 0)
            {
                var copier = new EmbeddedCopier(PACopierType.XeroxEmbedded)
                {
                    Name = string.IsNullOrWhiteSpace(device.DeviceModelName) ? device.DeviceIPAddress : device.DeviceModelName,
                    SerialNumber = device.DeviceSerialNumber,
                    Host = device.DeviceIPAddress
                };
                result = CreateEmbedded(copier);
                deviceId = copier.DeviceId;
            }
            var stored = GetEmbedded(deviceId);
            if (stored == null)
                result.AddError("Not found");
            if (result.Success)
                result = UpdateConfiguration(deviceId, new XeroxEmbeddedConfiguration { MFPHostOrIP = stored.Host, IUMXeroxServer = stored.Host, MFPAdminPassword = string.IsNullOrEmpty(device.Password) ? device.Password9 : device.Password, OAuthToken = device.Token });
            return System.Threading.Tasks.Task.FromResult(new RegisterDeviceResponse { Result = result.Success ? deviceId : 0, Validation = result });
        }

        public System.Threading.Tasks.Task<ValidateResult> UnRegisterDeviceAsync(DeviceDetails device)
        {
            return System.Threading.Tasks.Task.FromResult(DeleteEmbedded(device.DeviceID));
        }

        public ValidateResult DeleteDevice(int deviceId)
        {
            return DeleteEmbedded(deviceId);
        }

        private ValidateResult Validate(EmbeddedCopier copier)
        {
            var result = copier.Validate();
            var sameKey = string.IsNullOrWhiteSpace(copier.SerialNumber) ? null : GetEmbedded(copier.Type, copier.SerialNumber);
            if (sameKey != null && sameKey.DeviceId != copier.DeviceId)
                result.AddError(Embedded.Resources.Embedded.DuplicateCopier, "SerialNumber");
            return result;
        }

        private static EmbeddedCopier AsEmbedded(Copier copier)
        {
            if (copier == null)
                return null;
            // a Lexmark copier as the Lexmark screens find it; its account and features from EmbeddedSettings
            var embedded = copier.CopierType == PACopierType.LexmarkEmbedded ? new LexmarkEmbeddedCopier() : new EmbeddedCopier();
            if (!string.IsNullOrEmpty(copier.EmbeddedSettings))
                Newtonsoft.Json.JsonConvert.PopulateObject(copier.EmbeddedSettings, embedded);
            embedded.Type = copier.CopierType;
            embedded.DeviceId = copier.DeviceId;
            embedded.Name = copier.Name;
            embedded.SerialNumber = copier.CopierKey;
            embedded.Host = copier.Host;
            embedded.ProfileId = copier.CopierProfileId ?? 0;
            embedded.ReleaseToQueueId = copier.ReleaseToQueueId;
            embedded.DeviceCustomData = copier.DeviceCustomData;
            return embedded;
        }

        private static string SettingsOf(EmbeddedCopier copier)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(new { copier.CommunicationUserAuthInfo, copier.Features });
        }
    }
}
