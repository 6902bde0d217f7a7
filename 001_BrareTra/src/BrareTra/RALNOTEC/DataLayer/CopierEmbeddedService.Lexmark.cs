using System;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The members the Lexmark device screen's cloud (PIN) and automatic registration call, on the
    /// copiers of table Copier: the device's account and features are kept with the copier
    /// (EmbeddedSettings), its registration data in DeviceCustomData.
    /// </summary>
    public partial class EmbeddedService
    {
        private static readonly NLog.ILogger ChangeLog = NLog.LogManager.GetLogger("CopierChanges");

        public EmbeddedCopier GetById(int id, bool refresh = false)
        {
            // every read is from the database: refresh changes nothing
            return GetEmbedded(id);
        }

        public Task<LexmarkEmbeddedCopier> FindByLexmarkIpOrHostAsync(string ipOrHost)
        {
            return Task.FromResult(LexmarkCopiers().FirstOrDefault(c => string.Equals(c.Host, ipOrHost, StringComparison.OrdinalIgnoreCase)));
        }

        public Task<LexmarkEmbeddedCopier> FindByLexmarkSerialNumberAsync(string serialNumber)
        {
            return Task.FromResult(string.IsNullOrEmpty(serialNumber) ? null : GetEmbedded(PACopierType.LexmarkEmbedded, serialNumber) as LexmarkEmbeddedCopier);
        }

        private System.Collections.Generic.IEnumerable<LexmarkEmbeddedCopier> LexmarkCopiers()
        {
            return Copiers(repo => repo.ListForType(PACopierType.LexmarkEmbedded)).Select(AsEmbedded).OfType<LexmarkEmbeddedCopier>();
        }

        /// <summary>
        /// Without a profile the copier takes the customer's first Lexmark profile (the licence's Suite
        /// feature is checked by the screen).
        /// </summary>
        public Task<ValidateResult> CreateAsync(out EmbeddedCopier copier, PALicenseFeatures licenseFeatures, int organizationId, int? releaseToQueueId, string name, string ipOrHost, string serialNumber, string userName, string password, EmbeddedDeviceType deviceType, bool installEmbeddedFiles, int? profileId, CustomerSettings customerSettings, string auditUser, string auditIpAddress)
        {
            copier = null;
            var created = new LexmarkEmbeddedCopier
            {
                Type = PACopierType.LexmarkEmbedded,
                Name = name,
                Host = ipOrHost,
                SerialNumber = string.IsNullOrEmpty(serialNumber) ? null : serialNumber,
                ReleaseToQueueId = releaseToQueueId,
                ProfileId = profileId ?? customerSettings?.Profiles.Where(p => p.CopierType == PACopierType.LexmarkEmbedded).Select(p => p.CopierProfileId).FirstOrDefault() ?? 0,
                InstallEmbeddedFiles = installEmbeddedFiles,
                CommunicationUserAuthInfo = new CopierAuthInfo { UserName = userName, Password = password }
            };
            var result = CreateEmbedded(created);
            if (result.Success)
            {
                copier = created;
                RegisterCopierChange(created.DeviceId, $"{deviceType} copier {name} created", auditUser, auditIpAddress);
            }
            return Task.FromResult(result);
        }

        /// <summary>
        /// Saves the copier; one not yet saved (no id) is created.
        /// </summary>
        public Task<ValidateResult> UpdateAsync(EmbeddedCopier copier, bool communicationChanged = false, DateTime? dateModified = null, string auditUser = null, string auditIpAddress = null, bool useTransaction = false)
        {
            var result = copier.DeviceId == 0 ? CreateEmbedded(copier) : UpdateEmbedded(copier);
            if (result.Success)
                RegisterCopierChange(copier.DeviceId, "copier " + copier.Name + " saved" + (communicationChanged ? " (its account changed)" : ""), auditUser, auditIpAddress);
            return Task.FromResult(result);
        }

        public void Update(EmbeddedCopier copier)
        {
            UpdateEmbedded(copier);
        }

        /// <summary>
        /// Sets the device account; changed tells whether it differs from the one held. An empty user is refused.
        /// </summary>
        public ValidateResult SetCommunicationCredentials(EmbeddedCopier copier, string userName, string password, out bool changed)
        {
            changed = false;
            if (string.IsNullOrEmpty(userName))
                return new ValidateResult(new[] { new ValidationError(nameof(copier.CommunicationUserName), "The device's user is required.") });
            var auth = copier.CommunicationUserAuthInfo;
            changed = auth.UserName != userName || (!string.IsNullOrEmpty(password) && auth.Password != password);
            auth.UserName = userName;
            if (!string.IsNullOrEmpty(password))
                auth.Password = password;
            return new ValidateResult();
        }

        public ValidateResult UpdateCopierFromLexmarkInfo(ref EmbeddedCopier copier, string name, string ipOrHost, out bool changed)
        {
            changed = copier.Name != name || copier.Host != ipOrHost;
            copier.Name = name;
            copier.Host = ipOrHost;
            return copier.Validate();
        }

        /// <summary>
        /// Name, address and what the device told of itself (its serial number); another copier with
        /// that serial number is refused. Without a profile the copier takes the customer's first one.
        /// </summary>
        public ValidateResult UpdateCopierFromLexmarkInfo(ref EmbeddedCopier copier, string name, string ipOrHost, LexmarkInfoResult info, CustomerSettings customerSettings, out bool changed)
        {
            var result = UpdateCopierFromLexmarkInfo(ref copier, name, ipOrHost, out changed);
            changed |= copier.SerialNumber != info.SerialNumber;
            copier.SerialNumber = info.SerialNumber;
            var type = copier.Type;
            if (copier.ProfileId == 0)
                copier.ProfileId = customerSettings?.Profiles.Where(p => p.CopierType == type).Select(p => p.CopierProfileId).FirstOrDefault() ?? 0;
            result.Merge(Validate(copier));
            return result;
        }

        public int GetExtendedRelayAgentModeUsedCount()
        {
            return LexmarkCopiers().Count(c => c.Features.ExtendedRelayAgentMode);
        }

        /// <summary>
        /// Switches the device's features (true: done); each change is recorded under its description.
        /// </summary>
        public bool EditFeatures(EmbeddedCopier copier, string enhancedAuditLogsDescription, string hardwareManagementDescription, string serverlessJobUploadDescription, string enhancedEmbeddedModeDescription, string extendedRelayAgentModeDescription, string allowLoginWithBarcodesDescription, PALicenseFeatures licenseFeatures, int organizationId, bool enhancedAuditLogs, bool hardwareManagement, bool serverlessJobUpload, bool enhancedEmbeddedMode, bool extendedRelayAgentMode, bool allowLoginWithBarcodes, string auditUser, string auditIpAddress, out bool changed)
        {
            changed = false;
            var features = copier.Features;
            var edits = new (bool Old, bool New, string Description, Action Set)[]
            {
                (features.EnhancedAuditLogs, enhancedAuditLogs, enhancedAuditLogsDescription, () => features.EnhancedAuditLogs = enhancedAuditLogs),
                (features.HardwareManagement, hardwareManagement, hardwareManagementDescription, () => features.HardwareManagement = hardwareManagement),
                (features.ServerlessJobUpload, serverlessJobUpload, serverlessJobUploadDescription, () => features.ServerlessJobUpload = serverlessJobUpload),
                (features.EnhancedEmbeddedMode > 0, enhancedEmbeddedMode, enhancedEmbeddedModeDescription, () => features.EnhancedEmbeddedMode = enhancedEmbeddedMode ? 1 : 0),
                (features.ExtendedRelayAgentMode, extendedRelayAgentMode, extendedRelayAgentModeDescription, () => features.ExtendedRelayAgentMode = extendedRelayAgentMode),
                (features.AllowLoginWithBarcodes, allowLoginWithBarcodes, allowLoginWithBarcodesDescription, () => features.AllowLoginWithBarcodes = allowLoginWithBarcodes)
            };
            foreach (var edit in edits.Where(e => e.Old != e.New))
            {
                edit.Set();
                changed = true;
                RegisterCopierChange(copier.DeviceId, edit.Description + (edit.New ? ": on" : ": off"), auditUser, auditIpAddress);
            }
            return true;
        }

        /// <summary>
        /// Records a change to a copier in the copier change log (NLog logger CopierChanges).
        /// </summary>
        public void RegisterCopierChange(int copierId, string description, string user, string ipAddress)
        {
            ChangeLog.Info("Copier {0}: {1} (by {2} from {3})", copierId, description, user, ipAddress);
        }
    }
}
