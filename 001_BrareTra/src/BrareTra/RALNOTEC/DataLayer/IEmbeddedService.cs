using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.DataLayer
{
	/// <summary>
	/// Interface to the business logic relating to embedded device management and configuration.
	/// </summary>
	public interface IEmbeddedService
	{
		/// <summary>
		/// Silently removes references to <see cref="System.Security.Principal.WindowsIdentity"/> for all embedded copier <see cref="CopierProfile">profiles</see> currently present in the data store. Embedded devices do not support Windows Login. 
		/// </summary>
		ValidateResult DisableSingleFactorAuth();

		/// <summary>
		/// Tests the domain account given against the embedded devices' agents that sign in with it and resets them to it; the account is kept as the network settings' domain account.
		/// </summary>
		ValidateResult TestAndResetAllEmbeddedAgents(DomainInformation domainAuthentication);

		
		/// <summary>
		/// Creates an embedded <see cref="EmbeddedCopier"/> in the data store.
		/// </summary>
		ValidateResult CreateEmbedded(EmbeddedCopier toCreate);

		/// <summary>
		/// Updates an existing <see cref="EmbeddedCopier"/> in the data store.
		/// </summary>
		/// <remarks>Results in an ugly "merge" between the dictionary stored on the server, and the dictionary provided/updated by the user (retaining the server dictionary items is overpartition upgrade of the machine, for example)</remarks>
		ValidateResult UpdateEmbedded(EmbeddedCopier toUpdate);

		/// <summary>
		/// Deletes an existing <see cref="EmbeddedCopier"/> from the data store.
		/// </summary>
		ValidateResult DeleteEmbedded(int deviceId);

		/// <summary>
		/// Gets a list of <see cref="CopierListItem">CopierListItems</see> representing the existing embedded device fleet, from the data store.
		/// </summary>
		/// <remarks>In v6.x embedded device class inherited from copier, and were amalgamated into the copier table. In order to select a copier quickly, the app could return the name of the copier and the device Id,as well as web and embedded data.</remarks>
		List<CopierListItem> GetEmbeddedListItems();

		/// <summary>
		/// Gets an <see cref="EmbeddedCopier"/> configuration from the data store, using its Id.
		/// </summary>
		EmbeddedCopier GetEmbedded(int deviceId);

		/// <summary>
		/// The Ricoh configuration of a copier: its own, else its profile's, else a new one for its address; null when there is no copier.
		/// </summary>
		RicohEmbeddedConfiguration GetRicohConfiguration(int deviceId);

		/// <summary>
		/// A copier with its Ricoh configuration and the API servers, as its registration page starts; null when there is no copier.
		/// </summary>
		RegistrationParameters GetRegistrationParameters(int deviceId);

		/// <summary>
		/// The Lexmark cloud registration's members (CopierEmbeddedService.Lexmark.cs): a copier by its id
		/// (refresh: read again from the database), a Lexmark copier by address or serial number, created,
		/// saved, its account and features changed, a change recorded.
		/// </summary>
		EmbeddedCopier GetById(int id, bool refresh = false);
		System.Threading.Tasks.Task<LexmarkEmbeddedCopier> FindByLexmarkIpOrHostAsync(string ipOrHost);
		System.Threading.Tasks.Task<LexmarkEmbeddedCopier> FindByLexmarkSerialNumberAsync(string serialNumber);
		System.Threading.Tasks.Task<ValidateResult> CreateAsync(out EmbeddedCopier copier, PALicenseFeatures licenseFeatures, int organizationId, int? releaseToQueueId, string name, string ipOrHost, string serialNumber, string userName, string password, EmbeddedDeviceType deviceType, bool installEmbeddedFiles, int? profileId, CustomerSettings customerSettings, string auditUser, string auditIpAddress);
		System.Threading.Tasks.Task<ValidateResult> UpdateAsync(EmbeddedCopier copier, bool communicationChanged = false, System.DateTime? dateModified = null, string auditUser = null, string auditIpAddress = null, bool useTransaction = false);
		void Update(EmbeddedCopier copier);
		ValidateResult SetCommunicationCredentials(EmbeddedCopier copier, string userName, string password, out bool changed);
		ValidateResult UpdateCopierFromLexmarkInfo(ref EmbeddedCopier copier, string name, string ipOrHost, out bool changed);
		ValidateResult UpdateCopierFromLexmarkInfo(ref EmbeddedCopier copier, string name, string ipOrHost, EmbeddedCommunication.Models.LexmarkInfoResult info, CustomerSettings customerSettings, out bool changed);
		int GetExtendedRelayAgentModeUsedCount();
		bool EditFeatures(EmbeddedCopier copier, string enhancedAuditLogsDescription, string hardwareManagementDescription, string serverlessJobUploadDescription, string enhancedEmbeddedModeDescription, string extendedRelayAgentModeDescription, string allowLoginWithBarcodesDescription, PALicenseFeatures licenseFeatures, int organizationId, bool enhancedAuditLogs, bool hardwareManagement, bool serverlessJobUpload, bool enhancedEmbeddedMode, bool extendedRelayAgentMode, bool allowLoginWithBarcodes, string auditUser, string auditIpAddress, out bool changed);
		void RegisterCopierChange(int copierId, string description, string user, string ipAddress);

		/// <summary>
		/// Gets an <see cref="EmbeddedCopier"/> configuration from the data store, using its"unique" criteria; type, copier key and company id.
		/// </summary>
		EmbeddedCopier GetEmbedded(PACopierType type, string copierKey);

		/// <summary>
		/// Gets an <see cref="EmbeddedCopier"/> configuration from the data store, using its association with a specified <see cref="ReleaseToQueue"/>.
		/// </summary>
		EmbeddedCopier GetEmbeddedForReleaseQueue(int queueId);

		/// <summary>
		/// Gets a list of <see cref="EmbeddedCopier"/> objects that are associated with a given profile.
		/// </summary>
		List<EmbeddedCopier> GetEmbeddedsForProfile(int profileId);

		/// <summary>
		/// The stored copier (device row) with this id; null when there is none.
		/// </summary>
		Copier GetDevice(int deviceId);

		/// <summary>
		/// Stores a copier's maker configuration.
		/// </summary>
		ValidateResult UpdateConfiguration(int deviceId, EmbeddedConfiguration configuration);

		/// <summary>
		/// Stores a Xerox device the screen registered on itself (a new copier when DeviceID is 0, else
		/// the stored one's address and sign-in); how it is reached again is its configuration.
		/// </summary>
		System.Threading.Tasks.Task<RegisterDeviceResponse> RegisterDeviceAsync(DeviceDetails device, bool supportsExtensibility = true);

		/// <summary>
		/// Removes a device unregistered from itself.
		/// </summary>
		System.Threading.Tasks.Task<ValidateResult> UnRegisterDeviceAsync(DeviceDetails device);

		/// <summary>
		/// Removes the stored device.
		/// </summary>
		ValidateResult DeleteDevice(int deviceId);




		///<summary>Creates an <see cref="EmbeddedProfile"/> in the data store.</summary>
		ValidateResult CreateProfile(EmbeddedProfile toCreate, int assignToDeviceId = 0);


		///<summary>Updates an existing <see cref="EmbeddedProfile"/> in the data store.</summary>
		ValidateResult UpdateProfile(EmbeddedProfile toUpdate);

		///<summary>Deletes an existing <see cref="EmbeddedProfile"/> from the data store.</summary>
		ValidateResult DeleteProfile(int profileId);

		///<summary>Gets a list of <see cref="CopierProfileListItem">CopierProfileListItems</see> based on the existing <see cref="EmbeddedCopier"/> records in the system.</summary>
		List<CopierProfileListItem> GetProfileListItems();

		///<summary>Gets a list of <see cref="CopierProfileListItem">CopierProfileListItems</see> based on <see cref="EmbeddedCopier"/> records in the system for a specific <see cref="PACopierType"/>.</summary>
        List<CopierProfileListItem> GetProfileListItems(PACopierType type);

		///<summary>Gets a specific <see cref="EmbeddedProfile"/> from the data store.</summary>
		EmbeddedProfile GetProfile(int profileId);
	}
}
