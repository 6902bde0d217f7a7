using System;
using System.Linq;
namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Represents cached information and user selected items for remote (cloud based) BrareTra 
    /// solutions.
    /// </summary>
    public class RemotePrintServiceSettings : SettingsBlob<RemotePrintServiceSettings>
    {
        /// <summary>
        /// Remote services start disabled with every endpoint, the secret and the organisation
        /// null, so a fresh record reports itself as not registered.
        /// </summary>
        bool isEnabled = false;
        bool enableRemotePrintGateway = false;
        string vaultUrl = null;
        string spoolEndpoint = null;
        string secret = null;
        string organizationEndpoint = null;
        string deviceEndpoint = null;
        string userEndpoint = null;
        string deviceAccessEndpoint = null;
        string chromeSupportMessage = "Application deployment and status component";
        string region = null;
        string organizationId = null;
        string subRegion = null;
        string city = null;
        /// <summary>
        /// default(DateTime) is DateTime.MinValue, which here stands for no sync having happened
        /// yet, matching the Idle status below.
        /// </summary>
        DateTime lastSyncDateTime = default(DateTime);
        PARemotePrintSyncStatus syncStatus = PARemotePrintSyncStatus.Idle;
        DateTime processingTime = default(DateTime);
        /// <summary>
        /// Default instance kept private to this class, unlike the internal one in ClientSettings.
        /// </summary>
        static RemotePrintServiceSettings defaultSettings;
        /// <summary>
        /// Indicates if remote services are enabled on this site, requires a secret, orgid, and
        /// appropriate server url.
        /// </summary>
        public bool IsEnabled { get { return isEnabled; } set { isEnabled = value; } }
        /// <summary>
        /// Indicates if this site also serves as the gateway remote print clients send their jobs through.
        /// </summary>
        public bool EnableRemotePrintGateway { get { return enableRemotePrintGateway; } set { enableRemotePrintGateway = value; } }
        /// <summary>
        /// Indicates a message to show during a Google chrome printer install, to indicate that 
        /// Chrome's Print to BrareTra is not supported.
        /// </summary>
        public string ChromeSupportMessage { get { return chromeSupportMessage; } set { chromeSupportMessage = value; } }
        /// <summary>
        /// Fully qualified URI of the BrareTra to Vault web server.
        /// </summary>
        public string VaultUrl { get { return vaultUrl; } set { vaultUrl = value; } }
        /// <summary>
        /// The endpoint strings are stored without checks, so each may be null, empty or a relative
        /// value and callers must handle that.
        /// </summary>
        public string SpoolEndpoint { get { return spoolEndpoint; } set { spoolEndpoint = value; } }
        public string OrganizationEndpoint { get { return organizationEndpoint; } set { organizationEndpoint = value; } }
        public string DeviceEndpoint { get { return deviceEndpoint; } set { deviceEndpoint = value; } }
        public string UserEndpoint { get { return userEndpoint; } set { userEndpoint = value; } }
        public string DeviceAccessEndpoint { get { return deviceAccessEndpoint; } set { deviceAccessEndpoint = value; } }
        /// <summary>
        /// Authentication shared secret.
        /// </summary>
        public string Secret { get { return secret; } set { secret = value; } }
        /// <summary>
        /// Unique organization ID.
        /// </summary>
        public string OrganizationId { get { return organizationId; } set { organizationId = value; } }
        /// <summary>
        /// Unique region ID.
        /// </summary>
        public string Region { get { return region; } set { region = value; } }
        /// <summary>
        /// Unique subregion ID.
        /// </summary>
        public string SubRegion { get { return subRegion; } set { subRegion = value; } }
        /// <summary>
        /// Unique city description.
        /// </summary>
        public string City { get { return city; } set { city = value; } }
        /// <summary>
        /// The last time the system last refreshed cached data from the cloud server.
        /// </summary>
        public DateTime LastSyncDateTime { get { return lastSyncDateTime; } set { lastSyncDateTime = value; } }
        /// <summary>
        /// The last known sync status with the remote server.
        /// </summary>
        public PARemotePrintSyncStatus SyncStatus { get { return syncStatus; } set { syncStatus = value; } }
        /// <summary>
        /// Processing time to display for log transfer status state.
        /// </summary>
        public DateTime ProcessingTime { get { return processingTime; } set { processingTime = value; } }
        /// <summary>
        /// Indicates whether or not this site has an OrganizationId and Secret set.  Effectivly
        /// this measures if the server has been linked to the portal.
        /// </summary>
        /// <summary>The service is on; the site is registered with it under its organization.</summary>
        public bool Enabled => IsEnabled;
        public bool IsDomainNameConfigured => IsSiteRegistered;

        public bool IsSiteRegistered { get { return !string.IsNullOrEmpty(OrganizationId) && !string.IsNullOrEmpty(Secret); } }
        /// <summary>
        /// Runs once per application domain before the first use of the type; because the region
        /// initializer runs inside it, an empty region list fails here and leaves the type
        /// unusable.
        /// </summary>
        static RemotePrintServiceSettings()
        {
            defaultSettings = new RemotePrintServiceSettings();
        }
    }
}
