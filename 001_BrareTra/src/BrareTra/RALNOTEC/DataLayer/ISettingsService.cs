using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the Settings Service.
    /// </summary>
    public interface ISettingsService : ISettingsRetrieveService
    {        

        /// <summary>
        /// Update the general settings.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateGeneralSettings(GeneralSettings toUpdate);

        /// <summary>
        /// Update the Email settings.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateEmailSettings(EmailServerSettings toUpdate);

        /// <summary>
        /// Update the client settings.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateClientSettings(ClientSettings toUpdate);

        /// <summary>
        /// Update the Google settings
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateGoogleSettings(GoogleSettings toUpdate);

        /// <summary>
        /// The Google settings (one record: the id is not used); the defaults while none are stored.
        /// </summary>
        System.Threading.Tasks.Task<GoogleSettings> GetGoogleSettingsAsync(int id);

        /// <summary>
        /// The secure settings (one record: the id is not used); the defaults while none are stored.
        /// </summary>
        System.Threading.Tasks.Task<SecureSettings> GetSettingsAsync(int id);

        /// <summary>
        /// Stores the secure settings (UpdateSecureSettings).
        /// </summary>
        System.Threading.Tasks.Task<ValidateResult> UpdateAsync(SecureSettings toUpdate);

        /// <summary>
        /// The stored Google access or refresh token, or null when none is stored.
        /// </summary>
        System.Threading.Tasks.Task<GoogleSettingsToken> GetGoogleSettingsTokenAsync(PAGoogleTokenType tokenType);

        /// <summary>
        /// Stores a Google access or refresh token (by its TokenType) with the Google settings.
        /// </summary>
        ValidateResult SaveGoogleSettingsToken(GoogleSettingsToken token);

        /// <summary>
        /// Update the Torvibex Hub settings
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateTorvibexHubSettings(TorvibexSettings toUpdate);

        /// <summary>
        /// Update the secure settings.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateSecureSettings(SecureSettings toUpdate);

        /// <summary>
        /// Update the network settings.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateNetworkSettings(NetworkSettings toUpdate);

        /// <summary>
        /// The charge (job accounting) code of a job type, as the job accounting codes keep it.
        /// </summary>
        TransactionCode GetChargeCode(int id);

        /// <summary>
        /// Update the task service settings.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateTaskSettings(TaskSettings toUpdate);

        /// <summary>
        /// Update the Auto Update settings.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateAutoUpdateSettings(AutoUpdateSettings toUpdate);

        /// <summary>
        /// Update the remote print service settings.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateRemotePrintServiceSettings(RemotePrintServiceSettings toUpdate);

        /// <summary>
        /// Updates all the settings.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        ValidateResult UpdateAllSettings(SystemSettings toUpdate);

        /// <summary>
        /// Updates the custom logo to be used on reports.
        /// </summary>
        /// <param name="imageData"></param>
        /// <returns></returns>
        ValidateResult UpdateReportLogo(byte[] imageData);

        /// <summary>
        /// Resets the custom logo back to the product's logo.
        /// </summary>
        /// <returns></returns>
        ValidateResult ResetReportLogo();

        /// <summary>
        /// Updates the custom logo to be used on emails.
        /// </summary>
        /// <param name="imageData"></param>
        /// <returns></returns>
        ValidateResult UpdateEmailLogo(byte[] imageData);

        /// <summary>
        /// Resets the custom logo back to the product's logo.
        /// </summary>
        /// <returns></returns>
        ValidateResult ResetEamilLogo();

        #region Additional retrieval
        /// <summary>
        /// Retrieves a list of all the administrator users with a PIN.
        /// </summary>
        /// <returns></returns>
        List<User> GetAdministratorUsersWithPIN();
        #endregion

        /// <summary>
        /// Returns the logo currently shown by the client.
        /// </summary>
        ClientLogo GetClientLogo();
        /// <summary>
        /// Stores a new client logo; validation problems come back in the result.
        /// </summary>
        ValidateResult UpdateClientLogo(ClientLogo toUpdate);

        /// <summary>
        /// Stores the client logo from the image data the client settings page sends (base64, as a
        /// data URL or plain).
        /// </summary>
        ValidateResult SetClientLogoData(string logoData);

        /// <summary>
        /// Removes any client-side authentication requirements that were set to require a 2FA method.
        /// </summary>
        ValidateResult DisableSingleFactorAuth();

        /// <summary>
        /// The printers a computer of the site prints to locally (LocalDeviceController, for the
        /// Torvibex hub); siteId and computerId 0: the site and computer by guid and name.
        /// </summary>
        System.Threading.Tasks.Task<DMLocalDeviceInfoList> GetLocalPrintersForSiteAndCompAsnc(int siteId, System.Guid guidSite, int computerId, string computerName);

        /// <summary>
        /// Checks a computer's values before they are stored: the computer stored, its
        /// authentication option one a client offers, the toner cartridge (where given) a guid.
        /// </summary>
        ValidateResult ValidateComputer(int id, string authenticationCode, string tonerCartridgeGuid, string pacDisplayName, PAAuthenticationOption authenticationOption, bool canApprove);

        /// <summary>
        /// Every authentication option: the client's, then the web login's ways (from Standard on).
        /// </summary>
        List<PAAuthenticationOption> GetAuthenticationOptions();
    }
}
