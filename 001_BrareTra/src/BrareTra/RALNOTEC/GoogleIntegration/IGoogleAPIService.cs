using BrareTra.RALNOTEC.Models;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    /// <summary>
    /// Provides lifecycle management for interaction with Google Cloud Print.
    /// </summary>
    public interface IGoogleAPIService
    {
        #region Authorize and Token Management

        /// <summary>
        /// Resets the existing integration data and generates a new URL to request authorization for PA from Google.
        /// </summary>
        /// <returns></returns>
        string GetAuthorizationUrl();

        /// <summary>
        /// Submits the auth code given by Google to verify that we are authorized to interact with Google on behalf 
        /// of the specified Google account.
        /// </summary>
        /// <param name="authCode"></param>
        /// <returns></returns>
        Task<ValidateResult> AuthorizeAsync(string authCode, PAGoogleTokenType tokenType, GoogleSettings settings = null);

        /// <summary>
        /// Performs a test to determine if PA can successfully communicate with Google as a result of a supplied auth code.
        /// No integration activity should be made by PA for the associated Google account.
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        Task<bool> TestIntegrationAsync(GoogleSettings settings = null);

        /// <summary>
        /// TestIntegrationAsync on the stored settings.
        /// </summary>
        Task<bool> TestAsync();

        /// <summary>
        /// Stores the settings.
        /// </summary>
        Task<ValidateResult> UpdateAsync(GoogleSettings settings);

        /// <summary>
        /// Checks that the settings name a client and that Google answers for the stored access token
        /// (the account's e-mail is kept on the settings).
        /// </summary>
        Task<ValidateResult> ValidateAsync(GoogleSettings settings);

        /// <summary>
        /// Switches the integration on and stores the settings.
        /// </summary>
        Task<ValidateResult> EnableAsync(GoogleSettings settings);

        /// <summary>
        /// Unregisters all queues from Google Cloud Print and switches the integration off.
        /// </summary>
        Task<ValidateResult> DisableAsync(GoogleSettings settings);

        #endregion

        #region Mobile / Cloud Queues
        /// <summary>
        /// Attempts to register a queue from the PA system with Google Cloud Print. The resulting 
        /// RegistrationCode in Google will be matched to a RegistrationGuid in PA so that notifications 
        /// can be received for registered devices and users can be directed to the applicable 
        /// device/user combination in PA.
        /// </summary>
        /// <param name="mobileQueue"></param>
        /// <returns></returns>
        Task<ValidateResult> RegisterQueueAsync(MobileQueue mobileQueue);

        /// <summary>
        /// Attempts to update an existing queue registration from the PA system with Google Cloud Print. The 
        /// resulting RegistrationCode in Google will be matched to a RegistrationGuid in PA (whether that PA 
        /// queue was already registered or not) so that notifications can be received for registered devices and 
        /// users can be directed to the applicable device/user combination in PA.
        /// </summary>
        /// <param name="mobileQueue"></param>
        /// <returns></returns>
        Task<ValidateResult> UpdateQueueRegistrationAsync(MobileQueue mobileQueue);

        /// <summary>
        /// Attempts to unregister a registered queue in Google CloudPrint.
        /// </summary>
        /// <param name="mobileQueue"></param>
        /// <returns></returns>
        Task<ValidateResult> UnregisterQueueAsync(MobileQueue mobileQueue, GoogleSettings settings = null);

        /// <summary>
        /// Fully resets the PA/Google registration scheme by clearing all GUID's on PA devices and unregistering all 
        /// printers on the Google Cloud Print account. Both of those operations are directed through the other necessary 
        /// registration interfaces of this service.
        /// </summary>
        Task<ValidateResult> UnregisterAllQueuesAsync(GoogleSettings settings = null);

        /// <summary>
        /// Fully resets the PA/Google registration scheme by clearing all GUID's on PA devices that belong to the specified 
        /// PA server, and unregistering all printers on the Google Cloud Print account. Both of those operations are 
        /// directed through the other necessary registration interfaces of this service.
        /// </summary>
        Task<ValidateResult> UnregisterAllQueuesAsync(int forServerId, GoogleSettings settings = null);

        /// <summary>
        /// Processes new jobs in a given queue. Jobs will only be fetched if the corresponding device is enabled and is registered 
        /// in Google Cloud Print; otherwise this method will not function.
        /// </summary>
        /// <param name="queue"></param>
        /// <param name="server"></param>
        /// <returns></returns>
        Task<ValidateResult> ProcessJobsAsync(MobileQueue queue, ApiServer server);

        /// <summary>
        /// The queue of that id registered, its registration updated, or unregistered.
        /// </summary>
        Task<ValidateResult> RegisterPrinterAsync(int queueId);
        Task<ValidateResult> UpdatePrinterAsync(int queueId);
        Task<ValidateResult> DeregisterPrinterAsync(int queueId);

        /// <summary>
        /// Whether the queue's registration can be updated or removed, or the queue registered.
        /// </summary>
        Task<ValidateResult> ValidateQueueToUpdateAsync(DataLayer.Queue queue);
        Task<ValidateResult> ValidateQueueToRegisterAsync(DataLayer.Queue queue);

        /// <summary>
        /// The queues registered with Google Cloud Print that have a public link.
        /// </summary>
        System.Collections.Generic.List<MobileQueue> GetPublicQueues();
        #endregion        
    }
}
